// Stand-in for NGUI's UIWidget: the base of labels, sprites and textures; keeps colour, alpha, width and depth (no drawing).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField] int mWidth = 100;
	[SerializeField] int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	/// <summary>The colour's alpha.</summary>
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int width { get { return mWidth; } set { mWidth = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>
	/// For the host: enabled, active in the hierarchy and not faded out, counting the alpha of
	/// every widget and panel on this object and above it, as NGUI multiplies them.
	/// </summary>
	public bool isVisible
	{
		get
		{
			if (!enabled || !gameObject.activeInHierarchy) return false;
			float a = alpha;
			for (Transform t = transform; t != null; t = t.parent)
			{
				UIWidget w = t.GetComponent<UIWidget>();
				if (w != null && w != this) a *= w.alpha;
				UIPanel p = t.GetComponent<UIPanel>();
				if (p != null) a *= p.alpha;
			}
			return a > 0.001f;
		}
	}

	/// <summary>
	/// Without atlases there are no source pixel sizes, so the width stays; the widget is
	/// put on whole units at unit scale, which is what pixel-perfect means for its placement.
	/// </summary>
	public virtual void MakePixelPerfect ()
	{
		Transform t = transform;
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
		t.localScale = new Vector3(1f, 1f, t.localScale.z);
	}
}
