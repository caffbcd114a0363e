// The intro, the NGUI inventory example and the path test scenes, and the small UI helpers of the menu and race scenes.
using EVP;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The intro: two cars that drive on their own, and the trigger that opens the menu when one reaches it.</summary>
	static void Intro ()
	{
		for (int i = 1; i <= 2; i++) {
			// The trigger checks the root's name, so the cars are roots named "Car 1" and "Car 2".
			VehicleController car = Add<VehicleController> (null, "Car " + i);
			car.transform.position = new Vector3 (4 * (i - 1), 0, 0);
			car.gameObject.AddComponent<Rigidbody> ();
			Add<BoxCollider> (car.transform, "Body");
			car.gameObject.AddComponent<AnimationCarController> ().throlleInput = 1;
		}
		AnimationCarTrigger trigger = Add<AnimationCarTrigger> (null, "Trigger");
		trigger.gameObject.AddComponent<BoxCollider> ().isTrigger = true;
		trigger.transform.position = new Vector3 (0, 0, 60);
	}

	/// <summary>The inventory example: an item database, a character wearing the listed items, its slots, a bag and the random-item button.</summary>
	static void Inventory ()
	{
		Transform assets = Add<Transform> (null, "Prefabs");
		assets.gameObject.SetActive (false);

		InvDatabase db = Add<InvDatabase> (null, "InvDatabase");
		string[] names = { "Sword", "Shield", "Helmet", "Armor" };
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head, InvBaseItem.Slot.Body };
		for (int i = 0; i < names.Length; i++)
			db.items.Add (new InvBaseItem { id16 = i, name = names [i], slot = slots [i], iconName = names [i], attachment = Add<Transform> (assets, names [i] + "Model").gameObject });

		InvEquipment equipment = Add<InvEquipment> (null, "Character");
		equipment.gameObject.AddComponent<EquipItems> ().itemIDs = new int[] { 0, 2 };
		for (int i = 0; i < slots.Length; i++)
			Add<InvAttachmentPoint> (equipment.transform, "_" + slots [i]).slot = slots [i];

		Transform ui = Add<UIRoot> (null, "UIRoot").transform;
		for (int i = 0; i < slots.Length; i++) {
			UIEquipmentSlot slot = Tappable (Bare<UIEquipmentSlot> (ui, "Equipment" + slots [i]));
			slot.equipment = equipment;
			slot.slot = slots [i];
			Wire (slot);
		}
		UIItemStorage bag = Add<UIItemStorage> (ui, "Bag");
		bag.maxItemCount = 4;
		for (int i = 0; i < bag.maxItemCount; i++) {
			UIStorageSlot slot = Tappable (Bare<UIStorageSlot> (bag.transform, "Storage" + i));
			slot.storage = bag;
			slot.slot = i;
			Wire (slot);
		}
		EquipRandomItem button = Tappable (Bare<EquipRandomItem> (ui, "EquipRandomItem"));
		button.equipment = equipment;
		Add<UISprite> (button.transform, "Sprite");
	}

	/// <summary>The path test: GotoSomePosition with its agent child and a target 20 m ahead and 10 m aside.</summary>
	static void NavTest ()
	{
		GotoSomePosition go = Bare<GotoSomePosition> (null, "GotoSomePosition");
		Add<NavMeshAgent> (go.transform, "NavMeshAgent");
		go.target = Add<Transform> (null, "Target");
		go.target.position = new Vector3 (10, 0, 20);
	}

	/// <summary>The menu's small helpers under the UI root: the billing user's id, a width-adapted node, a texture from bytes and a localised image.</summary>
	public static void MenuHelpers (Transform ui)
	{
		Add<MainUserID> (ui, "MainUserID");
		Add<UINodeAdaptation> (ui, "UINodeAdaptation");
		UINodeTexture texture = Add<UITexture> (ui, "UINodeTexture").gameObject.AddComponent<UINodeTexture> ();
		texture.name = "Blank";
		UISprite image = Add<UISprite> (ui, "LocalizationImages");
		image.spriteName = "Title";
		image.transform.localPosition = new Vector3 (10.4f, -20.6f, 0);
		image.gameObject.AddComponent<LocalizationImages> ();
	}

	/// <summary>The legacy leaderboard panel, which no script opens or fills: three numbered lines and the player's own.</summary>
	public static void LegacyLeaderboard (Transform ui)
	{
		LeaderboardPanel board = Add<LeaderboardPanel> (ui, "LeaderboardPanel");
		// The lines sit in the grid, inside the scrolled panel whose parent shows and hides the list.
		Transform list = Add<Transform> (board.transform, "List");
		Nest (list, board._Panel);
		Nest (board._Panel, board._Grid);
		for (int i = 0; i < 3; i++)
			Add<ALeaderboard> (board._Grid.transform, "Line" + i);
	}

	/// <summary>The floating damage number that ParticleManager copies at a crash: fades out over 1.25 s.</summary>
	public static GameObject DropOfBloodPanel (Transform assets)
	{
		UIDropOfBloodPanel panel = Add<UIDropOfBloodPanel> (assets, "UIDropOfBloodPanel");
		panel.curves = new AnimationCurve (new Keyframe (0, 1), new Keyframe (1, 0));
		return panel.gameObject;
	}

	/// <summary>The shadow that ParticleManager copies for an AI car; its first child carries the projector.</summary>
	public static GameObject CarShadowProjector (Transform assets)
	{
		AICarShadow shadow = Bare<AICarShadow> (assets, "CarShadowProjector");
		shadow.m_Projector = Add<Projector> (shadow.transform, "Projector");
		return shadow.gameObject;
	}

	/// <summary>The player's shield rings: a holder the bar hides when spent, four rings and the guard effect.</summary>
	public static ShieldBar ShieldRings (Transform car)
	{
		Transform holder = Add<Transform> (car, "Shield");
		ShieldBar bar = Bare<ShieldBar> (holder, "ShieldBar");
		for (int i = 0; i < 4; i++)
			Add<Transform> (bar.transform, "Ring" + i);
		bar.Shield_Transform = Add<MeshRenderer> (holder, "Shield_Transform").transform;
		return bar;
	}
}
