/*
 * Turns EasyTouch swipes into the GameInput values that MainGame exposes. The swipe's vertical
 * length sets throttle or brake, its sideways offset sets steering, and a line texture is drawn
 * along it. Input counts only while the state is Playing and the swipe began in that state;
 * otherwise a swipe forces full brake. Throttle or brake is picked by whether the player car is
 * moving forward, backward or nearly still.
 */
using UnityEngine;

public class ScreenInput : MonoBehaviour
{
	//游戏Mana
	public MainGame mainGame;

	//驾驶摄制组
	public Camera followCamera;

	//滑动轨迹贴图
	public Texture2D line;

	//滑动起点
	private Vector2 start;

	//滑动终点
	private Vector2 end;

	//滑动轨迹缓存
	private Vector2 cache;

	//轨迹起点
	private bool swipeStart = false;

	//轨迹
	CarMoveState carMoveState = CarMoveState.Parking;

	//阈值度数
	float strightAngle = 5f;

	/// <summary>
	/// Screen dots per inch, taken from MathTools.dpi in Start: half an inch of swipe gives full
	/// input.
	/// </summary>
	float dpi = 96f;
	//开始游戏
	void Start () {
		mainGame = GetComponent<MainGame> ();
		followCamera = GameObject.Find("FollowCamera").GetComponent<Camera> ();;

		dpi = MathTools.dpi;
	}
	private void OnEnable()
	{
		EasyTouch.On_SwipeStart += new EasyTouch.SwipeStartHandler(On_SwipeStart);
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}

	private void OnDisable()
	{
		UnsubscribeEvent();
	}
	private void OnDestroy()
	{
		UnsubscribeEvent();
	}

	/// <summary>
	/// Called from both OnDisable and OnDestroy; removing a handler that is not attached has no
	/// effect.
	/// </summary>
	void UnsubscribeEvent(){
		EasyTouch.On_SwipeStart-= new EasyTouch.SwipeStartHandler(On_SwipeStart);
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}

	//双击切换慢动作
	void On_DoubleTap(Gesture gesture)
	{
		if(Time.timeScale>0.5f){
			Time.timeScale = 0.2f;
		}else {
			Time.timeScale = 1f;
		}
	}

	//滑动轨迹起点
	void On_SwipeStart(Gesture gesture)
	{
		if(GameSystem.m_GameState != GameState.Playing){
			swipeStart = false;
			return;
		}
		swipeStart = true;
	}
	//滑动轨迹
	void On_Swipe(Gesture gesture)
	{
		if(GameSystem.m_GameState != GameState.Playing || !swipeStart){
			//判许开始滑动滑动
			end = start;
			cache = end - start;
			swipeStart = false;
			///切断刹车信息
			mainGame.gameInput.ThrolleInput = 0f;
			mainGame.gameInput.BrakeInput = 1f;
			mainGame.gameInput.SteerInput = 0f;
		}else if(mainGame){
			// The car's motion state is refreshed from its current speed before the swipe is
			// mapped.
			ComputeCarMoveState ();

			start = gesture.startPosition;
			end = gesture.position;
			cache = gesture.position - gesture.startPosition;

			//计算当前滑动方向 与屏幕上边缘的夹角
			float angle = Vector2.Angle(Vector2.up,cache);
			//设定轨迹最大长度
			float maxDistance = dpi * 0.5f;
			//计算方向盘方向 不能大于1
			float steer = 0f;
			//计算油门量 不能大于1
			float throlle = cache.y / maxDistance;
			//进行直线补偿
			if (angle < strightAngle || angle > 180 - strightAngle) {
				//那么偏向角度就是0
				steer = 0;
			} else {
				//进行补偿 只传入剩余的角度
				float evencut = Mathf.Tan(strightAngle * Mathf.Deg2Rad) * cache.y;

				steer = (Mathf.Abs(cache.x) - Mathf.Abs(evencut)) / maxDistance;

				if(cache.x < 0){
					steer = -steer;
				}
			}

			steer = Mathf.Clamp(steer, -1f, 1f);
			throlle =  Mathf.Clamp(throlle, -1f, 1f);

			// Squaring while keeping the sign softens small swipes; the 0.27 above becomes about
			// 0.07.
			steer = steer * Mathf.Abs(steer);
			throlle = throlle * Mathf.Abs(throlle);

			// Moving forward, an upward swipe drives and a downward one brakes. Moving backward it
			// is the reverse, and a downward swipe sends negative throttle. When parked, the
			// signed throttle is used directly.
			if (carMoveState == CarMoveState.Forward) {
				//前进状态下，如果外面给定了油门指令为正，那么设置油门
				//否则设置刹车状态下的指令 （调整刹车为绝对值）
				if(cache.y >= 0){
					mainGame.gameInput.ThrolleInput = throlle;
					mainGame.gameInput.BrakeInput = 0f;
				}else{
					mainGame.gameInput.ThrolleInput = 0f;
					mainGame.gameInput.BrakeInput = Mathf.Abs(throlle);
				}
			} else if(carMoveState == CarMoveState.Reverse) {
				//后退状态下，如果外面给定了油门指令为正，那么设置刹车
				//否则设置油门
				if(cache.y >= 0){
					mainGame.gameInput.ThrolleInput = 0f;
					mainGame.gameInput.BrakeInput = Mathf.Abs(throlle);
				}else{
					mainGame.gameInput.ThrolleInput = throlle;
					mainGame.gameInput.BrakeInput = 0f;
				}
			} else {
				//停车状态下直接使用油门
				mainGame.gameInput.ThrolleInput = throlle;
				mainGame.gameInput.BrakeInput = 0f;
			}

			//设置方向盘
			mainGame.gameInput.SteerInput = steer;
		}
	}

	void ComputeCarMoveState(){
		
		// Speeds between −1 and 1 count as parked.
		if (mainGame.CarVehicleController.speed > 1f) {
			if (carMoveState != CarMoveState.Forward) {
				carMoveState = CarMoveState.Forward;
			}
		} else if (mainGame.CarVehicleController.speed < -1f) {
			if (carMoveState != CarMoveState.Reverse) {
				carMoveState = CarMoveState.Reverse;
			}
		} else {
			carMoveState = CarMoveState.Parking;
		}
	}
	//滑动轨迹终点
	void On_SwipeEnd(Gesture gesture)
	{
		// The flag is cleared before the state check so a stale swipe never carries over.
		// BrakeInput keeps its last value here.
		swipeStart = false;

		if(GameSystem.m_GameState != GameState.Playing){
			return;
		}
		if(mainGame){
			mainGame.gameInput.SteerInput = 0f;
			mainGame.gameInput.ThrolleInput = 0f;
		}

		start = Vector3.zero;
		end = Vector3.zero;
		cache = Vector3.zero;
	}

	//小红细线
	void OnGUI()
	{
		// Draws the texture as a strip half an inch wide and as long as the swipe, capped at 1.5
		// inches. Its base sits 0.3 inch left of and below the touch start, with GUI y flipped
		// from screen y. It is rotated about its bottom centre to follow the swipe.
		if(GameSystem.m_GameState != GameState.Playing || !GameSave.instance.showControl){
			return;
		}
				Vector2 pivot;

		float angle = Vector2.Angle (Vector2.up,cache);
		float distance = Vector2.Distance(start,end);
		float originX;
		float originY;
		float width = dpi * 0.5f;
		float height = distance;
		if (height > 1.5f * dpi) {
			height = 1.5f * dpi;
		}
		originX = start.x - dpi * 0.3f;
		originY = Screen.height - start.y - dpi * 0.3f;
		if (cache.x < 0) {
			// Vector2.Angle has no sign, so a leftward swipe is negated to turn the strip the
			// other way.
			angle = -angle;
		}
				Rect rect = new Rect (originX, originY - height, width, height);
				pivot = new Vector2 (rect.x + rect.width / 2f, rect.y + rect.height);
				Matrix4x4 matrix = GUI.matrix;

		GUIUtility.RotateAroundPivot (angle, pivot);

		GUI.DrawTexture (rect, line);

		// Restoring the saved matrix keeps later GUI drawing unrotated.
		GUI.matrix = matrix;
	}
}
