// The player's car: health from the car data, crash damage and effects, repairs and revival.
using UnityEngine;
using EVP;

public class PlayerCar : DriveCar
{
	private ShieldBar m_ShieldBar;

	public override void Start()
	{
		base.Start();
		m_vehicle = GetComponent<VehicleController>();
		m_ShieldBar = GetComponentInChildren<ShieldBar>();

		SetMaxBlood(GameData.instance.getCarData(GameConfig.nCar).nBlood);
		GameUIManager.instance.initFullBloodStrand(maxBloodValue);

		//慢动作结束后镜头回到玩家的车
		followCamera.m_PlayerCar = transform.FindChild("CameraTarget");
	}

	/// <summary>
	/// Runs every frame: brake light, smoke and the undying timer are updated first, then the
	/// kinetic energy ½·m·v² is recomputed, e.g. 1000 kg at 20 m/s gives 0.5 × 1000 × 20 × 20 =
	/// 200000.
	/// </summary>
	void Update()
	{
		UpdateBrakeLight();
		UpdateSmoke();
		UpdateUndying();

		currentKineticEnergy = m_Rigidbody.mass * m_Rigidbody.velocity.magnitude * m_Rigidbody.velocity.magnitude * 0.5f;
	}

	void OnCollisionEnter(Collision collision)
	{
		// Both early returns also skip m_vehicle.CollisionEnter at the end, so a car with no blood
		// or in its undying time gets no vehicle collision handling either.
		if (bloodValue <= 0) { return; }
		if (isUndying) { return; }

		bool isDead = false;
		float realDamage = damageByPosition(collision, out isDead);
		// The UI bar is refreshed even when the hit did no damage.
		GameUIManager.instance.SetBloodValue(bloodValue);

		if (realDamage > 0)
		{
			// Only the first contact point places the effects, and the damage is cut to a whole
			// number for them, e.g. 7.8 becomes 7.
			ContactPoint contact = collision.contacts[0];
			if (contact.otherCollider.gameObject.layer == LayerMask.NameToLayer("AICar"))
			{
				ParticleManager.CreateParks(contact.point, (int)realDamage);
			}
			else
			{
				ParticleManager.CreateChip(contact.point, (int)realDamage);
			}
			ParticleManager.ShowDropBlood(contact.point, (uint)realDamage);
			followCamera.Shake(0.5f);
		}

		m_vehicle.CollisionEnter(collision);
	}

	//按修理类型的百分比加血，不超过满血
	public void AddBlood(RepairType repairType)
	{
		float percent = GameData.instance.getRepairData(repairType).nPercent;
		// The gain is a percentage of the maximum, capped at it: with max 200, 30% and 150 blood,
		// 150 + 60 = 210 becomes 200.
		bloodValue = Mathf.Min(bloodValue + maxBloodValue * percent / 100f, maxBloodValue);

		GameUIManager.instance.SetBloodValue(bloodValue);
		GameUIManager.instance.winSetBlood(bloodValue, maxBloodValue);
	}

	public void BringBackToLife(RepairType repairType)
	{
		isDeaded = false;
		HideFire();
		// Blood is zeroed first, so a revived car gets exactly the repair percentage, e.g. 30% of
		// 200 gives 60.
		bloodValue = 0;
		AddBlood(repairType);
		StartEngine();
		Undying();
	}

	public void FillShield()
	{
		if (!m_ShieldBar) { return; }
		// The bar's parent is switched on so the bar shows, and the shield count is set to the
		// number of shield objects, each of which is shown again.
		m_ShieldBar.transform.parent.gameObject.SetActive(true);
		m_ShieldBar.currentShieldValue = m_ShieldBar.shields.Length;
		for (int i = 0; i < m_ShieldBar.shields.Length; i++)
		{
			m_ShieldBar.shields[i].gameObject.SetActive(true);
		}
	}
}
