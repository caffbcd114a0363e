/*
 * One ally health row. It has a portrait, a red bar that jumps to the target and a yellow bar that
 * trails it, and the frame blinks on damage. At zero health the portrait squashes to zero width,
 * then swaps to an explosion sprite and grows back. NPCLayer creates the rows and calls init and
 * dropBlood. actionFinish is invoked by name from the fade tween NPCLayer puts on this object and
 * reports back to NPCLayer.
 */
using UnityEngine;

public class NPCItem : MonoBehaviour
{
	private const float FULL_STRAND = 430;
	public UISprite m_SpriteKuang;
	public UIProgressBar m_ProgressBar;
	public UISprite m_SpriteYellow;
	public UISprite m_SpriteRed;
	public UISprite m_SpriteCar;

	//index
	private int m_iIndex = -1;

	//是否死亡
	private bool isDie = false;

	//以下是限界值
	private float m_MaxBlood = float.MaxValue;
	private float m_TargetBlood = float.MaxValue;
	private float m_CurBlood = float.MaxValue;

	//掉血速度
	private float m_BloodSpeed = 0.5f;

	public int index {
		get {
			return m_iIndex;
		}

		set {
			m_iIndex = value;
		}
	}

	public void init (int index, float full)
	{
		Debug.LogError ("index = " + index + " full = " + full);
		m_iIndex = index;
		isDie = false;

		//头像样式
		m_SpriteCar.spriteName = "AICarItem" + index;
		m_SpriteCar.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		m_iIndex = index;

		m_MaxBlood = full;
		m_CurBlood = full;
		m_TargetBlood = full;

		//掉血速度
		m_BloodSpeed = m_MaxBlood / 200;

		// Same drain rule as the player bar: max/200 per frame, at least 0.5.
		if (m_BloodSpeed < 0.5f)
			m_BloodSpeed = 0.5f;
	}

	public void dropBlood (int index, float offset)
	{
		if (offset <= 0)
			return;

		// Once the target has gone below zero, further hits are ignored; a target of exactly 0
		// still accepts one.
		if (m_TargetBlood < 0)
			return;

		isDie = false;

		m_TargetBlood = m_TargetBlood - offset;
		m_SpriteRed.width = (int)(m_TargetBlood / m_MaxBlood * FULL_STRAND);

		// The frame ping-pongs between alpha 1 and 0.2 every 0.3s until Update disables it when
		// the yellow bar catches up.
		TweenAlpha tfAlpha = TweenAlpha.Begin (m_SpriteKuang.gameObject, 0.3f, 0.2f);
		tfAlpha.from = 1;
		tfAlpha.style = UITweener.Style.PingPong;
		
		// On death, after a 0.2s delay, the portrait's x scale shrinks to 0 over 0.2s, and then
		// scaleFinish runs.
		if (m_TargetBlood <= 0) {
			//死亡方法
			TweenScale tfScale = TweenScale.Begin (m_SpriteCar.gameObject, 0.2f, new Vector3 (0, 1.5f, 1.5f));
			tfScale.delay = 0.2f;	
			tfScale.eventReceiver = gameObject;
			tfScale.callWhenFinished = "scaleFinish";

		}
	}

	void Update ()
	{
		if (isDie) {
			return;
		}

		if (m_TargetBlood < m_CurBlood) {

			m_CurBlood -= m_BloodSpeed;
			// The yellow value snaps to the target and the blink stops.
			if (m_CurBlood <= m_TargetBlood || m_CurBlood <= 0) {
				m_CurBlood = m_TargetBlood;
				TweenAlpha tfAlpha = m_SpriteKuang.GetComponent<TweenAlpha> ();
				tfAlpha.enabled = false;
			}

			// Setting isDie stops Update from doing any further work on this row.
			if (m_CurBlood <= 0) {
				m_CurBlood = 0;
				isDie = true;
			}

			m_SpriteYellow.width = (int)(m_CurBlood / m_MaxBlood * FULL_STRAND);
		}
	}

	/// <summary>
	/// Private, but reached by name through the tween callback that NPCLayer registers.
	/// </summary>
	private void actionFinish ()
	{
		GameUIManager.instance.m_GameLayer.m_NPCLayer.actionFinish (m_iIndex);
	}

	//放大变形
	private void scaleFinish ()
	{
		//爆炸图片样式
		m_SpriteCar.spriteName = "AICarDie";
		m_SpriteCar.MakePixelPerfect ();
		// The explosion sprite starts at zero width and grows to 1.2, so it unfolds horizontally.
		m_SpriteCar.transform.localScale = new Vector3 (0, 1.2f, 1.2f);
		TweenScale tfScale = TweenScale.Begin (m_SpriteCar.gameObject, 0.2f, new Vector3 (1.2f, 1.2f, 1.2f));
		tfScale.delay = 0.0f;	
		tfScale.eventReceiver = null;
		tfScale.callWhenFinished = null;
	}
}
