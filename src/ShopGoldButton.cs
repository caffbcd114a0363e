/*
 * One gold package in the shop. ShopLayer's index selects its entry in GameData's gold price list
 * and its artwork. Clicking starts a payment for that index, and callback_buy re-runs init to
 * refresh the labels afterwards.
 */
using UnityEngine;

public class ShopGoldButton : MonoBehaviour 
{
    int m_iIndex;

    public UILabel m_LabelPrice;
    public UISprite m_SpriteUnit;
    public UILabel m_LabelNumber;
    public UISprite m_SpriteImage;

    public GameObject m_GameObjBound = null;
    public UILabel m_LabelBoundIcon = null;

    public void setIndex(int index)
    {
        m_iIndex = index;

        // The image number runs opposite to the index: index 0 uses GoldImg5 and index 5 uses
        // GoldImg0.
        m_SpriteImage.spriteName = "GoldImg" + (5 - index);
    }

    public void init()
    {
        GameData.GoldStuct goldStruct = GameData.instance.getGoldPrice(m_iIndex);

        m_LabelNumber.text = "" + GameTools.numberToString((uint)goldStruct.nGold);

        m_LabelBoundIcon.text = GameTools.numberToString((uint)goldStruct.nGold);

        // The bonus marker shows only for indices that GameSave reports through isBuyBounds.
        if (GameSave.instance.isBuyBounds(m_iIndex))
        {
            m_GameObjBound.SetActive(true);
        }
        else
        {
            m_GameObjBound.SetActive(false);
        }

        // The unit sprite is always hidden; the currency is a suffix on the price label instead.
        m_SpriteUnit.gameObject.SetActive(false);
        m_LabelPrice.text = "" + goldStruct.nPrice + "元";
    }

    void OnClick()
    {
        PayManager.instance.OnPay(m_iIndex);
    }

    public void callback_buy()
    {
        init();
    }
}
