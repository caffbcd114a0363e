/*
 * Shop layer with a grid of gold packages, a turntable button with the chance count, and a timed
 * free-chance reward. Awake numbers and places the gold buttons. Update redraws the chance count
 * each frame and switches between the receive button and a countdown. showLayerFinish and
 * callback_buyGold (which MainUIManager forwards) refresh all gold buttons.
 */
using UnityEngine;

public class ShopLayer : MainUILayer
{
    public UIButton m_ButtonTurntable;
    public UILabel m_LabelTurntableNum = null;

    public GameObject m_GameObjItemsParent = null;
    private ShopGoldButton[] m_ShopGoldButtons = null;

    public UIButton m_ButtonReceive;
    public GameObject m_GameObjCountDown;
    public UILabel m_LabelCountDown = null;

    void Awake()
    {
        UIEventListener.Get(m_ButtonTurntable.gameObject).onClick = OnTurntable;
        UIEventListener.Get(m_ButtonReceive.gameObject).onClick = OnReceive;

        m_ShopGoldButtons = m_GameObjItemsParent.GetComponentsInChildren<ShopGoldButton>();

        for (int i = 0; i < m_ShopGoldButtons.Length; i++)
        {
            // Indices run in reverse child order, so with six buttons the first child gets index
            // 5.
            m_ShopGoldButtons[i].setIndex(m_ShopGoldButtons.Length - 1 - i);
            // Three columns at x = -330, 0 and 330, with rows 470 apart from y = 450 down. Button
            // 4 lands at (0, -20).
            m_ShopGoldButtons[i].transform.localPosition = new Vector3((i % 3 - 1) * 330, 450 - (i / 3 * 470), 0);
        }
    }

	// Use this for initialization
	void Start () 
    {

	}

    void Update()
    {
        m_LabelTurntableNum.text = "" + GameSave.instance.chance;

        System.TimeSpan timeSpan = GameSave.instance.receiveDateTime;

        // receiveDateTime is treated as the time passed since the last receive; once it reaches
        // GameConfig.nHour hours, the receive button replaces the countdown.
        if (timeSpan.TotalHours >= GameConfig.nHour)
        {
            if (!m_ButtonReceive.gameObject.activeSelf)
            {
                m_ButtonReceive.gameObject.SetActive(true);
            }
            if (m_GameObjCountDown.gameObject.activeSelf)
            {
                m_GameObjCountDown.gameObject.SetActive(false);
            }
        }
        else
        {
            if (m_ButtonReceive.gameObject.activeSelf)
            {
                m_ButtonReceive.gameObject.SetActive(false);
            }
            if (!m_GameObjCountDown.gameObject.activeSelf)
            {
                m_GameObjCountDown.gameObject.SetActive(true);
            }

            // Time left is nHour hours minus the elapsed span. With nHour = 4 and 1:30:15 elapsed,
            // the label reads 2:29:45, with minutes and seconds padded to two digits.
            System.TimeSpan remaining = new System.TimeSpan((int)GameConfig.nHour, 0, 0);
            remaining = remaining - timeSpan;

            m_LabelCountDown.text = remaining.Hours.ToString() + ":" + remaining.Minutes.ToString("D2") + ":" + remaining.Seconds.ToString("D2");
        }
    }

    void OnTurntable(GameObject obj)
    {
        // With no chances left, the turntable popup does not open.
        if (GameSave.instance.chance == 0)
        {
            return;
        }

        MainUIManager.instance.showPopUp(MainUIManager.MainUIState.Turntable);
    }

    /// <summary>
    /// Grants one chance and writes a zero span to receiveDateTime, the value Update compares
    /// against nHour.
    /// </summary>
    void OnReceive(GameObject obj)
    {
        GameSave.instance.chance++;
        GameSave.instance.receiveDateTime = new System.TimeSpan(0);
    }

    public override void showLayerFinish()
    {
        for (int i = 0; i < m_ShopGoldButtons.Length; i++)
        {
            m_ShopGoldButtons[i].init();
        }
    }

    public void callback_buyGold()
    {
        for (int i = 0; i < m_ShopGoldButtons.Length; i++)
        {
            m_ShopGoldButtons[i].callback_buy();
        }
    }
}
