/*
 * Pre-level prop picker popup. Opening it clears the selected props, refreshes each PropButton and
 * shows the rank banner. Closing refunds every selected prop, clears the selection and pops the
 * layer. Retry reloads the current level's scene.
 */
using UnityEngine;

public class GamePropLayer : GamePopUpLayer
{
	public PropButton[] m_PropButtons;
	public GameObject m_Retry;
	public GameObject m_Close;

	void Awake ()
	{
		UIEventListener.Get (m_Retry.gameObject).onClick = OnRetry;
		UIEventListener.Get (m_Close.gameObject).onClick = OnClose;
	}

	void OnRetry (GameObject obj)
	{
		GameTools.LoadLevel (SceneName.LevelName (GameConfig.nLevel));
	}

	//关闭
	public void OnClose (GameObject obj)
	{
		// GameConfig.nProp is a bit mask in which bit i marks PropType i, checked for the first
		// six types. For example, mask 0b000101 refunds the prices of props 0 and 2.
		for (int i=0;i<6;i++) {
			//退换金币
			if (((int)GameConfig.nProp & (1 << i)) != 0) {
				GoldManager.instance.addGold ((uint)GameData.instance.getPropPrice ((PropType)i));
			}
		}

		//取消道具
		GameConfig.nProp = 0;

		GameUIManager.instance.popLayer ();
	}

	public void initAllButtons ()
	{
		for (int index=0; index<m_PropButtons.Length; index++) {
			m_PropButtons [index].initState ();
		}
	}

	public void updateAllButtons ()
	{
		for (int index=0; index<m_PropButtons.Length; index++) {
			m_PropButtons [index].updateState ();
		}
	}

	public override void initLayer ()
	{
		GameConfig.nProp = 0;

		updateAllButtons ();

		PopUpRankBanner.instance.showLayer (PopUpRankBanner.RankBannerType.LevelUpAuto);
	}

	public override void layerToCenterFinish ()
	{
	}
}
