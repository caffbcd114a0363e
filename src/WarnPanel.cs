/*
 * Dialog that ChoiceCarInfo opens when spending gold fails. Awake stores the static instance and
 * then hides the panel. WARN shows it only if an instance exists, and it plays the Warn sound. OK
 * hides the panel and opens the shop: the main-menu shop when the loaded scene is SceneName.nMain,
 * otherwise the in-game shop layer. The cancel button and m_GameObjCaccel only hide it.
 */
using UnityEngine;

public class WarnPanel : MonoBehaviour {

	// 取消按钮
	public UIButton m_ButtonCancel;
	// 确定按钮
	public UIButton m_ButtonOK;

	public GameObject m_GameObjCaccel;
	
	static private WarnPanel _instance;
	static public WarnPanel instance
	{
		get 
		{
			return _instance;
		}
	}
	
	void  Awake()
	{
		// 单例
		_instance = this;

		// 按钮事件的注册
		UIEventListener.Get(m_ButtonOK.gameObject).onClick = OnOK;
		UIEventListener.Get(m_ButtonCancel.gameObject).onClick = OnCancel;
		UIEventListener.Get(m_GameObjCaccel.gameObject).onClick = OnCancel;

		// The panel must start active for Awake to run and set the instance. It hides itself right
		// after that.
		this.gameObject.SetActive(false);
	}

	static public void WARN()
	{
		if (instance)
		{
			instance.showLayer();
		}
	}

	private void OnOK( GameObject obj )
	{
		hideLayer();

		if (Application.loadedLevelName.Equals(SceneName.nMain))
		{
			MainUIManager.instance.pushLayer(MainUIManager.MainUIState.Shop);
		}
		else
		{
			GameUIManager.instance.pushLayer(GameUIManager.instance.m_ShopLayer);
		}
	}

	private void OnCancel( GameObject obj )
	{
		hideLayer();
	}

	public void showLayer()
	{
		MonoSingleton<SoundControl>.instance.PlaySound(SoundEnum.Warn);

		this.gameObject.SetActive(true);
	}

	public void hideLayer()
	{
		this.gameObject.SetActive(false);
	}
}
