/*
 * Lets the player choose a leaderboard display name, either typed in or generated by the server.
 * GenerateName and OnOK send requests through AspNet and disable the OK button.
 * callback_GenerateName and callback_ModifyName handle the replies and enable it again. After a
 * successful change, or when the name is unchanged, the flow moves on to PopUpRank_Cover in
 * OpenInMain mode.
 */
using UnityEngine;

/// <summary>
/// 排行榜用户自定义信息界面
/// </summary>

public class PopUpRankMyInfo : MonoBehaviour {

	public UIButton m_ButtonOK;
	public GameObject generateName;
	public UIInput m_Input;
	public UILabel m_LabelWarn;

	/// <summary>
	/// Counter attached to each generate request; it is static, so every instance shares it.
	/// </summary>
	static int m_GenerateIndex = 0;

	private static PopUpRankMyInfo _instance;
	public static PopUpRankMyInfo instance
	{
		get{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	void Start ()
	{
		UIEventListener.Get (generateName).onClick = GenerateName;
		//确认按钮
		UIEventListener.Get (m_ButtonOK.gameObject).onClick += OnOK;

	}

	public void GenerateName(GameObject obj)
	{
		//在生成新的用户名字之前先保存以前的名字
		name = m_Input.label.text;

		m_ButtonOK.isEnabled = false;
		// Each click gets a new index, and OK stays disabled until the reply that matches it
		// arrives.
		m_GenerateIndex++;
		AspNet.instance.LSK_GenerateName (AspNetSave.instance.userID,m_GenerateIndex);
		m_LabelWarn.text = LanguageLeaderboard.instance.WARN_LOADING;
	}
	void OnOK(GameObject obj)
	{
		//检验用户名是否合格
		//1排除字符 | #
		//2排除英文不足3字符
		//【1】字数不足3位
		m_LabelWarn.enabled = true;
		// Length is counted in bytes of the platform's default encoding, so the minimum of 3 is in
		// bytes, not characters.
		int byteCount = System.Text.Encoding.Default.GetByteCount (m_Input.label.text);
		if (byteCount < 3) {
			m_LabelWarn.text = LanguageLeaderboard.instance.RankInfo_NameShort;
			return;
		}
		//【2】字符串包含非法字符
		// | and # are the server's field and record separators, so a name holding them would break
		// list parsing.
		if (m_Input.label.text.Contains("|") || m_Input.label.text.Contains("#")) {
			m_LabelWarn.text = LanguageLeaderboard.instance.RankInfo_NameChars;
			return;
		}
		//3藐视一些奇怪的词语
		if (m_Input.label.text.Equals("no user")) {
			// "no user" is also a status reply that callback_GameRank turns into a warning, so it
			// is refused as a name.
			m_LabelWarn.text = LanguageLeaderboard.instance.RankInfo_NameChars;
			return;
		}

		m_LabelWarn.enabled = true;
		m_LabelWarn.text = LanguageLeaderboard.instance.WARN_LOADING;
		//如果和以前的名字一样，则跳过直接到签到界面
		if (AspNetSave.instance.userName.Equals(m_Input.label.text)) {
			PopUpRank_Cover.instance.showLayer(PopUpRankBanner.RankBannerType.OpenInMain);
		}
		else{
			AspNet.instance.LSK_ModifyName (AspNetSave.instance.userID,m_Input.label.text);
			m_ButtonOK.isEnabled = false;
		}
	}

	public void callback_ModifyName(string result)
	{
		switch (result) {
		case "error":
			//网络出错
			m_LabelWarn.enabled = true;
			m_LabelWarn.text = LanguageLeaderboard.instance.WARN_ERROR;
			m_ButtonOK.isEnabled = true;
			break;
		case "timeout":
			//网络出错
			m_LabelWarn.enabled = true;
			m_LabelWarn.text = LanguageLeaderboard.instance.WARN_TIMEOUT;
			m_ButtonOK.isEnabled = true;
			break;
		default:
			m_LabelWarn.enabled = true;
			// Any reply other than "-1" counts as success, and only then is the name stored
			// locally.
			if(!(result.Equals("-1")))
			{
				m_LabelWarn.text = LanguageLeaderboard.instance.RankInfo_NameModifySuccess;
				AspNetSave.instance.userName = m_Input.label.text;
				// The success text stays on screen for 1 s before moving on.
				instance.Invoke("hideLayer",1);
			}
			else
			{
				m_LabelWarn.text = LanguageLeaderboard.instance.RankInfo_NameModifyFail;
				m_ButtonOK.isEnabled = true;
			}
			break;
		}
	}

	public void callback_GenerateName(string result, int generateIndex)
	{
		// A stale answer to an older request is dropped; the newest one is still on its way.
		if (generateIndex != m_GenerateIndex){
			return;
		}
		m_ButtonOK.isEnabled = true;


		switch (result) {
		case "error":
			//网络出错
			m_LabelWarn.enabled = true;
			m_LabelWarn.text = LanguageLeaderboard.instance.WARN_ERROR;
			break;
		case "timeout":
			//网络出错
			m_LabelWarn.enabled = true;
			m_LabelWarn.text = LanguageLeaderboard.instance.WARN_TIMEOUT;
			break;
		default:
			m_LabelWarn.enabled = false;
			m_LabelWarn.text = string.Empty;
			m_Input.label.text = result;
			break;
		}
	}

	public void OnClose()
	{
		hideLayer ();
	}

	public void showLayer()
	{
		m_LabelWarn.text = string.Empty;
		gameObject.SetActive (true);
		m_ButtonOK.isEnabled = true;
		// Both the label and the input value are set so the field shows the saved name.
		m_Input.label.text = AspNetSave.instance.userName;
		m_Input.text = AspNetSave.instance.userName;
	}
	public void hideLayer()
	{
		PopUpRank_Cover.instance.showLayer (PopUpRankBanner.RankBannerType.OpenInMain);
	}
}
