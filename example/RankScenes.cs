// The leaderboard popups (rank window and banner), shared by the scenes that open them, and the RankTest scene (ExampleRank with those popups).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>PopUpRank_Cover (list with tabs and rank lines, "Me", warning) and PopUpRankBanner under ui; the rank line prefab goes under assets. Returns both popups.</summary>
	public static GameObject[] RankPopups (Transform ui, Transform assets)
	{
		PopUpRank_Cover rank = Bare<PopUpRank_Cover> (ui, "PopUpRank_Cover");
		PopUpRankList list = rank.m_PopUpRankList = Bare<PopUpRankList> (rank.transform, "m_PopUpRankList");
		PopUpRankListTabs tabs = list.m_Tabs = Bare<PopUpRankListTabs> (list.transform, "m_Tabs");
		tabs.m_PopUpRankList = list;
		tabs.m_ImageButtonTabs = new UIButton[4];
		for (int i = 0; i < tabs.m_ImageButtonTabs.Length; i++) {
			// Tab i is RankType i (global, country, province, city); its label shows the tab's name.
			tabs.m_ImageButtonTabs [i] = Add<UIButton> (tabs.transform, "m_ImageButtonTabs" + i);
			Add<UILabel> (tabs.m_ImageButtonTabs [i].transform, "Label");
		}
		Wire (tabs);
		list.m_RankListParent = Add<UIPanel> (list.transform, "m_RankListParent").gameObject;
		Add<UIGrid> (list.m_RankListParent.transform, "Grid");
		list.m_RankLinePrefab = Add<ALeaderboard> (assets, "RankLine").gameObject;
		Wire (list);
		Nest (list.m_Warn, list.m_WarnLabel);
		Wire (rank);
		Add<UILabel> (rank.m_ButtonMyInfo.transform, "Label");
		Add<UILabel> (rank.m_ButtonList.transform, "Label");
		rank.m_PopUpRankMyInfo.m_Input.label = Add<UILabel> (rank.m_PopUpRankMyInfo.m_Input.transform, "label");
		Tappable (rank.m_PopUpRankMyInfo.generateName.transform);

		PopUpRankBanner banner = Bare<PopUpRankBanner> (ui, "PopUpRankBanner");
		// The post and rank-up parts slide in with the banner.
		Transform slide = Add<Transform> (banner.transform, "m_gameObjectBanner");
		banner.m_gameObjectBanner = slide.gameObject;
		banner.m_GameObjectPost = Add<Transform> (slide, "m_GameObjectPost").gameObject;
		banner.m_GameObjectRankUp = Add<Transform> (slide, "m_GameObjectRankUp").gameObject;
		Wire (banner);
		Nest (banner.m_GameObjectPost, banner.m_ButtonPost, banner.m_SpritePost);
		Nest (banner.m_GameObjectRankUp, banner.m_ButtonShare, banner.m_LabelRank);
		banner.m_BoxColliderColse.gameObject.AddComponent<UISprite> ();
		return new GameObject[] { rank.gameObject, banner.gameObject };
	}

	/// <summary>The leaderboard test scene: ExampleRank's buttons over the rank popups, which wake active and hide themselves.</summary>
	static void RankTest ()
	{
		Transform assets = Add<Transform> (null, "Prefabs");
		assets.gameObject.SetActive (false);
		Transform ui = Add<UIRoot> (null, "UIRoot").transform;
		Add<Camera> (ui, "Camera");
		RankPopups (ui, assets);
		LegacyLeaderboard (ui);
		Add<ExampleRank> (null, "ExampleRank");
	}
}
