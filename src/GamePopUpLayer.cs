/*
 * Base class for popup panels that slide in and out with TweenPosition, driven by GameUIManager's
 * layer stack. Entering the centre starts one screen above, calls initLayer first, and calls
 * layerToCenterFinish when the slide ends. Leaving upward ends in layerToUpperFinish, which
 * notifies the manager and then deactivates the panel. The left, right and bottom exits clear the
 * tween's receiver and callback. NGUI's Begin can return the object's existing tweener, so a
 * callback set by an earlier slide would otherwise still fire.
 */
using UnityEngine;

public abstract class GamePopUpLayer : MonoBehaviour
{
	public const float TIME = 0.2f;

	public abstract void initLayer ();

	public abstract void layerToCenterFinish ();

	/// <summary>
	/// 获取屏幕的尺寸，已做了调整
	/// </summary>
	/// <returns>The display pixel.</returns>
	protected Vector2 getDisplayPixel ()
	{
		Camera cam = transform.root.GetComponentInChildren<Camera> ();
		UIRoot root = transform.root.GetComponent<UIRoot> ();

		// Width is the UIRoot active height times the camera aspect; an active height of 1080 on a
		// 1920x1080 camera gives 1920. Height is returned as a fixed 1080.
		float displayWidth = root.activeHeight * ((float)cam.pixelWidth / cam.pixelHeight);

		return new Vector2 (displayWidth, 1080);
	}

	public virtual void moveLayerToBottom ()
	{
		gameObject.SetActive (true);

		TweenPosition tfPos = TweenPosition.Begin (gameObject, TIME, new Vector3 (0, -getDisplayPixel ().y, 0));
		tfPos.eventReceiver = null;
		tfPos.callWhenFinished = null;
	}

	public virtual void moveLayerToCenter ()
	{
		gameObject.SetActive (true);

		// The panel is placed one screen above its final spot so the tween slides it down into
		// view.
		transform.localPosition = new Vector3 (0, getDisplayPixel ().y, 0);

		initLayer ();

		TweenPosition tfPos = TweenPosition.Begin (gameObject, TIME, new Vector3 (0, 0, 0));
		// The finish hook is invoked by method name on this object through the tween's
		// eventReceiver.
		tfPos.eventReceiver = gameObject;
		tfPos.callWhenFinished = "layerToCenterFinish";
	}

	public virtual void moveLayerToUpper ()
	{
		gameObject.SetActive (true);

		TweenPosition tfPos = TweenPosition.Begin (gameObject, TIME, new Vector3 (0, getDisplayPixel ().y, 0));
		tfPos.eventReceiver = gameObject;
		tfPos.callWhenFinished = "layerToUpperFinish";
	}

	public virtual void moveLayerToLeft ()
	{
		gameObject.SetActive (true);

		TweenPosition tfPos = TweenPosition.Begin (gameObject, TIME, new Vector3 (-getDisplayPixel ().x, 0, 0));
		tfPos.eventReceiver = null;
		tfPos.callWhenFinished = null;
	}

	public virtual void moveLayerToRight ()
	{
		gameObject.SetActive (true);

		TweenPosition tfPos = TweenPosition.Begin (gameObject, TIME, new Vector3 (getDisplayPixel ().x, 0, 0));
		tfPos.eventReceiver = null;
		tfPos.callWhenFinished = null;
	}

	public void layerToUpperFinish ()
	{
		GameUIManager.instance.callback_upperLayer ();

		gameObject.SetActive (false);
	}
}
