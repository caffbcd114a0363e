/*
 * Runs a leaderboard popup with a ranking-list tab, a player-info tab and a warning panel.
 * showLayer slides the popup up from below the screen. It then either shows a banner instead when
 * posting is off, warns when the user is not valid, or enables the tabs and loads the global list.
 * The tab buttons swap which panel is visible. hideLayer slides the popup down and deactivates it
 * when the tween ends.
 */
using UnityEngine;

public class PopUpRank_Cover : MonoBehaviour {

    public PopUpRankList m_PopUpRankList;
    public PopUpRankMyInfo m_PopUpRankMyInfo;
    public PopUpRankWarn m_PopUpRankWarn;

    public UIButton m_ButtonColse;
    public UIButton m_ButtonMyInfo;
    public UIButton m_ButtonList;

    /// <summary>
    /// Set only in Awake; the accessor never creates an instance, so it stays null until the popup
    /// object has awoken.
    /// </summary>
    static PopUpRank_Cover _instance = null;
    public static PopUpRank_Cover instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;

        UIEventListener.Get(m_ButtonColse.gameObject).onClick += this.OnClose;
        UIEventListener.Get(m_ButtonMyInfo.gameObject).onClick += this.OnMyInfo;
        UIEventListener.Get(m_ButtonList.gameObject).onClick += this.OnList;

    }

	// Use this for initialization
	void Start () {
        // Hides the popup after Awake has already wired its buttons, so the listeners stay
        // registered while it is inactive.
        gameObject.SetActive(false);
	}

    public void OnClose(GameObject obj)
    {
        this.hideLayer();
    }

    public void OnMyInfo(GameObject obj)
    {
        // The button for the tab being shown is disabled to mark it as current; OnList mirrors
        // this.
        setButtonEnable(m_ButtonList, true);
        setButtonEnable(m_ButtonMyInfo, false);

        m_PopUpRankList.gameObject.SetActive(false);
        m_PopUpRankMyInfo.gameObject.SetActive(true);
        m_PopUpRankWarn.gameObject.SetActive(false);

        PopUpRankMyInfo.instance.showLayer();

    }

    public void OnList(GameObject obj)
    {
        setButtonEnable(m_ButtonList, false);
        setButtonEnable(m_ButtonMyInfo, true);

        m_PopUpRankList.gameObject.SetActive(true);
        m_PopUpRankMyInfo.gameObject.SetActive(false);
        m_PopUpRankWarn.gameObject.SetActive(false);

        m_PopUpRankList.LoadData(PopUpRankList.RankType.Global);


    }


    public void callback_GameRank(string result)
    {
        m_PopUpRankList.callback_GameRank(result);
    }

    public void showLayer(PopUpRankBanner.RankBannerType bannertype = PopUpRankBanner.RankBannerType.OpenInMain)
    {
        Debug.LogError("AspNetSave.instance.enablePost = " + AspNetSave.instance.enablePost);

        if(!AspNetSave.instance.enablePost)
        {
            PopUpRankBanner.instance.showLayer(bannertype);
            return;
        }

        // Every panel and both tab buttons start hidden, so only the outcome chosen below ends up
        // visible.
        m_PopUpRankList.gameObject.SetActive(false);
        m_PopUpRankMyInfo.gameObject.SetActive(false);
        m_PopUpRankWarn.gameObject.SetActive(false);

        m_ButtonList.gameObject.SetActive(false);
        m_ButtonMyInfo.gameObject.SetActive(false);


        // Slides in only when not already showing, starting one UI-root height below center, so a
        // repeat call skips the animation.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            UIRoot root = transform.root.GetComponent<UIRoot>();
            transform.localPosition = new Vector3(0, -root.activeHeight, 0);

            TweenPosition twp = TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
            twp.from = new Vector3(0, -root.activeHeight, 0);
            // Clearing the receiver and callback stops an earlier hideLayer setting from
            // deactivating the popup when this slide-in finishes.
            twp.eventReceiver = null;
            twp.callWhenFinished = null;
        }


        if (AspNet.instance.UserIsValid == false)
        {
            // An invalid user leaves only the warning panel showing, with no tabs.
            m_PopUpRankWarn.Warn(LanguageLeaderboard.instance.WARN_NoNetwork);
            return;
        }

        m_ButtonList.gameObject.SetActive(true);
        m_ButtonMyInfo.gameObject.SetActive(true);
        setButtonEnable(m_ButtonList, false);
        setButtonEnable(m_ButtonMyInfo, true);

        UILabel myInfoLabel = m_ButtonMyInfo.GetComponentInChildren<UILabel>();
        if (myInfoLabel)
        {
            myInfoLabel.text = LanguageLeaderboard.instance.TEXT_Me;
        }
        UILabel listLabel = m_ButtonList.GetComponentInChildren<UILabel>();
        if (listLabel)
        {
            listLabel.text = LanguageLeaderboard.instance.TEXT_Leanderboard;
        }

        m_PopUpRankList.LoadData(PopUpRankList.RankType.Global);
    }


    private void setButtonEnable(UIButton button, bool enable)
    {
        button.isEnabled = enable;
    }

    public void hideLayer()
    {
        UIRoot root = transform.root.GetComponent<UIRoot>();
        transform.localPosition = Vector3.zero;
        TweenPosition twp = TweenPosition.Begin(gameObject, 0.2f, new Vector3(0, -root.activeHeight, 0));
        twp.from = Vector3.zero;
        // When the slide-out ends, the tween calls callback_hideLayer by name on this object.
        twp.eventReceiver = gameObject;
        twp.callWhenFinished = "callback_hideLayer";
    }

    private void callback_hideLayer()
    {
        gameObject.SetActive(false);
    }
}
