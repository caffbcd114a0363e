// The host: plays the engine's and the device's part. It registers the scenes, loads the first one and carries out one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;

public class GameHost
{
	readonly TextWriter m_Out;

	public GameHost (TextWriter output)
	{
		m_Out = output;
		Scenes.Register ();
	}

	/// <summary>Points the game at the leaderboard server (never the fixed address in the code), then loads the scene.</summary>
	public void Start (string scene, string server)
	{
		AspNetConnect.instance.urlHeader = server;
		Engine.LoadScene (scene);
	}

	/// <summary>Carries out one command line; false once the app has quit.</summary>
	public bool Execute (string line)
	{
		string[] p = line.Trim ().Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return true;
		string arg = p.Length > 1 ? p [1].Trim () : string.Empty;
		string[] a = arg.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (p [0]) {
		case "wait":
			Engine.Run (Num (a [0]));
			break;
		case "tap":
			Tap (arg);
			break;
		case "swipe":
			EasyTouch.RaiseSwipe (new Vector2 (Num (a [0]), Num (a [1])), new Vector2 (Num (a [2]), Num (a [3])));
			Engine.Run (0.55f);
			break;
		case "pinch":
			EasyTouch.RaisePinch (Num (a [0]));
			Engine.Run (0.55f);
			break;
		case "enter":
			Enter (Words (arg));
			break;
		case "gui":
			Engine.PressButton (arg);
			Engine.Step ();
			break;
		case "screen":
			Screen ();
			break;
		case "quit":
			Engine.Quit ();
			return false;
		default:
			m_Out.WriteLine ("unknown command: " + p [0]);
			break;
		}
		return true;
	}

	/// <summary>Splits arguments at spaces, keeping "quoted names" whole.</summary>
	static string[] Words (string arg)
	{
		List<string> words = new List<string> ();
		foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches (arg, "\"([^\"]*)\"|(\\S+)"))
			words.Add (m.Groups [1].Success ? m.Groups [1].Value : m.Groups [2].Value);
		return words.ToArray ();
	}

	/// <summary>Physics: the object's collider enters the trigger; both get OnTriggerEnter with the other's collider.</summary>
	void Enter (string[] names)
	{
		GameObject trigger = GameObject.Find (names [0]), other = GameObject.Find (names [1]);
		Collider t = trigger != null ? trigger.GetComponentInChildren<Collider> () : null;
		Collider o = other != null ? other.GetComponentInChildren<Collider> () : null;
		if (t == null || o == null) {
			m_Out.WriteLine ("no collider for " + (t == null ? names [0] : names [1]));
			return;
		}
		t.gameObject.SendMessage ("OnTriggerEnter", o, SendMessageOptions.DontRequireReceiver);
		o.gameObject.SendMessage ("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
		Engine.Step ();
		m_Out.WriteLine (names [1] + " entered " + names [0]);
	}

	static float Num (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	void Tap (string name)
	{
		foreach (GameObject go in Engine.Objects ()) {
			if (!go.activeInHierarchy || (go.name != name && !PathOf (go.transform).EndsWith ("/" + name))) continue;
			Collider c = go.GetComponent<Collider> ();
			if (c == null || !c.enabled) continue;
			go.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
			Engine.Step ();
			m_Out.WriteLine ("tapped " + name);
			return;
		}
		m_Out.WriteLine ("nothing tappable named " + name);
	}

	static string PathOf (Transform t) { return t.parent == null ? t.name : PathOf (t.parent) + "/" + t.name; }

	void Screen ()
	{
		m_Out.WriteLine ("scene " + Application.loadedLevelName);
		string music = "none";
		foreach (GameObject go in Engine.Objects ())
			foreach (AudioSource s in go.GetComponents<AudioSource> ())
				if (s.loop && s.isPlaying && music == "none") music = s.clip.name;
		m_Out.WriteLine ("music " + music);
		foreach (GameObject go in Engine.Objects ())
			if (go.transform.parent == null) List (go.transform);
	}

	void List (Transform t)
	{
		if (!t.gameObject.activeInHierarchy) return;
		foreach (UIWidget w in t.GetComponents<UIWidget> ()) {
			if (!w.isVisible) continue;
			if (w is UILabel) m_Out.WriteLine ("label " + PathOf (t) + " \"" + ((UILabel)w).text + "\"");
			else if (w is UISprite) m_Out.WriteLine ("sprite " + PathOf (t) + " [" + ((UISprite)w).spriteName + "]");
		}
		for (int i = 0; i < t.childCount; i++) List (t.GetChild (i));
	}
}
