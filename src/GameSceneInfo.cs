/*
 * Bundles a level's AI round settings: ten entries for rounds one to ten, one entry reused for
 * every later round, and the level number.
 */
using UnityEngine;

/// <summary>
/// 游戏场景信息
/// </summary>
public class GameSceneInfo {

	private RoundInfo[] roundInfoList;		//第1-10回合的信息，分别对应了一回合的AICar数量目标，和AICar的血量倍数
	private RoundInfo roundinfo11;			//和第11回合的信息，11回合之后都使用这个回合的信息

	private int m_LevelIndex;			//关卡编号

	public GameSceneInfo(RoundInfo[] list, RoundInfo info, int levelIndex)
	{
		// Any length but ten logs an error and returns early, leaving the list and round-11 info
		// null and LevelIndex 0.
		if (list.Length != 10) {
			Debug.LogError("数组长度必须是10个，分别不是1-10回合的信息");
			return;
		}
		roundInfoList = list;
		roundinfo11 = info;
		m_LevelIndex = levelIndex;
	}

	public RoundInfo[] RoundInfoList{
		get { return this.roundInfoList; }
	}

	public RoundInfo Roundinfo11{
		get { return this.roundinfo11; }
	}

	public int LevelIndex{
		get { return this.m_LevelIndex; }
		set { this.m_LevelIndex = value; }
	}
}
