/*
 * Applies a language choice to GameConfig and the Localization system, and tells the native layer
 * when running on iPhone. It then notifies a caller-supplied object by message and destroys
 * itself. getLanguage records the callback target and always applies CN. The OnGUI buttons offer
 * all four choices when guiTest is set.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class LanguageSetting : MonoSingleton<LanguageSetting>
{
    [DllImport("__Internal")]
    public static extern void _initLanguage(int index);

    [DllImport("__Internal")]
    public static extern void _GetLanguage();

    bool guiTest;
    GameObject delegateObj;
    string delegateFun;

    public void getLanguage(GameObject obj, string fun)
    {
        // The target must be stored before setLanguage runs, because setLanguage ends by sending
        // fun to obj.
        delegateFun = fun;
        delegateObj = obj;
		
		setLanguage("CN");
    }
    void setLanguage(string languageStr)
    {
        if (languageStr.Equals("CN"))
        {
            GameConfig.nLanguage = Language.CHINESE;
            Localization.language = "CN";

			if ((Application.platform == RuntimePlatform.IPhonePlayer)) 
			{
				// CN passes 0 to the native init, while JA, KO and any other string pass 1.
				_initLanguage(0);
			}
        }
        else if (languageStr.Equals("JA"))
        {
            GameConfig.nLanguage = Language.JAPANESE;
            Localization.language = "JA";

			if ((Application.platform == RuntimePlatform.IPhonePlayer)) 
			{
				_initLanguage(1);
			}
        }
        else if (languageStr.Equals("KO"))
        {
            GameConfig.nLanguage = Language.KOREAN;
            Localization.language = "KO";

			if ((Application.platform == RuntimePlatform.IPhonePlayer)) 
			{
				_initLanguage(1);
			}
        }
        else
        {
            // Any string other than CN, JA or KO falls back to English.
            GameConfig.nLanguage = Language.ENGLISH;
            Localization.language = "EN";

			if ((Application.platform == RuntimePlatform.IPhonePlayer)) 
			{
				_initLanguage(1);
			}
        }

         // The message is sent before the object is destroyed. Once destroyed, the singleton's
         // cached reference compares equal to null, so the next instance access creates a fresh
         // object.
         delegateObj.SendMessage(delegateFun);
		 DestroyObject(gameObject);
    }
    void OnGUI()
    {
        if (guiTest)
        {
            if (GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.00f, 200, Screen.height * 0.07f), "CHINESE"))
            {
                setLanguage("CN");
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.10f, 200, Screen.height * 0.07f), "JAPANESE"))
            {
                setLanguage("JA");
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.20f, 200, Screen.height * 0.07f), "KOREAN"))
            {
                setLanguage("KO");
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.30f, 200, Screen.height * 0.07f), "ENGLISH"))
            {
                setLanguage("EN");
            }
        }
    }
}
