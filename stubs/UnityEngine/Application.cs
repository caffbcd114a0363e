// Stand-in for UnityEngine's static services: Application, Time, Debug, Random, Screen, LayerMask, GUI.
using System;
using System.IO;
using System.Reflection;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Always Android in this stub, whereas Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName = string.Empty;
		public static int loadedLevel = -1;
		/// <summary>
		/// Always true here; Unity gives false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>The folder that holds Resources/.</summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd ('/', '\\'); } }
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }
		public static void LoadLevel (string name) { Engine.LoadLevel (name); }
		public static void Quit () { Engine.Quit (); }
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, realtimeSinceStartup;
		public static int frameCount;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
		public static void LogWarning (object message) { Console.Error.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.Error.WriteLine ("Error: " + message); }
		public static void LogException (Exception e) { Console.Error.WriteLine ("Exception: " + e); }
		/// <summary>
		/// The debug lines and rays draw nothing in this stub, while Unity shows them in the scene
		/// view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 dir) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Seeded once at start (GAME_SEED, else a fixed seed), so a run can be repeated.</summary>
	public static class Random
	{
		static System.Random s_Random = new System.Random (int.TryParse (Environment.GetEnvironmentVariable ("GAME_SEED"), out int seed) ? seed : 20140101);

		public static float value { get { return (float)s_Random.NextDouble (); } }
		public static int Range (int min, int max) { return max <= min ? min : s_Random.Next (min, max); }
		public static float Range (float min, float max) { return min + (max - min) * value; }
		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable sizes here, while Unity's Screen reports the real display size through
		/// read-only properties.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static float dpi = 0f;
	}

	public struct LayerMask
	{
		static string[] s_Names;

		public int value;
		public static implicit operator int (LayerMask m) { return m.value; }
		public static implicit operator LayerMask (int v) { LayerMask m; m.value = v; return m; }

		static string[] Names {
			get {
				if (s_Names == null) {
					s_Names = new string[32];
					using (Stream s = Assembly.GetExecutingAssembly ().GetManifestResourceStream ("Layers.txt"))
					using (StreamReader r = new StreamReader (s))
						for (string line; (line = r.ReadLine ()) != null;) {
							string[] p = line.Split (new[] { ':' }, 2);
							if (p.Length == 2) s_Names [int.Parse (p [0].Trim ())] = p [1].Trim ();
						}
				}
				return s_Names;
			}
		}

		public static int NameToLayer (string layerName) { return Array.IndexOf (Names, layerName); }
		public static int GetMask (params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames) { int l = NameToLayer (n); if (l >= 0) mask |= 1 << l; }
			return mask;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
		public float lineHeight { get { return fontSize > 0 ? fontSize : 13f; } }
	}
	public class GUIStyleState { public Color textColor; public Texture2D background; }

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>True once, in the OnGUI pass after the host pressed the button with this caption.</summary>
		public static bool Button (Rect position, string text)
		{
			// No button is drawn; unlike Unity, which returns true on a click, this gives true
			// only when the host has named this caption.
			if (Engine.PressedButton != text) return false;
			Engine.PressedButton = null;
			return true;
		}
		public static void Label (Rect position, string text) { }
		public static void Label (Rect position, string text, GUIStyle style) { }
		public static void DrawTexture (Rect position, Texture image) { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) { }
	}
}
