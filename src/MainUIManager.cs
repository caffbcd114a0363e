/*
 * Keeps a navigation stack of main-menu layers and switches between them behind a camera fade.
 * m_AllLayers is indexed by MainUIState, so its order must match the enum. The top of m_ArrayList
 * is the current layer. pushLayer and popLayer record _CurLayer and _TargetLayer, enable
 * m_BoxCollider and start XQCameraFade.FadeIn. FinishFadeIn then swaps the two layers, and
 * FinishFadeOut disables the collider again. The static mState survives scene loads and tells
 * Start which stack to rebuild.
 */
using UnityEngine;
using System.Collections;

using System;

public class MainUIManager : MonoBehaviour
{
    public enum MainUIState
    {
        Cover = 0,
        ChoiceCar,
        Space,
        Prop,
        Shop,
        Turntable,
    }

    /// <summary>
    /// Read only in Start, so it must be set before the scene containing this manager loads.
    /// </summary>
    public static MainUIManager.MainUIState mState = MainUIManager.MainUIState.Cover;

    public MainUILayer[] m_AllLayers = null;
    public GameObject[] m_AllPopUp = null;

    private MainUILayer _CurLayer = null;
    private MainUILayer _TargetLayer = null;

    private static MainUIManager _instance = null;
    public static MainUIManager instance { get { return _instance; } }

    public BoxCollider m_BoxCollider = null;

    public CommonLayer m_CommonLayer;

    public ArrayList m_ArrayList = new ArrayList();

    /// <summary>
    /// Calls several service singletons and settles the user ID. It then activates every layer and
    /// popup so that Unity runs their Awake methods before Start hides the layers again.
    /// </summary>
    void Awake()
    {

        PayManager.instance.init_pay();
        //UMeng
        UMengSocial umengSocial = UMengSocial.instance;
        UMengMobclick umengMobclick = UMengMobclick.instance;

        AdsmogoMedia.instance.initMedia();

        DeviceInfo.instance.getAddress();

        // A userID of 0 means no user is stored yet, so a new one is generated; otherwise the
        // stored ID is checked.
        if (AspNetSave.instance.userID == 0)
        {
            AspNet.instance.LSK_GenerateUser();
        }
        else
        {
            AspNet.instance.LSK_CheckUser(AspNetSave.instance.userID);
        }

        XQCameraFade.instance.updateCameraCullingMask();
        MusicControl.instance.PlayMusic(MusicEnum.Menu);
        _instance = this;

        for (int i = 0; i < m_AllLayers.Length; i++)
        {
            m_AllLayers[i].gameObject.SetActive(true);
        }

        // Popups are only switched on here and are never switched off; each popup's own Awake (for
        // example PopUpSetting) deactivates itself.
        for (int i = 0; i < m_AllPopUp.Length; i++)
        {
            m_AllPopUp[i].gameObject.SetActive(true);
        }
    }

    void Start()
    {
        for (int i = 0; i < m_AllLayers.Length; i++)
        {
            m_AllLayers[i].gameObject.SetActive(false);
        }

        // The stack holds the path back to Cover, so later pops walk back through it. For Space,
        // popLayer goes to ChoiceCar and then to Cover.
        if (mState == MainUIState.Space)
        {
            m_ArrayList.Add(stateToLayer(MainUIState.Cover));
            m_ArrayList.Add(stateToLayer(MainUIState.ChoiceCar));
            m_ArrayList.Add(stateToLayer(MainUIState.Space));

            stateToLayer(MainUIState.Space).gameObject.SetActive(true);

            m_CommonLayer.showBanner();
        }
        else if (mState == MainUIState.ChoiceCar)
        {
            m_ArrayList.Add(stateToLayer(MainUIState.Cover));
            m_ArrayList.Add(stateToLayer(MainUIState.ChoiceCar));

            stateToLayer(MainUIState.ChoiceCar).gameObject.SetActive(true);
            m_CommonLayer.showBanner();
        }
        else if (mState == MainUIState.Prop)
        {
            // Prop starts as the only entry, so popLayer (which keeps at least one entry) cannot
            // leave it and the return button is hidden.
            m_ArrayList.Add(stateToLayer(MainUIState.Prop));

            stateToLayer(MainUIState.Prop).gameObject.SetActive(true);
            m_CommonLayer.showBanner();
            m_CommonLayer.hideReturn();
        }
        else
        {
            m_ArrayList.Add(stateToLayer(MainUIState.Cover));

            stateToLayer(MainUIState.Cover).gameObject.SetActive(true);

            m_CommonLayer.hideBanner();
        }

        m_BoxCollider.enabled = false;
    }

    /// <summary>
    /// Runs as the FadeIn callback once the screen is covered, so the layer swap happens out of
    /// sight.
    /// </summary>
    void FinishFadeIn()
    {
        _CurLayer.hideLayer();
        _TargetLayer.showLayer();

        // Leaving the Prop layer refunds every prop bought there. Bits 0 to 5 of GameConfig.nProp
        // are PropType indices, so nProp = 0b101 adds back the prices of props 0 and 2 before the
        // mask is cleared.
        if (_CurLayer.Equals(stateToLayer(MainUIState.Prop)))
        {
            for (int i = 0; i < 6; i++)
            {
                if ((GameConfig.nProp & (1 << i)) != 0)
                {
                    GoldManager.instance.addGold((uint)GameData.instance.getPropPrice((PropType)i));
                }
            }

            GameConfig.nProp = 0;
        }
        if (_TargetLayer.Equals(stateToLayer(MainUIState.Cover)))
        {
            m_CommonLayer.hideBanner();
        }
        else
        {
            m_CommonLayer.showBanner();
        }
        if (_TargetLayer.Equals(stateToLayer(MainUIState.Shop)))
        {
            m_CommonLayer.hideNext();
        }
    }

    void FinishFadeOut()
    {
        m_BoxCollider.enabled = false;
    }

    /// <summary>
    /// Maps the top of the stack back to its enum value through its position in m_AllLayers. It
    /// falls back to Cover when the stack is empty or the layer is not in the array.
    /// </summary>
    public MainUIManager.MainUIState getCurMainUIState()
    {
        if (m_ArrayList.Count == 0)
        {
            return MainUIState.Cover;
        }

        MainUILayer curUILayer = (MainUILayer)m_ArrayList[m_ArrayList.Count - 1];

        for (int i = 0; i < m_AllLayers.Length; i++)
        {
            if (m_AllLayers[i].Equals(curUILayer))
            {
                return (MainUIState)i;
            }
        }

        return MainUIState.Cover;
    }

    /// <summary>
    /// No range check: m_AllLayers needs at least six entries for Turntable, the last value (5).
    /// </summary>
    public MainUILayer stateToLayer(MainUIState mainUIState)
    {
        return m_AllLayers[(int)mainUIState];
    }

    public void pushLayer(MainUIState mainUIState)
    {
        pushLayer(stateToLayer(mainUIState));
    }

    /// <summary>
    /// Ignored while the stack is empty, which can only happen before Start has filled it.
    /// _CurLayer must be read before the new layer is added, because it is the layer FinishFadeIn
    /// hides.
    /// </summary>
    void pushLayer(MainUILayer mainuiLayer)
    {
        if (m_ArrayList.Count == 0)
        {
            return;
        }

        m_CommonLayer.showReturn();

        _CurLayer = (MainUILayer)m_ArrayList[m_ArrayList.Count - 1];
        _TargetLayer = mainuiLayer;
        Debug.Log("_CurLayer = " + _CurLayer);
        Debug.Log("_TargetLayer = " + _TargetLayer);

        m_ArrayList.Add(mainuiLayer);
        m_BoxCollider.enabled = true;

        XQCameraFade.instance.FadeIn(new XQCameraFade.VoidDelegate(FinishFadeIn), new XQCameraFade.VoidDelegate(FinishFadeOut));
    }

    public void popLayer()
    {
        // Keeps the bottom layer, so a single-entry stack (Cover, or Prop as the start) cannot be
        // popped.
        if (m_ArrayList.Count <= 1)
        {
            return;
        }

        instance.m_CommonLayer.showNext();

        _CurLayer = (MainUILayer)m_ArrayList[m_ArrayList.Count - 1];
        // The target is the entry below the top; the top is removed now, before the fade finishes.
        _TargetLayer = (MainUILayer)m_ArrayList[m_ArrayList.Count - 2];
        m_ArrayList.RemoveAt(m_ArrayList.Count - 1);
        m_BoxCollider.enabled = true;

        XQCameraFade.instance.FadeIn(new XQCameraFade.VoidDelegate(FinishFadeIn), new XQCameraFade.VoidDelegate(FinishFadeOut));
    }

    /// <summary>
    /// Shows a layer directly, with no fade and no stack entry; ShopLayer uses it for the
    /// Turntable.
    /// </summary>
    public void showPopUp(MainUIState mainUIState)
    {
        stateToLayer(mainUIState).showLayer();
    }

    public void callback_buyGold()
    {
        ((ShopLayer)stateToLayer(MainUIState.Shop)).callback_buyGold();
    }
}
