/*
 * Keeps a language popup in step with NGUI Localization and GameConfig.nLanguage. Awake reads the
 * saved "Language" pref. If none is saved, it stores "中文" or "English" according to
 * GameConfig.nLanguage. Refresh fills the list with every known language except the cached one. It
 * then sets GameConfig.nLanguage to CHINESE only when the cached name is exactly "中文", and to
 * ENGLISH otherwise. The change handler registered in Start switches Localization only when the
 * picked value differs from the cached one.
 */
using UnityEngine;

public class CoverLanguage : MonoBehaviour {
    private UIPopupList mList;
    string mCacheLanguage;

    void Awake()
    {
        mList = GetComponent<UIPopupList>();

        string _UserLanguage = PlayerPrefs.GetString("Language", "UnKnown");
        if (_UserLanguage.Equals("UnKnown"))
        {
            if (GameConfig.nLanguage == Language.CHINESE)
            {
                PlayerPrefs.SetString("Language", "中文");
                mCacheLanguage = "中文";
            }
            else
            {
                PlayerPrefs.SetString("Language", "English");
                mCacheLanguage = "English";
            }
        }
        else
        {
            mCacheLanguage = _UserLanguage;
        }
        Refresh();
    }
    
    void Start ()
    {
        EventDelegate.Add(mList.onChange, delegate()
        {
            Debug.Log("-------------");
            if (mCacheLanguage.Equals(UIPopupList.current.value))
            {
                Debug.Log("没切换语言");
            }
            else
            {
                Localization.language = UIPopupList.current.value;
                mCacheLanguage = Localization.language;
                Refresh();
            }
        });
    }

    public void Refresh()
    {
        if (mList != null && Localization.knownLanguages != null)
        {
            // The items are rebuilt after the current language is set as the value, so the list
            // leaves out the language already in use.
            mList.Clear();
            mList.value = Localization.language;

            mList.items.Clear();
            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
            {
                if(mCacheLanguage.Equals(Localization.knownLanguages[i]))
                {
                    continue;
                }
                mList.items.Add(Localization.knownLanguages[i]);
            }
            RefreshLanguage();
        }
    }
    private void RefreshLanguage()
    {
        if (mCacheLanguage.Equals("中文"))
        {
            GameConfig.nLanguage = Language.CHINESE;
        }
        else
        {
            GameConfig.nLanguage = Language.ENGLISH;
        }
    }
}
