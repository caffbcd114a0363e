// The menu scene (MainScene): UI root, MainUIManager with its six layers and popups, and the 3D showroom.
using UnityEngine;

public static partial class Scenes
{
	static void MainScene ()
	{
		// Prefab assets that scene fields point at: children of an inactive holder, so they never run but their copies do.
		Transform assets = Add<Transform> (null, "Prefabs");
		assets.gameObject.SetActive (false);

		Transform ui = Add<UIRoot> (null, "UIRoot").transform;
		Add<Camera> (ui, "Camera");
		MainUIManager manager = Add<MainUIManager> (ui, "MainUIManager");
		MenuHelpers (ui);

		CoverLayer cover = Add<CoverLayer> (ui, "CoverLayer");
		Nest (cover.m_ButtonLanguage, cover.m_SpriteCurLanguage);
		for (int i = 0; i < cover.m_SpriteLanguages.Length; i++)
			cover.m_SpriteLanguages [i] = Tappable (Add<UISprite> (Add<Transform> (cover.m_PopList.transform, "Language" + i), "m_SpriteLanguages" + i));

		ChoiceCarLayer choice = Add<ChoiceCarLayer> (ui, "ChoiceCarLayer");
		ChoiceCarMissionArrow arrow = Add<ChoiceCarMissionArrow> (choice.transform, "ChoiceCarMissionArrow");
		arrow.m_Sprites = new UISprite[4];
		for (int i = 0; i < arrow.m_Sprites.Length; i++) {
			// Ordered right to left, as Awake reads its bounds from the first and last sprite.
			arrow.m_Sprites [i] = Add<UISprite> (arrow.transform, "m_Sprites" + i);
			arrow.m_Sprites [i].transform.localPosition = new Vector3 (30 * (arrow.m_Sprites.Length - 1 - i), 0, 0);
		}

		SpaceLayer space = Bare<SpaceLayer> (ui, "SpaceLayer");
		space.m_Panel = Add<UIPanel> (space.transform, "m_Panel");
		space.m_Grid = Add<UIGrid> (space.m_Panel.transform, "m_Grid");
		// The stage button prefab that Awake copies three times; the copies need the collider SpaceLayer switches.
		space.LevelPerfab = Tappable (Add<SpaceButton> (assets, "Level")).gameObject;
		Wire (space);
		SpaceInfo info = space.m_SpaceInfo;
		Nest (info.m_GameObjectLock, info.m_ButtonBuy, info.m_LabelPrice, info.m_SpriteUnLockName, info.m_LabelUnLockScore);
		Nest (info.m_GameObjectUnLock, info.m_LabelScore, info.m_GameObjRank.transform);
		Nest (info.m_GameObjRank, info.m_LabelRank);

		PropLayer prop = Add<PropLayer> (ui, "PropLayer");
		prop.m_PropButtons = PropButtons (prop.transform);

		ShopLayer shop = Add<ShopLayer> (ui, "ShopLayer");
		Nest (shop.m_GameObjCountDown, shop.m_LabelCountDown);
		GoldPacks (shop.m_GameObjItemsParent.transform);

		TurntableLayer turntable = Add<TurntableLayer> (ui, "TurntableLayer");
		Tappable (turntable.m_GameObjectClose.transform);
		Nest (turntable.m_GameObjectWin, turntable.m_LabelWinGold);
		for (int i = 0; i < turntable.m_TurntableItems.Length; i++)
			turntable.m_TurntableItems [i] = Add<TurntableItems> (turntable.m_SpriteTurntable.transform, "m_TurntableItems" + i);

		PopUpSetting setting = Add<PopUpSetting> (ui, "PopUpSetting");
		Tappable (setting.m_SettingSound);
		Nest (setting.m_ButtonLanguage, setting.m_SpriteCurLanguage);
		for (int i = 0; i < setting.m_SpriteLanguages.Length; i++)
			setting.m_SpriteLanguages [i] = Tappable (Add<UISprite> (setting.m_PopList.transform, "m_SpriteLanguages" + i));

		WarnPanel warn = Warning (ui);

		GameObject[] rank = RankPopups (ui, assets);

		// Inactive in the scene: MainUIManager.Awake wakes them, Start (or their own Awake/Start) hides them again.
		manager.m_AllLayers = new MainUILayer[] { cover, choice, space, prop, shop, turntable };
		manager.m_AllPopUp = new GameObject[] { setting.gameObject, warn.gameObject, rank [0], rank [1] };
		foreach (MainUILayer l in manager.m_AllLayers) l.gameObject.SetActive (false);
		foreach (GameObject p in manager.m_AllPopUp) p.SetActive (false);

		// The showroom: the chosen car on a turning table, an orbit camera, and flashing stage lights.
		ChooseCar3D showroom = Bare<ChooseCar3D> (null, "ChooseCar3D");
		showroom.RotationTable = Add<Transform> (showroom.transform, "Table");
		showroom.m_carGroup = new Transform[4];
		for (int i = 0; i < showroom.m_carGroup.Length; i++)
			showroom.m_carGroup [i] = Add<Transform> (showroom.RotationTable, "Car" + i);
		ChoiseCarCamera orbit = Bare<ChoiseCarCamera> (null, "ChoiseCarCamera");
		showroom._ChoiseCarCamera = orbit.gameObject.AddComponent<Camera> ();
		// The camera orbits the turning table (the scene file's target).
		orbit.target = showroom.RotationTable;

		CarStage stage = Add<CarStage> (null, "CarStage");
		// Plain materials named after the fields; each light and its first two children show one of them.
		stage.lightOn = new Material { name = "lightOn" };
		stage.lightOff = new Material { name = "lightOff" };
		stage.Lights = new Transform[4];
		for (int i = 0; i < stage.Lights.Length; i++) {
			stage.Lights [i] = Add<MeshRenderer> (stage.transform, "Lights" + i).transform;
			Add<MeshRenderer> (stage.Lights [i], "Bulb0");
			Add<MeshRenderer> (stage.Lights [i], "Bulb1");
		}
	}

	/// <summary>A new object under parent carrying T, left unwired so that the caller can set fields before Wire.</summary>
	static T Bare<T> (Transform parent, string name) where T : Component
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent, false);
		return go.AddComponent<T> ();
	}

	/// <summary>Moves the parts under the object that shows and hides them.</summary>
	static void Nest (Component parent, params Component[] parts)
	{
		foreach (Component c in parts) c.transform.SetParent (parent.transform, false);
	}

	static void Nest (GameObject parent, params Component[] parts) { Nest (parent.transform, parts); }

	/// <summary>Gives the object a collider, so that a tap reaches its OnClick.</summary>
	static T Tappable<T> (T c) where T : Component
	{
		c.gameObject.AddComponent<BoxCollider> ();
		return c;
	}

	/// <summary>The six gold pack buttons of a shop; its Awake takes them in child order and gives child i the gold pack 5 - i.</summary>
	static void GoldPacks (Transform parent)
	{
		for (int i = 0; i < 6; i++) {
			ShopGoldButton b = Tappable (Add<ShopGoldButton> (parent, "m_ShopGoldButtons" + i));
			Nest (b.m_GameObjBound, b.m_LabelBoundIcon);
		}
	}

	/// <summary>The warning popup, its cancel area tappable.</summary>
	static WarnPanel Warning (Transform ui)
	{
		WarnPanel warn = Add<WarnPanel> (ui, "WarnPanel");
		Tappable (warn.m_GameObjCaccel.transform);
		return warn;
	}

	/// <summary>The six power-up buttons of a layer, m_PropType 0..5.</summary>
	static PropButton[] PropButtons (Transform layer)
	{
		Transform props = Add<Transform> (layer, "Props");
		PropButton[] buttons = new PropButton[6];
		for (int i = 0; i < buttons.Length; i++) {
			// PropButton.Awake finds the layer three parents up, its price label below and "Sprite - InUse" beside it.
			Transform slot = Add<Transform> (props, "Prop" + i);
			PropButton b = buttons [i] = Tappable (Bare<PropButton> (slot, "m_PropButtons" + i));
			b.m_PropType = (PropType)i;
			Add<UILabel> (b.transform, "m_GoldLable");
			Add<UISprite> (slot, "Sprite - InUse");
		}
		return buttons;
	}
}
