/*
 * Top bar shared by the main-menu screens. It wires six buttons, rewrites the gold label every
 * frame, and moves between screens through MainUIManager. OnNext advances ChoiceCar to Space,
 * Space to Prop, and Prop to loading the level for GameConfig.nLevel. In any other state it does
 * nothing. showReturn and hideReturn toggle the return button and move the setting and share
 * buttons to fixed x positions. ChoiceCarInfo calls showNext and hideNext according to whether the
 * chosen car is owned.
 */
using UnityEngine;

public class CommonLayer : MonoBehaviour {
	
    public UIButton m_ButtonLeanderboard;
    public UIButton m_ButtonShop;

    public UIButton m_ButtonReturn;
    public UIButton m_ButtonSetting;

    public UIButton m_ButtonShare;

    public UIButton m_ButtonNext;

    public UILabel m_LabelGold;

    void Awake()
    {
        UIEventListener.Get(m_ButtonLeanderboard.gameObject).onClick = OnLeanderBoard;
        UIEventListener.Get(m_ButtonShop.gameObject).onClick = OnShop;
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturn;
         UIEventListener.Get(m_ButtonSetting.gameObject).onClick = OnSetting;
         UIEventListener.Get(m_ButtonShare.gameObject).onClick = OnShare;
        UIEventListener.Get(m_ButtonNext.gameObject).onClick = OnNext;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The label is redrawn every frame, so a gold change appears without any notification.
        m_LabelGold.text = GameTools.numberToString(GoldManager.instance.totleGold);
    }


    
    void OnLeanderBoard(GameObject obj)
    {
        PopUpRank_Cover.instance.showLayer(PopUpRankBanner.RankBannerType.OpenInMain);
    }

    public void OnShop(GameObject obj)
    {
		// Pressing shop while already in the shop does nothing, so the shop layer is never pushed
		// twice.
		if (MainUIManager.instance.getCurMainUIState()==MainUIManager.MainUIState.Shop){
			return;
		}
        MainUIManager.instance.pushLayer(MainUIManager.MainUIState.Shop);
    }

    public void OnReturn(GameObject obj)
    {
        MainUIManager.instance.popLayer();
    }

    public void OnSetting(GameObject obj)
    {
          PopUpSetting.instance.showLayer();
    }
    public void OnShare(GameObject obj)
    {
        Debug.Log("------------------------- 调用分享-----------------------------");
        UMengSocial.instance.openShare(string.Empty);
    }

    public void OnNext(GameObject obj)
    {
        switch(MainUIManager.instance.getCurMainUIState())
        {
            case MainUIManager.MainUIState.ChoiceCar:
                MainUIManager.instance.pushLayer(MainUIManager.MainUIState.Space);
                break;
            case MainUIManager.MainUIState.Space:
                MainUIManager.instance.pushLayer(MainUIManager.MainUIState.Prop);
                break;
            case MainUIManager.MainUIState.Prop:
                GameTools.LoadLevel(SceneName.LevelName(GameConfig.nLevel));
                break;
        }
    }

    public void showReturn()
    {
        m_ButtonReturn.gameObject.SetActive(true);

        Vector3 _localPosition = m_ButtonSetting.transform.localPosition;
        // These fixed x positions make room for the return button. hideReturn moves the buttons
        // back to their positions for a bar without it.
        _localPosition.x = 362.5f;
        m_ButtonSetting.transform.localPosition = _localPosition;

        _localPosition = m_ButtonShare.transform.localPosition;
        _localPosition.x = 515.0f;
        m_ButtonShare.transform.localPosition = _localPosition;
    }

    public void hideReturn()
    {
        m_ButtonReturn.gameObject.SetActive(false);

        Vector3 _localPosition = m_ButtonSetting.transform.localPosition;
        _localPosition.x = 78.0f;
        m_ButtonSetting.transform.localPosition = _localPosition;

        _localPosition = m_ButtonShare.transform.localPosition;
        _localPosition.x = 230.9f;
        m_ButtonShare.transform.localPosition = _localPosition;
    }
    public void showNext()
    {
        m_ButtonNext.gameObject.SetActive(true);
    }
    public void hideNext()
    {
        m_ButtonNext.gameObject.SetActive(false);
    }
    /// <summary>
    /// 展示顶部
    /// </summary>
    public void showBanner()
    {
        // This hides or shows the whole bar, including the gold label and every button, not just
        // the top strip.
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏顶部
    /// </summary>
    public void hideBanner()
    {
        this.gameObject.SetActive(false);
    }
}
