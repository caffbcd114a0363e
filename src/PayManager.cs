/*
 * Coordinates gold purchases. init_pay starts the Android payment layer once. OnPay either
 * requests payment natively or, off Android, grants it immediately. payScuccess_callback credits
 * the gold, records analytics and refreshes the active scene's UI.
 */
using UnityEngine;


public class PayManager : MonoBehaviour {
	
	bool _init=false;
	
	static PayManager _instance = null;
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
	public static PayManager instance {
		get {
			if (_instance == null)
			{
				_instance = new GameObject("PayManager").AddComponent<PayManager>();
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		_instance = this;
        DontDestroyOnLoad(this);
	}

	public void init_pay()
	{
		if (_init)
		{
			return;
		}
		
		AndroidHandle.Call("Pay_init");

		_init = true;
		
	}
	
	public void OnPay(int index)
	{
		// Purchases are ignored on every platform until init_pay has run.
		if (_init == false)
		{
			return;
		}
        Debug.Log("OnPay ：" + index);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidHandle.Call("Pay_payGold", index);
        }
        else
        {
            this.payScuccess_callback(string.Empty + index);
        }
	}

	//index 0 ~ 5
	public void payScuccess_callback(string indexstr)
	{
		// The index arrives as a string, and non-numeric text makes Convert.ToInt32 throw before
		// any gold is added.
		int index = System.Convert.ToInt32(indexstr);
		UMengMobclick.instance.GameAnalytics_Pay(GameData.instance.getGoldPrice(index).nPrice, GameData.instance.getGoldPrice(index).nGold);
        uint goldcount = (uint)GameData.instance.getGoldPrice(index).nGold;

        if (GameSave.instance.isBuyBounds(index))
        {
            GameSave.instance.usedBuyBounds(index);
            // A pending bonus for this index is used up and doubles the grant, so 100 gold becomes
            // 200.
            goldcount *= 2;
        }
        GoldManager.instance.addGold(goldcount);

        // Only the main scene, or a scene whose name contains Level, is refreshed. LevelScene also
        // contains Level, so it takes the second branch.
        if (Application.loadedLevelName.Equals(SceneName.nMain))
		{
            if (MainUIManager.instance)
            {
                MainUIManager.instance.callback_buyGold();
            }
        }
        else if (Application.loadedLevelName.Contains(SceneName.nGame))
		{
            if (GameUIManager.instance)	
            {
                GameUIManager.instance.callback_buyGold();
            }
        }

    }
    private void initsuccess_callback(string userid)
    {
        // Empty IDs and "0" are skipped, which leaves the stored UserID unchanged.
        if (string.IsNullOrEmpty(userid))
        {
            return;
        }
        if (userid.Equals("0"))
        {
            return;
        }

        PlayerPrefs.SetString("UserID", userid);
        
        if(MainUserID.instance != null)
        {
            MainUserID.instance.UpdateUserID();
        }
    }
}
