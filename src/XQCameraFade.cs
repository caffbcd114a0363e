/*
 * Wraps iTween's camera fade. FadeIn fades to full cover over 0.3 seconds and runs the first
 * callback, then fades back and runs the second callback once the view is clear.
 */
using UnityEngine;

public class XQCameraFade : MonoBehaviour {


	public delegate void VoidDelegate();
	private const float TIME = .3f;
	private VoidDelegate m_FadeInFunc;
	private VoidDelegate m_FadeOutFunc;
	static XQCameraFade _instance;
	public static XQCameraFade instance {
		get{
			// Built on first use as a UI-layer camera drawn above others, with depth 200 and only
			// the depth buffer cleared, and kept across scene loads.
			if (_instance == null) {
				GameObject go = new GameObject ("Singleton of XQCameraFade");
				Camera cam = go.AddComponent<Camera> ();
				cam.cullingMask = LayerMask.GetMask ("UI");
				cam.clearFlags = CameraClearFlags.Depth;
				cam.depth = 200;
				GUILayer gui = go.AddComponent<GUILayer> ();
				_instance = go.AddComponent<XQCameraFade> ();
				DontDestroyOnLoad (_instance.gameObject);
			}
			return _instance;
		}
	}
	// Use this for initialization
	void Awake () {
		Camera cam = new Camera ();
		Texture2D blankTexture = Resources.Load ("CameraFade/CameraFade", typeof(Texture2D)) as Texture2D;
		if (blankTexture != null) {
			GameObject go = iTween.CameraFadeAdd (blankTexture, 200);
			go.layer = LayerMask.NameToLayer ("UI");
			DontDestroyOnLoad (go);
		}

	}
	
	public void updateCameraCullingMask()
	{
		Camera cam = this.gameObject.GetComponent<Camera> ();
		cam.cullingMask = 0;
		cam.cullingMask = LayerMask.GetMask ("UI");
	}

	public void FadeIn(VoidDelegate fadeInFunc, VoidDelegate fadeOutFun){
		m_FadeInFunc = fadeInFunc;
		m_FadeOutFunc = fadeOutFun;
		iTween.CameraFadeTo (1, TIME);
		Invoke ("FadeInFinish", TIME);
	}

	void FadeInFinish(){
		m_FadeInFunc ();
		FadeOut ();
	}

	/// <summary>
	/// Called alone, this still ends by running the fade-out callback stored by the last FadeIn.
	/// </summary>
	public void FadeOut(){
		iTween.CameraFadeTo (0, TIME);
		Invoke ("FadeOutFinish", TIME);
	}

	void FadeOutFinish(){
		m_FadeOutFunc ();
	}
}
