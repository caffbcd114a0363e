/*
 * Keeps the player's progress and settings in one in-memory GameData struct and mirrors each
 * change to storage. Display and sound options go through plain PlayerPrefs. Level locks, the
 * chance count, gold, car unlocks, buy-bound flags and the last receive time go through
 * ObscuredPrefs, which the constructor binds strictly to the device before anything is read. The
 * lazily created singleton loads everything once in its constructor, and that load also pushes the
 * stored gold into GoldManager, so gold is only populated after GameSave.instance has been touched
 * once. Setters update the struct first and then write and save the matching key.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSave
{
    public enum Quality
    {
        High,
        Low
    }

    public enum LevelState
    {
        Lock,
        UnLock
    }

    /// <summary>
    /// Runtime copy of all saved values. The constructor fixes the array lengths at
    /// GameConfig.LEVELMAX levels, 4 cars and 6 buy bounds, and every loop and key suffix assumes
    /// those sizes.
    /// </summary>
    public struct GameData
    {
        public bool nSound;
        public Quality nQuality;
        public bool nShowControl;
        public bool nGuide;
        public int nChance;

        public LevelState[] nLevelState;
        public bool[] nCarUnLock;
        public bool[] nKeyBuyBounds;
        public DateTime nLastReceiveTime;
    }

    /// <summary>
    /// Storage key names; array entries append a suffix, e.g. car 2 is stored under "OOUnLockCar2"
    /// and level 3 under "OOLevelState_03".
    /// </summary>
    public struct GameDataKey
    {
        public const string nKeySound = "sound";
        public const string nKeyQuality = "Quality";
        public const string nKeyControlShowed = "ControlShowed";
        public const string nKeyGuide = "Guide";
        public const string nOOKeyLevelState = "OOLevelState";
        public const string nOOKeyLevelTime = "OOLevelTime";
        public const string nOOKeyGoldNumer = "OOGoldNumber";
        public const string nOOKeyUnLockCar = "OOUnLockCar";
        public const string nOOKeyBuyBounds = "OOKeyBuyBounds";
        public const string nOOKeyChance = "OOChance";
        public const string nOOKeyReceiveTime = "OOReceive";
    }

    public GameSave.GameData m_gameData;

    private static GameSave m_Instance=null;
    public static GameSave instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameSave();
            }
            return m_Instance;
        }
    }

	/// <summary>
	/// The arrays are allocated before the device lock and foreign-save callback are set up,
	/// because that callback writes into them and may run as soon as ObscuredPrefs starts checking
	/// saves. Loading comes last so it reads through the configured lock.
	/// </summary>
	public GameSave ()
	{
        m_gameData = new GameData();
        m_gameData.nLevelState = new LevelState[GameConfig.LEVELMAX];
        m_gameData.nCarUnLock = new bool[4];
        m_gameData.nKeyBuyBounds = new bool[6];

        ObscuredPrefs.lockToDevice = ObscuredPrefs.DeviceLockLevel.Strict;
        ObscuredPrefs.onPossibleForeignSavesDetected = callBack_PossibleForeignSavesDetected;
        ObscuredPrefs.ForceLockToDeviceInit();

        loadGameData();
	}

    /// <summary>
    /// Runs when ObscuredPrefs reports saves that may come from another device. Levels, chance,
    /// gold and cars are reset both in memory and in storage, leaving level 0 and car 0 as the only
    /// unlocked entries, while settings, buy-bound flags and the receive time stay as they are.
    /// </summary>
    void callBack_PossibleForeignSavesDetected()
    {
        for (int i = 0; i < GameConfig.LEVELMAX; i++ )
        {
            m_gameData.nLevelState[i] = LevelState.Lock;
            ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState + levelString(i), (int)LevelState.Lock);
        }
        m_gameData.nLevelState[0] = LevelState.UnLock;
        ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState + levelString(0), (int)LevelState.UnLock);

        m_gameData.nChance = 0;
        ObscuredPrefs.SetInt(GameDataKey.nOOKeyChance, m_gameData.nChance);

        GoldManager.instance.totleGold = 0;
        ObscuredPrefs.SetInt(GameDataKey.nOOKeyGoldNumer, (int)GoldManager.instance.totleGold);

        for (int i = 0; i < 4;i++ )
        {
            m_gameData.nCarUnLock[i] = false;
            ObscuredPrefs.SetBool(GameDataKey.nOOKeyUnLockCar + i, false);
        }
        m_gameData.nCarUnLock[0] = true;
        ObscuredPrefs.SetBool(GameDataKey.nOOKeyUnLockCar + 0, true);

        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Expects level in 0..LEVELMAX-1, since unlike GetLevelState there is no range check. An
    /// already unlocked level returns early, so no write or Save happens.
    /// </summary>
    public void setLevelUnLock(int level)
    {
        if (m_gameData.nLevelState[level] == LevelState.UnLock)
        {
            return;
        }
        m_gameData.nLevelState[level] = LevelState.UnLock;
        ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState + levelString(level), (int)m_gameData.nLevelState[level]);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Zero-pads to two digits, so level 3 gives "_03" and level 12 gives "_12"; levels from 100 up
    /// simply get three digits.
    /// </summary>
    string levelString(int level)
    {
        return "_"+ level.ToString("d2");
    }

    /// <summary>
    /// Out-of-range levels, whether negative or LEVELMAX and above, read as Lock instead of
    /// throwing.
    /// </summary>
    public LevelState GetLevelState(int level)
    {
        if (level<0||level >= GameConfig.LEVELMAX)
        {
            return LevelState.Lock;
        }
        return m_gameData.nLevelState[level];
    }

    /// <summary>
    /// Called only from the constructor. Each read supplies a default for a fresh install: sound,
    /// on-screen control and guide default to on, quality to High, level states and cars to locked,
    /// and chance and gold to 0.
    /// </summary>
    void loadGameData()
    {
        m_gameData.nSound = PlayerPrefs.GetInt(GameDataKey.nKeySound, 1) == 1;
        m_gameData.nQuality = (Quality)PlayerPrefs.GetInt(GameDataKey.nKeyQuality, (int)Quality.High);
        m_gameData.nShowControl = PlayerPrefs.GetInt(GameDataKey.nKeyControlShowed, 1) == 1;
        m_gameData.nGuide = PlayerPrefs.GetInt(GameDataKey.nKeyGuide,1) ==1;

        for (int i = 0; i < GameConfig.LEVELMAX;i++ )
        {
            m_gameData.nLevelState[i] = (LevelState)ObscuredPrefs.GetInt(GameDataKey.nOOKeyLevelState + levelString(i), (int)LevelState.Lock);
        }
        // Level 0 is forced unlocked and written back, so after loading the first level is always
        // playable.
        if (m_gameData.nLevelState[0] == LevelState.Lock)
        {
            m_gameData.nLevelState[0] = LevelState.UnLock;
            ObscuredPrefs.SetInt(GameDataKey.nOOKeyLevelState + levelString(0), (int)LevelState.UnLock);
        }

        m_gameData.nChance = ObscuredPrefs.GetInt(GameDataKey.nOOKeyChance, 0);

        // Gold is stored as an int and cast back to uint for GoldManager.
        GoldManager.instance.totleGold = (uint)ObscuredPrefs.GetInt(GameDataKey.nOOKeyGoldNumer, 0);

        
        string strR = GameDataKey.nOOKeyReceiveTime;
        DateTime dtNow = DateTime.MinValue;
        // With no stored value, DateTime.MinValue is formatted and parsed back, so the first
        // receiveDateTime read reports a very large span. Both the formatting and the parsing use
        // the current culture.
        m_gameData.nLastReceiveTime = Convert.ToDateTime(ObscuredPrefs.GetString(strR,dtNow.ToString()));

        for (int i = 0; i < 4;i++ )
        {
            m_gameData.nCarUnLock[i] = ObscuredPrefs.GetBool(GameDataKey.nOOKeyUnLockCar + i, false);
        }
        // Car 0 is set unlocked in memory only; its stored flag is left untouched here.
        m_gameData.nCarUnLock[0] = true;

        for (int i = 0; i < 6; i++)
        {
            // Buy-bound flags default to true, meaning available until usedBuyBounds clears them.
            m_gameData.nKeyBuyBounds[i] = ObscuredPrefs.GetBool(GameDataKey.nOOKeyBuyBounds + i,true);
        }
    }

    public bool isBuyBounds(int index)
    {
        return m_gameData.nKeyBuyBounds[index];
    }

    /// <summary>
    /// Clears one buy-bound flag and saves at once; index must be 0..5.
    /// </summary>
    public void usedBuyBounds(int index)
    {
        m_gameData.nKeyBuyBounds[index] = false;
        ObscuredPrefs.SetBool(GameDataKey.nOOKeyBuyBounds + index, m_gameData.nKeyBuyBounds[index]);
        ObscuredPrefs.Save();
    }

    public bool isUnlockCar(int index)
    {
        return m_gameData.nCarUnLock[index];
    }
    /// <summary>
    /// Sets the flag in memory and in ObscuredPrefs; unlike usedBuyBounds, no Save call follows
    /// here.
    /// </summary>
    public void unlockCar(int index)
    {
        m_gameData.nCarUnLock[index] = true;
        ObscuredPrefs.SetBool(GameDataKey.nOOKeyUnLockCar + index, m_gameData.nCarUnLock[index]);
    }

    /// <summary>
    /// The getter returns the time elapsed since the last stamp. The setter ignores the assigned
    /// value and stamps DateTime.Now, so any assignment records "received now" and saves it.
    /// </summary>
    public TimeSpan receiveDateTime
    {
        get
        {
            TimeSpan dateBlockSpan = DateTime.Now - m_gameData.nLastReceiveTime;
            return dateBlockSpan;
        }
        set
        {
            m_gameData.nLastReceiveTime = DateTime.Now;
            ObscuredPrefs.SetString(GameDataKey.nOOKeyReceiveTime, m_gameData.nLastReceiveTime.ToString());
            ObscuredPrefs.Save();
        }
    }
    public int chance
    {
        get
        {
            return m_gameData.nChance;
        }
        set
        {
            m_gameData.nChance = value;
            ObscuredPrefs.SetInt(GameDataKey.nOOKeyChance, m_gameData.nChance);
            ObscuredPrefs.Save();
        }
    }
    /// <summary>
    /// Writes GoldManager's current total; GoldManager calls this after each useGold or addGold
    /// change.
    /// </summary>
    public void saveGoldNumber()
    {
        ObscuredPrefs.SetInt(GameDataKey.nOOKeyGoldNumer, (int)GoldManager.instance.totleGold);
        ObscuredPrefs.Save();
    }
    public Quality quality
    {
        get
        { 
            return m_gameData.nQuality; 
        }
        set
        {
            m_gameData.nQuality = value;
            // Low is written as 1 and High as 0, which matches the enum ordinals that loadGameData
            // casts back.
            PlayerPrefs.SetInt(GameDataKey.nKeyQuality, ((m_gameData.nQuality == Quality.Low) ? 1 : 0));
            PlayerPrefs.Save();
        }
    }
    public bool sound
    {
        get
        {
            return m_gameData.nSound;
        }
        set
        {
            m_gameData.nSound = value;
            PlayerPrefs.SetInt(GameDataKey.nKeySound, ((m_gameData.nSound) ? 1 : 0));
            PlayerPrefs.Save();
        }
    }
    public bool showControl
    {
        get
        {
            return m_gameData.nShowControl;
        }
        set
        {
            m_gameData.nShowControl = value;
            PlayerPrefs.SetInt(GameDataKey.nKeyControlShowed, ((m_gameData.nShowControl) ? 1 : 0));
            PlayerPrefs.Save();
        }
    }

    public bool guide
    {
        get
        {
            return m_gameData.nGuide;
        }
        set
        {
            m_gameData.nGuide=value;
            PlayerPrefs.SetInt(GameDataKey.nKeyGuide, ((m_gameData.nGuide) ? 1 : 0));
            PlayerPrefs.Save();
        }
    }
    
}
