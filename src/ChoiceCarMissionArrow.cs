/*
 * Scrolls a row of arrow sprites 2 units right each frame. Each sprite fades from alpha 0 at the
 * left bound to 1 at the right bound. Awake takes the right bound from the first sprite and the
 * left bound from the last, so the array is expected in right-to-left order.
 */
using UnityEngine;

public class ChoiceCarMissionArrow : MonoBehaviour {
    public UISprite[] m_Sprites;

    float minX;
    float maxX;

    void Awake()
    {
        minX = m_Sprites[m_Sprites.Length - 1].transform.localPosition.x;
        maxX = m_Sprites[0].transform.localPosition.x;
    }

    void Update()
    {
       
        for (int i = 0; i < m_Sprites.Length; i++)
        {
            Vector3 _localPosition = m_Sprites[i].transform.localPosition;
            _localPosition.x += 2;
            
            if (_localPosition.x > maxX)
            {
                // A sprite that passes maxX wraps to the left and keeps its overshoot. For
                // example, with minX 0 and maxX 100, x 101 becomes 1.
                _localPosition.x = (_localPosition.x - maxX) + minX;
            }
            m_Sprites[i].transform.localPosition =  _localPosition;
            m_Sprites[i].alpha = (_localPosition.x - minX) / (maxX - minX);
        }
    }
}
