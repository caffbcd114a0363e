/*
 * Provides leaderboard UI text in the current game language. The LanguageLeaderboard singleton
 * exposes one property or method per string. Each call goes through handele, which reads
 * GameConfig.nLanguage at that moment and returns a lazily created table: Chinese, Japanese or
 * Korean, or English for anything else. All tables derive from LanguageLeaderboard_Base, so adding
 * a string needs an abstract member there, an override in every table, and a forwarding member in
 * LanguageLeaderboard.
 */
using UnityEngine;

public class LanguageLeaderboard {

	/// <summary>
	/// Created on first access to instance. It is a plain object not tied to any GameObject, so
	/// scene loads do not affect it.
	/// </summary>
	private static LanguageLeaderboard _instance;
	/// <summary>
	/// One cached table per language. Each is created only the first time its language is selected
	/// and then kept for later calls.
	/// </summary>
	private LanguageLeaderboard_CN m_LanguageLeaderboard_CN;
	private LanguageLeaderboard_EN m_LanguageLeaderboard_EN;
	private LanguageLeaderboard_KR m_LanguageLeaderboard_KR;
	private LanguageLeaderboard_JP m_LanguageLeaderboard_JP;

	public static LanguageLeaderboard instance
	{
		get {
			if(_instance == null)
			{
				_instance = new LanguageLeaderboard();
			}
			return LanguageLeaderboard._instance;
		}
	}

	/// <summary>
	/// The language is checked on every access, so changing GameConfig.nLanguage changes the text
	/// returned on the next read without any reset. Any language without its own case, including
	/// unknown values, gets the English table.
	/// </summary>
	LanguageLeaderboard_Base handele
	{
		get
		{
			switch(GameConfig.nLanguage)
			{
			case Language.CHINESE:
				if(m_LanguageLeaderboard_CN == null)
				{
					m_LanguageLeaderboard_CN = new LanguageLeaderboard_CN();
				}
				return m_LanguageLeaderboard_CN;
			case Language.JAPANESE:
				if(m_LanguageLeaderboard_JP == null)
				{
					m_LanguageLeaderboard_JP = new LanguageLeaderboard_JP();
				}
				return m_LanguageLeaderboard_JP;
			case Language.KOREAN:
				if(m_LanguageLeaderboard_KR == null)
				{
					m_LanguageLeaderboard_KR = new LanguageLeaderboard_KR();
				}
				return m_LanguageLeaderboard_KR;
			default:
				if(m_LanguageLeaderboard_EN == null)
				{
					m_LanguageLeaderboard_EN = new LanguageLeaderboard_EN();
				}
				return m_LanguageLeaderboard_EN;
			}
		}
	}
	
	/// <summary>
	/// Each property below forwards to the current table without caching the string, so the result
	/// always follows the language in effect at the time of the call.
	/// </summary>
	public string WARN_LOADING
	{
		get { return handele.WARN_LOADING(); }
	}
	
	public string WARN_TYPE
	{
		get { return handele.WARN_TYPE(); }
	}
	
	public string WARN_NOUSER
	{
		get { return handele.WARN_NOUSER(); }
	}
	
	public string WARN_ERROR
	{
		get { return handele.WARN_ERROR(); }
	}

	public string WARN_TIMEOUT
	{
		get { return handele.WARN_TIMEOUT(); }
	}

	public string WARN_NoNetwork
	{
		get { return handele.WARN_NoNetwork(); }
	}
	
	public string WARN_NoAddress
	{
		get { return handele.WARN_NoAddress(); }
	}
	
	public string TEXT_Me
	{
		get { return handele.TEXT_Me(); }
	}

	public string TEXT_Leanderboard
	{
		get { return handele.TEXT_Leanderboard(); }
	}
	
	/// <summary>
	/// index selects a ranking scope tab: 0 global, 1 country, 2 province and 3 city, in every
	/// table. Any index outside 0..3 throws on the array lookup.
	/// </summary>
	public string TAB_Names(int index)
	{
		return handele.TAB_Names(index);
	}
	public string LIST_Rank
	{
		get { return handele.LIST_Rank(); }
	}
	
	public string LIST_Name
	{
		get { return handele.LIST_Name(); }
	}
	
	public string LIST_Score
	{
		get { return handele.LIST_Score(); }
	}
	
	public string LIST_Country
	{
		get { return handele.LIST_Country(); }
	}
	
	public string LIST_Province
	{
		get { return handele.LIST_Province(); }
	}
	
	public string LIST_City
	{
		get { return handele.LIST_City(); }
	}
	
	public string RankInfo_NameShort
	{
		get { return handele.RankInfo_NameShort(); }
	}
	
	public string RankInfo_NameChars
	{
		get { return handele.RankInfo_NameChars(); }
	}
	
	public string RankInfo_NameLong
	{
		get { return handele.RankInfo_NameLong(); }
	}
	
	public string RankInfo_NameModifySuccess
	{
		get { return handele.RankInfo_NameModifySuccess(); }
	}
	
	public string RankInfo_NameModifyFail
	{
		get { return handele.RankInfo_NameModifyFail(); }
	}
}

/// <summary>
/// Contract every language table fills in. Each member returns a fixed string for one warning,
/// label, column heading or name-change message.
/// </summary>
public abstract class LanguageLeaderboard_Base
{
	public abstract string WARN_LOADING();
	public abstract string WARN_TYPE();
	public abstract string WARN_NOUSER();
	public abstract string WARN_ERROR();
	public abstract string WARN_TIMEOUT();
	public abstract string WARN_NoNetwork();
	public abstract string WARN_NoAddress();
	
	public abstract string TEXT_Me();
	public abstract string TEXT_Leanderboard();
	/// <summary>
	/// Takes a tab index from 0 to 3 and returns that tab's title.
	/// </summary>
	public abstract string TAB_Names(int index);
	public abstract string LIST_Rank();
	public abstract string LIST_Name();
	public abstract string LIST_Score();
	public abstract string LIST_Country();
	public abstract string LIST_Province();
	public abstract string LIST_City();
	
	/// <summary>
	/// Messages for the name-change flow: name too short, disallowed characters, name too long, and
	/// whether the change succeeded or failed.
	/// </summary>
	public abstract string RankInfo_NameShort();
	public abstract string RankInfo_NameChars();
	public abstract string RankInfo_NameLong();
	public abstract string RankInfo_NameModifySuccess();
	public abstract string RankInfo_NameModifyFail();
}

/// <summary>
/// Chinese table, used when GameConfig.nLanguage is Language.CHINESE.
/// </summary>
public class LanguageLeaderboard_CN : LanguageLeaderboard_Base
{
	public override string WARN_LOADING(){ return "请稍后，正在载入数据....";}
	public override string WARN_TYPE(){ return "排行榜类型错误!";}
	public override string WARN_NOUSER(){ return "用户不存在!";}
	public override string WARN_ERROR(){ return "未知错误!";}
	public override string WARN_TIMEOUT(){ return "连接超时!";}
	public override string WARN_NoNetwork(){ return "网络不给力"; }
	public override string WARN_NoAddress(){ return "对不起，我们没获取到您的位置~~"; }
	public override string TEXT_Me(){ return "我"; }
	public override string TEXT_Leanderboard(){ return "排行榜"; }

	public override string TAB_Names(int index)
	{
		// The order must match the other tables so the same index names the same scope in every
		// language.
		string[] s = {"全球", "国家", "省", "市"};
		return s[index];
	}
	public override string LIST_Rank(){return "排名";}
	public override string LIST_Name(){return "玩家";}
	public override string LIST_Score(){return "得分";}
	public override string LIST_Country(){return "国家";}
	public override string LIST_Province(){return "省份";}
	public override string LIST_City(){return "城市";}

	public override string RankInfo_NameShort(){return "名字太短!";}
	public override string RankInfo_NameChars(){return "不能包含特殊字符!";}
	public override string RankInfo_NameLong(){return "名字太长!";}
	public override string RankInfo_NameModifySuccess(){return "修改成功!";}
	public override string RankInfo_NameModifyFail(){return "修改失败!";}
}

/// <summary>
/// English table. It is also the fallback for any language that has no case of its own in handele.
/// </summary>
public class LanguageLeaderboard_EN : LanguageLeaderboard_Base
{
	public override string WARN_LOADING(){ return "Loading....";}
	public override string WARN_TYPE(){ return "Rank Type Error!";}
	public override string WARN_NOUSER(){ return "User does not exist!";}
	public override string WARN_ERROR(){ return "Unknow Error!";}
	public override string WARN_TIMEOUT(){ return "Time Out!";}
	public override string WARN_NoNetwork(){ return "No networking!"; }
	public override string WARN_NoAddress(){ return "Please open gps!"; }
	public override string TEXT_Me(){ return "Me"; }
	public override string TEXT_Leanderboard(){ return "Leaderboard"; }

	public override string TAB_Names(int index)
	{
		// Same scope order as the other tables: global, country, province, city.
		string[] s = {"GLOBAL", "COUNTRY", "PROVINCE", "CITY"};
		return s[index];
	}
	public override string LIST_Rank(){return "RANK";}
	public override string LIST_Name(){ return "NAME"; }
	public override string LIST_Score(){ return "SCORE"; }
	public override string LIST_Country(){ return "COUNTRY"; }
	public override string LIST_Province(){ return "PROVINCE"; }
	public override string LIST_City(){ return "CITY"; }
	
	public override string RankInfo_NameShort(){return "User name too short!";}
	public override string RankInfo_NameChars(){return "User name can not contain specail chars!";}
	public override string RankInfo_NameLong(){return "User name too long!";}
	public override string RankInfo_NameModifySuccess(){return "Modify success!";}
	public override string RankInfo_NameModifyFail(){return "Modify failed!";}
}

/// <summary>
/// Japanese table. Its strings are the same English text as LanguageLeaderboard_EN, so selecting
/// Japanese shows English leaderboard text.
/// </summary>
public class LanguageLeaderboard_JP : LanguageLeaderboard_Base
{
	public override string WARN_LOADING(){ return "Loading....";}
	public override string WARN_TYPE(){ return "Rank Type Error!";}
	public override string WARN_NOUSER(){ return "User does not exist!";}
	public override string WARN_ERROR(){ return "Unknow Error!";}
	public override string WARN_TIMEOUT(){ return "Time Out!";}
	public override string WARN_NoNetwork(){ return "No networking!"; }
	public override string WARN_NoAddress(){ return "Please open gps!"; }
	public override string TEXT_Me(){ return "Me"; }
	public override string TEXT_Leanderboard(){ return "Leaderboard"; }
	
	public override string TAB_Names(int index)
	{
		// Same scope order as the other tables, so tab indices line up across languages.
		string[] s = {"GLOBAL", "COUNTRY", "PROVINCE", "CITY"};
		return s[index];
	}
	public override string LIST_Rank(){return "RANK";}
	public override string LIST_Name(){ return "NAME"; }
	public override string LIST_Score(){ return "SCORE"; }
	public override string LIST_Country(){ return "COUNTRY"; }
	public override string LIST_Province(){ return "PROVINCE"; }
	public override string LIST_City(){ return "CITY"; }
	
	public override string RankInfo_NameShort(){return "User name too short!";}
	public override string RankInfo_NameChars(){return "User name can not contain specail chars!";}
	public override string RankInfo_NameLong(){return "User name too long!";}
	public override string RankInfo_NameModifySuccess(){return "Modify success!";}
	public override string RankInfo_NameModifyFail(){return "Modify failed!";}
}

/// <summary>
/// Korean table. Like the Japanese one, it returns the same English text as LanguageLeaderboard_EN.
/// </summary>
public class LanguageLeaderboard_KR : LanguageLeaderboard_Base
{
	public override string WARN_LOADING(){ return "Loading....";}
	public override string WARN_TYPE(){ return "Rank Type Error!";}
	public override string WARN_NOUSER(){ return "User does not exist!";}
	public override string WARN_ERROR(){ return "Unknow Error!";}
	public override string WARN_TIMEOUT(){ return "Time Out!";}
	public override string WARN_NoNetwork(){ return "No networking!"; }
	public override string WARN_NoAddress(){ return "Please open gps!"; }
	public override string TEXT_Me(){ return "Me"; }
	public override string TEXT_Leanderboard(){ return "Leaderboard"; }
	
	public override string TAB_Names(int index)
	{
		// Same scope order as the other tables, so tab indices line up across languages.
		string[] s = {"GLOBAL", "COUNTRY", "PROVINCE", "CITY"};
		return s[index];
	}
	public override string LIST_Rank(){return "RANK";}
	public override string LIST_Name(){ return "NAME"; }
	public override string LIST_Score(){ return "SCORE"; }
	public override string LIST_Country(){ return "COUNTRY"; }
	public override string LIST_Province(){ return "PROVINCE"; }
	public override string LIST_City(){ return "CITY"; }
	
	public override string RankInfo_NameShort(){return "User name too short!";}
	public override string RankInfo_NameChars(){return "User name can not contain specail chars!";}
	public override string RankInfo_NameLong(){return "User name too long!";}
	public override string RankInfo_NameModifySuccess(){return "Modify success!";}
	public override string RankInfo_NameModifyFail(){return "Modify failed!";}
}
