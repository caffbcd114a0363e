// Stand-in for NGUI's UIInput: an edit field whose text is shown by its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	string mValue = "";

	/// <summary>The field's text; setting it also shows it on the label.</summary>
	public string text
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}
