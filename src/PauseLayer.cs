/*
 * Pause popup whose switches toggle sound, on-screen control and quality through GameSave, which
 * persists each change, and then redraw the switch sprites. Each time the layer is initialised it
 * redraws all three switches, which also starts or stops music and raises On_ChangeQuality. Quit
 * returns to the main scene and Resume hands control to GameUIManager.
 */
using UnityEngine;

public class PauseLayer : GamePopUpLayer
{

    /// <summary>
    /// Subscribers receive true when quality is High.
    /// </summary>
    public delegate void ChangeQuality(bool isOpen);
    public static event ChangeQuality On_ChangeQuality;

    public SettingButton m_SettingSound;
    public SettingButton m_SettingShowControl;
    public SettingButton m_SettingQuality;

    public GameObject m_QuitObj;
    public GameObject m_OKObj;

    void Awake()
    {
        UIEventListener.Get(m_SettingSound.gameObject).onClick = OnSound;
        UIEventListener.Get(m_SettingShowControl.gameObject).onClick = OnShowControl;
        UIEventListener.Get(m_SettingQuality.gameObject).onClick = OnQuality;
        UIEventListener.Get(m_QuitObj.gameObject).onClick = OnQuit;
        UIEventListener.Get(m_OKObj.gameObject).onClick = OnResume;
    }

    void OnSound(GameObject obj)
    {
        GameSave.instance.sound = !GameSave.instance.sound;
        updateSound();
    }

    void OnShowControl(GameObject obj)
    {
        GameSave.instance.showControl = !GameSave.instance.showControl;
        updateShowControl();
    }

    /// <summary>
    /// Flips between the two Quality values.
    /// </summary>
    void OnQuality(GameObject obj)
    {
        if (GameSave.instance.quality == GameSave.Quality.High)
        {
            GameSave.instance.quality = GameSave.Quality.Low;
        }
        else
        {
            GameSave.instance.quality = GameSave.Quality.High;
        }
        updateQuality();
    }

    void OnRetry(GameObject obj)
    {
        GameTools.LoadLevel(SceneName.LevelName(GameConfig.nLevel));
    }

    void OnQuit(GameObject obj)
    {
        // The main-menu state is set before the scene load so it is already in place when the main
        // scene starts.
        MainUIManager.mState = MainUIManager.MainUIState.ChoiceCar;
        GameTools.LoadLevel(SceneName.nMain);
    }

    void OnResume(GameObject obj)
    {
        GameUIManager.instance.OnResume();
    }

    void updateSound()
    {
        m_SettingSound.updateValue(GameSave.instance.sound);
        if (!GameSave.instance.sound)
        {
            MusicControl.instance.StopMusic();
        }
        else
        {
            // PlayMusic returns at once if Game music is already the current track, so this only
            // starts it after it was stopped.
            MusicControl.instance.PlayMusic(MusicEnum.Game);
        }
    }

    void updateShowControl()
    {
        m_SettingShowControl.updateValue(GameSave.instance.showControl);
    }

    void updateQuality()
    {
        m_SettingQuality.updateValue(GameSave.instance.quality == GameSave.Quality.High);
        // Raised on every refresh, including initLayer, so subscribers also get the current value
        // when the layer opens.
        On_ChangeQuality(GameSave.instance.quality == GameSave.Quality.High);
    }

    public override void initLayer()
    {
        updateSound();
        updateShowControl();
        updateQuality();
    }

    public override void layerToCenterFinish()
    {
    }

}
