/*
 * Hosts the leaderboard panel. Awake collects the row widgets under the grid and numbers them, and
 * setRank stores copies of ranking rows for up to three ranking types. setEnbaled fades the shade
 * in or hides the panel, and updatePanel prepares the scroll panel for display. The static
 * instance is whichever panel woke last.
 */
using UnityEngine;
using System.Collections;

public class LeaderboardPanel : MonoBehaviour {

	public UISprite _SpriteShade;
	public GameObject _PrefabSimple;
	public UIImageButton _ButtonClose;
	public UIPanel _Panel;
	public UIGrid _Grid;
	public UIScrollBar _ScrollBar;
	private GameObject _LeaderboardParent;

	public ALeaderboard[] _LeaderboardLines;
	public MyLeaderboard _LeaderboardMy;
	public UILabel _LabelWarn;
	private static LeaderboardPanel _instance;

	/// <summary>
	/// One list per ranking type 0..2, filled by setRank; the entries are boxed PlayerData values.
	/// </summary>
	public ArrayList[] _ArrayDatas = new ArrayList[3];

	public static LeaderboardPanel instance
	{
		get
		{
			return _instance;
		}
		
	}

	void Awake()
	{
		_instance = this;
		for (int i = 0; i < 3; i++) {
			_ArrayDatas[i] = new ArrayList();
		}

		_LeaderboardLines = _Grid.GetComponentsInChildren<ALeaderboard>();
		for (int i = 0; i < _LeaderboardLines.Length; i++)
		{
			// Rows get placeholder labels No.1, No.2 and so on in child order until real data
			// fills them.
			_LeaderboardLines[i]._LabelIndex.text = "No."+(i+1);
		}

		_LeaderboardParent = _Panel.transform.parent.gameObject;
	}

	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(_ButtonClose.gameObject).onClick = OnClose;
	}

	void OnClose(GameObject obj)
	{

	}

	public void setEnbaled(bool enabled)
	{
		if(enabled)
		{
			_SpriteShade.alpha = 0;
			// Alpha is reset to 0 before the half-second tween to 1, so the fade always starts
			// from fully transparent.
			TweenAlpha.Begin(_SpriteShade.gameObject, 0.5f, 1);
			if(!gameObject.activeSelf)
				gameObject.SetActive(true);
		}
		else
		{
			_SpriteShade.alpha = 0;
			if(gameObject.activeSelf)
				gameObject.SetActive(false);
		}
	}

	public void OnChangeTab()
	{
	}

	public struct PlayerData
	{
		public int rank;
		public int score;
		public string name;
		public string loc;
	}

	public void setRank(int type, PlayerData[] datas)
	{
		// Types above 2 are ignored. A negative type would throw on the array index.
		if(type > 2)
			return;

		_ArrayDatas[type].Clear();

		for(int i = 0; i < datas.Length; i ++)
		{
			PlayerData itemData;
			itemData = new PlayerData();
			itemData.name = datas[i].name;
			itemData.rank = datas[i].rank;
			itemData.loc = datas[i].loc;
			itemData.score = datas[i].score;
			_ArrayDatas[type].Add(itemData);
		}
	}

	void loadingData(int index)
	{

	}

	public void updatePanel()
	{
		_LabelWarn.enabled = false;
		if(!_LeaderboardParent.activeSelf)
			_LeaderboardParent.SetActive(true);

		// Destroying any SpringPanel stops a running spring scroll animation, so the list stays
		// where it is.
		SpringPanel sp = _Panel.GetComponent<SpringPanel>();
		if(sp)
			Destroy(sp);
	}
}
