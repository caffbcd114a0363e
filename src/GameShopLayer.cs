/*
 * Gold shop popup. Awake collects the ShopGoldButton children, gives them reversed indices and
 * lays them out in a three-column grid. The gold label is refreshed every frame. Purchase results
 * arriving through GameUIManager are fanned out to every button.
 */
using UnityEngine;

public class GameShopLayer : GamePopUpLayer
{
	//返回
	public UIButton m_ButtonReturn;
	//返回

	//商品button
	private ShopGoldButton[] m_ShopGoldButtons;
	public GameObject m_GameObjItemsParent;
	//商品button

	//数量
	public UILabel m_LabelGold;
	//数量

	void Awake ()
	{
		UIEventListener.Get (m_ButtonReturn.gameObject).onClick = OnReturn;

		m_ShopGoldButtons = m_GameObjItemsParent.GetComponentsInChildren<ShopGoldButton> ();
		for (int i=0; i<m_ShopGoldButtons.Length; i++) {
			// Indices run in reverse child order; with 6 buttons, the first child gets index 5.
			m_ShopGoldButtons [i].setIndex (m_ShopGoldButtons.Length - 1 - i);
			// Columns sit at x -330, 0 and 330, and each row is 470 lower starting at y 450. For
			// example, i=4 lands at (0, -20).
			m_ShopGoldButtons [i].transform.localPosition = new Vector3 ((i % 3 - 1) * 330, 450 - (i / 3) * 470, 0);
		}

	}

	void Update ()
	{
		//金币数随时检测
		m_LabelGold.text = string.Empty + GoldManager.instance.totleGold;
	}

	//返回
	void OnReturn (GameObject obj)
	{
		GameUIManager.instance.popLayer ();
	}

	public override void initLayer ()
	{
		for (int i=0; i<m_ShopGoldButtons.Length; i++) {
			m_ShopGoldButtons [i].init ();
		}
	}

	public override void layerToCenterFinish ()
	{
		
	}

	/// <summary>
	/// 购买回调
	/// </summary>
	public void callback_buyGold ()
	{
		for (int i=0; i<m_ShopGoldButtons.Length; i++) {
			m_ShopGoldButtons [i].callback_buy ();
		}
	}
}
