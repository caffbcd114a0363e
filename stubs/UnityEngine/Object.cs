// Stand-in for UnityEngine.Object: names, Instantiate as a deep copy of a GameObject hierarchy, Destroy at the end of the frame, destroyed objects equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Hosting;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent (Type t) { } }
	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = string.Empty;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool an = ReferenceEquals (a, null) || a.m_Destroyed, bn = ReferenceEquals (b, null) || b.m_Destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.m_Destroyed; }
		public override bool Equals (object o) { return this == (o as Object); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { if (obj) Engine.ScheduleDestroy (obj, t); }
		public static void DestroyObject (Object obj) { Destroy (obj, 0f); }
		public static void DestroyObject (Object obj, float t) { Destroy (obj, t); }

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go) go.transform.root.gameObject.m_KeepOnLoad = true;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static Object FindObjectOfType (Type t)
		{
			Object[] all = FindObjectsOfType (t);
			return all.Length > 0 ? all [0] : null;
		}
		public static Object[] FindObjectsOfType (Type t)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in Engine.Objects ()) {
				if (!go.activeInHierarchy) continue;
				if (t.IsInstanceOfType (go)) found.Add (go);
				foreach (Component c in go.m_Components)
					if (t.IsInstanceOfType (c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add (c);
			}
			return found.ToArray ();
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject or a Component can be cloned here, and any other Object fails the
			// cast, while Unity also clones other objects such as materials.
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Clone (src, null, src.transform.localPosition, src.transform.localRotation);
			return original is GameObject ? (Object)copy : copy.GetComponent (original.GetType ());
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Clone (src, null, position, rotation);
			return original is GameObject ? (Object)copy : copy.GetComponent (original.GetType ());
		}
		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }

		static GameObject Clone (GameObject src, Transform parent, Vector3 pos, Quaternion rot)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>> ();
			Engine.SuspendAwake++;
			GameObject copy;
			try {
				copy = CopyTree (src, map, pairs);
				copy.name = src.name + "(Clone)";
				copy.transform.localPosition = pos;
				copy.transform.localRotation = rot;
				foreach (KeyValuePair<Component, Component> p in pairs)
					CopyFields (p.Key, p.Value, map);
			} finally {
				Engine.SuspendAwake--;
			}
			Engine.Activate (copy);
			return copy;
		}

		static GameObject CopyTree (GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject (src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			map [src] = go;
			map [src.transform] = go.transform;
			Transform t = go.transform, st = src.transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			foreach (Component c in src.m_Components) {
				if (c is Transform) continue;
				Component n = go.AddComponent (c.GetType ());
				map [c] = n;
				pairs.Add (new KeyValuePair<Component, Component> (c, n));
			}
			foreach (Transform child in st.m_Children) {
				GameObject cc = CopyTree (child.gameObject, map, pairs);
				cc.transform.SetParent (t, false);
			}
			return go;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != null && t != typeof (Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute> () != null) continue;
					// Backing fields of public auto-properties with a public setter are copied
					// too, while Unity's serializer skips properties unless their backing field is
					// marked SerializeField.
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null && !IsAutoProperty (t, f)) continue;
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
		}

		static bool IsAutoProperty (Type t, FieldInfo f)
		{
			if (!f.Name.StartsWith ("<")) return false;
			PropertyInfo p = t.GetProperty (f.Name.Substring (1, f.Name.IndexOf ('>') - 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			return p != null && p.GetSetMethod () != null;
		}

		static object Remap (object v, Dictionary<Object, Object> map)
		{
			if (v is Object) {
				Object o;
				return map.TryGetValue ((Object)v, out o) ? o : v;
			}
			if (v is Array) {
				Array a = (Array)((Array)v).Clone ();
				for (int i = 0; i < a.Length; i++) a.SetValue (Remap (a.GetValue (i), map), i);
				return a;
			}
			if (v is IList && v.GetType ().IsGenericType) {
				IList l = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object e in (IList)v) l.Add (Remap (e, map));
				return l;
			}
			// Any other reference, such as an instance of a plain class or a dictionary, is shared
			// by the original and the copy, while Unity deep-copies serializable classes and
			// leaves unserializable fields at their defaults.
			return v;
		}
	}
}
