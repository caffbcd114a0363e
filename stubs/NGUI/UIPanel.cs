// Stand-in for NGUI's UIPanel: keeps the panel's alpha (it fades every widget below it) and its clipping rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;

	/// <summary>Clip area: centre x, y and size x, y.</summary>
	public Vector4 clipRange;

	public Vector2 clipOffset;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
