/*
 * Runs the round-based match. Awake spawns the chosen player car and sets up input and the camera.
 * Start builds the AI manager from the level's round table, creates round zero's cars, then plays
 * the intro or calls StartGame. Update polls GameSystem's shared state every frame: it mutes
 * engines while Waiting or GameComplete and updates the UI while Playing. It switches to GameOver
 * when the player's health runs out, or to GameComplete when the manager reports the round done.
 * NextRound advances the index and rebuilds the AI cars. Result screens are shown through delayed
 * Invoke calls.
 */
using UnityEngine;


using EVP;

public class MainGame : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it stays null before then, and the last MainGame to awake wins.
	/// </summary>
	private static MainGame instance = null;
	public static MainGame Instance{
		get {
			return instance;
		}
	}
	//AI车管理器
	AICarsManager m_aiCarsManager;
	//AI车生成组
	AICarCreateGroup m_AICarCreateGroup;

	//载入摄制车辆
	public GameObject[] ChoiseCars;
	//载入摄制车辆生成位置
	public Transform CreateCarPosition;
	//玩家生成车辆
	public GameObject PlayerCar_GameObject;
	//玩家车辆
	private PlayerCar m_PlayerCar;
	//玩家车辆驱动
	public EVP.VehicleController _vehicleController;
	public EVP.VehicleController CarVehicleController {
		get {
			return _vehicleController;
		}
		set {
			_vehicleController = value;
		}
	}

	public FollowCamera followCamera;

	public ProFlareBatch m_ProFlareBatch;

	VehicleMobileInput _vehicleMobileInput;

	//地图系统
	private KGFMapSystem m_KGFMapSystem;

	//当前回合索引
	private int currentRoundIndex = 0;

	public AICarsManager AiCarsManager{
		get {
			return m_aiCarsManager;
		}
		set { 
			m_aiCarsManager = value;
		}
	}
	public AICarCreateGroup AiCarCreateGroup{
		get {
			return m_AICarCreateGroup;
		}
	}

	//AiCar驱动给予的指令
	GameInput _gameInput;
	public GameInput gameInput
	{
		get {
			return _gameInput;
		}
	}

	//AiCar亲自死亡数量
	private uint m_destroyedAICarNumber;
	public uint DestroyedAICarNumber {
		get {
			return m_destroyedAICarNumber;
		}
		set {
			m_destroyedAICarNumber = value;
		}
	}

	private AudioClip startEngine;

	float dpi = 96;
	void Awake()
	{
		instance = this;

		dpi = Screen.dpi;

		_vehicleMobileInput = GetComponent<VehicleMobileInput> ();

		_gameInput = new GameInput();

		//载入AI车辆生成组
		m_AICarCreateGroup = transform.FindChild ("AICarPositionGroup").GetComponent<AICarCreateGroup> ();

		//载入玩家车辆
		CreatePlayerCar ();

		//载入驾驶摄制组
		if (!followCamera) {
			followCamera = GameObject.Find("FollowCamera").GetComponent<FollowCamera> ();
		}

		GameSystem.m_GameState = GameState.Waiting;

		startEngine=Resources.Load("Audio/Music/engine",typeof(AudioClip)) as AudioClip;

		m_ProFlareBatch = GameObject.Find ("ProFlareSetup").transform.GetComponentInChildren<ProFlareBatch> ();
	}
	//载入玩家车辆
	void CreatePlayerCar()
	{
		if (!CreateCarPosition) {
			Debug.LogError("CreateCarPosition is null please set it");
			return;
		}

		// GameConfig.nCar must be a valid index into ChoiseCars.
		PlayerCar_GameObject = Instantiate (ChoiseCars [GameConfig.nCar],CreateCarPosition.position,CreateCarPosition.rotation) as GameObject;
	}
	//玩家车辆位置重置
	public void ResetPlayerCarPosition()
	{
		PlayerCar_GameObject.transform.position = CreateCarPosition.position;
		PlayerCar_GameObject.transform.rotation = CreateCarPosition.rotation;
	}
	//Ai车位置重置
	public void ResetAICarPosition(Transform aiCar)
	{
		m_aiCarsManager.ResetAICarPosition (aiCar);
	}
	// 开始游戏
	void Start ()
	{
		GameSystem.m_GameState = GameState.Waiting;

		//地图管理器
		m_KGFMapSystem = GameObject.Find ("KGFMapSystem").GetComponent<KGFMapSystem>();
		//地图管理器指定追踪目标
		m_KGFMapSystem.SetTarget (PlayerCar_GameObject);

		//载入玩家信息
		InitPlayerCarInfo ();

		//初始化AI管理器
		m_aiCarsManager = new AICarsManager (m_AICarCreateGroup, GetGameSceneInfo (), PlayerCar_GameObject);

		//初始化第一场比赛
		CreateAICars ();

		//刚开始的时候不显示驾驶摄制
		followCamera.gameObject.SetActive (false);

		//截幕动画
		if (CGAnimationController.Instance ()) {
			CGAnimationController.Instance().StartAnimal();
		} else {
			// Without an intro controller the game starts at once.
			StartGame();
		}
	}
	/// <summary>
	/// Starts the cars and the player engine, shows the camera, announces the round and points the
	/// lens-flare batch at the follow camera.
	/// </summary>
	public void StartGame(){
		//其他AI车辆生成
		OnRoundStart ();
		//Display camera
		followCamera.gameObject.SetActive (true);
		GameUIManager.instance.ShowNextRound (currentRoundIndex, m_aiCarsManager.getEnableCarNum ());
		
		if (GameSave.instance.sound) {
			NGUITools.PlaySound (startEngine, 0.5f);
		}
		m_ProFlareBatch.SwitchCamera (followCamera.gameObject.GetComponent<Camera> ());
		m_ProFlareBatch.ForceRefresh ();
	}
	//创建Ai车
	void CreateAICars()
	{
		m_aiCarsManager.CreateAICars (currentRoundIndex);
	}
	//开始下一回合
	public void OnRoundStart()
	{
		// The kill count restarts at zero each round.
		m_destroyedAICarNumber=0;
		m_aiCarsManager.SetCarStart ();
		m_PlayerCar.StartEngine ();
	}
	//下一回合
	public void NextRound()
	{
		// CancelInvoke drops any pending ShowOver or OnComplete from the finished round. The old
		// AI cars are cleared before the next set is created, and the camera snaps only after the
		// car is moved. The round banner waits 0.2 s.
		GameSystem.m_GameState = GameState.Waiting;
		currentRoundIndex++;

		CancelInvoke ();
		ClearAiCars ();
		CreateAICars ();
		OnRoundStart ();
		ResetPlayerCarPosition ();
		followCamera.HardSetPositionRotation ();
		Invoke ("ShowNextRound",0.2f);
	}
	void ShowNextRound()
	{
		GameUIManager.instance.ShowNextRound (currentRoundIndex,m_aiCarsManager.getEnableCarNum());
	}
	void Update()
	{
		// This repeats every frame, so engines started by OnRoundStart stay muted until the state
		// leaves Waiting.
		if (GameSystem.m_GameState == GameState.Waiting || GameSystem.m_GameState == GameState.GameComplete) {
			m_aiCarsManager.SetAllCarEndEngine();
			m_PlayerCar.EndEngine();
		}

		if (GameSystem.m_GameState == GameState.Playing) {
			GameUIManager.instance.updateEnamyNum(m_aiCarsManager.getEnableCarNum());
		}
		

		if (_vehicleController) {
			// Multiplying by 3.6 turns metres per second into km/h, and the absolute value shows
			// reversing as a positive speed.
			GameUIManager.instance.SetCarSpeed(Mathf.Abs(_vehicleController.speed*3.6f));
		}

		//AICar指定目标
		if (m_aiCarsManager != null) {
			m_aiCarsManager.UpdateAiCarTarget ();
		}
		// This fires only from Playing, so it runs once. It cancels pending invokes, posts the
		// result and shows the fail screen after 3 s.
		if (GameSystem.m_GameState == GameState.Playing && m_PlayerCar && m_PlayerCar.bloodValue <= 0) {
			GameSystem.m_GameState = GameState.GameOver;
			CancelInvoke ();
			GameUIManager.instance.OnPostValueToServer();
			Invoke ("ShowOver", 3f);
		}

		//计算游戏完成
		if (GameSystem.m_GameState == GameState.Playing && m_aiCarsManager.ComputeGameComplete ()) {

			// The completion screen follows after 2 s unless a fail screen is already pending.
			GameSystem.m_GameState = GameState.GameComplete;
			if(!IsInvoking("ShowOver")){
				Invoke("OnComplete",2f);
			}
		}
	}

	void ShowOver(){
		GameUIManager.instance.OnFail (m_destroyedAICarNumber);
	}

	//回合完成
	public void OnComplete()
	{
		// Reports this round's kill count along with the player's remaining and maximum health.
		GameUIManager.instance.OnDone (m_destroyedAICarNumber,m_PlayerCar.bloodValue,m_PlayerCar.maxBloodValue);
	}

	//添加血量
	public void AddBlood(RepairType repairType)
	{
		m_PlayerCar.AddBlood (repairType);
	}

	void ClearAiCars()
	{
		m_aiCarsManager.ClearAllCars ();
	}
	//临时接口
	public void FillShield()
	{
		m_PlayerCar.FillShield ();
	}
	//恢复可操作状态
	public void BringBackToLifePlayerCar(RepairType repairType)
	{
		// The car is revived first and then moved back to the spawn point.
		m_PlayerCar.BringBackToLife (repairType);

		//玩家位置重置
		ResetPlayerCarPosition ();
	}
	/// <summary>
	/// 车辆信息加载
	/// </summary>
	void InitPlayerCarInfo()
	{
		// The spawned prefab must carry VehicleController and PlayerCar components and a child
		// named CameraTarget. HardSetPositionRotation snaps the camera at once instead of letting
		// it glide over.
		_vehicleController = PlayerCar_GameObject.GetComponent<EVP.VehicleController> ();
		m_PlayerCar = PlayerCar_GameObject.GetComponent<PlayerCar> ();

		_vehicleMobileInput.Target = _vehicleController;

		//摄制目标指定
		followCamera.CurrentTarget = PlayerCar_GameObject.transform.FindChild ("CameraTarget");
		//载入之后镜头马上位置会移动过来
		followCamera.HardSetPositionRotation ();
	}
	/// <summary>
	/// 根据游戏场景配置AI数量
	/// </summary>
	/// <returns>The game scene info.</returns>
	public static GameSceneInfo GetGameSceneInfo(){
		RoundInfo[] roundList = new RoundInfo[10];

		RoundInfo roundInfo11 = null;
		int levelIndex = 0;

		Debug.Log ("Application.loadedLevelName = "+Application.loadedLevelName);
		//第一章
		if (Application.loadedLevelName == "Level01") {
			//设置10个回合的参数
			roundList [0] = new RoundInfo (1);
			roundList [1] = new RoundInfo (1);
			roundList [2] = new RoundInfo (2);
			roundList [3] = new RoundInfo (2);
			roundList [4] = new RoundInfo (2);
			roundList [5] = new RoundInfo (3);
			roundList [6] = new RoundInfo (3);
			roundList [7] = new RoundInfo (3);
			roundList [8] = new RoundInfo (3);
			roundList [9] = new RoundInfo (4);
			roundInfo11 = new RoundInfo (4);
			//关卡
			levelIndex = 1;
		} else if (Application.loadedLevelName == "Level02") {
			//第二章
			//设置10个回合的参数
			roundList [0] = new RoundInfo (2);
			roundList [1] = new RoundInfo (2);
			roundList [2] = new RoundInfo (3);
			roundList [3] = new RoundInfo (3);
			roundList [4] = new RoundInfo (3);
			roundList [5] = new RoundInfo (4);
			roundList [6] = new RoundInfo (4);
			roundList [7] = new RoundInfo (4);
			roundList [8] = new RoundInfo (4);
			roundList [9] = new RoundInfo (6);
			roundInfo11 = new RoundInfo (6);
			//关卡
			levelIndex = 2;
		} else if (Application.loadedLevelName == "Level03") {
			//第三章
			//设置10个回合的参数
			roundList [0] = new RoundInfo (4);
			roundList [1] = new RoundInfo (4);
			roundList [2] = new RoundInfo (5);
			roundList [3] = new RoundInfo (5);
			roundList [4] = new RoundInfo (5);
			roundList [5] = new RoundInfo (6);
			roundList [6] = new RoundInfo (6);
			roundList [7] = new RoundInfo (6);
			roundList [8] = new RoundInfo (6);
			roundList [9] = new RoundInfo (8);
			roundInfo11 = new RoundInfo (8);
			//关卡
			levelIndex = 3;
		} else {
			//默认场景（第一章）
			roundList [0] = new RoundInfo (1);
			roundList [1] = new RoundInfo (1);
			roundList [2] = new RoundInfo (2);
			roundList [3] = new RoundInfo (2);
			roundList [4] = new RoundInfo (2);
			roundList [5] = new RoundInfo (3);
			roundList [6] = new RoundInfo (3);
			roundList [7] = new RoundInfo (3);
			roundList [8] = new RoundInfo (3);
			roundList [9] = new RoundInfo (4);
			roundInfo11 = new RoundInfo (4);
			//关卡
			levelIndex = 0;
		}	
		return new GameSceneInfo (roundList, roundInfo11, levelIndex);
	}
}
