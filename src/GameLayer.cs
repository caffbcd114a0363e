/*
 * Drives the in-game HUD: health bar, speed, round, remaining enemies and a score with a pop-up
 * bonus label. GameUIManager forwards gameplay values into these methods. Health uses two sprites.
 * The green one jumps to the target width as soon as SetBloodValue is called. The yellow one
 * trails behind it in Update, stepping down once per frame. initFullBloodStrand must run before
 * SetBloodValue, because until then max, target and current are all float.MaxValue.
 * setEnemyCurRound stores the round total that setEnemyNum compares against.
 */
using UnityEngine;

public class GameLayer : MonoBehaviour
{
	//血量条的满格size
	private const float FULL_STRAND = 390;
	//血量条的满格size

	//血量条组件
	public UISprite m_SpriteStrandGreen;
	/// <summary>
	/// Both bar sprites use the FULL_STRAND width scale: green shows the target health, yellow
	/// shows the trailing current value.
	/// </summary>
	public UISprite m_SpriteStrandYellow;
	public UILabel m_LabelStrand;
	//血量条组件

	//暂停按钮
	public UIButton m_ButtonPause;
	//暂停按钮

	//车速
	public UILabel m_LabelSpeed;
	//车速

	//分数
	public UILabel m_LabelScore;
	//分数

	//局数
	public UILabel m_LabelRound;
	//局数

	//剩余敌车数
	public UILabel m_LabelEnemy;
	//剩余敌车数

	//分数加成
	public UILabel m_LabelScoreAdd;
	//分数加成

	//剩余盟友
	public NPCLayer m_NPCLayer;
	//剩余盟友

	//局数内剩余车数,用于匹配显示（平常显示剩余车数，最后一辆车显示当前车到总车数)
	private int m_EnemyCurRound = 0;

	//以下是限界值
	private float m_MaxBlood = float.MaxValue;
	/// <summary>
	/// Target is where health is headed, and current is the trailing value drawn by the yellow bar.
	/// </summary>
	private float m_TargetBlood = float.MaxValue;
	private float m_CurBlood = float.MaxValue;

	//掉血速度
	private float m_BloodSpeed = 1f;

	//分数
	private uint m_Score = 0;

	/// <summary>
	/// The bonus label starts with alpha 0 and only becomes visible when addScore fades it in.
	/// </summary>
	void Awake ()
	{
		UIEventListener.Get (m_ButtonPause.gameObject).onClick = OnPause;

		m_LabelEnemy.text = "x0";
		m_LabelRound.text = "1";
		m_LabelScoreAdd.alpha = 0;
		m_Score = 0;
	}

	void OnPause (GameObject obj)
	{
		// Pausing is ignored unless the game is in the Playing state, so a tap during intros or
		// other popups does nothing.
		if (GameSystem.m_GameState != GameState.Playing)
			return;

		GameUIManager.instance.OnPause ();
	}

	/// <summary>
	/// 初始化最大blood
	/// </summary>
	public void initFullBloodStrand (float blood)
	{
		m_MaxBlood = blood;
		m_CurBlood = blood;
		m_TargetBlood = blood;
		m_SpriteStrandGreen.width = m_SpriteStrandYellow.width = (int)FULL_STRAND;

		//掉血速度
		m_BloodSpeed = m_MaxBlood / 200;

		// The drain step is one two-hundredth of max per frame, so max 300 gives 1.5 and a full
		// bar empties in about 200 frames. A max of 50 would give 0.25, which is raised to the 0.5
		// floor.
		if (m_BloodSpeed < 0.5f)
			m_BloodSpeed = 0.5f;

		m_LabelStrand.text = m_CurBlood + "/" + m_MaxBlood;
	}

	/// <summary>
	/// 改变血量初始值
	/// </summary>
	public void SetBloodValue (float curblood)
	{
		if (curblood <= 0)
			curblood = 0;

		m_TargetBlood = curblood;

		// Values strictly between 0 and 1 show one rounded decimal, so a nearly dead player does
		// not read as 0. For example, 0.37 of 300 shows "0.4/300".
		if (m_TargetBlood < 1 && m_TargetBlood > 0) {
			m_LabelStrand.text = m_TargetBlood.ToString ("f1") + "/" + (int)m_MaxBlood;
		} else {
			m_LabelStrand.text = (int)m_TargetBlood + "/" + (int)m_MaxBlood;
		}

		// Green width is proportional to target over max; 150 of 300 gives 195.
		m_SpriteStrandGreen.width = (int)(m_TargetBlood / m_MaxBlood * FULL_STRAND);
	}

	void Update ()
	{
		// The yellow bar only shrinks. When the target is raised above the current value, nothing
		// here widens it.
		if (m_TargetBlood < m_CurBlood) {
			m_CurBlood -= m_BloodSpeed;
			if (m_CurBlood <= 0) {
				m_CurBlood = 0;
			}

			m_SpriteStrandYellow.width = (int)(m_CurBlood / m_MaxBlood * FULL_STRAND);
		}
	}

	/// <summary>
	/// 设置当前局数敌车数
	/// </summary>
	public void setEnemyCurRound (int num)
	{
		m_EnemyCurRound = num;
	}

	/// <summary>
	/// 设置速度	
	/// </summary>
	public void setSpeed (int speed)
	{
		// The "d3" format pads to three digits, so 45 shows as "045".
		m_LabelSpeed.text = speed.ToString ("d3");
	}

	/// <summary>
	/// 设置剩余敌车数	
	/// </summary>
	public void setEnemyNum (int enemynum)
	{
		// The label stays blank when no round total is set (0) or when the count exceeds that
		// total. Otherwise it reads like "3/10".
		if (m_EnemyCurRound == 0 || m_EnemyCurRound < enemynum)
			m_LabelEnemy.text = string.Empty;
		else {
			m_LabelEnemy.text = enemynum + "/" + m_EnemyCurRound;
		}
	}

	/// <summary>
	/// 设置局数
	/// </summary>
	public void setRound (int round)
	{
		m_LabelRound.text = string.Empty + round;
	}

	/// <summary>
	/// 增加分数
	/// </summary>
	public void addScore (uint score)
	{
		if (score == 0)
			return;
	
		// With the DoubleScore prop in use, twice the amount is credited and the label shows the
		// base with "x2". Colour thresholds apply to the credited amount: under 100 white, under
		// 500 yellow, else red. For example, 60 doubles to 120, which is yellow.
		if (GameConfig.PropInUse (PropType.DoubleScore)) {
			m_Score += score * 2;
			m_LabelScoreAdd.text = "+" + score + "x2";

			if (score * 2 < 100)
				m_LabelScoreAdd.color = Color.white;
			else if (score * 2 < 500)
				m_LabelScoreAdd.color = Color.yellow;
			else
				m_LabelScoreAdd.color = Color.red;
		} else {
			m_Score += score;
			m_LabelScoreAdd.text = "+" + score;

			if (score < 100)
				m_LabelScoreAdd.color = Color.white;
			else if (score < 500)
				m_LabelScoreAdd.color = Color.yellow;
			else
				m_LabelScoreAdd.color = Color.red;
		}

		m_LabelScore.text = GameTools.numberToString (m_Score);

		// This restarts the pop effect. Alpha goes to 1 and scale to 0, and any running tweens are
		// disabled so a previous pop cannot fight this one. The label then scales up over 0.15s
		// and fades out over 1s after a 1s delay.
		m_LabelScoreAdd.alpha = 1;
		m_LabelScoreAdd.transform.localScale = Vector3.zero;

		TweenScale tfScale = m_LabelScoreAdd.GetComponent<TweenScale> ();
		if (tfScale) {
			tfScale.enabled = false;
		}

		TweenAlpha tfAlpha = m_LabelScoreAdd.GetComponent<TweenAlpha> ();
		if (tfAlpha) {
			tfAlpha.enabled = false;		
		}

		tfScale = TweenScale.Begin (m_LabelScoreAdd.gameObject, 0.15f, new Vector3 (1, 1, 1));

		tfAlpha = TweenAlpha.Begin (m_LabelScoreAdd.gameObject, 1, 0);
		tfAlpha.delay = 1;
	}

	/// <summary>
	/// 获取分数
	/// </summary>
	public uint getScore ()
	{
		return m_Score;
	}
}
