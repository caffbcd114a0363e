// Stand-in for NGUI's UIImageButton: a button whose target sprite shows its normal or disabled image.
using UnityEngine;

public class UIImageButton : UIButton
{
	public UISprite target;

	protected override void Awake ()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		if (target != null) tweenTarget = target.gameObject;
		base.Awake ();
	}
}
