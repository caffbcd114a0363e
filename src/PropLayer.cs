/*
 * Prop selection layer. It resets GameConfig.nProp when it wakes and re-initialises every prop
 * button once the layer finishes showing. Its start handler loads the level held in
 * GameConfig.nLevel.
 */
using UnityEngine;

public class PropLayer : MainUILayer
{
	public PropButton[] m_PropButtons;
	
	void Awake ()
	{
		GameConfig.nProp = 0;
	}
	
	protected void OnStart (GameObject obj)
	{
		// SpaceButton.OnClick sets nLevel before it pushes this layer.
		GameTools.LoadLevel(SceneName.LevelName(GameConfig.nLevel));
	}

	protected void OnReturn (GameObject obj)
	{
		MainUIManager.instance.popLayer ();
	}

	protected void OnShop (GameObject obj)
	{
		MainUIManager.instance.pushLayer (MainUIManager.MainUIState.Shop);
	}

	void Start ()
	{
	}

	public override void showLayerFinish ()
	{
		initAllButtons ();
	}
	
	public void initAllButtons ()
	{
		for (int i=0; i<m_PropButtons.Length; i++)
		{
			m_PropButtons [i].initState ();
		}
	}
	
	public void updateAllButtons ()
	{
		for (int i=0; i<m_PropButtons.Length; i++)
		{
			m_PropButtons [i].updateState ();
		}
	}
}
