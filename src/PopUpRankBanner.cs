/*
 * Shows the leaderboard banner, which slides up from the bottom edge of the screen in one of three
 * modes, and can count a rank label down when a finished level raised the player's rank.
 * updateDefaultValue stores the rank from before the level, and showLayer reads the new rank, so a
 * rise can only show if the earlier rank was stored first. The post button turns on
 * AspNetSave.instance.enablePost. Closing slides the banner down and, once that tween ends, opens
 * PopUpRank_Cover in the main and in-game modes. Tween callbacks and the repeating tick are named
 * by string, so renaming callback_showlayerRankUp, callback_hidelayer or rankup breaks them
 * without a compile error.
 */
using UnityEngine;

/// <summary>
/// 排行榜头部横幅部分
/// </summary>

public class PopUpRankBanner : MonoBehaviour {

	//横幅进入状态
	public enum RankBannerType
	{
		LevelUpAuto = 0,
		OpenInMain = 1,
		OpenInGame = 2,
	}

	/********************************/
	//横幅一共3种用法
	//1）关卡完成时，自动普及一次排行榜并跳转
	//2）主界面打开，1级以上，未过广告，打开
	//3）游戏界面内，排名提高时，打开
	//【1】排名横幅打开时，将排行榜数据请求一遍
	//【2】执行完展示横幅命令1次后，再次命令横幅显示无效
	//【3】特殊的排行榜带动画效果

	//分享（打分）-----[1]
	//关闭横幅，打开排名页（打开时请求自定义名字）------非动画-----[2]
	//关闭横幅，打开排名横幅（展现自身排名上升数值）------动画-----[3]
	/*********************************/



	//时间
	const float TIME = 0.2F;

	/// <summary>
	/// Mode passed to the latest showLayer call; OnPost and callback_hidelayer branch on it.
	/// </summary>
	RankBannerType m_RankBannerType;


	/// <summary>
	/// Full-screen backdrop that closes the banner when tapped. Only OpenInMain activates and fades
	/// it in, so in the other modes the banner is closed through OnPost.
	/// </summary>
	public BoxCollider m_BoxColliderColse;


	//横幅和遮挡
	public GameObject m_gameObjectBanner;

	//分享界面和升级界面
	public GameObject m_GameObjectRankUp;
	public UIButton m_ButtonShare;
	public UILabel m_LabelRank;

	public GameObject m_GameObjectPost;
	public UIButton m_ButtonPost;
	public UISprite m_SpritePost;

	//排名上升界面缓动
	int speed;
	/// <summary>
	/// Value shown during the count-up; speed is how much it drops on each tick.
	/// </summary>
	int rankcur;


	private static PopUpRankBanner _instance;
	public static PopUpRankBanner instance
	{
		get{
			return _instance;
		}
	}

	/// <summary>
	/// int.MaxValue marks a rank that is not yet known, and both ranks must be known before a rise
	/// is animated.
	/// </summary>
	int m_RankLevelLast = int.MaxValue;
	int m_RankLevelCur = int.MaxValue;


	void Awake()
	{
		_instance = this;
		//"关闭"
		UIEventListener.Get (m_ButtonShare.gameObject).onClick += OnShare;
		UIEventListener.Get (m_ButtonPost.gameObject).onClick += OnPost;
		UIEventListener.Get (m_BoxColliderColse.gameObject).onClick += OnColse;
		
		// Banner and backdrop start hidden and appear only through showLayer.
		m_BoxColliderColse.gameObject.SetActive (false);
		m_gameObjectBanner.SetActive (false);;
	}
	void OnShare(GameObject obj)
	{
		Debug.LogError ("这里需要调用分享");
	}
	void OnPost(GameObject obj)
	{
		// Set before closing so that callback_hidelayer, which runs when the slide-out ends, sees
		// it and opens the cover.
		AspNetSave.instance.enablePost = true;
		switch (m_RankBannerType) {
		case RankBannerType.OpenInMain:
			OnColse(null);
			break;
		case RankBannerType.OpenInGame:
			OnColse(null);
			break;
		case RankBannerType.LevelUpAuto:
			if(m_RankLevelCur != int.MaxValue && m_RankLevelLast != int.MaxValue)
			{
				int diffRank = m_RankLevelLast - m_RankLevelCur;
				if(diffRank>0)
				{
					// The count-up takes about 30 ticks: from 500 to 200 the gap is 300, so speed
					// is 10. A gap of 20 gives 0, raised to 1, so that run takes 20 ticks.
					speed = diffRank/30;
					if(speed<1)
					{
						speed = 1;
					}
					m_LabelRank.text = string.Empty + m_RankLevelLast;
					rankcur = m_RankLevelLast;
					m_GameObjectRankUp.SetActive(true);
					m_GameObjectPost.SetActive(false);
					// Starts the count-up in place, without closing or sliding the banner again.
					callback_showlayerRankUp();
				}
				else{
					// For LevelUpAuto, callback_hidelayer opens nothing more, so the banner just
					// slides away.
					OnColse(null);
				}
			}
			else
			{
				OnColse(null);
			}
			break;
		}
	}

	void OnColse(GameObject obj)
	{
		UIRoot uiRoot = transform.root.GetComponent<UIRoot> ();

		// The hidden spot is 90 below the bottom edge of the screen: with activeHeight 640 the
		// target y is -320 - 90 = -410.
		TweenPosition tween = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, -uiRoot.activeHeight / 2 - 90, 0));
		tween.eventReceiver = null;

		TweenAlpha.Begin (m_BoxColliderColse.gameObject, TIME, 0);
		// callback_hidelayer runs when the slide-out finishes, not at once.
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "callback_hidelayer";
	}

	public void updateDefaultValue()
	{
		// Rank before the level. The current rank is cleared so that a value left from an earlier
		// level cannot produce a false rise.
		m_RankLevelLast = AspNetSave.instance.getRankOfLevel (GameConfig.nLevel);
		m_RankLevelCur =  int.MaxValue;
	}

	/// <summary>
	/// 展示横幅
	/// 有2种方式，带动画和不带动画
	/// 受到登录反馈后，才能向下执行
	/// </summary>
	public void showLayer(RankBannerType type)
	{



		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
		m_RankBannerType = type;


		switch (type) {

		case RankBannerType.OpenInMain:

			m_gameObjectBanner.SetActive(true);
			
			UIRoot uiRoot_ing_1 = transform.root.GetComponent<UIRoot> ();
			// Starts below the bottom edge and slides to 100 above it: with activeHeight 640 it
			// moves from -410 to -220.
			m_gameObjectBanner.transform.localPosition = new Vector3 (0, -uiRoot_ing_1.activeHeight / 2 - 90, 0);
			TweenPosition tween_1 = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, -uiRoot_ing_1.activeHeight / 2 +90+10, 0));
			tween_1.from = new Vector3 (0, -uiRoot_ing_1.activeHeight / 2 - 90, 0);
			tween_1.eventReceiver = null;
			
			m_BoxColliderColse.gameObject.SetActive (true);
			// Alpha is reset to 0 first, so the fade always starts fully transparent, even when
			// the banner is reopened in the middle of a fade.
			m_BoxColliderColse.GetComponent<UISprite>().alpha = 0;
			TweenAlpha tweenalpha = TweenAlpha.Begin (m_BoxColliderColse.gameObject, TIME, 1f);
			tweenalpha.from = 0;
			tween_1.eventReceiver = null;
			
			m_GameObjectRankUp.SetActive(false);
			m_GameObjectPost.SetActive(true);
			

			break;

		case RankBannerType.OpenInGame:
			m_gameObjectBanner.SetActive(true);
			UIRoot uiRoot_ing_2 = transform.root.GetComponent<UIRoot> ();
			m_gameObjectBanner.transform.localPosition = new Vector3 (0, -uiRoot_ing_2.activeHeight / 2 - 90, 0);
			TweenPosition tween_2 = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, -uiRoot_ing_2.activeHeight / 2 +90+10, 0));
			tween_2.from = new Vector3 (0, -uiRoot_ing_2.activeHeight / 2 - 90, 0);
			tween_2.eventReceiver = null;

			m_GameObjectRankUp.SetActive(false);
			m_GameObjectPost.SetActive(true);

			break;
		case RankBannerType.LevelUpAuto:
			// Before posting is enabled, the banner offers the post button; after that, it shows
			// the rank rise instead.
			if(!AspNetSave.instance.enablePost)
			{
				m_gameObjectBanner.SetActive(true);
				UIRoot uiRoot_ing_3 = transform.root.GetComponent<UIRoot> ();
				m_gameObjectBanner.transform.localPosition = new Vector3 (0, -uiRoot_ing_3.activeHeight / 2 - 90, 0);
				TweenPosition tween_3 = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, -uiRoot_ing_3.activeHeight / 2 +90+10, 0));
				tween_3.from = new Vector3 (0, -uiRoot_ing_3.activeHeight/ 2 - 90, 0);
				tween_3.eventReceiver = null;
				
				m_GameObjectRankUp.SetActive(false);
				m_GameObjectPost.SetActive(true);
			}
			else

			{
				// New rank after the level, compared with the one stored by updateDefaultValue.
				m_RankLevelCur = AspNetSave.instance.getRankOfLevel (GameConfig.nLevel);
				Debug.LogError(" m_RankLevelCur ="+m_RankLevelCur);
				Debug.LogError(" m_RankLevelLast ="+m_RankLevelLast);

				// With no rise, or with either rank unknown, nothing is shown.
				if(m_RankLevelCur != int.MaxValue && m_RankLevelLast != int.MaxValue)
				{
					int diffRank = m_RankLevelLast - m_RankLevelCur;
					if(diffRank>0)
					{
						speed = diffRank/30;
						if(speed<1)
						{
							speed = 1;
						}
						m_LabelRank.text = string.Empty + m_RankLevelLast;
						rankcur = m_RankLevelLast;


						m_gameObjectBanner.SetActive(true);
						UIRoot uiRoot_ing_4 = transform.root.GetComponent<UIRoot> ();
						m_gameObjectBanner.transform.localPosition = new Vector3 (0, -uiRoot_ing_4.activeHeight / 2 - 90, 0);
						TweenPosition tween_4 = TweenPosition.Begin (m_gameObjectBanner, TIME, new Vector3 (0, -uiRoot_ing_4.activeHeight / 2 +90+10, 0));
						tween_4.from = new Vector3 (0, -uiRoot_ing_4.activeHeight/ 2 - 90, 0);
						// The counter starts only once the slide-in has finished.
						tween_4.eventReceiver = gameObject;
						tween_4.callWhenFinished = "callback_showlayerRankUp";

						m_GameObjectRankUp.SetActive(true);
						m_GameObjectPost.SetActive(false);
					}
				}
			}
			break;
        }
	}


	void callback_showlayerRankUp()
	{
		// First tick after 0.1 s, then every 0.05 s until rankup cancels it.
		InvokeRepeating("rankup",0.1f,0.05f);
	}

	void callback_hidelayer()
	{
		m_BoxColliderColse.gameObject.SetActive (false);
		// Only the main and in-game modes go on to the cover; LevelUpAuto just hides.
		if (AspNetSave.instance.enablePost) {
			switch (m_RankBannerType) {
			case RankBannerType.OpenInMain:
				PopUpRank_Cover.instance.showLayer (m_RankBannerType);
				break;
			case RankBannerType.OpenInGame:
				PopUpRank_Cover.instance.showLayer (m_RankBannerType);
				break;
			}
		}
	}

	void rankup()
	{
		rankcur -= speed;
		// Clamps so the last tick lands exactly on the new rank even when speed does not divide
		// the gap, for example 200 minus 7s stopping at 193.
		if(rankcur<=m_RankLevelCur)
		{
			rankcur = m_RankLevelCur;		
			CancelInvoke("rankup");
		}
		m_LabelRank.text = string.Empty + rankcur;
	}
}
