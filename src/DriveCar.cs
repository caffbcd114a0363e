/*
 * Keeps a car's health and turns collisions into damage, smoke, fire and an explosion. Awake must
 * run first: it caches the Rigidbody and finds the child effect objects by name. A hit is measured
 * as lost kinetic energy, read from the first contact. It is scaled by which named part was struck
 * and by the layers involved, then taken off bloodValue. Falling health raises smoke emission, and
 * reaching zero mutes the audio and shows fire once. UpdateSmoke, UpdateBrakeLight and
 * UpdateUndying act only when something calls them; nothing in this class does.
 */
using UnityEngine;
using EVP;

public class DriveCar : MonoBehaviour
{
	public ParticleSystem m_Smoke = null;
	public GameObject m_FireMobile = null;

	/// <summary>
	/// Read by UpdateBrakeLight for brakeInput; nothing in this class assigns it.
	/// </summary>
	protected VehicleController m_vehicle;
	
	VehicleAudio n_VehichleAudio;
	
	public GameObject ExplosionObj;

	//血量
	public float bloodValue = 300f;
	public float maxBloodValue = 300f;

	//烟雾发射速率
	protected float particleRate = 50f;

	protected Rigidbody m_Rigidbody;

	//当前碰撞能量
	public float currentKineticEnergy = 0f;

	//当前镜头
	public FollowCamera followCamera;

	//刹车灯
	public GameObject BrakeLight;

	//车身
	public Transform Body;
	//车轮
	public Transform wheelModes;

	/// <summary>
	/// While true, UpdateUndying makes Body and wheelModes blink, and it clears itself once
	/// undyingTime has passed.
	/// </summary>
	protected bool isUndying = false;

	/// <summary>
	/// Two seconds of blinking with a toggle every 0.1 s gives about twenty toggles before both
	/// parts are forced visible.
	/// </summary>
	private float undyingTime = 2f;
	private float blinkInterval = 0.1f;

	private float undyingElapsed = 0f;
	private float blinkTime = 0f;

	/// <summary>
	/// Lets NoBloodValue show fire and the explosion only the first time health runs out.
	/// </summary>
	public bool isDeaded = false;

	
	public virtual void Awake()
	{
		m_Rigidbody = GetComponent<Rigidbody> ();
		// Continuous dynamic detection keeps a fast car from passing through other colliders
		// between physics steps.
		m_Rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

		//载入自己车的烟特效
		if (transform.FindChild ("Smoke")) {
			m_Smoke = transform.FindChild ("Smoke").GetComponent<ParticleSystem> ();
		}
		//给发生速率赋值
		if (m_Smoke) {
			// The authored rate is kept as the full-damage level before UpdateSmoke starts
			// overwriting emissionRate.
			particleRate = m_Smoke.emissionRate;
		}

		//载入自己车的着火特效
		if(transform.FindChild("FireMobile"))
		{
			m_FireMobile = transform.FindChild("FireMobile").gameObject;
			// Fire stays hidden until ShowFire runs.
			m_FireMobile.SetActive(false);
		}

		//自己车的爆炸特效
		if (transform.FindChild ("Explosion")) {
			ExplosionObj = transform.FindChild ("Explosion").gameObject;
			if(ExplosionObj.activeSelf){
				ExplosionObj.SetActive(false);
			}
		}

		//自己车的刹车灯
		if (!BrakeLight) {
			// Used only when no brake light was assigned; the child path Body/BrakeLight_L must
			// exist, because .gameObject is read from the lookup result.
			BrakeLight = transform.FindChild("Body/BrakeLight_L").gameObject;
		}

		// Needs a scene object named FollowCamera that carries a FollowCamera component.
		followCamera = GameObject.Find("FollowCamera").GetComponent<FollowCamera>();
		Body = transform.FindChild("Body");
		wheelModes = transform.FindChild("WheelModes");
	}

	public virtual void Start() {
		n_VehichleAudio = GetComponent<VehicleAudio> ();
	}
	
	/// <summary>
	/// Health is reset to full at the new maximum, so SetMaxBlood(120) leaves 120 of 120.
	/// </summary>
	public void SetMaxBlood(int maxBlood) {
		maxBloodValue = maxBlood;
		bloodValue = maxBloodValue;
	}
	
	#region 更新烟雾
	public virtual void UpdateSmoke()
	{
		if (m_Smoke) {
			//取消激活的时候取消子元素
			if (m_Smoke.emissionRate == 0) {
				m_Smoke.gameObject.SetActive(false);
			} else if (!m_Smoke.gameObject.activeSelf) {
				m_Smoke.gameObject.SetActive(true);
			}
			
			//计算应该到达的飘烟速率
			float targetRate = particleRate * (1- bloodValue / maxBloodValue);
			if(m_Smoke.emissionRate != targetRate){
				m_Smoke.emissionRate = particleRate * (1- bloodValue / maxBloodValue);
			}
			
			// Playback is restarted whenever there is something to emit but the system has
			// stopped.
			if (m_Smoke.emissionRate>0 && !m_Smoke.isPlaying) {
				m_Smoke.Play();
			}
		}
	}
	#endregion
	
	#region 刹车灯
	protected void UpdateBrakeLight() {
		if (BrakeLight) {
			// Any positive brake input lights the brake light.
			if(m_vehicle.brakeInput>0){
				BrakeLight.SetActive(true);
			} else {
				BrakeLight.SetActive(false);
			}
		}
	}
	#endregion

	#region Take Damage Undying
	
	protected void UpdateUndying(){
		if (isUndying) {
			undyingElapsed += Time.deltaTime;
			blinkTime += Time.deltaTime;
			if(blinkTime >= blinkInterval){
				// Subtracting the interval instead of zeroing keeps the leftover time, so one long
				// frame does not shift later toggles.
				blinkTime -= blinkInterval;
				Body.gameObject.SetActive(!Body.gameObject.activeSelf);
				wheelModes.gameObject.SetActive(!wheelModes.gameObject.activeSelf);
			}
			if(undyingElapsed >= undyingTime){
				// Both parts are forced visible at the end, whatever blink phase they were left
				// in.
				Body.gameObject.SetActive(true);
				wheelModes.gameObject.SetActive(true);
				isUndying = false;
			}
		}
	}
	
	/// <summary>
	/// Calling this during an active window restarts it for a full two seconds.
	/// </summary>
	public void Undying(){
		isUndying = true;
		undyingElapsed = 0f;
		blinkTime = 0f;
	}
	#endregion
	
	#region Take Damage
	//计算受伤之后损失的动能
	public virtual float ComputeLoseKineticEnergy(Collision collision){
		float lostValue = 0f;
		
		Transform other = collision.contacts [0].otherCollider.transform.root;
		DriveCar otherCar = other.GetComponent<DriveCar> ();
		if (otherCar) {
			// A dead opponent deals no damage.
			if(otherCar.bloodValue <= 0){
				lostValue = 0f;
			} else {
				Rigidbody otherrRigidbody = other.GetComponent<Rigidbody>();
				
				float otherKineticEnergy = otherCar.currentKineticEnergy;
				float otherEnergyNow = otherrRigidbody.mass * otherrRigidbody.velocity.magnitude *  otherrRigidbody.velocity.magnitude * 0.5f;
				float energyNow = m_Rigidbody.mass*m_Rigidbody.velocity.magnitude * m_Rigidbody.velocity.magnitude * 0.5f;
				
				if(currentKineticEnergy>0){
					// The combined loss is split by the other car's share of the energy before
					// impact. E.g. stored 1000 here and 3000 there, now 400 and 1600: the loss is
					// 2000, and this car takes 2000·3000/4000 = 1500.
					lostValue = currentKineticEnergy + otherKineticEnergy - (energyNow + otherEnergyNow);
					lostValue = lostValue * otherKineticEnergy / (currentKineticEnergy + otherKineticEnergy);
				} else {
					// With no stored energy here, only the other car's own loss counts.
					lostValue =  otherKineticEnergy - otherEnergyNow;
				}
			}
		} else {
			float energyNow = m_Rigidbody.mass*m_Rigidbody.velocity.magnitude * m_Rigidbody.velocity.magnitude * 0.5f;
			// An obstacle without a DriveCar costs this car its own energy loss.
			lostValue = currentKineticEnergy - energyNow;
		}
		return lostValue;
	}
	
	public virtual void ShowFire()
	{
		if(m_FireMobile)
		{
			if(!m_FireMobile.activeSelf)
			{
				m_FireMobile.SetActive(true);
			}

			//爆炸
			ParticleManager.CreateExplosion(ExplosionObj.transform.position);
		}
		
	}
	
	public virtual void HideFire()
	{
		if(m_FireMobile)
		{
			m_FireMobile.SetActive(false);
		}
	}

	//根据玩家的撞击不同部位来处理伤害
	public float damageByPosition(Collision collision, out bool IsDead){
		float lostEnergy = ComputeLoseKineticEnergy (collision);

		string partName = collision.contacts [0].thisCollider.transform.name;
		float damageRate = 1.0f;
		if (partName == "Head") {
			//伤害加成
			damageRate = GameConfig.forward_coefficient;
		} else if (partName == "Body") {
			//伤害加成
			damageRate = GameConfig.body_coefficient;
		} else if (partName == "Tail") {
			//伤害加成
			damageRate = GameConfig.tail_coefficient;
		} else if (partName == "Top") {
			//伤害加成
			damageRate = GameConfig.top_coefficient;
		} else {
			IsDead = false;
			return 0;
		}

		float resultValeuOfDamage = 0f;

		//Process Layers:

		if (this.gameObject.layer == LayerMask.NameToLayer ("PlayerCar")) {
			if (collision.contacts [0].otherCollider.gameObject.layer == LayerMask.NameToLayer ("AICar")) {
				// The AICar layer check is relied on to mean this root has a DriveCar.
				DriveCar otherCar = collision.contacts [0].otherCollider.transform.root.GetComponent<DriveCar> ();
				if(otherCar.bloodValue > 0){
					resultValeuOfDamage = lostEnergy * damageRate / 1300f;
				} else {
					IsDead = false;
					return 0;
				}
			} else {
				//AICar动能系数
				resultValeuOfDamage = lostEnergy * damageRate / 1200f;
			}
		} else {
			//Player动能系数
			resultValeuOfDamage = lostEnergy * damageRate / 800f;
		}

		return ReduceBlood (resultValeuOfDamage, out IsDead);

	}

	/// <summary>
	/// The amount returned is capped at the health that was left. E.g. 50 left and a hit of 80
	/// leaves health at −30 and returns 50, then NoBloodValue sets it to −1. Any later hit
	/// therefore returns −1.
	/// </summary>
	public virtual float ReduceBlood(float value, out bool IsDead)
	{
		float deltaValue = 0f;

		IsDead = false;

		value = Mathf.Abs (value);

		if (bloodValue - value >= 0) {
			deltaValue = value;
		} else {
			deltaValue = bloodValue;
		}
		bloodValue -= value;

		if (bloodValue <= 0)
		{
			IsDead = true;
			NoBloodValue();
		}
		return deltaValue;
	}
	
	/// <summary>
	/// Runs on every lethal hit: health is pinned at −1 and audio muted each time, while fire
	/// appears only on the first.
	/// </summary>
	public virtual void NoBloodValue()
	{
		Debug.Log ("NoBloodValue ~~~~~~~~~~!!! ");
		bloodValue = -1;
		n_VehichleAudio.NoSound = true;
		if (!isDeaded) {
			ShowFire ();
			isDeaded = true;
		}
	}
	#endregion
	
	public void EndEngine(){
		// Does nothing until Start has cached a VehicleAudio on this object.
		if (n_VehichleAudio) {
			n_VehichleAudio.NoSound = true;
		}
	}
	
	public void StartEngine(){
		if (n_VehichleAudio) {
			n_VehichleAudio.NoSound = false;
		}
	}
}
