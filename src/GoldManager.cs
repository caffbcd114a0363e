/*
 * Holds the gold total in memory as a lazily created singleton. useGold and addGold persist each
 * change through GameSave, while the plain setter stores without saving and is used by GameSave's
 * load.
 */
using UnityEngine;

public class GoldManager
{
    uint m_Totle;

    private static GoldManager m_Instance=null;
    public static GoldManager instance
    {
        get{
            if (m_Instance == null)
            {
                m_Instance = new GoldManager();
            }
            return m_Instance;
        }
    }

    public uint totleGold
    {
        get
        {
            return m_Totle;
        }
        set
        {
            m_Totle = value;
        }
    }

    /// <summary>
    /// Returns false and leaves the total untouched when it is below num.
    /// </summary>
    public bool useGold(uint num)
    {
        if (m_Totle >= num)
        {
            m_Totle = m_Totle - num;
            GameSave.instance.saveGoldNumber();
            return true;
        }
        return false;
    }

    public void addGold(uint num)
    {
        m_Totle = m_Totle + num;
        GameSave.instance.saveGoldNumber();
    }

}
