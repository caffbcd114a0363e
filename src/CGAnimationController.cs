/*
 * Plays a chain of camera animations and then starts the game. StartAnimal prepares the first
 * animation and fades the screen. FixedUpdate steps the current animation until its DoAnimation
 * returns true. A fade-in then covers the switch while NextAnimation clears that camera and
 * prepares the next one. After the last one, MainGame.Instance.StartGame is called.
 */
using UnityEngine;

public class CGAnimationController : MonoBehaviour
{
    // mCameraAnimation 必须按顺序（0,1,2,3……n）添加才有效 ！
    public CameraAnimation[] mCameraAnimation;
    public int currentIndex;
    private bool isStart;
    /// <summary>
    /// Set in Awake, so Instance returns null until this component has woken.
    /// </summary>
    static CGAnimationController cgAnimationController = null;

    public static CGAnimationController Instance()
    {
        return cgAnimationController;
    }

    void Awake()
    {
        cgAnimationController = this;
    }

    public void StartAnimal()
    {
        mCameraAnimation[0].Init();
        iTween.CameraFadeTo(1f, 0.5f);
        CameraFade.instance.FadeOut();
        // Stepping begins only after the fade-out time has passed.
        Invoke("StartAnimation", CameraFade.instance.m_fadeOutTime);
    }

    void StartAnimation()
    {
        isStart = true;
    }

    void FixedUpdate()
    {
        if (isStart && currentIndex < mCameraAnimation.Length)
            if (mCameraAnimation[currentIndex].DoAnimation())
            {
                // Cleared first, so DoAnimation is not called again while NextAnimation is
                // pending.
                isStart = false;
                CameraFade.instance.FadeIn();
                Invoke("NextAnimation", CameraFade.instance.m_fadeInTime);
            }
    }

    private void NextAnimation()
    {
        isStart = true;
        mCameraAnimation[currentIndex].ClearCamera();
        currentIndex += 1;
        if (currentIndex < mCameraAnimation.Length)
        {
            mCameraAnimation[currentIndex].Init();
        }
        else
        {
            Debug.Log("动画结束！！！！");
            MainGame.Instance.StartGame();
        }
    }

}
