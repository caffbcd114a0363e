/*
 * Shows a popup holding the given message.
 */
using UnityEngine;

public class PopUpRankWarn : MonoBehaviour {

	public UILabel m_LabelMessage;

	public void Warn(string str)
	{
		m_LabelMessage.text = str;
		gameObject.SetActive (true);
	}
}
