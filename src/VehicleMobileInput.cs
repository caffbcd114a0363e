/*
 * Feeds steering, throttle and brake from MainGame.Instance.gameInput into an
 * EVP.VehicleController on each physics step, and also raises and lowers that controller's own
 * speed caps. On taking control it saves the controller's caps in maxSpeedForward and
 * maxSpeedReverse and drops them to 0.1. FixedUpdate then eases them toward the saved cap scaled
 * by throttle. Outside the Playing state the car is held with full brake.
 */
using UnityEngine;

public class VehicleMobileInput : MonoBehaviour
{
	public EVP.VehicleController target;
	Rigidbody car_rigidbody;
	public float  currentSpeed;

	public EVP.VehicleController Target {
		get {
			return this.target;
		}
		// The old target gets its saved caps back before the switch, so only the currently held
		// controller keeps the 0.1 caps.
		set {
			if (this.target) {
				this.target.maxSpeedForward = this.maxSpeedForward;
				this.target.maxSpeedReverse = this.maxSpeedReverse;
			}
			this.target = value;
			if (this.target) {
				this.maxSpeedForward = this.target.maxSpeedForward;
				this.maxSpeedReverse = this.target.maxSpeedReverse;
				this.target.maxSpeedForward = 0.1f;
				this.target.maxSpeedReverse = 0.1f;
			}
		}
	}
	
	void Awake()
	{
		car_rigidbody = GetComponent<Rigidbody>();
	}
	
	void OnEnable()
	{
		// A target assigned in the inspector skips this, so its caps are not saved or lowered
		// here.
		if (this.target == null) {
			this.target = GetComponent<EVP.VehicleController> ();
			if (this.target) {
				this.maxSpeedForward = target.maxSpeedForward;
				this.maxSpeedReverse = target.maxSpeedReverse;
				this.target.maxSpeedForward = 0.1f;
				this.target.maxSpeedReverse = 0.1f;
			}
		}
	}

	float steer;
	float throlle;
	float brake;
	
	public float maxSpeedForward = 60f;
	public float maxSpeedReverse = 16f;

	Rect steerLabelRect;
	Rect throlleLabelRect;
	Rect brakerLabelRect;
	Rect TcButtonRect;
	Rect AbsButtonRect;
	Rect EspButtonRect;
	Rect RestartButtonRect;
	string tcStr = "开";
	string absStr = "开";
	string espStr = "开";
	void Start()
	{
		// Sizes come from the screen at Start, e.g. on 1920x1080 this rect is at (384,108) and is
		// 576x108.
		steerLabelRect = new Rect(Screen.width*0.2f,Screen.height*0.1f,Screen.width*0.3f,Screen.height*0.1f);
		throlleLabelRect = new Rect(Screen.width*0.2f,Screen.height*0.2f,Screen.width*0.3f,Screen.height*0.1f);
		brakerLabelRect = new Rect(Screen.width*0.2f,Screen.height*0.3f,Screen.width*0.3f,Screen.height*0.1f);
		TcButtonRect = new Rect(Screen.width*0.8f,Screen.height*0.1f,Screen.width*0.2f,Screen.height*0.1f);
		AbsButtonRect = new Rect(Screen.width*0.8f,Screen.height*0.3f,Screen.width*0.2f,Screen.height*0.1f);
		EspButtonRect = new Rect(Screen.width*0.8f,Screen.height*0.5f,Screen.width*0.2f,Screen.height*0.1f);
		RestartButtonRect = new Rect(0.0f,Screen.height*0.1f,Screen.width*0.2f,Screen.height*0.1f);
	}

	void Update() 
	{
	}
		
	void FixedUpdate()
	{
		if (GameSystem.m_GameState != GameState.Playing) {
			if (target) {
				target.steerInput = 0.0f;
				target.throttleInput = 0.0f;
				target.brakeInput = 1.0f;
			}
			return;
		}
		if (target) {			
			currentSpeed = target.speed;

			steer = MainGame.Instance.gameInput.SteerInput;
			// Steering fades with speed: at speed 30 with cap 60, input 1 becomes 0.5, and
			// reversing fades it too.
			steer = steer*(1-Mathf.Abs(target.speed/maxSpeedForward));

			throlle = MainGame.Instance.gameInput.ThrolleInput;
			
			brake = MainGame.Instance.gameInput.BrakeInput;

			if (throlle >= 0) {
				// Each step closes 1% of the gap: at full throttle from 0.1 toward 60 the first
				// step gives about 0.699.
				target.maxSpeedForward = Mathf.Lerp (target.maxSpeedForward, maxSpeedForward * Mathf.Abs(throlle), 0.01f);
				target.maxSpeedForward = Mathf.Clamp (target.maxSpeedForward, 0.1f, maxSpeedForward);
			}

			// A throttle of exactly 0 runs both branches, pulling both caps down toward 0.1.
			if (throlle <= 0) {
				target.maxSpeedReverse = Mathf.Lerp (target.maxSpeedReverse, maxSpeedReverse * Mathf.Abs (throlle), 0.01f);
				target.maxSpeedReverse = Mathf.Clamp (target.maxSpeedReverse, 0.1f, maxSpeedForward);
			}

			target.steerInput = steer;
			target.throttleInput = throlle;
			target.brakeInput = brake;
		}
	}
}
