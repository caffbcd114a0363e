/*
 * Keeps the player's leaderboard identity and per-level best scores in PlayerPrefs, mirrored in
 * memory, and caches ranks that last only for the session. Awake sizes both arrays from
 * GameConfig.LEVELMAX before calling loadData, and loadData fills those arrays, so they must exist
 * first. The property setters and setScore write through to PlayerPrefs and save immediately.
 */
using UnityEngine;

public class AspNetSave : MonoSingleton<AspNetSave>
{
    private AspNetSaveData	m_AspNetSaveData; 
	private int[] m_RankOfLevels;
	private int m_RankOfGame;

    void Awake()
    {
		m_AspNetSaveData = new AspNetSaveData();
		m_AspNetSaveData.nScoreOfLevels = new int[GameConfig.LEVELMAX];
		m_RankOfLevels = new int[GameConfig.LEVELMAX];

		loadData();
    }

	public void loadData()
	{
		m_AspNetSaveData.nUserID = PlayerPrefs.GetInt(AspNetSaveKey.nKeyUserID, 0);
		m_AspNetSaveData.nUserName = PlayerPrefs.GetString(AspNetSaveKey.nKeyUserName, string.Empty);
		for(int nLevel = 0; nLevel < GameConfig.LEVELMAX; nLevel ++)
		{
			// Ranks are not persisted. int.MaxValue means "not known yet", so any real rank is
			// smaller than it.
			m_RankOfLevels[nLevel] = int.MaxValue;
			m_AspNetSaveData.nScoreOfLevels[nLevel] = PlayerPrefs.GetInt(keyOfLevel(AspNetSaveKey.nKeyScoreLevel, nLevel), 0);
		}
		m_RankOfGame = int.MaxValue;
		// Stored as 1 or 0 because PlayerPrefs has no bool; any other stored number reads as
		// false.
		m_AspNetSaveData.nEnablePost = (PlayerPrefs.GetInt(AspNetSaveKey.nKeyRankPost, 0) == 1);
	}

	/// <summary>
	/// Builds a per-level key by appending the level number; for example, RankScore with level 3
	/// gives RankScore3.
	/// </summary>
	string keyOfLevel(string key, int level)
	{
		return key + level;
	}

	public bool enablePost
	{
		get
		{
			return m_AspNetSaveData.nEnablePost;
		}
		set
		{
			m_AspNetSaveData.nEnablePost = value;
			PlayerPrefs.SetInt(AspNetSaveKey.nKeyRankPost, m_AspNetSaveData.nEnablePost?1:0);
			PlayerPrefs.Save();
		}
	}

	public int userID
	{
		get
		{
			return m_AspNetSaveData.nUserID;
		}
		set
		{
			m_AspNetSaveData.nUserID = value;
			PlayerPrefs.SetInt(AspNetSaveKey.nKeyUserID, m_AspNetSaveData.nUserID);
			PlayerPrefs.Save();
		}
	}

	public string userName
	{
		get
		{
			return m_AspNetSaveData.nUserName;
		}
		set
		{
			m_AspNetSaveData.nUserName = value;
			PlayerPrefs.SetString(AspNetSaveKey.nKeyUserName, m_AspNetSaveData.nUserName);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Keeps only improvements: returns false and writes nothing unless score is strictly above the
	/// stored best, so 500 against a stored 500 is rejected. level must be in 0..LEVELMAX-1, or the
	/// array index throws.
	/// </summary>
	public bool setScore(int score, int level)
	{
		Debug.LogError("level = "+level);

		if(score <= m_AspNetSaveData.nScoreOfLevels[level])
		{
			return false;
		}

		m_AspNetSaveData.nScoreOfLevels[level] = score;

		PlayerPrefs.SetInt(keyOfLevel( AspNetSaveKey.nKeyScoreLevel, level), m_AspNetSaveData.nScoreOfLevels[level]);
		PlayerPrefs.Save();

		return true;
	}

	public int getScoreOfLevel(int level)
	{
		return m_AspNetSaveData.nScoreOfLevels[level];
	}

	/// <summary>
	/// The total is the sum of every level's best score, so levels never played add 0.
	/// </summary>
	public int getScore()
	{
		int score = 0;
		
		for (int i = 0; i < GameConfig.LEVELMAX; i++)
		{
			score = score + m_AspNetSaveData.nScoreOfLevels[i];
		}
		return score;
	}

	public void setRankOfLevel(int rank, int level)
	{
		m_RankOfLevels[level] = rank;
	}

	public int getRankOfLevel(int level)
	{
		return m_RankOfLevels[level];
	}

	public void setRankOfGame(int rank)
	{
		m_RankOfGame = rank;
	}

	public int getRankOfGame()
	{
		return m_RankOfGame;
	}
	
    public struct AspNetSaveData
    {
        public int nUserID;
		public string nUserName;
        public int[]  nScoreOfLevels;
		public bool nEnablePost;
    }
	
    private struct AspNetSaveKey
    {
        /// <summary>
        /// These key strings are what existing saves are read under; renaming any of them makes
        /// previously saved values unreachable.
        /// </summary>
        public const string nKeyUserID = "CouponUserID";
		public const string nKeyUserName = "CouponCodeUsed";
		public const string nKeyScoreLevel = "RankScore";
		public const string nKeyRankPost = "RankPost";
    }
}
