// The race scenes (Level01..Level03, one builder; only Level01 has the intro camera flight) and the race prefabs that scripts load by path.
using EVP;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	/// <summary>The AI cars that AICarsManager loads, by the end of their path.</summary>
	static readonly string[] AICarNames = { "1_01", "1_02", "1_03", "2_01", "2_02", "2_03", "3_01", "3_02", "3_03", "4_01" };

	/// <summary>Registers the prefabs that the race scripts load by path; they are kept under an inactive holder that survives scene loads.</summary>
	static void RacePrefabs ()
	{
		Transform assets = Add<Transform> (null, "RacePrefabs");
		assets.gameObject.SetActive (false);
		Object.DontDestroyOnLoad (assets.gameObject);
		foreach (string n in AICarNames)
			Engine.RegisterPrefab ("Prefabs/PlayerCar/PlayerCar New " + n, Car<AICarController> (assets, "PlayerCar New " + n, "AICar"));
		foreach (string n in new[] { "Sparks", "Sparks_4", "Explosion" })
			Engine.RegisterPrefab ("Prefabs/Particles/" + n, Add<ParticleSystem> (assets, n).gameObject);
		Engine.RegisterPrefab ("Prefabs/AICars/CarShadowProjector", CarShadowProjector (assets));
		Engine.RegisterPrefab ("Prefabs/InGameUI/UIDropOfBloodPanel", DropOfBloodPanel (assets));
	}

	/// <summary>A car: its driver script on a body with wheels on the ground, the crash colliders Head, Body, Tail and Top on the car's layer, and the parts the scripts find by name.</summary>
	static GameObject Car<T> (Transform parent, string name, string layer) where T : DriveCar
	{
		GameObject car = Add<Transform> (parent, name).gameObject;
		car.AddComponent<Rigidbody> ().mass = 1200;
		car.AddComponent<VehicleController> ();
		car.AddComponent<VehicleAudio> ();
		car.AddComponent<T> ();
		string[] parts = { "Head", "Body", "Tail", "Top" };
		Vector3[] at = { new Vector3 (0, 0.6f, 2), new Vector3 (0, 0.6f, 0), new Vector3 (0, 0.6f, -2), new Vector3 (0, 1.4f, 0) };
		for (int i = 0; i < parts.Length; i++)
			Add<BoxCollider> (car.transform, parts [i]).transform.localPosition = at [i];
		Add<Transform> (car.transform.Find ("Body"), "BrakeLight_L");
		Transform wheels = Add<Transform> (car.transform, "Wheels");
		for (int i = 0; i < 4; i++)
			Add<WheelCollider> (wheels, "Wheel" + i);
		Add<ParticleSystem> (car.transform, "Smoke").emissionRate = 50;
		foreach (string n in new[] { "WheelModes", "FireMobile", "Explosion", "CameraTarget", "DirectionProbe", "KGFMapIcon", "Shadow" })
			Add<Transform> (car.transform, n);
		car.transform.Find ("CameraTarget").localPosition = new Vector3 (0, 1.5f, 0);
		foreach (Transform t in car.GetComponentsInChildren<Transform> (true))
			t.gameObject.layer = LayerMask.NameToLayer (layer);
		return car;
	}

	/// <summary>A race: the ground, the game (player's start, AI spawn points, input), the chase camera, minimap, flares, the race UI and, on Level01, the intro flight.</summary>
	static void LevelScene (bool intro)
	{
		Transform assets = Add<Transform> (null, "Prefabs");
		assets.gameObject.SetActive (false);

		Add<BoxCollider> (null, "Ground").gameObject.layer = LayerMask.NameToLayer ("ground");

		// ScreenInput comes first: its Start looks up the chase camera before MainGame's Start hides it.
		GameObject game = new GameObject ("MainGame");
		game.AddComponent<ScreenInput> ();
		game.AddComponent<VehicleMobileInput> ();
		MainGame main = game.AddComponent<MainGame> ();
		main.CreateCarPosition = Add<Transform> (game.transform, "CreateCarPosition");
		main.ChoiseCars = new GameObject[GameConfig.CARMAX];
		for (int i = 0; i < main.ChoiseCars.Length; i++) {
			main.ChoiseCars [i] = Car<PlayerCar> (assets, "PlayerCar" + i, "PlayerCar");
			ShieldRings (main.ChoiseCars [i].transform);
		}
		Transform group = Add<AICarCreateGroup> (game.transform, "AICarPositionGroup").transform;
		for (int i = 0; i < 12; i++) {
			// Spawn points on a ring of 30 m around the start, each marked by a renderer that Awake hides.
			Transform point = Add<AICarCreatePosition> (group, "Position" + i).transform;
			point.gameObject.AddComponent<MeshRenderer> ();
			point.position = Quaternion.Euler (0, 30 * i, 0) * new Vector3 (0, 0, 30);
		}

		main.followCamera = Bare<FollowCamera> (null, "FollowCamera");
		main.followCamera.gameObject.AddComponent<Camera> ();
		Add<KGFMapSystem> (null, "KGFMapSystem");
		Add<ProFlareBatch> (Add<Transform> (null, "ProFlareSetup"), "ProFlareBatch");

		if (intro) {
			Bare<CameraFade> (null, "CameraFade");
			CGAnimationController flight = Bare<CGAnimationController> (null, "CGAnimationController");
			CameraAnimation clip = new CameraAnimation ();
			// The camera flies past three points around the start, looking at it.
			clip.m_target = main.CreateCarPosition;
			clip.PathPosition = new Transform[3];
			for (int i = 0; i < clip.PathPosition.Length; i++) {
				clip.PathPosition [i] = Add<Transform> (flight.transform, "Path" + i);
				clip.PathPosition [i].position = new Vector3 (20 - 20 * i, 8, 20 - 10 * i);
			}
			flight.mCameraAnimation = new CameraAnimation[] { clip };
		}

		Transform ui = Add<UIRoot> (null, "UIRoot").transform;
		Add<Camera> (ui, "Camera");
		RaceUI (ui, assets);
		Warning (ui);
		RankPopups (ui, assets);
	}

	/// <summary>GameUIManager with the HUD and the popups, and the tween callbacks of the round banner.</summary>
	static void RaceUI (Transform ui, Transform assets)
	{
		GameUIManager manager = Bare<GameUIManager> (ui, "GameUIManager");
		GamePropLayer prop = manager.m_PropLayer = Bare<GamePropLayer> (manager.transform, "m_PropLayer");
		prop.m_PropButtons = PropButtons (prop.transform);
		Wire (prop);
		Tappable (prop.m_Retry.transform);
		Tappable (prop.m_Close.transform);
		Wire (manager);

		NPCLayer npc = manager.m_GameLayer.m_NPCLayer;
		// The health row prefab: a frame widget whose alpha shows and hides the row.
		npc.m_PrefabItemNPC.transform.SetParent (assets, false);
		npc.m_PrefabItemNPC.AddComponent<UISprite> ().spriteName = "NPCItem";
		Wire (npc.m_PrefabItemNPC.AddComponent<NPCItem> ());

		RoundLayer round = manager.m_RoundLayer;
		round.m_ReadyAlpha.gameObject.AddComponent<UISprite> ().spriteName = "Ready";
		round.m_ReadyAlpha.eventReceiver = round.gameObject;
		round.m_ReadyAlpha.callWhenFinished = "OnReadyFinish";
		round.m_ReadyAlpha.enabled = false;
		round.m_Go.gameObject.AddComponent<UISprite> ().spriteName = "Go";
		round.m_Go.eventReceiver = round.gameObject;
		round.m_Go.callWhenFinished = "OnGOFinish";
		round.m_Go.enabled = false;

		GuideLayer guide = manager.m_GuideLayer;
		guide.transPages = new Transform[3];
		for (int i = 0; i < guide.transPages.Length; i++) {
			UISprite page = Add<UISprite> (guide.transform, "Page" + i);
			page.spriteName = "Guide" + i;
			guide.transPages [i] = page.transform;
		}

		PauseLayer pause = manager.m_PauseLayer;
		Tappable (pause.m_SettingSound);
		Tappable (pause.m_SettingShowControl);
		Tappable (pause.m_SettingQuality);
		Tappable (pause.m_QuitObj.transform);
		Tappable (pause.m_OKObj.transform);

		DoneLayer done = manager.m_DoneLayer;
		done.m_iconActives = new IconActive[5];
		for (int i = 0; i < done.m_iconActives.Length; i++)
			done.m_iconActives [i] = Add<IconActive> (done.transform, "Icon" + i);

		manager.m_FailLayer.m_NewRecord.AddComponent<UISprite> ().spriteName = "NewRecord";

		GoldPacks (manager.m_ShopLayer.m_GameObjItemsParent.transform);
	}
}
