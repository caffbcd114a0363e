/*
 * Offer shown when the player's car can be repaired: the player can close it to end the game,
 * watch a video, or pay gold. A successful choice records the repair type in m_RepairType and pops
 * the layer. layerToUpperFinish then checks that the game is still in Repair state and that a type
 * was recorded before resuming play, restoring time scale and music and reviving the car with that
 * type.
 */
using UnityEngine;

public class RepairLayer : GamePopUpLayer {

    public UIButton m_ButtonColse;
    public UIButton m_ButtonVedio;
    public UIButton m_ButtonBuy;

    public UILabel m_LabelPrice;

    /// <summary>
    /// NUM means no repair has been chosen yet; initLayer resets it each time the layer opens.
    /// </summary>
    private RepairType m_RepairType = RepairType.NUM;

    void Awake()
    {
        UIEventListener.Get(m_ButtonColse.gameObject).onClick = OnClose;
        UIEventListener.Get(m_ButtonVedio.gameObject).onClick = OnVedio;
        UIEventListener.Get(m_ButtonBuy.gameObject).onClick = OnBuy;
        // The price label is set once in Awake from the RepairBuy data, formatted with thousands
        // separators.
        m_LabelPrice.text = GameTools.numberToString((uint)GameData.instance.getRepairData(RepairType.RepairBuy).nPrice);
    }

    void OnClose(GameObject obj)
    {
        GameSystem.m_GameState = GameState.GameOver;
        GameUIManager.instance.pushLayer(GameUIManager.instance.m_FailLayer);
    }

    void OnVedio(GameObject obj)
    {
        AdsmogoMedia.instance.playMedia();
    }

    void OnBuy(GameObject obj)
    {
        uint nPrice = (uint)GameData.instance.getRepairData(RepairType.RepairBuy).nPrice;
        // useGold deducts and saves the gold only when the total covers the price; otherwise the
        // warning panel is shown and nothing is deducted.
        if (GoldManager.instance.useGold(nPrice))
        {
            callback_buy();
            UMengMobclick.instance.GameAnalytics_Buy("金币修复", 1, (int)nPrice);
            UMengMobclick.instance.GameAnalytics_Use("金币修复", 1, (int)nPrice);
        }
        else
        {
            WarnPanel.WARN();
        }
    }

    /// <summary>
    /// Same steps as callback_buy, but records the video repair type.
    /// </summary>
    public void callback_vedio()
    {
        GameUIManager.instance.popLayer();
        SoundControl.instance.PlaySound(SoundEnum.ReLive);
        m_RepairType = RepairType.RepairAudio;
    }

    public void callback_buy()
    {
        GameUIManager.instance.popLayer();
        SoundControl.instance.PlaySound(SoundEnum.ReLive);
        m_RepairType = RepairType.RepairBuy;
    }

    public override void initLayer()
    {
        MusicControl.instance.PauseMusic();
        m_RepairType = RepairType.NUM;
        // When a video is available its button is shown and the buy button moves right to x 140;
        // otherwise the buy button is centred at x 0.
        if (AdsmogoMedia.instance.haveMedia)
        {
            m_ButtonVedio.gameObject.SetActive(true);
            m_ButtonBuy.transform.localPosition = new Vector3(140, -30, 0);
        }
        else
        {
            m_ButtonVedio.gameObject.SetActive(false);
            m_ButtonBuy.transform.localPosition = new Vector3(0, -30, 0);
        }
    }

    public override void layerToCenterFinish()
    {
    }

    /// <summary>
    /// Declared with new, so it replaces the base method only when called through a RepairLayer
    /// reference, not through a GamePopUpLayer one.
    /// </summary>
    public new void layerToUpperFinish()
    {
        if (GameSystem.m_GameState != GameState.Repair)
        {
            return;
        }

        // A pop without a recorded choice does not revive the car.
        if (m_RepairType == RepairType.NUM)
        {
            return;
        }
        GameUIManager.instance.callback_upperLayer();
        gameObject.SetActive(false);
        GameSystem.m_GameState = GameState.Playing;
        MusicControl.instance.ResumeMusic();

        // Time scale is set back to 1 before the car is revived.
        Time.timeScale = 1;
        MainGame.Instance.BringBackToLifePlayerCar(m_RepairType);
    }

}
