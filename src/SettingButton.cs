/*
 * Shows an on/off switch by setting its state sprite to "On" or "Off" from a bool.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour {

    public UISprite m_SpriteState;

    const string STR_ON = "On";
    const string STR_OFF = "Off";

    public void updateValue(bool on)
    {
        if (on)
        {
            m_SpriteState.spriteName = STR_ON;
        }
        else
        {
            m_SpriteState.spriteName = STR_OFF;
        }
    }

}
