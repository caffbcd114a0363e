// Stand-in for NGUI's UIImageButton: a button that swaps its target sprite between normal and disabled images.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	/// <summary>False disables the collider (or, without one, this component) and shows the disabled sprite.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
			string sp = value ? normalSprite : disabledSprite;
			if (target != null && !string.IsNullOrEmpty(sp)) target.spriteName = sp;
		}
	}

	void Awake ()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}
}
