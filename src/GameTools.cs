/*
 * Static helpers for NGUI screens: a scene change that always passes through the loading scene,
 * collider toggles that switch input on or off under a parent, button and sprite setters, and
 * number and time formatting for labels.
 */
using UnityEngine;

public class GameTools
{
    private static UIFont uiFont_CN = null;
    private static UIFont uiFont_ENG;
    public static void LoadLevel(string name)
    {
        Debug.Log("loading:" + name);
        // Music is stopped when leaving any scene other than build indexes 0 and 1.
        if (Application.loadedLevel != 0 && Application.loadedLevel != 1)
        {
            MusicControl.instance.StopMusic();
        }
        // Resets timeScale to 1 so a scene loaded after a pause runs at normal speed.
        Time.timeScale = 1;
        // The target name is handed to LoadingScene through a static field, and the loading scene
        // is loaded instead of the target itself.
        LoadingScene.curScene = name;
        Application.LoadLevel(SceneName.nLoading);
    }

    /// <summary>
    /// Only the colliders on scroll-view drag handlers are toggled, so other buttons under the
    /// parent keep responding.
    /// </summary>
    public static void setScollViewEnble(GameObject parentObj, bool enable)
    {
        UIDragScrollView[] dragScrollViews = parentObj.GetComponentsInChildren<UIDragScrollView>();
        for (int i = 0; i < dragScrollViews.Length; i++)
        {
            Collider collider = dragScrollViews[i].GetComponent<Collider>();
            if (collider != null)
            {
                collider.enabled = enable;
            }
        }
    }

    /// <summary>
    /// Toggles every active BoxCollider under the parent, including the parent's own, which
    /// switches clicks on or off for all NGUI buttons there.
    /// </summary>
    public static void setButtonsEnable(GameObject parentObj, bool enable)
    {
        BoxCollider[] colliders = parentObj.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = enable;
        }
    }

    // 设置button的图片资源ID
    public static void setButtonImages(UIButton imagebutton, string normal)
    {
        setButtonImages(imagebutton, normal, normal, normal);
    }

    public static void setButtonImages(UIButton imagebutton, string normal, string pressed)
    {
        setButtonImages(imagebutton, normal, pressed, pressed);
    }

    /// <summary>
    /// Hover always reuses the normal sprite. tweenTarget must carry a UISprite, which is set to
    /// normal right away so the change shows without waiting for a state change.
    /// </summary>
    public static void setButtonImages(UIButton imagebutton, string normal, string pressed, string disabled)
    {
        if (imagebutton == null)
        {
            return;
        }

        imagebutton.normalSprite = normal;
        imagebutton.hoverSprite = normal;
        imagebutton.pressedSprite = pressed;
        imagebutton.disabledSprite = disabled;
        imagebutton.tweenTarget.GetComponent<UISprite>().spriteName = normal;
    }

    public static void SetSpriteImage(UISprite sprite, string name)
    {
        sprite.spriteName = name;
        sprite.MakePixelPerfect();
    }

    public static UIFont updateFont()
    {
        return uiFont_CN;
    }

    /// <summary>
    /// Returns null and logs the path when the resource is missing or is not a GameObject.
    /// </summary>
    private static UIFont getFont(string path)
    {
        UIFont rfont = null;
        GameObject gameObj = Resources.Load(path) as GameObject;
        if (gameObj)
        {
            rfont = gameObj.GetComponent<UIFont>();
        }
        else
        {
            Debug.Log("******************************** no fond :" + path);
        }
        return rfont;
    }

    /// <summary>
    /// Groups thousands with commas: 1234567 gives ",567", then ",234,567", then "1,234,567". Inner
    /// groups keep leading zeros, so 1005 gives "1,005", and 0 gives "0".
    /// </summary>
    public static string numberToString(uint number)
    {
        string str = string.Empty;
        while (true)
        {
            uint value = number / 1000;
            if (value > 0)
            {
                uint low = number % 1000;
                str = "," + low.ToString("d3") + str;
                number = value;
            }
            else
            {
                str = number.ToString() + str;
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Takes hundredths of a second and formats mm:ss.hh; 12345 gives minutes 12345/6000 = 2,
    /// seconds 345/100 = 3 and hundredths 45, so "02:03.45".
    /// </summary>
    public static string timeToString(int time)
    {
        return (time / 60 / 100).ToString("d2") + ":" + (time % (60 * 100) / 100).ToString("d2") + "." + (time % 100).ToString("d2");
    }

    /// <summary>
    /// Converts the UIRoot's virtual height into a virtual width using the camera's pixel aspect,
    /// and never returns less than 1080. For example, activeHeight 1080 on a 1920x1080 camera gives
    /// 1920, while 720 at 4:3 gives 960, which is raised to 1080.
    /// </summary>
    public static float GetDisplayWidth(GameObject obj)
    {
        Camera mGuiCamera = obj.transform.root.GetComponentInChildren<Camera>();
        UIRoot mRoot = obj.transform.root.GetComponent<UIRoot>();
        float displayWidth = mRoot.activeHeight * ((float)mGuiCamera.pixelWidth / mGuiCamera.pixelHeight);
        if (displayWidth < 1080)
        {
            displayWidth = 1080;
        }
        return displayWidth;
    }
}
