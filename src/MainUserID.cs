/*
 * Shows the saved user ID in a label and hides the label when no ID is stored. Awake stores this
 * object in the static instance, so UpdateUserID can be called again after the ID changes.
 */
using UnityEngine;

public class MainUserID : MonoBehaviour {
	public UILabel _LabelUserID;
	
	private static MainUserID _instance;
	public static  MainUserID instance
	{
		get 
		{
			return _instance;
		}
	}
	
	void Awake ()
	{
		_instance = this;
		this._LabelUserID.enabled = false;
		this.UpdateUserID ();
	}
	
	public void UpdateUserID ()
	{
		string _UserID = PlayerPrefs.GetString ("UserID", null);
		if (string.IsNullOrEmpty (_UserID))
		{
			this._LabelUserID.enabled = false;
		}
		else
		{
			this._LabelUserID.text = "用户ID:"+_UserID;
			this._LabelUserID.enabled = true;
		}
	}
}
