/*
 * Fades the screen with iTween's camera fade, using a texture loaded from Resources, and hides a
 * flare object while the screen is dark. The component registers itself in Awake and is reached
 * through the static instance property. FadeIn darkens the screen and schedules FadeOut for when
 * it is done, so one call gives a full dark-then-clear cycle.
 */
using UnityEngine;

/*****************************************************************************
 用于游戏渲染完成后淡入淡出
 * ***************************************************************************/
public class CameraFade : MonoBehaviour
{
    //贴图
    public Texture2D cameraTexture;
    public GameObject m_flare;

    //单例访问对象
    private static CameraFade _instance;
    public static CameraFade instance { get { return _instance; } }

    //淡入淡出的时间
    public float m_fadeInTime = 1.0f;
    public float m_fadeOutTime = 0.5f;

    void Awake()
    {
        _instance = this;
        MStart();
    }

    void MStart()
    {
        cameraTexture = Resources.Load("CameraFade/CameraFade", typeof(Texture2D)) as Texture2D;
        if (cameraTexture != null)
        {
            //添加贴图256越大，贴图灰色越深
            iTween.CameraFadeAdd(cameraTexture, 200);
        }
        // Looked up by name once; if nothing has this name, m_flare stays null and the flare
        // toggling is skipped.
        m_flare = GameObject.Find("ProFlareSetup");
    }

    public void FadeIn()
    {
        if (m_flare != null)
        {
            m_flare.SetActive(false);
        }
        iTween.CameraFadeTo(1f, m_fadeInTime);
        Invoke("FadeOut", m_fadeInTime);
    }

    public void FadeOut()
    {
        if (m_flare != null)
        {
            m_flare.SetActive(true);
        }
        iTween.CameraFadeTo(0f, m_fadeOutTime);
    }

    public void FirstFadeOut()
    {
        if (m_flare != null)
        {
            m_flare.SetActive(true);
        }
        // Starts fully opaque and clears over one second, whatever m_fadeOutTime holds.
        iTween.CameraFadeFrom(1f, 1f);
    }

}
