/*
 * Lazily creates one shared GameData that serves game configuration as small value structs: gold
 * packs, cars, repairs, spaces, turntable entries and prop prices. Each getter forwards to the
 * GameDataAnalysisForExcel built in the constructor, so results and the handling of bad indexes
 * come entirely from that object.
 */
using UnityEngine;


public class GameData
{
    public const int GOLDNUM = 6;

    private GameDataAnalysisForExcel m_AnalysisExcel = null;
    /// <summary>
    /// Set on the first read of instance and returned on every later read.
    /// </summary>
    private static GameData _instance;

    public GameData()
    {
        // Each GameData owns its own analysis object, and every getter below reads from it.
        m_AnalysisExcel = new GameDataAnalysisForExcel();
    }

    public static GameData instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameData();
            }

            return _instance;
        }
    }

    public struct GoldStuct
    {
        public int nGold;
        public int nPrice;
        /// <summary>
        /// Arguments come as price then gold, the reverse of the field order, so GoldStuct(30, 500)
        /// sets nGold to 500 and nPrice to 30.
        /// </summary>
        public GoldStuct(int price,int gold)
        {
            nGold = gold;
            nPrice = price;
        }
    }

    public struct CarData
    {
        public int nPrice;
        public int nBlood;
        public int nPower;
        public int nDefense;
        public int nSpeed;
        public CarData(int price,int blood,int power,int defense,int speed)
        {
            nPrice = price;
            nBlood = blood;
            nPower = power;
            nDefense = defense;
            nSpeed = speed;
        }
    }

    public struct RepairData
    {
        public int nPrice;
        public int nPercent;
        public RepairData(int price,int percent)
        {
            nPrice = price;
            nPercent = percent;
        }
    }

    public struct SpaceData
    {
        public int nPrice;
        public int nUnlockScore;
        public SpaceData(int price,int unlockScore)
        {
            nPrice = price;
            nUnlockScore = unlockScore;
       }
    }

    public struct TurntableData
    {
        public int nGold;
        public int nPre;
        public TurntableData(int gold,int pre)
        {
            nGold = gold;
            nPre = pre;
        }
    }

    /// <summary>
    /// Props and repairs are looked up by enum, while every other getter takes an int index.
    /// </summary>
    public int getPropPrice(PropType type)
    {
        return m_AnalysisExcel.getPropPrice(type);
    }

    public GoldStuct getGoldPrice(int index)
    {
        return m_AnalysisExcel.getGoldPrice(index);
    }

    public CarData getCarData(int index)
    {
        return m_AnalysisExcel.getCarData(index);
    }

    public SpaceData getSpaceData(int index)
    {
        return m_AnalysisExcel.getSpaceData(index);
    }

    public RepairData getRepairData(RepairType repairType)
    {
        return m_AnalysisExcel.getRepairData(repairType);
    }

    public TurntableData getTurntableData(int index)
    {
        return m_AnalysisExcel.getTurntableData(index);
    }
}
