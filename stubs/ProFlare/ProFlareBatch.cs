// Stand-in for ProFlare's ProFlareBatch: remembers the camera its lens flares follow; nothing is drawn.
using UnityEngine;

public class ProFlareBatch : MonoBehaviour
{
	Camera m_Camera;

	public void SwitchCamera (Camera newCamera)
	{
		m_Camera = newCamera;
	}

	/// <summary>
	/// Nothing is drawn, so there is no flare geometry to rebuild.
	/// </summary>
	public void ForceRefresh ()
	{
	}
}
