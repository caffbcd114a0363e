/*
 * Gives Unity code a lazily created handle to the current Android activity and forwards Java
 * method calls to it; off Android, or with no activity, calls do nothing and typed calls return
 * the type's default. ExampleRank uses the saved userID in Awake to choose between two AspNet user
 * calls, then draws test buttons that request rankings, store and send a random score, and open
 * rank banners.
 */
using UnityEngine;

public class AndroidHandle
{
	AndroidJavaClass _AndroidClass;
	AndroidJavaObject _AndroidObj;
	
	private static AndroidHandle _instance;
	/// <summary>
	/// Private, so the only instance comes from the instance property; on other platforms both
	/// fields stay null.
	/// </summary>
	private AndroidHandle()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			_AndroidClass = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
			_AndroidObj = _AndroidClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	public static AndroidHandle instance
	{
		get
		{
			// Created on first access, with no locking.
			if(_instance == null)
			{
				_instance = new AndroidHandle();
			}
			return _instance;
		}
	}
	
	public static void Call(string callMethod)
	{
		// Both checks are needed, since a null activity would otherwise throw on Call.
		if (Application.platform == RuntimePlatform.Android && instance.obj != null) 
		{
			instance.obj.Call(callMethod);
		}
	}
	
	public static void Call(string callMethod, params object[] args)
	{
		if (Application.platform == RuntimePlatform.Android && instance.obj != null) 
		{
			instance.obj.Call(callMethod, args);
		}
	}
	
	public static ReturnType Call<ReturnType>(string callMethod)
	{
		if (Application.platform == RuntimePlatform.Android && instance.obj != null) 
		{
			return instance.obj.Call<ReturnType>(callMethod);
		}
		// Off Android this gives 0 for int or null for string, which callers cannot tell from a
		// real Java result.
		return default(ReturnType);
	}
	
	public static ReturnType Call<ReturnType>(string callMethod, params object[] args)
	{
		if (Application.platform == RuntimePlatform.Android && instance.obj != null) 
		{
			return instance.obj.Call<ReturnType>(callMethod, args);
		}
		return default(ReturnType);
	}
	
	public AndroidJavaObject obj
	{
		get
		{
			return _AndroidObj;
		}
	}
};


public class ExampleRank : MonoBehaviour
{	
	void Awake()
	{		
		DeviceInfo.instance.getAddress();

		Debug.LogError("AspNetSave.instance.userID = "+AspNetSave.instance.userID);
		// A saved userID of 0 is taken to mean no user exists yet.
		if(AspNetSave.instance.userID == 0)
		{
			AspNet.instance.LSK_GenerateUser();
		}
		// 存在过用户
		else
		{
			AspNet.instance.LSK_CheckUser(AspNetSave.instance.userID);
		}
	}
	
    void Start()
    {
	}
	
	// Update is called once per frame
    void Update()
    {
	}
	
 	void OnGUI()
    {
		// 点击这个按钮，等数据从服务器拿到后，进入游戏。
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.1f, 200, 30), "进入游戏"))
		{
			// Both requests use the saved userID and are sent on each click.
			AspNet.instance.LSK_RankOfLevel(AspNetSave.instance.userID, GameConfig.nLevel);
			AspNet.instance.LSK_RankOfGame(AspNetSave.instance.userID, "global");
		}
		
		// 通过游戏
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.2f, 200, 30), "游戏过关,得分随机"))
		{
			// The integer Random.Range excludes its maximum, so scores run from 0 to 999998.
			int scoreRand = Random.Range(0, 999999);
			// Stored first so that getScoreOfLevel below reads this value back.
			AspNetSave.instance.setScore(scoreRand, GameConfig.nLevel);
			
			// 设置默认值，这点很重要（如果在过关时，不先设置的话，有可能会不显示）。
			PopUpRankBanner.instance.updateDefaultValue();
			
			// 分级
			AspNet.instance.LSK_UpdateScoreOfLevel_LevelUp(AspNetSave.instance.userID, GameConfig.nLevel, AspNetSave.instance.getScoreOfLevel(GameConfig.nLevel));
			// 全局
			AspNet.instance.LSK_UpdateUser(AspNetSave.instance.userID, 
											Location.instance.GetCountry(), 
											Location.instance.GetProvince(),
											Location.instance.GetCity(), 
											AspNetSave.instance.getScore());
		}
		
		// 显示排行上升图片
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.3f, 200, 30), "排名上升！！！"))
		{
			PopUpRankBanner.instance.showLayer(PopUpRankBanner.RankBannerType.LevelUpAuto);
		}
		
		// 点击查看该用户的排行榜。
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.4f, 200, 30), "(主界面 - 点击排行榜)"))
		{
			// Same cover layer as the next button, differing only in the banner type passed.
			PopUpRank_Cover.instance.showLayer(PopUpRankBanner.RankBannerType.OpenInMain);
		}
		
		// 点击查看该用户的排行榜。
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.5f, 200, 30), "(游戏中 - 点击排行榜)"))
		{
			PopUpRank_Cover.instance.showLayer(PopUpRankBanner.RankBannerType.OpenInGame);
		}
    }
}
