/*
 * Runs the win popup. setValue saves and uploads the level score, may unlock the next level,
 * credits the kill reward and fills the labels. Two timed loops then run in order: addCurEnemy
 * counts destroyed cars up every 0.3 s, and once it reaches the total it starts addGold, which
 * moves the bonus into the coin label in steps while flying coin icons. Update eases the health
 * bar up toward a target that setValue or updateBlood sets. isBuy, reset in initLayer, hides the
 * buy button after one repair purchase.
 */
using UnityEngine;

public class DoneLayer : GamePopUpLayer {

	//UI
	public UIButton m_ButtonBuy;
	public UIButton m_ButtonMenu;
	public UIButton m_ButtonNext;
	public UILabel m_LabelPrice;
	public UILabel m_LabelIcon;
	public UILabel m_LabelSocre;
	public UILabel m_LabelIconAdd;
	public UILabel m_LabelEnemy;

	/// <summary>
	/// Coin icons reused in turn by addGold; setValue hides them all first, and addGold needs at
	/// least one entry.
	/// </summary>
	public IconActive[] m_iconActives;
	
	//bloodInfo
	public UIProgressBar m_ProgressBar;
	public UILabel m_LabelBlood;
	/// <summary>
	/// Health the bar climbs toward; m_CurBloodValue below is what the bar shows.
	/// </summary>
	private float m_TargetbloodValue;
	private float m_MaxBloodValue;
	private float m_CurBloodValue;

	//countIcon
	private uint m_CrashEnemy;
	private uint m_CurEnemy;

	private uint m_AddIcon;
	private uint m_TotleIcon;
	
	/// <summary>
	/// Slot in m_iconActives that the next addGold tick uses.
	/// </summary>
	private uint iconIndex;
	/// <summary>
	/// Coins moved from the bonus label to the total on each addGold tick.
	/// </summary>
	private uint iconSpeed;

	//buy
	private bool isBuy;

	


	void Awake() {
		UIEventListener.Get (m_ButtonBuy.gameObject).onClick = OnBuy;
		UIEventListener.Get (m_ButtonMenu.gameObject).onClick = OnQuit;
		UIEventListener.Get (m_ButtonNext.gameObject).onClick = OnNext;

		// Set once here, so the price shown is the WinBuy entry when the layer wakes.
		m_LabelPrice.text = GameTools.numberToString((uint)GameData.instance.getRepairData(RepairType.WinBuy).nPrice);
	}
	
	void OnBuy(GameObject obj) {
		if (GoldManager.instance.useGold((uint)GameData.instance.getRepairData(RepairType.WinBuy).nPrice) == true) {
			// The local total drops by the same price only when useGold succeeds, so the label
			// matches without a new read.
			m_TotleIcon = m_TotleIcon - (uint)GameData.instance.getRepairData(RepairType.WinBuy).nPrice;
			m_LabelIcon.text = GameTools.numberToString(m_TotleIcon);
			callback_Buy();
			
			UMengMobclick.instance.GameAnalytics_Buy("修复血量",1, GameData.instance.getRepairData(RepairType.WinBuy).nPrice);
			UMengMobclick.instance.GameAnalytics_Use("修复血量", 1, GameData.instance.getRepairData(RepairType.WinBuy).nPrice);
		} else {
			WarnPanel.WARN();
		}
	}

	void OnQuit(GameObject obj) {
		MainUIManager.mState = MainUIManager.MainUIState.ChoiceCar;
		GameTools.LoadLevel (SceneName.nMain);
	}

	void OnNext(GameObject obj) {
		GameUIManager.instance.popLayer ();
		GameUIManager.instance.OnContinueRound ();

		// Cancelling stops the count-up loops from touching this layer after it is popped.
		if (IsInvoking("addCurEnemy")) {
			CancelInvoke("addCurEnemy");
		}
		
		if (IsInvoking("addGold")) {
			CancelInvoke("addGold");
		}
	}
	
	void Start () {
		
	}

	void Update() {
		if (m_TargetbloodValue > m_CurBloodValue) {
			// (target - cur) / |target - cur| is +1 whenever this branch runs, so the bar climbs
			// one unit per frame; from 40 to 45 takes five frames.
			m_CurBloodValue += (m_TargetbloodValue - m_CurBloodValue)/Mathf.Abs(m_TargetbloodValue - m_CurBloodValue);
			
			// Caps the shown value at the maximum even when the target lies above it.
			m_CurBloodValue = Mathf.Min(m_CurBloodValue, m_MaxBloodValue);
			
			m_LabelBlood.text = (int)m_CurBloodValue+"/"+ (int)m_MaxBloodValue;
			m_ProgressBar.value = m_CurBloodValue/m_MaxBloodValue;
		}
	}

	public void setValue(uint destroyedCarNumber, uint allScore, float bloodValue, float maxBloodValue) {
		GameConfig.nCrashCar += (int)destroyedCarNumber;
		MonoSingleton<AspNetSave>.instance.setScore((int)allScore, GameConfig.nLevel);//全部得分
		
		MonoSingleton<AspNet>.instance.LSK_UpdateScoreOfLevel (MonoSingleton<AspNetSave>.instance.userID, GameConfig.nLevel, MonoSingleton<AspNetSave>.instance.getScoreOfLevel(GameConfig.nLevel));
		MonoSingleton<AspNet>.instance.LSK_UpdateUser (MonoSingleton<AspNetSave>.instance.userID, MonoSingleton<Location>.instance.GetCountry(), MonoSingleton<Location>.instance.GetProvince(), MonoSingleton<Location>.instance.GetCity(),MonoSingleton<AspNetSave>.instance.getScore());

		// The next level opens only while it is still locked, nLevel is negative, and the saved
		// score for this level reaches that level's nUnlockScore.
		if (GameConfig.nLevel < 0 && GameSave.instance.GetLevelState(GameConfig.nLevel+1) == GameSave.LevelState.Lock) {
			if(MonoSingleton<AspNetSave>.instance.getScoreOfLevel(GameConfig.nLevel) >= GameData.instance.getSpaceData(GameConfig.nLevel+1).nUnlockScore) {
				GameSave.instance.setLevelUnLock(GameConfig.nLevel+1);
			}
		}

		// Read before addGold below credits 30 per car. The label therefore starts at the old
		// total, and the addGold ticks add the bonus on screen. For example, 4 cars give 120 gold.
		m_TotleIcon = GoldManager.instance.totleGold;
		for (int i=0; i<m_iconActives.Length; i++) {
			m_iconActives[i].gameObject.SetActive(false);
		}

		m_CrashEnemy = destroyedCarNumber;
		m_CurEnemy = 0;
		m_AddIcon = 0;
		if (m_CrashEnemy > 0) {
			// Runs every 0.3s after a 1s delay. When the count is zero, no counting starts and the
			// coin label stays at "+0".
			InvokeRepeating("addCurEnemy",1f,0.3f);
		}

		iconSpeed = 0;
		//destroyedCar
		m_LabelEnemy.text = "x"+m_CurEnemy;
		
		//bloodInfo
		m_TargetbloodValue = bloodValue;
		m_MaxBloodValue = maxBloodValue;
		// The current value starts at the target, so Update animates only after updateBlood raises
		// it.
		m_CurBloodValue = m_TargetbloodValue;
		
		m_LabelBlood.text = (int)m_CurBloodValue+"/"+ (int)m_MaxBloodValue;
		m_ProgressBar.value = m_CurBloodValue/m_MaxBloodValue;
		//getIcon
		m_LabelIconAdd.text = "+"+ m_AddIcon;
		m_LabelIcon.text = GameTools.numberToString(m_TotleIcon);
		//score
		m_LabelSocre.text = GameTools.numberToString(allScore);


		//加奖励金币
		GoldManager.instance.addGold(destroyedCarNumber * 30);

		// The buy button shows only if nothing has been bought yet and health is below the
		// maximum.
		if (isBuy) {
			m_ButtonBuy.gameObject.SetActive(false);
		} else {
			if (m_TargetbloodValue >= m_MaxBloodValue) {
				m_ButtonBuy.gameObject.SetActive(false);
			} else {
				m_ButtonBuy.gameObject.SetActive(true);
			}
		}
	}
	
	void addCurEnemy() {
		m_CurEnemy ++;
		
		Debug.LogError("m_CurEnemy = "+ m_CurEnemy);
		
		m_LabelEnemy.text = "x"+m_CurEnemy;
		
		// Running bonus, 30 per counted car; at the third car the label reads +90.
		m_AddIcon = m_CurEnemy * 30;
		m_LabelIconAdd.text = "+"+m_AddIcon;
		
		MonoSingleton<SoundControl>.instance.PlaySound(SoundEnum.Star);
		if (m_CurEnemy == m_CrashEnemy) {
			CancelInvoke("addCurEnemy");
			
			UMengMobclick.instance.GameAnalytics_Bonus((int)m_AddIcon,0);
			
			iconIndex = 0;
			
			// Integer tenth of the bonus. Because the bonus is 30 per car, this is exactly 3 per
			// car (4 cars: 120 / 10 = 12), so addGold empties it in ten ticks.
			iconSpeed = m_AddIcon/10;
			
			if (iconSpeed < 1) {
				iconSpeed = 1;
			}
			
			
			InvokeRepeating("addGold",1f,0.05f);
			
		}
	}

	void addGold() {
		MonoSingleton<SoundControl>.instance.PlaySound(SoundEnum.Gold);
		// Each tick takes an exact tenth, so the uint reaches 0 on the tenth tick and does not
		// wrap.
		m_AddIcon -= iconSpeed;
		m_TotleIcon += iconSpeed;
		
		m_iconActives[iconIndex].gameObject.SetActive(true);
		// Each icon restarts at (0,213,0) and tweens over 0.1 s to (210,94,0), then calls Finish
		// on itself.
		m_iconActives[iconIndex].transform.localPosition = new Vector3(0,213,0);
		TweenPosition tweenPosition = TweenPosition.Begin(m_iconActives[iconIndex].gameObject,0.1f,new Vector3(210,94,0));
		tweenPosition.eventReceiver = m_iconActives[iconIndex].gameObject;
		tweenPosition.callWhenFinished = "Finish";
		
		iconIndex++;
		if (iconIndex >= m_iconActives.Length) {
			iconIndex = 0;
		}
		
		// For a uint, "<= 0" only matches 0.
		if (m_AddIcon <= 0) {
			CancelInvoke("addGold");
		}
		
		m_LabelIconAdd.text = "+"+ m_AddIcon;
		m_LabelIcon.text = GameTools.numberToString(m_TotleIcon);
	}
	
	public void updateBlood(float bloodValue, float maxBloodValue) {
		// Only the target and the maximum change here; Update animates the bar toward them over
		// the following frames.
		m_TargetbloodValue = bloodValue;
		m_MaxBloodValue = maxBloodValue;
		if (isBuy) {
			m_ButtonBuy.gameObject.SetActive(false);
		} else {
			if (m_TargetbloodValue >= m_MaxBloodValue) {
				m_ButtonBuy.gameObject.SetActive(false);
			} else {
				m_ButtonBuy.gameObject.SetActive(true);
			}
		}
	}
	
	public void callback_Buy() {
		// Set before health is added, so updateBlood hides the buy button until initLayer clears
		// the flag.
		isBuy = true;
		MainGame.Instance.AddBlood (RepairType.WinBuy);
	}

	public override void initLayer() {
		UMengMobclick.instance.GameAnalytics_FinishLevel (GameConfig.nLevel);
		// Re-enables buying each time the layer is prepared.
		isBuy = false;
	}

	public override void layerToCenterFinish() {
	}
}
