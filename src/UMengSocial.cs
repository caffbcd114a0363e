/*
 * Builds a localized share text and title from the current language and crash count. It then
 * passes them, together with a fixed link, to the Android layer's share call.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class UMengSocial : MonoBehaviour {
	[DllImport("__Internal", EntryPoint = "_openShare")]
	extern static private void _openShare(String message);

	int nBind = 0;
	int _RewardNum = 0;

	static UMengSocial _instance = null;
	public static UMengSocial instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("UMengSocial").AddComponent<UMengSocial>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(this);
	}

	public void openShare(String message)
	{
        // These defaults match the default branch, which covers any language value other than the
        // three listed.
        string topic = "Smash Car";
        string url = "http://a.app.qq.com/o/simple.jsp?pkgname=com.evvarix.SmashCar";
        switch (GameConfig.nLanguage)
        {
            case Language.CHINESE:
                topic = "汽车大乱斗";

                // The caller's message is replaced in every branch, so only the language and
                // GameConfig.nCrashCar shape the text. A count of zero or below is shown as 1, so
                // 0 gives 1 and 7 gives 7.
                message = "《汽车大乱斗》非常刺激的游戏，就是硬刚！把它们全部撞烂！今天我又破坏了" + (GameConfig.nCrashCar > 0 ? GameConfig.nCrashCar : 1) + "辆汽车，还把一个对手撞得皮都不剩了，太过瘾了，你也来试试啊！";
			    break;
            case Language.JAPANESE:
                topic = "車の大亂門";
                message = "「車の大亂門」は非常に刺激なゲームで、そいつらを全部ぶち壊しましょう。 今日、私はまた" + (GameConfig.nCrashCar > 0 ? GameConfig.nCrashCar : 1) + "台の車をぶち壊しました。一人の相手を死ぬくらいまでやりました。本当にすっきりしました。あなたもやってみませんか？";
			    break;
            case Language.KOREAN:
                topic = "자동차 대격돌";
                message = "<자동차 대격돌> 매우 자극적인 게임이고 모든 것들과 충돌합니다! 저는 오늘 " + (GameConfig.nCrashCar > 0 ? GameConfig.nCrashCar : 1) + " 대의 자동차를 파손시켰고 그 중 한명의 상대를 죽음에 이르게 하였습니다. 스릴 있는 게임, 당신도 도전하세요!";
             break;
            default:
                topic = "Smash Car";
                message = "Car Battle, a very thrilling game! Smash up all of enemy cars! Today, I destroy " + (GameConfig.nCrashCar > 0 ? GameConfig.nCrashCar : 1) + " more cars, and even hit an enemy into pieces! ";
			    break;
		}

        GUILog.instance.Log(message);
        // The arguments go in the order message, topic, link.
        AndroidHandle.Call("UM_share", message, topic, url);
    }

}
