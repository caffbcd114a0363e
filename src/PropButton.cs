/*
 * Buy button for one prop type. Purchases are kept as a bitmask in GameConfig.nProp, where bit n
 * belongs to PropType n. A click spends the prop's gold price, sets the bit and swaps the button
 * for an "in use" sprite. MainUIManager refunds and clears the mask when the Prop layer is left.
 * Awake expects the owning layer three parents up and a sibling named "Sprite - InUse".
 */
using UnityEngine;

public class PropButton : MonoBehaviour {

    public PropType m_PropType;

    private PropLayer m_PropLayer;
    public UILabel m_GoldLable;
    public GameObject m_InUseObj;

	// Use this for initialization
	void Awake () 
    {
        m_PropLayer = transform.parent.parent.parent.GetComponent<PropLayer>();
        m_GoldLable = gameObject.GetComponentInChildren<UILabel>();
        m_InUseObj = transform.parent.FindChild("Sprite - InUse").gameObject;
        m_InUseObj.SetActive(false);

        m_GoldLable.text = GameTools.numberToString((uint)GameData.instance.getPropPrice(m_PropType));
	}

    void OnClick()
    {
        // A prop whose bit is already set cannot be bought twice.
        if ((GameConfig.nProp & (1 << (int)m_PropType)) != 0)
        {
            return;
        }

        // useGold is called first and its result decides the outcome: on false the warning shows
        // and the mask stays unchanged.
        if (!GoldManager.instance.useGold((uint)GameData.instance.getPropPrice(m_PropType)))
        {
            WarnPanel.WARN();
            return;
        }

        // For example, PropType 3 sets bit value 8.
        GameConfig.nProp |= (uint)(1 << (int)m_PropType);

        // Starts with zero width so the tween grows the sprite to full size over 0.2 seconds.
        m_InUseObj.transform.localScale = new Vector3(0, 1, 1);
        m_InUseObj.SetActive(true);
        gameObject.SetActive(false);

        TweenScale tweenScale = TweenScale.Begin(m_InUseObj, 0.2f, Vector3.one);

        // Types 0 to 2 make the layer refresh all of its buttons (PropLayer, or GamePropLayer in a race).
        if ((int)m_PropType <= 2)
        {
            transform.parent.parent.parent.SendMessage("updateAllButtons");
        }

        UMengMobclick.instance.GameAnalytics_Buy("购买道具_" + m_PropType, 1, GameData.instance.getPropPrice(m_PropType));
        UMengMobclick.instance.GameAnalytics_Use("购买道具_" + m_PropType, 1, GameData.instance.getPropPrice(m_PropType));
    }

    /// <summary>
    /// Resets to the unbought look without reading the mask.
    /// </summary>
    public void initState()
    {
        gameObject.SetActive(true);
        m_InUseObj.SetActive(false);
    }

    /// <summary>
    /// Shows the in-use sprite if this prop's bit is set in GameConfig.nProp; otherwise it shows
    /// the button.
    /// </summary>
    public void updateState()
    {
        for (int i = 0; i < 6; i++)
        {
            if ((GameConfig.nProp & (1 << (int)m_PropType)) != 0)
            {
                gameObject.SetActive(false);
                m_InUseObj.SetActive(true);
            }
            else
            {
                gameObject.SetActive(true);
                m_InUseObj.SetActive(false);
            }
        }
    }
}
