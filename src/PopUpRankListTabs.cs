/*
 * Drives the board tabs of PopUpRankList. The button order must match the RankType values, because
 * a button's index is cast straight to RankType. A click relabels the headers, then either asks
 * the list to load that board or, when the device location for that level is empty or "NULL",
 * shows the location warning. PopUpRankList.LoadData also calls OnTab to highlight the chosen tab
 * and to learn whether that board can be requested.
 */
using UnityEngine;

public class PopUpRankListTabs : MonoBehaviour {

	public PopUpRankList m_PopUpRankList;

	//4个Tab：界面切换按钮
	public UIButton[] m_ImageButtonTabs;
	UILabel[] m_Labels;

	public UILabel m_Label_Item_Rank;
	public UILabel m_Label_Item_Name;
	public UILabel m_Label_Item_Score;
	public UILabel m_Label_Item_Address;
	
	void Awake()
	{
		// Each tab's label is cached so updateTabs can rename it.
		m_Labels = new UILabel[m_ImageButtonTabs.Length];
		for (int i=0; i<m_ImageButtonTabs.Length; i++) {
			UIEventListener.Get(m_ImageButtonTabs [i].gameObject).onClick += OnClickTab;
			m_Labels[i] = m_ImageButtonTabs[i].GetComponentInChildren<UILabel>();
			if(GameConfig.nLanguage!=Language.CHINESE)
			{
				//如果不是中文，则不需要增加省级和市级
				if(i>=2)
				{
					m_ImageButtonTabs[i].gameObject.SetActive(false);
				}				
			}
		}
	}
	
	void OnClickTab(GameObject obj)
	{
		for (int i=0; i<m_ImageButtonTabs.Length; i++){	
			if(obj.Equals(m_ImageButtonTabs[i].gameObject))
			{
				updateTabs((PopUpRankList.RankType)i);
				switch(i)
				{
				case (int)PopUpRankList.RankType.Global:
					m_PopUpRankList.LoadData((PopUpRankList.RankType)i);
					break;
				case (int)PopUpRankList.RankType.Country:
					// With no known country, the warning replaces the list and the tab is
					// highlighted here, because LoadData, which would highlight it, is not called.
					if(string.IsNullOrEmpty(Location.instance.GetCountry())||Location.instance.GetCountry().Equals("NULL"))
					{
						m_PopUpRankList.OnWarnGPS((PopUpRankList.RankType)i);
						OnTab((PopUpRankList.RankType)i);
					}
					else
					{
						m_PopUpRankList.LoadData((PopUpRankList.RankType)i);
					}
					break;
				case (int)PopUpRankList.RankType.Province:
					if(string.IsNullOrEmpty(Location.instance.GetProvince())||Location.instance.GetProvince().Equals("NULL"))
					{
						m_PopUpRankList.OnWarnGPS((PopUpRankList.RankType)i);
						OnTab((PopUpRankList.RankType)i);
					}
					else
					{
						m_PopUpRankList.LoadData((PopUpRankList.RankType)i);
					}
					break;
				case (int)PopUpRankList.RankType.City:
					if(string.IsNullOrEmpty(Location.instance.GetCity())||Location.instance.GetCity().Equals("NULL"))
					{
						m_PopUpRankList.OnWarnGPS((PopUpRankList.RankType)i);
						OnTab((PopUpRankList.RankType)i);
					}
					else
					{
						m_PopUpRankList.LoadData((PopUpRankList.RankType)i);
					}
					break;
				}
				break;
			}
		}
	}

	/// <summary>
	/// 更新显示文字
	/// </summary>
	/// <param name="rankType">Rank type.</param>
	public void updateTabs(PopUpRankList.RankType rankType)
	{
		m_Label_Item_Rank.text = LanguageLeaderboard.instance.LIST_Rank;
		m_Label_Item_Name.text = LanguageLeaderboard.instance.LIST_Name;
		m_Label_Item_Score.text = LanguageLeaderboard.instance.LIST_Score;
		// The address column shows the level below the board: country for global, province for a
		// country board, and city otherwise.
		switch (rankType) {
		case PopUpRankList.RankType.Global:
			m_Label_Item_Address.text = LanguageLeaderboard.instance.LIST_Country;
			break;
		case PopUpRankList.RankType.Country:
			m_Label_Item_Address.text = LanguageLeaderboard.instance.LIST_Province;
			break;
		default:
			m_Label_Item_Address.text = LanguageLeaderboard.instance.LIST_City;
			break;
		}

		// Tabs 1 to 3 show the player's own country, province and city once they are known, or
		// else a generic name; "CN" is shown as the Chinese name for China. m_Labels must hold at
		// least four entries.
		m_Labels [0].text = LanguageLeaderboard.instance.TAB_Names (0);
		if (string.IsNullOrEmpty (Location.instance.GetCountry ()) || Location.instance.GetCountry().Equals("NULL")) {
			m_Labels[1].text = LanguageLeaderboard.instance.TAB_Names (1);		
		} 
		else if (Location.instance.GetCountry () == "CN") {
			m_Labels[1].text = "中国";
		}
		else
		{
			m_Labels[1].text = Location.instance.GetCountry ();
		}


		if (string.IsNullOrEmpty (Location.instance.GetProvince ()) || Location.instance.GetProvince().Equals("NULL")) {
			m_Labels [2].text = LanguageLeaderboard.instance.TAB_Names (2);		
		} else {
			m_Labels [2].text = Location.instance.GetProvince ();
		}

		if (string.IsNullOrEmpty (Location.instance.GetCity ()) || Location.instance.GetCity().Equals("NULL")) {
			m_Labels [3].text = LanguageLeaderboard.instance.TAB_Names (3);		
		} else {
			m_Labels [3].text = Location.instance.GetCity ();
		}
	}

	public bool OnTab(PopUpRankList.RankType ranktype)
	{
		
		int ntype = (int)ranktype;
		for(int i=0; i<m_ImageButtonTabs.Length; i++)
		{
			if(ntype==i)
			{
				// The chosen tab is disabled so it cannot be clicked again, and it is drawn at
				// depth 2, above the others at depth 1.
				m_ImageButtonTabs[i].isEnabled = false;
				m_ImageButtonTabs[i].tweenTarget.GetComponent<UISprite>().depth = 2;
			}
			else
			{
				m_ImageButtonTabs[i].tweenTarget.GetComponent<UISprite>().depth = 1;
				m_ImageButtonTabs[i].isEnabled = true;
			}
		}

		switch(ranktype)
		{
		// Global needs no location, so it can always be requested.
		case PopUpRankList.RankType.Global:
			return true;
		case PopUpRankList.RankType.Country:
			if(string.IsNullOrEmpty(Location.instance.GetCountry())||Location.instance.GetCountry().Equals("NULL"))
			{
				return false;
			}
			break;
		case PopUpRankList.RankType.Province:
			if(string.IsNullOrEmpty(Location.instance.GetProvince())||Location.instance.GetProvince().Equals("NULL"))
			{
				return false;
			}
			break;
		case PopUpRankList.RankType.City:
			if(string.IsNullOrEmpty(Location.instance.GetCity())||Location.instance.GetCity().Equals("NULL"))
			{
				return false;
			}
			break;
		default:
			return false;
		}
		return true;
	}
	
}
