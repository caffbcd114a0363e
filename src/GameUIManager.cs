/*
 * Scene singleton that routes gameplay events to the HUD and popups, and keeps a stack of
 * GamePopUpLayer in m_PopupList behind an occlusion overlay. Pushing slides the current top left
 * and the new layer in. Changing swaps the top and sends the old one up. Popping slides the top
 * right and recalls the previous one, or sends the last one up. Pause and resume toggle
 * Time.timeScale together with GameSystem's state. Round ends and failures add their destroyed-car
 * counts into m_DestoryEnemy.
 */
using UnityEngine;
using System.Collections;

public class GameUIManager : MonoBehaviour
{
	public GameLayer m_GameLayer;
	public PauseLayer m_PauseLayer;
	public FailLayer m_FailLayer;
	public DoneLayer m_DoneLayer;
	public RoundLayer m_RoundLayer;
	public GuideLayer m_GuideLayer;
	public RepairLayer m_RepairLayer;
	public GameShopLayer m_ShopLayer;
	public GamePropLayer m_PropLayer;

	public GameObject m_Occlusion;

	/// <summary>
	/// Works as a stack: the last element is the visible layer, and every element is a
	/// GamePopUpLayer.
	/// </summary>
	public ArrayList m_PopupList;

	//一关通关下来的车死亡没
	private uint m_DestoryEnemy;

	//单例
	private static GameUIManager _instance;

	public static GameUIManager instance {
		get {
			return _instance;
		}
	}

	void Awake ()
	{
		m_DestoryEnemy = 0;
		m_PopupList = new ArrayList ();

		// The instance property returns null until this Awake has run.
		_instance = this;
		// Only the HUD starts active; popups stay hidden until a move method activates them.
		m_GameLayer.gameObject.SetActive (true);
		m_PauseLayer.gameObject.SetActive (false);
		m_DoneLayer.gameObject.SetActive (false);
		m_FailLayer.gameObject.SetActive (false);
		m_RoundLayer.gameObject.SetActive (false);
		m_GuideLayer.gameObject.SetActive (false);
		m_RepairLayer.gameObject.SetActive (false);
		m_ShopLayer.gameObject.SetActive (false);
		m_PropLayer.gameObject.SetActive (false);
		m_Occlusion.gameObject.SetActive (false);

		//排名
		MonoSingleton<AspNet>.instance.LSK_RankOfLevel (
			MonoSingleton<AspNetSave>.instance.userID, GameConfig.nLevel);

		MonoSingleton<AspNet>.instance.LSK_RankOfGame (
			MonoSingleton<AspNetSave>.instance.userID, "global");

		// Umeng GA: Start Level
		UMengMobclick.instance.GameAnalytics_StartLevel (GameConfig.nLevel);
	}

	void Start ()
	{

	}

	public void initFullBloodStrand (float blood)
	{
		m_GameLayer.initFullBloodStrand (blood);
	}

	//玩家掉血
	public void SetBloodValue (float curblood)
	{
		if (curblood <= 0)
			curblood = 0;

		m_GameLayer.SetBloodValue (curblood);
	}

	//通关后血量显示
	public void winSetBlood (float current, float max)
	{
		m_DoneLayer.updateBlood (current, max);
	}

	public void OnPause ()
	{
		GameSystem.m_GameState = GameState.Pause;
		MainGame.Instance.AiCarsManager.PauseSound ();
		// This freezes scaled time. OnResume restores it to 1, pops the pause layer, and only then
		// sets the state back to Playing.
		Time.timeScale = 0;

		instance.pushLayer (m_PauseLayer);
	}

	public void OnResume ()
	{
		Time.timeScale = 1;
		MainGame.Instance.AiCarsManager.ContinueSound ();
		instance.popLayer ();
		GameSystem.m_GameState = GameState.Playing;
	}

	public void OnContinueRound ()
	{
		Time.timeScale = 1;
		m_GameLayer.gameObject.SetActive (true);
		MainGame.Instance.NextRound ();
		m_GameLayer.m_NPCLayer.Clean ();
	}

	//一局结束
	public void OnDone (uint destroyedCarNumber, float bloodValue, float maxBloodValue)
	{
		m_DestoryEnemy += destroyedCarNumber;

		MonoSingleton<SoundControl>.instance.PlaySound (SoundEnum.LevelUp);

		MonoSingleton<MusicControl>.instance.StopMusic ();

		MainGame.Instance.AiCarsManager.PauseSound ();

		// The state is set to GameComplete before the done layer is pushed and filled. The
		// automatic win repair is applied afterwards.
		GameSystem.m_GameState = GameState.GameComplete;
		instance.pushLayer (m_DoneLayer);
		m_DoneLayer.setValue (destroyedCarNumber, m_GameLayer.getScore (), bloodValue, maxBloodValue);

		MainGame.Instance.AddBlood (RepairType.WinAuto);
	}

	//失败
	public void OnFail (uint destroyedCarNumber)
	{
		//已经播放“继续修理”界面
		if (GameSystem.m_GameState != GameState.GameOver)
			return;

		// The method proceeds only in the GameOver state and then switches to Repair, so a second
		// call returns early.
		m_DestoryEnemy += destroyedCarNumber;

		MonoSingleton<SoundControl>.instance.PlaySound (SoundEnum.GameFail);

		MainGame.Instance.AiCarsManager.PauseSound ();

		Time.timeScale = 0;

		//让gameloop不刷新了先
		GameSystem.m_GameState = GameState.Repair;

		// The fail layer gets its values here, but the repair layer is the one pushed.
		m_FailLayer.setValue (destroyedCarNumber, m_DestoryEnemy, m_GameLayer.getScore ());
		instance.pushLayer (m_RepairLayer);
	}

	//开始游戏		
	public void OnStart ()
	{
		MainGame.Instance.AiCarsManager.ContinueSound ();
		GameSystem.m_GameState = GameState.Playing;
		MonoSingleton<MusicControl>.instance.PlayMusic (MusicEnum.Game);
	}

	//敌车数量更新
	public void updateEnamyNum (int enamyNum)
	{
		m_GameLayer.setEnemyNum (enamyNum);
	}

	//下一局
	public void ShowNextRound (int roundNumber, int enableCarNum)
	{
		// setEnemyNum runs before setEnemyCurRound, so it compares against the previous round's
		// total. With a previous total of 5 and 8 new cars, 8 > 5 leaves the label blank.
		m_GameLayer.setEnemyNum (enableCarNum);

		// The HUD round label shows one more than the number passed in, while RoundLayer receives
		// the raw number.
		m_GameLayer.setRound (roundNumber + 1);

		m_RoundLayer.ShowRound (roundNumber, enableCarNum);

		//设置当前局数车总数
		m_GameLayer.setEnemyCurRound (enableCarNum);

		instance.pushLayer (m_RoundLayer);
	}

	//更新分值
	public void OnAddGameScore (uint score)
	{
		// Score is only added while the state is Playing.
		if (GameSystem.m_GameState != GameState.Playing)
			return;

		m_GameLayer.addScore (score);
	}

	public void SetCarSpeed (float speed)
	{
		m_GameLayer.setSpeed ((int)speed);
	}

	/// <summary>
	/// Saves the level score locally and ORs the returned flag into m_bNew, so once true it stays
	/// true. It then uploads the level score, the total score and the player's location.
	/// </summary>
	public void OnPostValueToServer ()
	{
		//每关分值
		m_FailLayer.m_bNew |= MonoSingleton<AspNetSave>.instance.setScore ((int)m_GameLayer.getScore (),
			GameConfig.nLevel);

		//PopUp RankBanner
		PopUpRankBanner.instance.updateDefaultValue ();

		//每关分值 levelup
		MonoSingleton<AspNet>.instance.LSK_UpdateScoreOfLevel_LevelUp (
			MonoSingleton<AspNetSave>.instance.userID,
			GameConfig.nLevel,
			MonoSingleton<AspNetSave>.instance.getScoreOfLevel (GameConfig.nLevel));

		//每关分值 game
		MonoSingleton<AspNet>.instance.LSK_UpdateUser (
			MonoSingleton<AspNetSave>.instance.userID,
			MonoSingleton<Location>.instance.GetCountry (),
			MonoSingleton<Location>.instance.GetProvince (),
			MonoSingleton<Location>.instance.GetCity (),
			MonoSingleton<AspNetSave>.instance.getScore ());
	}

	//盟友血量变化
	public void OnNPCInitBlood (int index, float full)
	{
		m_GameLayer.m_NPCLayer.initBlood (index, full);

	}

	public void OnNPCDropBlood (int index, float offset)
	{
		m_GameLayer.m_NPCLayer.dropBlood (index, offset);
	}

	/// <summary>
	/// 进入下一个界面，介绍到下级页面
	/// </summary>
	public void pushLayer (GamePopUpLayer toLayer)
	{
		m_Occlusion.gameObject.SetActive (true);
		// With an empty stack the layer simply slides in. Otherwise the current top is moved left
		// first and stays in the list underneath.
		if (m_PopupList.Count == 0) {
			toLayer.moveLayerToCenter ();

			m_PopupList.Add (toLayer);
		} else {
			GamePopUpLayer curLayer = (GamePopUpLayer)m_PopupList [(m_PopupList.Count - 1)];
			curLayer.moveLayerToLeft ();

			toLayer.moveLayerToCenter ();
			m_PopupList.Add (toLayer);
		}
	}

	/// <summary>
	/// 修改当前页面，置换
	/// </summary>
	public void changeLayer (GamePopUpLayer toLayer)
	{
		Debug.LogError ("m_PopupList = " + m_PopupList.Count);
		Debug.LogError ("toLayer = " + toLayer);
		m_Occlusion.gameObject.SetActive (true);
		if (m_PopupList.Count == 0) {
			toLayer.moveLayerToCenter ();

			m_PopupList.Add (toLayer);
		} else {
			GamePopUpLayer curLayer = (GamePopUpLayer)m_PopupList [(m_PopupList.Count - 1)];
			Debug.LogError ("curLayer = " + curLayer);
			// The top entry is replaced before animating, so callbacks fired by the slides already
			// see the new layer.
			m_PopupList [(m_PopupList.Count - 1)] = toLayer;

			curLayer.moveLayerToUpper ();
			toLayer.moveLayerToCenter ();
		}
	}

	/// <summary>
	/// 退出页面
	/// </summary>
	public void popLayer ()
	{
		// An empty stack only needs the overlay hidden.
		if (m_PopupList.Count == 0) {
			m_Occlusion.gameObject.SetActive (false);
			return;
		}

		// The last layer is removed before sliding up. Its finish callback then finds the list
		// empty and hides the overlay.
		if (m_PopupList.Count == 1) {
			GamePopUpLayer curLayer = (GamePopUpLayer)m_PopupList [(m_PopupList.Count - 1)];
			m_PopupList.RemoveAt (m_PopupList.Count - 1);
			curLayer.moveLayerToUpper ();
			return;
		}

		// The previous layer returns through moveLayerToCenter, so its initLayer runs again.
		if (m_PopupList.Count > 1) {
			GamePopUpLayer curLayer = (GamePopUpLayer)m_PopupList [(m_PopupList.Count - 1)];
			GamePopUpLayer preLayer = (GamePopUpLayer)m_PopupList [(m_PopupList.Count - 2)];
			m_PopupList.RemoveAt (m_PopupList.Count - 1);
			curLayer.moveLayerToRight ();
			preLayer.moveLayerToCenter ();
		}
	}

	//向上动画完后触发，若已无页面则把阴影关掉
	public void callback_upperLayer ()
	{
		// If a layer was pushed while the upward slide ran, the list is not empty and the overlay
		// stays on.
		if (m_PopupList.Count == 0) {
			m_Occlusion.gameObject.SetActive (false);
		}
	}

	public void callback_buyGold ()
	{
		m_ShopLayer.callback_buyGold ();
	}

	public void callback_relive ()
	{
		m_RepairLayer.callback_vedio ();
	}
}
