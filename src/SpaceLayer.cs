/*
 * Scrolling level-select layer. Awake creates one SpaceButton per level under the grid, with each
 * cell half the display width. Every frame, Update measures how far each button is from the
 * panel's centre. A button within half a cell height counts as centred: it rechecks its saved
 * state and passes its index to SpaceInfo. Every other button has its collider turned off.
 */
using UnityEngine;

public class SpaceLayer : MainUILayer
{
	private const float MINSCALE = 0.5f;
	
	public GameObject LevelPerfab;
	
	private SpaceButton [] m_SpaceButtons;
	
	public UIPanel m_Panel;
	public UIGrid m_Grid;
	
	public SpaceInfo m_SpaceInfo;
	
	private int m_CurLevel = GameConfig.LEVELMAX;
	
	void Awake ()
	{
		this.m_Grid.cellWidth = 0.5f * GameTools.GetDisplayWidth (this.gameObject);
		
		m_SpaceButtons = new SpaceButton[GameConfig.LEVELMAX];
		for (int i=0; i<GameConfig.LEVELMAX; i++)
		{
			GameObject level = GameObject.Instantiate (this.LevelPerfab) as GameObject;
			
			level.name = "Level-" + i;
			level.transform.parent = this.m_Grid.transform;
			level.transform.localScale = Vector3.one;
			level.transform.localPosition = Vector3.zero;
			
			this.m_SpaceButtons [i] = level.GetComponent<SpaceButton> ();
			this.m_SpaceButtons [i].initWithLevel (i);
		}
	}
	
	void Start ()
	{
		this.m_SpaceInfo.setListener (this);
	}

	void Update ()
	{
		Vector3 pos = this.m_Panel.transform.localPosition;
		for (int i=0; i<this.m_SpaceButtons.Length; i++)
		{
			// The sum is zero when the panel's offset cancels the button's position. For example,
			// a panel at -640 and a button at 640 give distance 0. The int cast drops the
			// fraction.
			int distance = Mathf.Abs ((int)(pos.x + this.m_SpaceButtons [i].transform.localPosition.x));
			
			if (distance < (MINSCALE * this.m_Grid.cellHeight))
			{
				if (i != this.m_CurLevel)
				{
					this.m_CurLevel = i;
				}
				this.m_SpaceButtons [i].setCenter (true);
				if (i < 1)
				{
					this.m_SpaceButtons [i].GetComponent<BoxCollider> ().enabled = true;
				}
				m_SpaceInfo.updateValue (i);
			}
			else
			{
				this.m_SpaceButtons [i].GetComponent<BoxCollider> ().enabled = false;
				this.m_SpaceButtons [i].setCenter (false);
			}
		}
	}
	
	protected void OnReturn (GameObject obj)
	{
		MainUIManager.instance.popLayer ();
	}

	protected void OnShop (GameObject obj)
	{
		MainUIManager.instance.pushLayer (MainUIManager.MainUIState.Shop);
	}

	public override void showLayerFinish ()
	{
		// Requests rank data for all levels each time the layer finishes showing.
		MonoSingleton<AspNet>.instance.LSK_RankOfAllLevel();
	}
}
