/*
 * Title screen with a start button and a four-entry language picker. Sprite i takes its name from
 * m_Languages[i], and its index is cast straight to Language. OnLanguage finds the clicked sprite
 * and sets GameConfig.nLanguage from it. On iPhone it also calls LanguageSetting._initLanguage,
 * with 0 for Chinese and 1 for any other language. It then closes the popup, lays out the list
 * again, and sets Localization.language to the matching code.
 */
using UnityEngine;

public class CoverLayer : MainUILayer {

    // 开始按钮
    public UIButton m_ButtonStart;

    public UIButton m_ButtonLanguage;

    public UISprite m_SpriteCurLanguage;

    public GameObject m_PopList;

    string m_curLanuage = "EN";

    string[] m_Languages = new string[]{"EN","CN","JA","KO" };

    public UISprite[] m_SpriteLanguages = new UISprite[4];

    void Awake()
    {
        // 按钮事件的注册
        UIEventListener.Get(m_ButtonStart.gameObject).onClick = OnStart;
        
        UIEventListener.Get(m_ButtonLanguage.gameObject).onClick = OnPupUpList;

        for (int i = 0; i < m_SpriteLanguages.Length; i++)
        {
            UIEventListener.Get(m_SpriteLanguages[i].gameObject).onClick = OnLanguage;
            m_SpriteLanguages[i].spriteName = m_Languages[i];
        }

        updateLanguageList();

        m_PopList.SetActive(false);

        // The language button and its popup both start hidden, so the picker cannot be opened from
        // this screen unless other code shows the button.
        m_ButtonLanguage.gameObject.SetActive(false);

        m_PopList.SetActive(false);
    }

    private void OnStart(GameObject obj)
    {
        m_PopList.SetActive(false);
        MainUIManager.instance.pushLayer(MainUIManager.MainUIState.ChoiceCar);
    }
    private void OnPupUpList(GameObject obj)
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
    private void OnLanguage(GameObject obj)
    {
        int _index = -1;
        for (int i = 0; i < m_SpriteLanguages.Length; i++)
        {
            if (obj.Equals(m_SpriteLanguages[i].gameObject))
            {
                _index = i;
                break;
            }
        }
        // A click from an object that is not one of the language sprites is ignored.
        if (_index == -1)
            return;

        GameConfig.nLanguage =(Language) _index;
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

        Localization.language = m_Languages[_index];
    }

    public void updateLanguageList()
    {
        // GameConfig.nLanguage is used as an index into m_Languages, so its value must be 0..3.
        m_curLanuage = m_Languages[(int)GameConfig.nLanguage];

        m_SpriteCurLanguage.spriteName = m_curLanuage;

        float _y = 100;
        for(int i=0;i<m_SpriteLanguages.Length;i++)
        {
            if (i == (int)GameConfig.nLanguage)
            {
                m_SpriteLanguages[i].gameObject.SetActive(false);
            }else{
                m_SpriteLanguages[i].gameObject.SetActive(true);
               
                // The current language is hidden and the other three are stacked downward from y
                // 100 in steps of 100. For example, with index 1 current, entry 0 sits at 100,
                // entry 2 at 0, and entry 3 at -100.
                m_SpriteLanguages[i].transform.parent.localPosition = new Vector3(0, _y, 0);
                _y -= 100;
            }
        }
    }

    void OnShare( GameObject obj )
    {
        Debug.LogError("obj");
    }

    void Update()
    {

    }

    public override void showLayerFinish()
    {

    }
}
