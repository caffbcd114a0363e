/*
 * Keeps one persistent component that asks the Android side, through AndroidHandle.Call, to
 * initialise and play media ads, and stores the results that come back as string flags. initMedia
 * must run before playMedia does anything. callback_Have sets haveMedia, and a finish flag of "1"
 * in the game scene logs an event and grants a relive.
 */
using UnityEngine;


using System.Runtime.InteropServices;

public class AdsmogoMedia : MonoBehaviour
{
    private bool _init;
    private bool _have;

    private static AdsmogoMedia _instance;
    public static AdsmogoMedia instance
    {
        get
        {
            // On first access this creates a GameObject holding the component; its Awake also
            // assigns _instance.
            if (_instance == null)
            {
                _instance = new GameObject("AdsmogoMedia").AddComponent<AdsmogoMedia>();
            }
            return _instance;
        }
    }
    
    void Awake()
    {
        GUILog.instance.Log("AdsmogoMedia Awake");

        _instance = this;
        DontDestroyOnLoad(gameObject);
    }
    
    [DllImport("__Internal")]
    static extern void _initMedia();

    public void initMedia()
    {
        // Later calls return early, so the Android init request is sent only once.
        if (_init)
        {
            return;
        }
        AndroidHandle.Call("AD_initMedia");
            
        _init = true;
    }

    [DllImport("__Internal")]
    static extern void _playMedia();

    public void playMedia()
    {
        if (!_init)
        {
            return;
        }
        AndroidHandle.Call("AD_playMedia");
    }

    public bool haveMedia
    {
        get
        {
            return _have;
        }
    }

    void callback_Have(string have)
    {
        // Any value other than "1" clears the flag.
        if (have.Equals("1"))
        {
            _have = true;
        }
        else
        {
            _have = false;
        }
    }

    void callback_Finish(string finish)
    {
        if (finish.Equals("1"))
        {
            // The relive is granted only in a scene whose name contains the game scene name, and
            // only while the UI manager exists.
            if (Application.loadedLevelName.Contains(SceneName.nGame) && GameUIManager.instance != null)
            {
                UMengMobclick.instance.onEvent("Media", "0-Media");
                GameUIManager.instance.callback_relive();
            }
        }
        else
        {
            Debug.Log("非正常结束");    
        }
    }
}
