/*
 * Shows the stats, lock state and price of one car, and lets the player buy it. setChoiceCarIndex
 * stores the index, fills the three stat lines, and then switches between two views. An unlocked
 * car shows the unlocked sprite, hides the buy button and price, and shows the shared next button.
 * A locked car shows its price and the buy button and hides next. OnBuy acts on the stored index,
 * so setChoiceCarIndex must have run first; until then m_CurIndex is -1.
 */
using UnityEngine;

public class ChoiceCarInfo : MonoBehaviour {

  	public ChoiceCarInfoLine m_ChoiceCarInfoLine_Power;
    public ChoiceCarInfoLine m_ChoiceCarInfoLine_Defense;
    public ChoiceCarInfoLine m_ChoiceCarInfoLine_Speed;

    public UISprite m_SpriteLock;

    public UIButton m_ButtonBuy;

    public UILabel m_LabelPrice;
 	public UISprite m_SpritePrice;
    
    const string LOCK = "Lock";
    const string UNLOCK = "UnLock";

    private int m_CurIndex = -1;

    void Awake()
    {
        UIEventListener.Get(m_ButtonBuy.gameObject).onClick = OnBuy;
    }

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    void OnBuy(GameObject obj)
    {
        GameData.CarData _carData = GameData.instance.getCarData(m_CurIndex);
        // The car is unlocked only when useGold succeeds. Calling setChoiceCarIndex again with the
        // same index then redraws the panel in its unlocked view. Otherwise the warning panel
        // opens.
        if (GoldManager.instance.useGold((uint)_carData.nPrice))
        {
            GameSave.instance.unlockCar(m_CurIndex);
            setChoiceCarIndex(m_CurIndex);

            UMengMobclick.instance.GameAnalytics_Buy("购买汽车_" + m_CurIndex, 1, _carData.nPrice);
            UMengMobclick.instance.GameAnalytics_Use("购买汽_" + m_CurIndex, 1, _carData.nPrice);
        }
        else
            WarnPanel.WARN();
    }

    public void setChoiceCarIndex(int index)
    {
        // An index at or past GameConfig.CARMAX leaves both the stored index and the current view
        // untouched.
        if (index >= GameConfig.CARMAX)
            return;
        m_CurIndex = index;



        GameData.CarData _carData = GameData.instance.getCarData(m_CurIndex);

        m_ChoiceCarInfoLine_Power.setValue(_carData.nPower);
        m_ChoiceCarInfoLine_Defense.setValue(_carData.nDefense);
        m_ChoiceCarInfoLine_Speed.setValue(_carData.nSpeed);

        if (GameSave.instance.isUnlockCar(index))
        {
            m_SpriteLock.spriteName = UNLOCK;
            m_ButtonBuy.gameObject.SetActive(false);

            m_LabelPrice.gameObject.SetActive(false);
            m_SpritePrice.gameObject.SetActive(false);
            // The next button is shown only for an owned car, so the player cannot go on to the
            // next screen with a locked one.
            MainUIManager.instance.m_CommonLayer.showNext();
        }
        else
        {
            m_SpriteLock.spriteName = LOCK;
            m_ButtonBuy.gameObject.SetActive(true);

            m_LabelPrice.gameObject.SetActive(true);
            m_SpritePrice.gameObject.SetActive(true);
            m_LabelPrice.text = GameTools.numberToString((uint)_carData.nPrice);
            MainUIManager.instance.m_CommonLayer.hideNext();
        }
    }

}
