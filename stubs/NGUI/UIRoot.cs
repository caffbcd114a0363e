// Stand-in for NGUI's UIRoot: the top of a UI hierarchy and the virtual screen height its layout is made for.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>Height of the screen in UI units (the game's layouts are made for 1080).</summary>
	public int activeHeight = 1080;
}
