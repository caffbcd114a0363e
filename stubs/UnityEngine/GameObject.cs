// Stand-in for UnityEngine.GameObject, Component, Behaviour and MonoBehaviour: components, activation, messages and invokes.
using System;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component> ();
		internal bool m_ActiveSelf = true;
		internal bool m_KeepOnLoad;
		Transform m_Transform;

		public int layer;
		/// <summary>
		/// Because tag is a plain field, any string can be assigned, unlike Unity, whose tag setter
		/// throws a UnityException for a tag not defined in the Tag Manager.
		/// </summary>
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Engine.Register (this);
			m_Transform = new Transform ();
			Attach (m_Transform);
			foreach (Type t in components) AddComponent (t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy {
			get {
				if (m_Destroyed || !m_ActiveSelf) return false;
				Transform p = m_Transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was && !activeInHierarchy) Engine.Deactivate (this);
			else if (!was && activeInHierarchy) Engine.Activate (this);
		}

		void Attach (Component c)
		{
			c.m_GameObject = this;
			m_Components.Add (c);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type t)
		{
			Component c = (Component)Activator.CreateInstance (t, true);
			Attach (c);
			Engine.Added (c);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type t)
		{
			foreach (Component c in m_Components)
				if (t.IsInstanceOfType (c) && !c.m_Destroyed) return c;
			return null;
		}
		public Component GetComponent (string type)
		{
			foreach (Component c in m_Components)
				if (c.GetType ().Name == type && !c.m_Destroyed) return c;
			return null;
		}
		public T[] GetComponents<T> ()
		{
			List<T> l = new List<T> ();
			foreach (Component c in m_Components)
				if (c is T && !c.m_Destroyed) l.Add ((T)(object)c);
			return l.ToArray ();
		}
		public T GetComponentInChildren<T> () { return GetComponentInChildren<T> (false); }
		public T GetComponentInChildren<T> (bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T> (includeInactive);
			return all.Length > 0 ? all [0] : default (T);
		}
		public Component GetComponentInChildren (Type t)
		{
			List<Component> l = new List<Component> ();
			Collect (t, false, l);
			return l.Count > 0 ? l [0] : null;
		}
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			List<Component> l = new List<Component> ();
			Collect (typeof (T), includeInactive, l);
			return l.ConvertAll (c => (T)(object)c).ToArray ();
		}
		void Collect (Type t, bool includeInactive, List<Component> l)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components)
				if (t.IsInstanceOfType (c) && !c.m_Destroyed) l.Add (c);
			foreach (Transform child in m_Transform.m_Children) child.gameObject.Collect (t, includeInactive, l);
		}
		/// <summary>
		/// Parents are checked whether or not their objects are active, unlike Unity, where
		/// GetComponentInParent without includeInactive skips components on inactive GameObjects.
		/// </summary>
		public T GetComponentInParent<T> ()
		{
			for (Transform t = m_Transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null && !c.Equals (null)) return c;
			}
			return default (T);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray ())
				if (c is MonoBehaviour && !c.m_Destroyed && Engine.CallMessage (c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage (string methodName) { BroadcastMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		/// <summary>
		/// Each object gets DontRequireReceiver, so options only travels down the hierarchy and no
		/// error is ever logged when nothing receives the message, unlike Unity, which logs an
		/// error for RequireReceiver when there is no receiver.
		/// </summary>
		public void BroadcastMessage (string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			SendMessage (methodName, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in m_Transform.m_Children.ToArray ())
				child.gameObject.BroadcastMessage (methodName, value, options);
		}

		/// <summary>Finds an active object by name, or by path from a root ("A/B").</summary>
		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string path = name.TrimStart ('/');
				int slash = path.IndexOf ('/');
				string rootName = slash < 0 ? path : path.Substring (0, slash);
				foreach (GameObject go in Engine.Objects ()) {
					if (go.m_Transform.parent != null || go.name != rootName) continue;
					Transform t = slash < 0 ? go.m_Transform : go.m_Transform.Find (path.Substring (slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.Objects ())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined just gives null in this stub, unlike Unity, which throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			foreach (GameObject go in Engine.Objects ())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public T GetComponent<T> () { return m_GameObject.GetComponent<T> (); }
		public Component GetComponent (Type t) { return m_GameObject.GetComponent (t); }
		public Component GetComponent (string type) { return m_GameObject.GetComponent (type); }
		public T[] GetComponents<T> () { return m_GameObject.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return m_GameObject.GetComponentInChildren<T> (); }
		public T GetComponentInChildren<T> (bool includeInactive) { return m_GameObject.GetComponentInChildren<T> (includeInactive); }
		public T[] GetComponentsInChildren<T> () { return m_GameObject.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return m_GameObject.GetComponentsInChildren<T> (includeInactive); }
		public T GetComponentInParent<T> () { return m_GameObject.GetComponentInParent<T> (); }
		public void SendMessage (string methodName) { m_GameObject.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { m_GameObject.SendMessage (methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage (methodName, value, options); }
		public void SendMessage (string methodName, SendMessageOptions options) { m_GameObject.SendMessage (methodName, options); }
		public void BroadcastMessage (string methodName) { m_GameObject.BroadcastMessage (methodName); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.EnabledChanged (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnableCalled;

		public void Invoke (string methodName, float time) { Engine.AddInvoke (this, methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.AddInvoke (this, methodName, time, repeatRate); }
		public void CancelInvoke () { Engine.CancelInvoke (this, null); }
		public void CancelInvoke (string methodName) { Engine.CancelInvoke (this, methodName); }
		public bool IsInvoking () { return Engine.IsInvoking (this, null); }
		public bool IsInvoking (string methodName) { return Engine.IsInvoking (this, methodName); }
	}
}
