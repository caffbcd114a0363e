// Analytics wrapper: hands every event to the Android side as UM_<method>.
using UnityEngine;

public class UMengMobclick : MonoBehaviour {

	static UMengMobclick _instance = null;
	public static UMengMobclick instance
	{
		get
		{
			// When no instance exists yet, a new GameObject with this component is created; its
			// Awake then also sets _instance.
			if (_instance == null)
			{
				_instance = new GameObject("UMengMobclick").AddComponent<UMengMobclick>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		// A later instance replaces the stored one, and the earlier object stays alive.
		_instance = this;
		// The component survives scene loads, so events can be sent from any scene.
		DontDestroyOnLoad(this);
	}

	public void onEvent(string eventId, string label)
	{
		AndroidHandle.Call("UM_onEvent", eventId, label);
	}

	public void GameAnalytics_Buy(string item, int number, int price)
	{
		AndroidHandle.Call("UM_GameAnalytics_Buy", item, number, price);
	}

	public void GameAnalytics_Use(string item, int number, int price)
	{
		AndroidHandle.Call("UM_GameAnalytics_Use", item, number, price);
	}

	public void GameAnalytics_Bonus(int gold, int source)
	{
		AndroidHandle.Call("UM_GameAnalytics_Bonus", gold, source);
	}

	public void GameAnalytics_Pay(int price, int gold)
	{
		AndroidHandle.Call("UM_GameAnalytics_Pay", price, gold);
	}

	public void GameAnalytics_StartLevel(int level)
	{
		AndroidHandle.Call("UM_GameAnalytics_StartLevel", level);
	}

	public void GameAnalytics_FinishLevel(int level)
	{
		AndroidHandle.Call("UM_GameAnalytics_FinishLevel", level);
	}

	public void GameAnalytics_FailLevel(int level)
	{
		AndroidHandle.Call("UM_GameAnalytics_FailLevel", level);
	}
}
