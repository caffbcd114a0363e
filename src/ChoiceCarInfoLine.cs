/*
 * Animates one stat as a progress bar with a percent label. setValue maps the stat to a percentage
 * (stat 7 gives 70; 10 or more is capped at 100), shows the label at once and restarts the bar
 * from 0. Update then adds 2 percent per frame until the bar reaches the target.
 */
using UnityEngine;

public class ChoiceCarInfoLine : MonoBehaviour {
    public UIProgressBar m_ProgressBar;
    public UILabel m_Label;

    const float TIME = 0.05f;

    int m_TargetValue = 0;
    int m_CurValue = 0;
    bool isAnimating = false;

    void Awake()
    {
        m_Label.text = "";
        m_ProgressBar.value = 0;
    }

    public void setValue(int stat)
    {
        isAnimating = true;
        m_CurValue = 0;
        int _TargetValue = (int)(stat / 10.0f * 100);
        if(_TargetValue >= 100)
        {
            _TargetValue = 100;
        }
        m_Label.text = _TargetValue + "%";
        m_TargetValue = _TargetValue;
    }
    
    void Update()
    {
        if(isAnimating)
        {
            m_CurValue = m_CurValue + 2;
            if(m_CurValue >= m_TargetValue )
            {
                m_CurValue = m_TargetValue ;

                isAnimating = false;


            }
            m_ProgressBar.value = m_CurValue/100.0f;
        }
        
    }

}
