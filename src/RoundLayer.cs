/*
 * Runs the round intro as a chain of timed steps. ShowRound displays the round number and enemy
 * count, then after 1 s the Ready text fades in with a sound. Each On...Finish call schedules the
 * next step 0.8 s later: Go scales in, and the last step either opens the guide layer or starts
 * the game and pops this layer. Moving the layer to centre or upper just switches it on or off
 * with no transition.
 */
using UnityEngine;

public class RoundLayer : GamePopUpLayer
{
    public RoundNumber m_RoundNumber;

    public TweenAlpha m_ReadyAlpha;

    public TweenScale m_Go;

    public UILabel m_LabelEnamy;

    private int roundNumber = 1;

    public void OnRoundFinish()
    {
        Invoke("roundFinish", 0.8f);
    }

    void roundFinish()
    {
        SoundControl.instance.PlaySound(SoundEnum.ReadyGo);
        m_RoundNumber.gameObject.SetActive(false);
        m_ReadyAlpha.gameObject.SetActive(true);
        m_ReadyAlpha.value = 0;
        TweenAlpha.Begin(m_ReadyAlpha.gameObject, 0.3f, 1);
    }

    public void ShowRound(int rNumber,int enableCarNum)
    {
        m_ReadyAlpha.gameObject.SetActive(false);
        m_Go.gameObject.SetActive(false);
        m_LabelEnamy.text = "x" + enableCarNum;
        // rNumber is zero-based, so round 0 is shown as 1.
        m_RoundNumber.ChangeShowNumber(rNumber+1);
        m_RoundNumber.gameObject.SetActive(true);
        Invoke("roundFinish", 1f);
    }

    public void OnReadyFinish()
    {
        Invoke("readyFinish", 0.8f);
    }

    void readyFinish()
    {
        m_ReadyAlpha.gameObject.SetActive(false);
        m_Go.gameObject.SetActive(true);
        // Go starts at five times its size and scales down to normal over TIME.
        m_Go.value = new Vector3(5, 5, 5);
        TweenScale.Begin(m_Go.gameObject, TIME, new Vector3(1, 1, 1));
    }

    public void OnGOFinish()
    {
        Invoke("goFinish", 0.8f);
    }

    void goFinish()
    {
        Debug.Log("OnGOFinish ~~~~! ");
        // With the guide flag set, the game enters Guide state and switches to the guide layer,
        // leaving Go visible; otherwise play starts and this layer is popped.
        if (GameSave.instance.guide)
        {
            GameSystem.m_GameState = GameState.Guide;
            GameUIManager.instance.changeLayer(GameUIManager.instance.m_GuideLayer);
        }
        else
        {
            GameUIManager.instance.OnStart();
            m_Go.gameObject.SetActive(false);
            GameUIManager.instance.popLayer();
        }
    }

    public override void moveLayerToCenter()
    {
        gameObject.SetActive(true);
        initLayer();
        layerToCenterFinish();
    }

    public override void moveLayerToUpper()
    {
        gameObject.SetActive(false);
        layerToUpperFinish();
    }

    public override void initLayer()
    {

    }

    public override void layerToCenterFinish()
    {
    }
}
