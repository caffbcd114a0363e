/*
 * A prize wheel. When the layer finishes showing, the wheel sprite spins up, and after a random
 * delay it is told to slow down. When it stops, its final z angle is mapped to one of eight
 * segments and that segment's gold is awarded. Update drives a state machine: SPEED_UP and
 * SPEED_DOWN change the per-frame rotation step, and the other spinning states keep it. Invoke
 * switches to SPEED_DOWN and OnTurntableStop switches to STOP. The close button works only once
 * the wheel has stopped.
 */
using UnityEngine;

public class TurntableLayer : MainUILayer {

    /// <summary>
    /// The state field starts at WAIT, the enum's first value, so the wheel stays idle until
    /// showLayerFinish runs.
    /// </summary>
    enum TurntableState
    {
        WAIT,
        SPEED_UP,
        FASTEST,
        STOP_SHOWED,
        SPEED_DOWN,
        STOP
    }

    /// <summary>
    /// Degrees turned per frame at full speed. SPEED_CHANGE is added or removed each frame, so
    /// spinning up from 0 to 50, or down again, takes 100 frames.
    /// </summary>
    private const float SPEED_MAX = 50.0f;
    private const float SPEED_CHANGE = 0.5f;

    public UISprite m_SpriteTurntable;
    private TurntableState m_TurntableState;

    private float curSpeed;
    public TurntableItems[] m_TurntableItems = new TurntableItems[8];

    public GameObject m_GameObjectWin;
    public UILabel m_LabelWinGold;

    public GameObject m_GameObjectClose;

    void Awake()
    {
        UIEventListener.Get(m_GameObjectClose.gameObject).onClick = OnClose;
        // Each label shows the gold of the segment with the same index, so the array order must
        // match the data indices 0 to 7 used by OnTurntableStop.
        for(int i=0; i<m_TurntableItems.Length; i++)
        {
            m_TurntableItems[i].m_LabelNum.text = GameTools.numberToString((uint)GameData.instance.getTurntableData(i).nGold);
        }
    }

    void OnClose(GameObject obj)
    {
        if(m_TurntableState == TurntableState.STOP)
        {
            hideLayer();
        }
    }

    void Update()
    {
        switch (m_TurntableState)
        {
            case TurntableState.WAIT:
                break;
            case TurntableState.SPEED_UP:
                curSpeed += SPEED_CHANGE;
                if (curSpeed >= SPEED_MAX)
                {
                    curSpeed = SPEED_MAX;
                    m_TurntableState = TurntableState.FASTEST;
                }
                m_SpriteTurntable.transform.Rotate(new Vector3(0, 0, -curSpeed));
                break;
            case TurntableState.FASTEST:
                m_SpriteTurntable.transform.Rotate(new Vector3(0, 0, -curSpeed));
                break;
            case TurntableState.STOP_SHOWED:
                m_SpriteTurntable.transform.Rotate(new Vector3(0, 0, -curSpeed));
                break;
            case TurntableState.SPEED_DOWN:
                curSpeed -= SPEED_CHANGE;
                // When speed reaches zero the wheel stops for good, and this frame's Rotate by
                // zero leaves the final angle unchanged.
                if (curSpeed <= 0)
                {
                    curSpeed = 0;
                    OnTurntableStop();
                }
                m_SpriteTurntable.transform.Rotate(new Vector3(0, 0, -curSpeed));
                break;
            case TurntableState.STOP:
                break;
        }
    }

    void OnTurntableStop()
    {
        m_TurntableState = TurntableState.STOP;

        if(!m_GameObjectWin.activeSelf)
        {
            m_GameObjectWin.SetActive(true);
        }

        MonoSingleton<SoundControl>.instance.PlaySound(SoundEnum.Gold);

        float angle = m_SpriteTurntable.transform.localRotation.eulerAngles.z;
        Debug.Log("angle = " + angle);
        if(angle < 0)
        {
            angle += 360;
        }
        // Segment 7 runs on past 0 degrees up to where segment 0 begins.
        if (angle <= 3.7f)
        {
            angle += 360;
        }

        // The chain checks only upper bounds, so each range starts where the previous one ends;
        // for example, 100 lands in segment 2, and 362 (a wrapped 2) lands in segment 7.
        int segmentIndex = 0;
        if (angle > 3.7f && angle < 26.1f)
        {
            segmentIndex = 0;
        } 
        else if (angle < 84.5f)
        {
            segmentIndex = 1;
        } 
        else if (angle < 107.3f)
        {
            segmentIndex = 2;
        } 
        else if (angle < 180.1f)
        {
            segmentIndex = 3;
        }
        else if (angle < 224.2f)
        {
            segmentIndex = 4;
        } 
        else if (angle < 267.8f)
        {
            segmentIndex = 5;
        } 
        else if (angle < 309.4f)
        {
            segmentIndex = 6;
        }
        else
        {
            segmentIndex = 7;
        }
      
        int gold = GameData.instance.getTurntableData(segmentIndex).nGold;
		
		//gameAnalytics打点
		UMengMobclick.instance.GameAnalytics_Bonus(gold, 1);
        GoldManager.instance.addGold((uint)gold);
        m_LabelWinGold.text = GameTools.numberToString((uint)gold);

        GameSave.instance.chance = GameSave.instance.chance - 1;
    }

    public override void showLayerFinish()
    {
        m_GameObjectWin.gameObject.SetActive(false);
        m_TurntableState = TurntableState.SPEED_UP;
        float time = Random.Range(2.0f, 3.5f);
        Debug.LogError("time = " + time);
        Invoke("stopTurntable",time);
    }

    void stopTurntable()
    {
        m_TurntableState = TurntableState.SPEED_DOWN;
    }

}
