/*
 * Bridges to native device code through AndroidHandle. getAddress asks the platform for the
 * location, and callback_AddressInfo takes the reply string. It stores the reply in Location, then
 * passes it with the saved user ID and total score to AspNet.LSK_UpdateUser.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class DeviceInfo : MonoBehaviour {
	
	[DllImport ("__Internal")]
	private static extern void _openEmail(string email);
	
	private static DeviceInfo _instance;
	/// <summary>
	/// Creates a host GameObject on first access if no instance has woken yet. Awake then records
	/// the instance that woke last and keeps it across scene loads.
	/// </summary>
	public static DeviceInfo instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject gameObject = new GameObject("DeviceInfo");
				_instance = gameObject.AddComponent<DeviceInfo>();
			}
			
			return _instance;
		}
	}
	
	void Awake()
	{	
		_instance = this;
		DontDestroyOnLoad(gameObject);		
	}
	
	public void getAddress()
	{
		GUILog.instance.Log("getAddress");
		AndroidHandle.Call("Info_getAddress");
	}
	
	public void openEmail(string email)
	{
		AndroidHandle.Call("Info_openEmail", email);
	}
	
	public void callback_AddressInfo(string str)
	{
		GUILog.instance.Log("callback_AddressInfo "+str);

		Debug.Log("callback_AddressInfo = "+str);
		// Expects the reply in the form country|province|city. Any other part count, or a country
		// that is not exactly two characters, drops the reply without storing anything.
		string[] parts = str.Split("|"[0]);
		if(parts.Length != 3)
			return;
		else if(parts[0].Length != 2)
			return;

		MonoSingleton<Location>.instance.SetCountry(parts[0]);
		MonoSingleton<Location>.instance.SetProvince(parts[1]);
		MonoSingleton<Location>.instance.SetCity(parts[2]);
		// Values are read back from Location rather than taken from parts, so an empty province or
		// city sends the previously saved value, because Location ignores empty input.
		MonoSingleton<AspNet>.instance.LSK_UpdateUser(MonoSingleton<AspNetSave>.instance.userID, 
		                                              MonoSingleton<Location>.instance.GetCountry(),
		                                              MonoSingleton<Location>.instance.GetProvince(),
		                                              MonoSingleton<Location>.instance.GetCity(),
		                                              MonoSingleton<AspNetSave>.instance.getScore());
		Debug.Log("callback_AddressInfo = "+str+" - end");
	}
}
