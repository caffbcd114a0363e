// Stand-in for the Unity player loop. The host (not the game) uses UnityEngine.Hosting.Engine to register scenes and prefabs, run frames and quit.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Hosting
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		class InvokeEntry { public MonoBehaviour target; public string method; public float due, repeat; }

		static readonly List<GameObject> s_Objects = new List<GameObject> ();
		static readonly List<Component> s_PendingAwake = new List<Component> ();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry> ();
		static readonly List<KeyValuePair<Object, float>> s_ToDestroy = new List<KeyValuePair<Object, float>> ();
		static readonly List<Action> s_Posted = new List<Action> ();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action> ();
		static readonly List<string> s_SceneOrder = new List<string> ();
		static readonly Dictionary<string, Object> s_Prefabs = new Dictionary<string, Object> ();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo> ();
		static string s_PendingLevel;
		static bool s_Building;
		static float s_FixedAccumulator;
		internal static int SuspendAwake;
		internal static string PressedButton;

		// ---- host side ----

		public static void RegisterScene (string name, Action build) { s_Scenes [name] = build; s_SceneOrder.Add (name); }
		public static void RegisterPrefab (string path, Object prefab) { s_Prefabs [path] = prefab; }
		internal static Object Prefab (string path) { Object o; return s_Prefabs.TryGetValue (path, out o) ? o : null; }

		/// <summary>Queues an action for the main loop; it runs at the start of the next frame.</summary>
		public static void Post (Action action) { lock (s_Posted) s_Posted.Add (action); }

		/// <summary>Loads a scene at once, as opening it and pressing Play does.</summary>
		public static void LoadScene (string name) { s_PendingLevel = name; FinishFrame (); }

		public static void PressButton (string caption) { PressedButton = caption; }

		public static IEnumerable<GameObject> Objects () { return s_Objects.ToArray (); }

		public static void Run (float seconds)
		{
			int frames = Mathf.RoundToInt (seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step ();
		}

		/// <summary>
		/// Every frame is treated as lasting exactly FrameTime seconds of real time, so time,
		/// unscaledDeltaTime and realtimeSinceStartup advance by that fixed step however long the
		/// frame really takes, whereas Unity measures the real time each frame took.
		/// </summary>
		public static void Step ()
		{
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			Time.frameCount++;

			Action[] posted;
			lock (s_Posted) { posted = s_Posted.ToArray (); s_Posted.Clear (); }
			foreach (Action a in posted) Guard (a);

			foreach (MonoBehaviour mb in Live ())
				if (!mb.m_Started && Runs (mb)) { mb.m_Started = true; Call (mb, "Start"); }

			s_FixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f) {
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Phase ("FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			Phase ("Update");
			RunInvokes ();
			Phase ("LateUpdate");
			// OnGUI is called once per frame here with no GUI event, whereas Unity calls it at
			// least twice per frame, once for each GUI event such as Layout and Repaint.
			Phase ("OnGUI");
			PressedButton = null;
			FinishFrame ();
		}

		public static void Quit ()
		{
			foreach (MonoBehaviour mb in Live ()) Call (mb, "OnApplicationQuit");
			PlayerPrefs.Save ();
		}

		// ---- engine side ----

		internal static void Register (GameObject go) { s_Objects.Add (go); }

		static IEnumerable<MonoBehaviour> Live ()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour> ();
			foreach (GameObject go in s_Objects.ToArray ())
				foreach (Component c in go.m_Components.ToArray ())
					if (c is MonoBehaviour && !c.m_Destroyed) l.Add ((MonoBehaviour)c);
			return l;
		}

		static bool Runs (MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

		static void Phase (string method)
		{
			foreach (MonoBehaviour mb in Live ()) {
				if (!mb.m_Started && Runs (mb)) { mb.m_Started = true; Call (mb, "Start"); }
				if (mb.m_Started && Runs (mb)) Call (mb, method);
			}
		}

		static void RunInvokes ()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray ()) {
				if (!s_Invokes.Contains (e) || e.due > Time.time) continue;
				if (!e.target) { s_Invokes.Remove (e); continue; }
				if (!e.target.gameObject.activeInHierarchy) continue;
				if (e.repeat > 0f) e.due += e.repeat; else s_Invokes.Remove (e);
				Call (e.target, e.method);
			}
		}

		internal static void AddInvoke (MonoBehaviour mb, string method, float time, float repeat)
		{
			s_Invokes.Add (new InvokeEntry { target = mb, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke (MonoBehaviour mb, string method)
		{
			s_Invokes.RemoveAll (e => e.target == mb && (method == null || e.method == method));
		}
		internal static bool IsInvoking (MonoBehaviour mb, string method)
		{
			return s_Invokes.Exists (e => e.target == mb && (method == null || e.method == method));
		}

		// ---- lifecycle ----

		internal static void Added (Component c)
		{
			if (s_Building) s_PendingAwake.Add (c);
			else if (SuspendAwake == 0 && c.gameObject.activeInHierarchy) Wake (c);
		}

		internal static void Activate (GameObject go)
		{
			if (s_Building || SuspendAwake > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray ()) Wake (c);
			foreach (Transform child in go.transform.m_Children.ToArray ())
				if (child.gameObject.m_ActiveSelf) Activate (child.gameObject);
		}

		internal static void Deactivate (GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray ()) Sleep (c);
			foreach (Transform child in go.transform.m_Children.ToArray ())
				if (child.gameObject.m_ActiveSelf) Deactivate (child.gameObject);
		}

		static void Wake (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_Awoken) { mb.m_Awoken = true; Call (mb, "Awake"); }
			if (mb.enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) {
				mb.m_OnEnableCalled = true;
				Call (mb, "OnEnable");
			}
		}

		static void Sleep (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			Call (mb, "OnDisable");
		}

		internal static void EnabledChanged (Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_Awoken) return;
			if (b.enabled) Wake (mb); else Sleep (mb);
		}

		internal static void ScheduleDestroy (Object obj, float t)
		{
			s_ToDestroy.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) Deactivate (go);
				Kill (go);
				if (go.transform.parent != null) go.transform.parent.m_Children.Remove (go.transform);
				return;
			}
			Component c = (Component)obj;
			Sleep (c);
			if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken) Call ((MonoBehaviour)c, "OnDestroy");
			c.m_Destroyed = true;
			c.gameObject.m_Components.Remove (c);
			if (c is MonoBehaviour) CancelInvoke ((MonoBehaviour)c, null);
		}

		static void Kill (GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray ()) {
				if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken) Call ((MonoBehaviour)c, "OnDestroy");
				if (c is MonoBehaviour) CancelInvoke ((MonoBehaviour)c, null);
				c.m_Destroyed = true;
			}
			foreach (Transform child in go.transform.m_Children.ToArray ()) Kill (child.gameObject);
			go.m_Destroyed = true;
			s_Objects.Remove (go);
		}

		internal static void LoadLevel (string name) { s_PendingLevel = name; }

		static void FinishFrame ()
		{
			foreach (KeyValuePair<Object, float> d in s_ToDestroy.ToArray ()) {
				if (d.Value > Time.time) continue;
				s_ToDestroy.Remove (d);
				if (d.Key) DestroyNow (d.Key);
			}
			if (s_PendingLevel == null) return;
			string level = s_PendingLevel;
			s_PendingLevel = null;
			Action build;
			if (!s_Scenes.TryGetValue (level, out build)) {
				Debug.LogError ("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_Objects.ToArray ())
				if (go.transform.parent == null && !go.m_KeepOnLoad && !go.m_Destroyed) DestroyNow (go);
			Application.loadedLevelName = level;
			Application.loadedLevel = s_SceneOrder.IndexOf (level);
			s_Building = true;
			try {
				build ();
			} finally {
				s_Building = false;
			}
			Component[] pending = s_PendingAwake.ToArray ();
			s_PendingAwake.Clear ();
			foreach (Component c in pending) Wake (c);
		}

		// ---- reflection ----

		static MethodInfo Find (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (s_Methods.TryGetValue (key, out m)) return m;
			for (Type t = type; t != null && t != typeof (MonoBehaviour) && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters ().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; if (mi.GetParameters ().Length == 0) break; }
			s_Methods [key] = m;
			return m;
		}

		static void Call (MonoBehaviour mb, string name)
		{
			MethodInfo m = Find (mb.GetType (), name);
			if (m != null) Invoke (mb, m, m.GetParameters ().Length == 0 ? null : new object[] { null });
		}

		internal static bool CallMessage (Component c, string name, object value)
		{
			MethodInfo m = Find (c.GetType (), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters ();
			Invoke (c, m, ps.Length == 0 ? null : new object[] { value });
			return true;
		}

		static void Invoke (object target, MethodInfo m, object[] args)
		{
			try {
				m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}

		static void Guard (Action a)
		{
			try { a (); } catch (Exception e) { Debug.LogException (e); }
		}
	}
}
