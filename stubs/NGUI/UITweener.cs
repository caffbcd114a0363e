// Stand-in for NGUI's UITweener: the base of the tweens; runs from 0 to 1 over duration on unscaled time, after delay, once, looping or ping-ponging.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;

	/// <summary>When a Once tween ends, callWhenFinished is sent to this object.</summary>
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mDelayLeft;
	float mFactor;
	float mDirection = 1f;

	/// <summary>Shows the tween at factor f (0 is from, 1 is to).</summary>
	protected abstract void OnUpdate (float f);

	void Update ()
	{
		float dt = Time.unscaledDeltaTime;

		// The delay is read when the tween starts running, so it may be set right after Begin.
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
		}

		bool finished = style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f);
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);

		if (finished)
		{
			// Disabled first, so the callback may Begin this tween again.
			enabled = false;
			GameObject receiver = eventReceiver;
			string method = callWhenFinished;
			if (receiver != null && !string.IsNullOrEmpty(method))
				receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The tween of type T on go (added when missing) restarted forward from factor 0 with the
	/// given duration; style, delay and the finish callback it already has are kept.
	/// </summary>
	static protected T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}
}
