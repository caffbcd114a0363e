// The scenes, built in code with just the objects and wiring that the scripts look up or that the scene file would have set.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	public static void Register ()
	{
		Engine.RegisterScene ("SplashScene", () => Add<CoverUIManager> (null, "CoverUIManager"));
		Engine.RegisterScene ("MainScene", MainScene);
		Engine.RegisterScene ("LoadingScene", () => Add<LoadingScene> (null, "LoadingScene"));
		Engine.RegisterScene ("RankTest", RankTest);
		Engine.RegisterScene ("Intro", Intro);
		Engine.RegisterScene ("Inventory", Inventory);
		Engine.RegisterScene ("NavTest", NavTest);
		Engine.RegisterScene ("Level01", () => LevelScene (true));
		Engine.RegisterScene ("Level02", () => LevelScene (false));
		Engine.RegisterScene ("Level03", () => LevelScene (false));
		RacePrefabs ();
	}

	/// <summary>A new object under parent (or a root) carrying T.</summary>
	public static T Add<T> (Transform parent, string name) where T : Component
	{
		return (T)Add (parent, name, typeof (T));
	}

	public static Component Add (Transform parent, string name, Type type)
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent, false);
		if (type == typeof (GameObject) || type == typeof (Transform)) return go.transform;
		if (type == typeof (UIButton) || type == typeof (UIImageButton)) {
			go.AddComponent<BoxCollider> ();
			go.AddComponent<UISprite> ();
		}
		Component c = go.AddComponent (type);
		Wire (c);
		return c;
	}

	/// <summary>Gives every empty public field that holds an object a child named after the field, carrying that field's type.</summary>
	public static void Wire (Component c)
	{
		if (c.GetType ().Namespace != null || c is UIWidget || c is UIButton || c is UITweener || c is UIProgressBar || c is UIInput || c is UIPopupList || c is UIGrid || c is UIPanel) return;
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			if (!typeof (Component).IsAssignableFrom (t) && t != typeof (GameObject)) continue;
			if (f.GetValue (c) as UnityEngine.Object) continue;
			if (t.IsAbstract) continue;
			Component made = Add (c.transform, f.Name, t);
			f.SetValue (c, t == typeof (GameObject) ? (object)made.gameObject : made);
		}
	}
}
