// Stand-in for iTween's camera fade: keeps the fade object and how dark it is asked to be; nothing is drawn.
using UnityEngine;

public class iTween
{
	static GameObject s_CameraFade;
	// 0 is clear, 1 is fully dark.
	static float s_Amount;

	/// <summary>
	/// Creates the fade object once (again after a scene load destroyed it) and returns it, clear.
	/// </summary>
	public static GameObject CameraFadeAdd (Texture2D texture, int depth)
	{
		if (!s_CameraFade) {
			s_CameraFade = new GameObject ("iTween Camera Fade");
			s_Amount = 0f;
		}
		return s_CameraFade;
	}

	public static void CameraFadeTo (float amount, float time)
	{
		if (s_CameraFade) {
			s_Amount = amount;
		}
	}

	/// <summary>
	/// Starts at amount and clears over time; the end state is clear.
	/// </summary>
	public static void CameraFadeFrom (float amount, float time)
	{
		if (s_CameraFade) {
			s_Amount = 0f;
		}
	}
}
