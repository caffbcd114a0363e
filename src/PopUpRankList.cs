/*
 * Shows up to AspNet.RANKMAX leaderboard rows for the global, country, province or city board,
 * plus the player's own row. LoadData highlights the tab, sends the request through AspNet and
 * shows a loading message. The reply arrives as a string in callback_GameRank, which restores the
 * scroll view, turns status replies into warnings and otherwise parses the records into rows. The
 * rows are built once in Awake and reused, switched on and off for each reply. m_RankType holds
 * the board currently wanted, and a list reply for any other board is ignored.
 */
using UnityEngine;

/// <summary>
/// 排行榜（查看界面）
/// 排行榜类型
/// 按国家
/// 按省份
/// 按城市
/// </summary>

public class PopUpRankList : MonoBehaviour {

	public enum RankType{
		Global = 0, Country = 1, Province = 2, City = 3,
	}

	RankType m_RankType;

	public PopUpRankListTabs m_Tabs;


	//排行榜模块：50个
	ALeaderboard[] m_RankItms;
	public GameObject m_RankListParent;
	public GameObject m_RankLinePrefab;
	public ALeaderboard m_RankOwn;

	public GameObject m_Warn;
	public UILabel m_WarnLabel;

	/// <summary>
	/// 归位载入
	/// </summary>
	Vector4 panelClip = Vector4.zero;
	/// <summary>
	/// Scroll state captured in Awake and restored before each reply is shown, so a new list starts
	/// at the top.
	/// </summary>
	Vector3 panelPos = Vector3.zero;

	void Awake()
	{
		//排行前50层缓动摆正系统
		panelClip = m_RankListParent.GetComponent<UIPanel>().clipRange;
		panelPos = m_RankListParent.transform.localPosition;
		Debug.LogError ("panelClip = "+panelClip);
		Debug.LogError ("panelPos = "+panelPos);


		// One row per rank slot; every board reuses the same rows.
		m_RankItms = new ALeaderboard[AspNet.RANKMAX];
		UIGrid uiGrid = m_RankListParent.GetComponentInChildren<UIGrid> ();
		if (uiGrid) {
			for(int i=0;i<m_RankItms.Length;i++)
			{
				GameObject obj = (GameObject)Instantiate(m_RankLinePrefab);
				// The two-digit index keeps the names in row order for up to 100 rows.
				obj.name = "RankLine - " + i.ToString ("D2");
				obj.transform.parent = uiGrid.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.one;
				m_RankItms[i] = obj.GetComponent<ALeaderboard>();
			}
		}
		for(int i=0;i<m_RankItms.Length;i++)
		{
			// The top three rows show sprites Img1 to Img3; the other rows hide that sprite.
			if(i<=2)
			{
				m_RankItms[i]._SpriteIndex.spriteName = "Img"+(i+1);
				m_RankItms[i]._SpriteIndex.gameObject.SetActive(true);
			}
			else
			{
				m_RankItms[i]._SpriteIndex.gameObject.SetActive(false);
			}
		}
	}

	public void OnWarnGPS(RankType type)
	{
		// The warning's tab becomes the current one, so a late list for another tab is dropped.
		m_RankType = type;
		m_RankListParent.gameObject.SetActive (false);
		for(int i=0;i<m_RankItms.Length;i++)
		{
			m_RankItms[i].gameObject.SetActive(false);
		}
		m_RankOwn.gameObject.SetActive (false);
		m_Warn.gameObject.SetActive (true);
		m_WarnLabel.text = LanguageLeaderboard.instance.WARN_NoAddress;
	}

	public void LoadData(RankType type)
	{
		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
		m_Tabs.updateTabs (type);

		m_RankType = type;
		// OnTab returns false when the board's location is unknown, and then no request is sent.
		if (m_Tabs.OnTab (m_RankType)) {
			switch(type)
			{
			case RankType.Global:
				AspNet.instance.LSK_RankOfGame(AspNetSave.instance.userID,"global");
				break;
			case RankType.Country:
				AspNet.instance.LSK_RankOfGame(AspNetSave.instance.userID,"country");
				break;
			case RankType.Province:
				AspNet.instance.LSK_RankOfGame(AspNetSave.instance.userID,"province");
				break;
			case RankType.City:
				AspNet.instance.LSK_RankOfGame(AspNetSave.instance.userID,"city");
				break;
			default:
				return;
			}
		}

		// The old list stays hidden until callback_GameRank fills it.
		m_RankListParent.gameObject.SetActive (false);
		for (int i=0; i<m_RankItms.Length; i++) {
			m_RankItms [i].gameObject.SetActive (false);
		}
		m_RankOwn.gameObject.SetActive (false);
		m_Warn.gameObject.SetActive (true);
		m_WarnLabel.text = LanguageLeaderboard.instance.WARN_LOADING;
	}

	public void callback_GameRank(string result)
	{

		/// <summary>
		/// 归位
		/// </summary>
		SpringPanel spr = m_RankListParent.GetComponent<SpringPanel> ();
		// Removing the SpringPanel stops a running scroll spring from pulling the panel away from
		// the position restored below.
		if (spr) {
			DestroyObject(spr);
		}

		UIGrid grid = m_RankListParent.GetComponentInChildren<UIGrid> ();
		if (grid) {
			grid.Reposition();
		}

		m_RankListParent.GetComponent<UIPanel> ().clipRange = panelClip;
		m_RankListParent.GetComponent<UIPanel> ().clipOffset = Vector3.zero;
		m_RankListParent.transform.localPosition = panelPos;

		switch (result) {
		case "no rank type":
			m_Warn.gameObject.SetActive(true);
			m_WarnLabel.text = LanguageLeaderboard.instance.WARN_TYPE;
			break;
		case "no country":
		case "no province":
		case "no city":
		case "no user":
		case "no action":
			//没有登录
			m_Warn.gameObject.SetActive(true);
			m_WarnLabel.text = LanguageLeaderboard.instance.WARN_NOUSER;
			break;
		case "error":
			m_Warn.gameObject.SetActive(true);
			m_WarnLabel.text = LanguageLeaderboard.instance.WARN_ERROR;
			break;
		case "timeout":
			m_Warn.gameObject.SetActive(true);
			m_WarnLabel.text = LanguageLeaderboard.instance.WARN_TIMEOUT;
			break;
		default:
			// A list reply is made of records split by '#': first the board type, then the rows,
			// and last the player's own record. Within a record, fields are split by '|'.
			if(result.Contains("|") && result.Contains("#"))
			{
				string[] resultSplit = result.Split('#');
				Debug.LogError("resultSplit.length "+resultSplit.Length);
				// The reply needs at least the type, one row and the player's own record.
				if(resultSplit.Length>=3)
				{

					// Unknown type text stays Global and is then compared with m_RankType.
					RankType ranktype = RankType.Global;
					switch(resultSplit[0])
					{
					case "global":
						ranktype = RankType.Global;
						break;
					case "country":
						ranktype = RankType.Country;
						break;
					case "province":
						ranktype = RankType.Province;
						break;
					case "city":
						ranktype = RankType.City;
						break;
					}
					if(ranktype!=m_RankType)
					{
						return;
					}

					m_Warn.gameObject.SetActive(false);
					RankUser selfRankUser = new RankUser();

					// Fields are name|score|country|province|city|rank.
					string[] selfFields = resultSplit[resultSplit.Length-1].Split('|');
					selfRankUser.name = selfFields[0];
					selfRankUser.score = System.Convert.ToInt32(selfFields[1]);
					selfRankUser.country = selfFields[2];
					selfRankUser.province = selfFields[3];
					selfRankUser.city = selfFields[4];
					selfRankUser.rank = System.Convert.ToInt32(selfFields[5]);
					m_RankOwn.gameObject.SetActive(true);
					m_RankOwn.updateSelfLine(selfRankUser, ranktype);

					m_RankListParent.gameObject.SetActive(true);
					for(int i=0; i<m_RankItms.Length; i++)
					{
						m_RankItms[i].gameObject.SetActive(false);
					}
					// The records between the first and the last fill rows from index 0. For
					// "city#A|…|1#B|…|2#Me|…|5", rows 0 and 1 are filled and the own row shows
					// rank 5.
					for(int i=1; i<resultSplit.Length-1; i++)
					{
						string[] fields = resultSplit[i].Split('|');
						RankUser rankUser = new RankUser();
						rankUser.name = fields[0];
						rankUser.score = System.Convert.ToInt32(fields[1]);
						rankUser.country = fields[2];
						rankUser.province = fields[3];
						rankUser.city = fields[4];
						rankUser.rank = System.Convert.ToInt32(fields[5]);
						// A row is marked as the player's when its rank equals the player's own
						// rank.
						m_RankItms[i-1].updateLine(rankUser, ranktype, selfRankUser.rank == rankUser.rank);
						m_RankItms[i-1].gameObject.SetActive(true);
					}
				}
				else
				{
					m_Warn.gameObject.SetActive(true);
					m_WarnLabel.text = LanguageLeaderboard.instance.WARN_ERROR;
				}

			}
			else
			{
				m_Warn.gameObject.SetActive(true);
				m_WarnLabel.text = LanguageLeaderboard.instance.WARN_ERROR;
			}
			break;
		}
	}
}
