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

	/// <summary>The leaderboard stand-in that Start ran (null when given a server); stopped on quit.</summary>
	public RankServer Server;

	/// <summary>Points the game at the leaderboard server (never the fixed address in the code; null: a new stand-in), then loads the scene.</summary>
	public void Start (string scene, string server)
	{
		if (server == null) {
			Server = new RankServer ();
			Server.Start (Path.Combine (Application.persistentDataPath, "rankserver.txt"));
			server = Server.Url;
			Console.Error.WriteLine ("leaderboard stand-in at " + server);
		}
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
		case "type":
			TypeInto (arg.Split (new[] { ' ' }, 2));
			break;
		case "hit":
			Hit (a);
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
			if (Server != null) Server.Stop ();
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

	/// <summary>Physics: the player's car, driving at the speed, rams AI car n (from 1) on its collider part; both go on at the common speed of an inelastic crash.</summary>
	void Hit (string[] a)
	{
		MainGame game = MainGame.Instance;
		Transform[] cars = game && game.AiCarsManager != null ? game.AiCarsManager.AICars : new Transform[0];
		int n;
		if (a.Length < 3 || !int.TryParse (a [0], out n) || n < 1 || n > cars.Length || !cars [n - 1]) {
			m_Out.WriteLine ("no AI car " + (a.Length > 0 ? a [0] : string.Empty));
			return;
		}
		Transform ai = cars [n - 1], part = ai.Find (a [1]);
		Collider theirs = part != null && a [1].IndexOf ('/') < 0 ? part.GetComponent<Collider> () : null;
		if (theirs == null) {
			m_Out.WriteLine ("AI car " + n + " has no part " + a [1]);
			return;
		}
		GameObject player = game.PlayerCar_GameObject;
		Collider ours = player.transform.Find ("Head").GetComponent<Collider> ();
		Rigidbody p = player.GetComponent<Rigidbody> (), o = ai.GetComponent<Rigidbody> ();
		float speed = Num (a [2]);
		// The car drives at the speed for a frame, so that its script has read the energy it brings into the crash.
		// Its controller rests that frame, so a physics step (five frames in six) cannot slow it first.
		EVP.VehicleController drive = player.GetComponent<EVP.VehicleController> ();
		drive.speed = speed;
		drive.enabled = false;
		p.velocity = player.transform.forward * speed;
		Engine.Step ();
		drive.enabled = true;
		Vector3 common = player.transform.forward * (p.mass * speed / (p.mass + o.mass));
		p.velocity = common;
		o.velocity = common;
		player.SendMessage ("OnCollisionEnter", Crash (ours, theirs, part.position), SendMessageOptions.DontRequireReceiver);
		ai.gameObject.SendMessage ("OnCollisionEnter", Crash (theirs, ours, part.position), SendMessageOptions.DontRequireReceiver);
		Engine.Step ();
		m_Out.WriteLine ("hit AI car " + n + " on " + a [1] + " at " + speed.ToString (CultureInfo.InvariantCulture) + " m/s");
	}

	/// <summary>The collision as one car's script receives it: the contact between its collider and the other's, at the point.</summary>
	static Collision Crash (Collider self, Collider other, Vector3 point)
	{
		return new Collision { contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other, point = point } } };
	}

	static float Num (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	/// <summary>The first active object named name (or ending in the path name) that carries T, and that T.</summary>
	static T Named<T> (string name) where T : Component
	{
		foreach (GameObject go in Engine.Objects ()) {
			T c = go.activeInHierarchy && (go.name == name || PathOf (go.transform).EndsWith ("/" + name)) ? go.GetComponent<T> () : null;
			if (c != null && (!(c is Collider) || ((Collider)(object)c).enabled)) return c;
		}
		return null;
	}

	void Tap (string name)
	{
		Collider c = Named<Collider> (name);
		if (c != null) {
			c.gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
			Engine.Step ();
			m_Out.WriteLine ("tapped " + name);
			return;
		}
		m_Out.WriteLine ("nothing tappable named " + name);
	}

	/// <summary>The keyboard: TEXT becomes the text of the active input field NAME.</summary>
	void TypeInto (string[] w)
	{
		string name = w [0], text = w.Length > 1 ? w [1] : string.Empty;
		UIInput input = Named<UIInput> (name);
		if (input != null) {
			input.text = text;
			Engine.Step ();
			m_Out.WriteLine ("typed into " + name);
			return;
		}
		m_Out.WriteLine ("no input field named " + name);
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
