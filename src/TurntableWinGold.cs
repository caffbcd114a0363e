/*
 * Animates a gold total counting up. startWinGold adds the prize to GoldManager at once but shows
 * the old total, then flies each coin sprite to the total's label. Every coin that lands raises
 * the displayed target by an equal share, and Update counts toward that target by 50 gold per
 * frame.
 */
using UnityEngine;

public class TurntableWinGold : MonoBehaviour {

    public UISprite[] m_SpriteGolds;
    public UISprite m_SpriteLineGold;
    public UILabel m_LabelLineGold;

    private uint m_GoldCur = 0;
    private uint m_GoldTarget = 0;
    private uint m_GoldPerCoin = 0;
    private int m_GoldIndex = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(m_GoldTarget > m_GoldCur)
        {
            m_GoldCur += 50;
            if(m_GoldTarget <= m_GoldCur)
            {
                m_GoldCur = m_GoldTarget;
            }

            m_LabelLineGold.text = GameTools.numberToString(m_GoldCur);
        }
	}

    /// <summary>
    /// Sets the shown total to the current gold with nothing pending, and hides the coins before
    /// any animation.
    /// </summary>
    public void init()
    {
        m_GoldCur = GoldManager.instance.totleGold;
        m_GoldTarget = m_GoldCur;
        m_LabelLineGold.text = GameTools.numberToString(m_GoldTarget);

        //init gold
        for(int i=0; i<m_SpriteGolds.Length; i++)
        {
            m_SpriteGolds[i].enabled = false;
        }
    }

    public void startWinGold(uint gold)
    {
        m_GoldCur = GoldManager.instance.totleGold;
        m_LabelLineGold.text = GameTools.numberToString(m_GoldCur);
        // The remainder of the share below is counted at once.
        m_GoldTarget = m_GoldCur + (uint)(gold % m_SpriteGolds.Length);
        // For 1003 gold and 8 coins the share is 125 and 3 is shown at once, so after all coins
        // land the label reaches the old total plus 1003.
        m_GoldPerCoin = (uint)(gold/m_SpriteGolds.Length);

        GoldManager.instance.addGold(gold);
        startGoldAnimation();
    }

    void startGoldAnimation()
    {
        m_GoldIndex = 0;
        for(int i=0; i<m_SpriteGolds.Length; i++)
        {
            m_SpriteGolds[i].enabled = true;
            m_SpriteGolds[i].transform.localPosition = new Vector3(0,237,0);
            TweenPosition goldAnimation = TweenPosition.Begin(m_SpriteGolds[i].gameObject, 0.3f, m_SpriteLineGold.transform.localPosition);
            goldAnimation.eventReceiver = this.gameObject;
            goldAnimation.callWhenFinished = "goldAnimationFinish";
            goldAnimation.delay = 0.2f + i*0.1f;
        }
    }

    void goldAnimationFinish()
    {
        MonoSingleton<SoundControl>.instance.PlaySound(SoundEnum.Score);
        m_GoldTarget += m_GoldPerCoin;
    }

}
