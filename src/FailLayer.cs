/*
 * Runs the fail popup. setValue credits 30 gold per destroyed car, reports that bonus, saves the
 * score while tracking whether it is a new record, and may unlock the next level. initLayer then
 * fills the labels from the values setValue stored, so setValue has to come first.
 * layerToCenterFinish plays the record badge animation when a record was set. The buttons go to
 * the main scene in a chosen state, open the prop layer, the leaderboard or sharing.
 */
using UnityEngine;

public class FailLayer : GamePopUpLayer {

	//UI
	public UIButton m_ButtonSpace;
	public UIButton m_ButtonMenu;
	public UIButton m_ButtonRetry;
	public UIButton m_ButtonLeaderboard;
	public UIButton m_ButtonShare;
	public UILabel m_LabelScore;
	public UILabel m_LabelGoldIcon;
	public UILabel m_LabelEnemy;
	/// <summary>
	/// Badge shown in layerToCenterFinish if m_bNew is set; this class only ORs into m_bNew and
	/// never clears it.
	/// </summary>
	public GameObject m_NewRecord;

	//记录成绩
	public bool m_bNew;
	
	//来源
	private uint m_AlldestoryEnemy;
	private uint m_CurEnemy;
	private uint m_AllScore;

	void Awake() {
		UIEventListener.Get (m_ButtonSpace.gameObject).onClick = OnSpace;
		UIEventListener.Get (m_ButtonMenu.gameObject).onClick = OnQuit;
		UIEventListener.Get (m_ButtonLeaderboard.gameObject).onClick = OnLeaderboard;
		UIEventListener.Get (m_ButtonShare.gameObject).onClick = OnShare;
		UIEventListener.Get (m_ButtonRetry.gameObject).onClick = OnRetry;


	}

	/// <summary>
	/// Stores the totals that initLayer later displays, so it must run before initLayer.
	/// </summary>
	public void setValue(uint destroyedCarNumber, uint alldestoryEnemy, uint allScore) {
		GameConfig.nCrashCar += (int)destroyedCarNumber;
		m_AlldestoryEnemy = alldestoryEnemy;
		m_AllScore = allScore;
		//获取了多少金币
		GoldManager.instance.addGold(destroyedCarNumber*30);
		
		// The count is cast to int before the multiply; 5 cars report a bonus of 150.
		UMengMobclick.instance.GameAnalytics_Bonus((int)destroyedCarNumber*30,0);

		// setScore returns whether this score is a new record; the save at the car's death
		// (GameUIManager.OnPostValueToServer) counts too. That result controls the record badge animation.
		m_bNew |= MonoSingleton<AspNetSave>.instance.setScore((int)allScore, GameConfig.nLevel);

		//解锁关卡
		if (GameConfig.nLevel < 0 && GameSave.instance.GetLevelState(GameConfig.nLevel+1) == GameSave.LevelState.Lock) {
			// The next level opens only while it is locked, nLevel is negative, and the saved
			// score meets that level's nUnlockScore.
			if(MonoSingleton<AspNetSave>.instance.getScoreOfLevel(GameConfig.nLevel) >= GameData.instance.getSpaceData(GameConfig.nLevel+1).nUnlockScore) {
				GameSave.instance.setLevelUnLock(GameConfig.nLevel+1);
			}
		}
	}

	void OnRetry(GameObject obj) {
		// Retry opens the prop layer instead of loading a scene.
		GameUIManager.instance.pushLayer (GameUIManager.instance.m_PropLayer);
	}

	void OnSpace(GameObject obj) {
		MainUIManager.mState = MainUIManager.MainUIState.Space;
		GameTools.LoadLevel (SceneName.nMain);
	}

	void OnQuit(GameObject obj) {
		MainUIManager.mState = MainUIManager.MainUIState.ChoiceCar;
		GameTools.LoadLevel (SceneName.nMain);
	}

	void OnLeaderboard(GameObject obj) {
		PopUpRank_Cover.instance.showLayer (PopUpRankBanner.RankBannerType.OpenInGame);
	}

	void OnShare(GameObject obj) {
		Debug.Log ("------------------------- 打开分享----------------------------");
		UMengSocial.instance.openShare (string.Empty);
	}

	void Start () {
		
	}

	void Update () {
		
	}

	public void showLayer() {
		UMengMobclick.instance.GameAnalytics_FailLevel (GameConfig.nLevel);
		// The KGFMapSystem object, if found, is deactivated before the popup appears.
		GameObject mapSystem = GameObject.Find ("KGFMapSystem");
		if (mapSystem) {
			mapSystem.SetActive(false);
		}

		gameObject.SetActive (true);
	}

	public void hideLayer() {

		gameObject.SetActive (false);
	}

	public override void initLayer() {
		m_NewRecord.SetActive (false);
		m_CurEnemy = 0;

		m_LabelScore.text = GameTools.numberToString (m_AllScore);
		// Shows the all-rounds count passed to setValue, not only this round's cars.
		m_LabelEnemy.text = "x"+m_AlldestoryEnemy;

		// Read after setValue's addGold, so the label already includes the bonus.
		m_LabelGoldIcon.text = GameTools.numberToString(GoldManager.instance.totleGold);

		PopUpRankBanner.instance.showLayer (PopUpRankBanner.RankBannerType.LevelUpAuto);
	}
	public override void layerToCenterFinish() {
		if (m_bNew) {
			m_NewRecord.SetActive(true);
			// The badge starts at four times its size and shrinks to normal over TIME from the
			// base class, then plays the record sound.
			m_NewRecord.transform.localScale = new Vector3(4, 4, 4);
			TweenScale scale =TweenScale.Begin(m_NewRecord, TIME, Vector3.one);
			scale.eventReceiver = gameObject;
			scale.callWhenFinished = "playerNewRecordSound";
		}
	}

	void playerNewRecordSound() {
		MonoSingleton<SoundControl>.instance.PlaySound(SoundEnum.NewRecord);
	}
}
