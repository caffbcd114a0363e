/*
 * Holds a label reference for a turntable item; Start and Update are empty.
 */
using UnityEngine;

public class TurntableItems : MonoBehaviour
{
	public UILabel m_LabelNum;
	void Start ()
	{
	}

	void Update ()
	{
	}
}
