/*
 * On Start, sets the x scale to the display width divided by 1080. For example, a width of 540
 * gives 0.5.
 */
using UnityEngine;

public class UINodeAdaptation : MonoBehaviour { 
	void Start ()
	{
		float _Scale = GameTools.GetDisplayWidth(gameObject) / 1080.0f;
		Vector3 _vec = gameObject.transform.localScale;
		_vec.x = _Scale;
		gameObject.transform.localScale = _vec;
	}
}
