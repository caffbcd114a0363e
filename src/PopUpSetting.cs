/*
 * Settings popup that toggles sound and picks one of four language codes. Awake wires the click
 * handlers, writes each code into its language sprite, and then hides the popup. showLayer
 * refreshes the sound and language state each time the popup opens. A language index is both a
 * position in m_Languages and a Language enum value. It is stored in GameConfig.nLanguage, becomes
 * Localization.language, and the shop's price labels are rebuilt.
 */
using UnityEngine;

public class PopUpSetting : MonoBehaviour {

    public SettingButton m_SettingSound = null;
    
    public UIButton m_ButtonOK = null;
    public GameObject m_GameObjClose = null;

    public UIButton m_ButtonLanguage = null;
    public UISprite m_SpriteCurLanguage = null;
    public GameObject m_PopList = null;

    private string m_curLanuage = "EN";

    /// <summary>
    /// The order must match the Language enum and the order of m_SpriteLanguages, because all three
    /// share one index.
    /// </summary>
    private string[] m_Languages = new string[4] { "EN", "CN", "JA","KO" };
    public UISprite[] m_SpriteLanguages = new UISprite[4];

    private static PopUpSetting _instance = null;
    public static PopUpSetting instance { get { return _instance; } }

	// Use this for initialization
	void Awake()
    {
        _instance = this;

        UIEventListener.Get(m_SettingSound.gameObject).onClick = OnSound;

        UIEventListener.Get(m_ButtonOK.gameObject).onClick = OnColse;

        UIEventListener.Get(m_ButtonLanguage.gameObject).onClick = OnPupUpList;

        for (int i = 0; i < m_SpriteLanguages.Length; i++)
        {
            UIEventListener.Get(m_SpriteLanguages[i].gameObject).onClick = OnLanguage;
            m_SpriteLanguages[i].spriteName = m_Languages[i];
        }


        updateLanguageList();

        m_PopList.SetActive(false);
        gameObject.SetActive(false);
	}

    /// <summary>
    /// Hides the language button and moves the sound control to x = 0, so only the sound setting
    /// shows, centred.
    /// </summary>
    public void showLayer()
    {
        updateLanguageList();
        updateSound();

        m_PopList.SetActive(false);

        gameObject.SetActive(true);

        m_PopList.SetActive(false);
        m_ButtonLanguage.gameObject.SetActive(false);

        Vector3 tempPos = m_SettingSound.transform.localPosition;
        tempPos.x = 0;
        m_SettingSound.transform.localPosition = tempPos;
    }

    public void hideLayer()
    {
        gameObject.SetActive(false);
    }

    void OnSound(GameObject obj)
    {
        GameSave.instance.sound = !GameSave.instance.sound;

        updateSound();
    }

    void OnColse(GameObject obj)
    {
        hideLayer();
    }

    void OnPupUpList(GameObject obj)
    {
        if (m_PopList.activeSelf)
        {
            m_PopList.SetActive(false);
        }
        else
        {
            m_PopList.SetActive(true);
        }
    }

    /// <summary>
    /// Music follows the saved flag: the menu track restarts when sound is on and stops when it is
    /// off.
    /// </summary>
    void updateSound()
    {
        m_SettingSound.updateValue(GameSave.instance.sound);

        if (GameSave.instance.sound)
        {
            MusicControl.instance.PlayMusic(MusicEnum.Menu);
        }
        else
        {
            MusicControl.instance.StopMusic();
        }
    }

    /// <summary>
    /// Finds which language sprite was clicked by comparing GameObjects; a click that matches none
    /// leaves everything unchanged.
    /// </summary>
    void OnLanguage(GameObject obj)
    {
        int nLanguageIndex = -1;

        for (int i = 0; i < m_SpriteLanguages.Length; i++)
        {
            if (obj.Equals(m_SpriteLanguages[i].gameObject))
            {
                nLanguageIndex = i;
                break;
            }
        }

        if (nLanguageIndex == -1)
        {
            return;
        }

        GameConfig.nLanguage = (Language)nLanguageIndex;

        // This only applies on iPhone: Chinese calls _initLanguage(0) and any other language calls
        // _initLanguage(1).
        if (GameConfig.nLanguage == Language.CHINESE)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                LanguageSetting._initLanguage(0);
            }
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                LanguageSetting._initLanguage(1);
            }
        }

        m_PopList.SetActive(false);
        updateLanguageList();

        // Re-initialises the shop's gold buttons so their labels are rebuilt after the language
        // change.
        Localization.language = m_Languages[nLanguageIndex];
        ((ShopLayer)MainUIManager.instance.m_AllLayers[(int)MainUIManager.MainUIState.Shop]).showLayerFinish();
    }

    /// <summary>
    /// Hides the entry for the current language and stacks the others 80 units apart, starting at y
    /// = 80. With the current index at 1, entries 0, 2 and 3 land at y = 80, 0 and -80.
    /// </summary>
    public void updateLanguageList()
    {
        m_curLanuage = m_Languages[(int)GameConfig.nLanguage];
        m_SpriteCurLanguage.spriteName = m_curLanuage;

        float fPosY = 80.0f;

        for (int i = 0; i < m_SpriteLanguages.Length; i++)
        {
            if (i == (int)GameConfig.nLanguage)
            {
                m_SpriteLanguages[i].gameObject.SetActive(false);
            }
            else
            {
                m_SpriteLanguages[i].gameObject.SetActive(true);

                m_SpriteLanguages[i].transform.localPosition = new Vector3(0, fPosY, 0);
                fPosY -= 80.0f;
            }
        }
    }
}
