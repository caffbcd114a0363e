/*
 * Shows an integer with up to three digit sprites named "0" to "9", splitting it into hundreds,
 * tens and units and hiding the slots it does not need.
 */
using UnityEngine;
using System.Collections.Generic;


public class RoundNumber : MonoBehaviour
{
    public UISprite m_Units;
    public UISprite m_Decade;
    public UISprite m_Hundreds;

    Dictionary<int, string> myDictionary = new Dictionary<int, string>();

    public void ChangeShowNumber(int num)
    {
        int H = num / 100;
        int D = (num % 100)/10;
        int U = num % 10;
        // A single digit is drawn in the tens slot alone, e.g. 7 gives H=0, D=0, U=7, and only
        // m_Decade shows "7".
        if (H == 0)
        {
            if (D == 0)
            {
                m_Units.gameObject.SetActive(false);
                m_Decade.gameObject.SetActive(true);
                m_Hundreds.gameObject.SetActive(false);
                m_Decade.spriteName = "" +U;
            }
            else 
            {
                // Two-digit values show the tens and units slots and hide the hundreds.
                m_Units.gameObject.SetActive(true);
                m_Decade.gameObject.SetActive(true);
                m_Hundreds.gameObject.SetActive(false);
                m_Decade.spriteName = D+"";
                m_Units.spriteName = "" + U;
            }
        }else
        {
            // Three digits use all slots, e.g. 105 shows "1", "0", "5". Hundreds are not capped,
            // so 1000 asks for a sprite named "10".
            m_Units.gameObject.SetActive(true);
            m_Decade.gameObject.SetActive(true);
            m_Hundreds.gameObject.SetActive(true);
            m_Hundreds.spriteName = "" + H;
            m_Decade.spriteName = D + "";
            m_Units.spriteName = "" + U;
        }
    }
}
