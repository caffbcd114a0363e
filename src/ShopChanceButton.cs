/*
 * Turntable-chance button that shows the price of gold entry 0 and adds that entry's nGold to
 * GameSave.chance on click.
 */
using UnityEngine;

public class ShopChanceButton : MonoBehaviour {

    private UILabel m_LabelPrice;

	// Use this for initialization
	void Awake () 
    {
        m_LabelPrice = transform.FindChild("Label - Price").GetComponent<UILabel>();
	}

    public void init()
    {
        // Chinese shows nPrice as stored; other languages divide it by 100, so 600 shows as 6.
        if (GameConfig.nLanguage == Language.CHINESE)
        {
            m_LabelPrice.text = "" + GameData.instance.getGoldPrice(0).nPrice;
        }
        else
        {
            m_LabelPrice.text = "" + GameData.instance.getGoldPrice(0).nPrice / 100.0f;
        }
    }

    void OnClick()
    {
        GameSave.instance.chance += GameData.instance.getGoldPrice(0).nGold;
    }
}
