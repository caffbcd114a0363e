// Stand-in for UnityEngine's built-in components. Rendering, cameras and audio output only keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
	}
	public class MeshRenderer : Renderer { }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f, farClipPlane = 1000f, fieldOfView = 60f, depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go != null ? go.GetComponent<Camera> () : null;
			}
		}

		/// <summary>A point on the view frustum at distance z in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint (Vector3 p)
		{
			float h = 2f * p.z * Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = h * Screen.width / Screen.height;
			return transform.TransformPoint (new Vector3 ((p.x - 0.5f) * w, (p.y - 0.5f) * h, p.z));
		}
	}

	public class GUILayer : Behaviour { }
	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute, playOnAwake = true;
		bool m_Playing;

		public bool isPlaying { get { return m_Playing && clip != null; } }
		public void Play () { m_Playing = true; }
		public void Stop () { m_Playing = false; }
		/// <summary>
		/// Pause works like Stop in this stub; Unity keeps the playback position so that Play can
		/// resume.
		/// </summary>
		public void Pause () { m_Playing = false; }
		/// <summary>
		/// One-shot sounds are ignored here, while Unity plays the clip without touching clip or
		/// isPlaying.
		/// </summary>
		public void PlayOneShot (AudioClip c) { }
		public void PlayOneShot (AudioClip c, float volumeScale) { }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play () { m_Playing = true; }
		public void Stop () { m_Playing = false; }
	}

	public class Projector : Behaviour { }

	public class Light : Behaviour { }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Evaluated by straight lines between its keys.</summary>
	[System.Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate (float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (time <= keys [0].time) return keys [0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys [i].time)
					return Mathf.Lerp (keys [i - 1].value, keys [i].value, Mathf.InverseLerp (keys [i - 1].time, keys [i].time, time));
			return keys [keys.Length - 1].value;
		}
	}
}
