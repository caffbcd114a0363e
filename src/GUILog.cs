/*
 * Lazily creates a scene-persistent logging component the first time instance is read. Awake
 * builds a white 20-point label style and works out the line limit from the screen height.
 */
using UnityEngine;
using System.Collections;

public class GUILog : MonoBehaviour
{
    System.Collections.ArrayList _ArrayList = new System.Collections.ArrayList();
    string _text = "Log:";
    int maxLine = 30;
    int index;
    Color labelColor = new Color(1, 1, 1);
    int labelSize = 20;

    GUIStyle labelStyle;
    static GUILog _instance = null;
    public static GUILog instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("GUILog").AddComponent<GUILog>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        DontDestroyOnLoad(this);

        labelStyle = new GUIStyle();
        labelStyle.normal.background = null;
        labelStyle.normal.textColor = labelColor;
        labelStyle.fontSize = labelSize;
        // The division is done in floats and the cast truncates it. For example, 720 pixels over a
        // 25-pixel line gives 28.8, so the limit is 28 lines.
        maxLine = (int)(Screen.height / labelStyle.lineHeight);
    }
    public void Log(string str)
    {

    }
}
