// J1's leaderboard account, J5's stage rank, J11 online leaderboard, J23's RankTest scene; each launch has its own leaderboard stand-in unless given another's address.
using System.IO;
using Xunit;

public class RankTests
{
	const string Cover = "UIRoot/PopUpRank_Cover/";
	const string List = Cover + "m_PopUpRankList/";
	const string Address = "CN|Guangdong|Shenzhen";
	/// <summary>
	/// The taps and waits that lead from the title screen to the posted leaderboard list. Each wait
	/// lets a screen finish opening before the next tap, so any test that runs these steps starts
	/// with the list already showing.
	/// </summary>
	static readonly string[] ToRankWindow = { "wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonLeanderboard", "wait 1", "tap m_ButtonPost", "wait 1" };

	/// <summary>
	/// Reads the static instance field of the type named AspNetSave through the launch. The tests
	/// read userID, userName and enablePost from the object it returns.
	/// </summary>
	static object Save (Launch game) { return game.Get (game.Type ("AspNetSave"), "instance"); }

	/// <summary>
	/// Reads UserIsValid from the AspNet type's static instance and casts it to bool, so the cast
	/// throws if that member is not a bool.
	/// </summary>
	static bool Valid (Launch game) { return (bool)game.Get (game.Get (game.Type ("AspNet"), "instance"), "UserIsValid"); }

	[Fact]
	public void FirstLaunchRegistersAndARelaunchChecksTheSavedAccount ()
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2");
			// The two-second wait gives the startup account exchange time to finish before the
			// flag and the saved id are read; a fresh data folder and server are expected to give
			// id 1.
			Assert.True (Valid (game));
			Assert.Equal (1, game.Get (Save (game), "userID"));
			string name = (string)game.Get (Save (game), "userName");
			Assert.StartsWith ("Racer", name);
			// The same server knows the saved id: checked, not registered again (that would give id 2).
			using (Launch again = new Launch (dataFolder: game.DataFolder, server: game.Server)) {
				again.Run ("wait 2");
				Assert.True (Valid (again));
				Assert.Equal (1, again.Get (Save (again), "userID"));
				Assert.Equal (name, again.Get (Save (again), "userName"));
			}
		}
	}

	[Fact]
	public void AnUnreachableServerKeepsThePrefsAndAnAccountTheServerDoesNotKnowWipesThemAndRegistersAnew ()
	{
		string folder;
		using (Launch game = new Launch ()) {
			folder = game.DataFolder;
			// Opening the rank window sets enablePost in the save, which is the marker the later
			// launches use to tell kept prefs from wiped ones.
			game.Run (ToRankWindow);
			Assert.True ((bool)game.Get (Save (game), "enablePost"));
		}
		// A check that gets no reply leaves the saves alone.
		using (Launch offline = new Launch (dataFolder: folder, server: "http://127.0.0.1:9/default.aspx")) {
			offline.Run ("wait 3");
			Assert.True ((bool)offline.Get (Save (offline), "enablePost"));
		}
		// A server that lost the account answers "no user" to the saved id.
		File.Delete (Path.Combine (folder, "rankserver.txt"));
		using (Launch again = new Launch (dataFolder: folder)) {
			again.Run ("wait 2");
			// enablePost turning false shows the prefs were wiped, and Valid being true shows that
			// a fresh registration followed the wipe.
			Assert.False ((bool)again.Get (Save (again), "enablePost"));
			Assert.True (Valid (again));
			// Registered on the new server, which knows only the accounts it made.
			Assert.Equal (1, again.Get (Save (again), "userID"));
		}
	}

	[Fact]
	public void PostOpensTheServersListWithTabsAndMeRenamesThePlayer ()
	{
		using (Launch game = new Launch (address: Address)) {
			// The screen dump lists each element as kind, path and content, so the post button
			// must appear on the banner before it is tapped.
			Assert.Contains ("sprite UIRoot/PopUpRankBanner/m_gameObjectBanner/m_GameObjectPost/m_ButtonPost", game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonLeanderboard", "wait 1", "screen"));
			string global = game.Run ("tap m_ButtonPost", "wait 1", "screen");
			// The player's row is at index 00 with rank 1 because this launch's server holds only
			// the account it just registered.
			Assert.Contains ("label " + List + "m_RankListParent/Grid/RankLine - 00/_LabelName \"" + game.Get (Save (game), "userName") + "\"", global);
			Assert.Contains ("sprite " + List + "m_RankListParent/Grid/RankLine - 00/_SpriteLoc [CN]", global);
			Assert.Contains ("label " + List + "m_RankOwn/_LabelIndex \"1\"", global);
			// The third tab is labelled with the last pipe piece of the location, and tapping it
			// is expected to set the own row's location label to that same piece.
			Assert.Contains ("label " + List + "m_Tabs/m_ImageButtonTabs3/Label \"Shenzhen\"", global);
			Assert.Contains ("label " + List + "m_RankOwn/_LabelLoc \"Shenzhen\"", game.Run ("tap m_ImageButtonTabs3", "wait 0.5", "screen"));

			game.Run ("tap m_ButtonMyInfo", "tap generateName", "wait 0.2");
			// The input's text is read right after generateName so that the saved name can be
			// compared with it once the change is confirmed.
			object input = game.Get (game.Get (game.Get (game.Type ("PopUpRankMyInfo"), "instance"), "m_Input"), "label");
			string generated = (string)game.Get (input, "text");
			Assert.NotEqual (game.Get (Save (game), "userName"), generated);
			Assert.Contains ("\"修改成功!\"", game.Run ("tap m_ButtonOK", "wait 0.2", "screen"));
			Assert.Equal (generated, game.Get (Save (game), "userName"));
			// The saved name changes as soon as OK is tapped, but the list's own row shows it only
			// after the extra 1.5 second wait.
			Assert.Contains ("label " + List + "m_RankOwn/_LabelName \"" + generated + "\"", game.Run ("wait 1.5", "screen"));
		}
	}

	/// <summary>
	/// Each case types over a generated name. The reserved-word case expects the same warning as
	/// the separator characters, and in every case the saved name must stay as it was.
	/// </summary>
	[Theory]
	[InlineData ("ab", "名字太短!")]
	[InlineData ("a|bc", "不能包含特殊字符!")]
	[InlineData ("a#bc", "不能包含特殊字符!")]
	[InlineData ("no user", "不能包含特殊字符!")]
	public void RenameAfterAGeneratedNameRejectsShortNamesSeparatorsAndTheReservedWord (string typed, string warning)
	{
		using (Launch game = new Launch ()) {
			game.Run (ToRankWindow);
			string name = (string)game.Get (Save (game), "userName");
			Assert.Contains ("/m_LabelWarn \"" + warning + "\"", game.Run ("tap m_ButtonMyInfo", "tap generateName", "wait 0.2", "type m_Input " + typed, "tap m_ButtonOK", "wait 0.5", "screen"));
			Assert.Equal (name, game.Get (Save (game), "userName"));
		}
	}

	[Fact]
	public void ANameAnotherPlayerHoldsIsRefusedByTheServer ()
	{
		using (Launch game = new Launch ()) {
			game.Run (ToRankWindow);
			string name = (string)game.Get (Save (game), "userName");
			string other;
			// The second launch on the same server takes the name Rival first and is disposed
			// before the first launch asks for that name, so the server already holds Rival when
			// the request arrives.
			using (Launch player = new Launch (server: game.Server)) {
				player.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonLeanderboard", "wait 1", "tap m_ButtonPost", "wait 1", "tap m_ButtonMyInfo", "type m_Input Rival", "tap m_ButtonOK", "wait 0.2");
				other = (string)player.Get (Save (player), "userName");
			}
			Assert.Equal ("Rival", other);
			Assert.Contains ("\"修改失败!\"", game.Run ("tap m_ButtonMyInfo", "type m_Input Rival", "tap m_ButtonOK", "wait 0.2", "screen"));
			Assert.Equal (name, game.Get (Save (game), "userName"));
		}
	}

	[Fact]
	public void UnreachableServerShowsTheNoNetworkWarning ()
	{
		// Nothing answers on this port, so the rank request fails: the warning popup is shown and
		// the list is never built.
		using (Launch game = new Launch (server: "http://127.0.0.1:1/default.aspx")) {
			game.Run (ToRankWindow);
			string screen = game.Run ("screen");
			Assert.Contains ("label " + Cover + "m_PopUpRankWarn/m_LabelMessage \"网络不给力\"", screen);
			Assert.DoesNotContain ("m_RankListParent", screen);
		}
	}

	[Fact]
	public void RegionTabsWithoutALocationShowTheGpsWarning ()
	{
		using (Launch game = new Launch ()) {
			game.Run (ToRankWindow);
			// The first tab needs a location, and this launch is given none, so the list area
			// shows the location warning instead of rows.
			string country = game.Run ("tap m_ImageButtonTabs1", "wait 0.5", "screen");
			Assert.Contains ("label " + List + "m_Warn/m_WarnLabel \"对不起，我们没获取到您的位置~~\"", country);
			Assert.DoesNotContain ("m_RankListParent", country);
		}
	}

	[Fact]
	public void RankTestButtonsPostAScoreShowTheBannerAndOpenTheList ()
	{
		using (Launch game = new Launch ("RankTest")) {
			// gui steps press on-screen buttons by their caption. This one posts a random score
			// for level 0.
			game.Run ("wait 1", "gui 游戏过关,得分随机", "wait 0.5");
			int score = (int)game.Call (Save (game), "getScoreOfLevel", 0);
			Assert.True (score > 0);
			// Level index 0 is expected to get rank 1, since the launch's server has no other
			// score.
			Assert.Equal (1, game.Call (Save (game), "getRankOfLevel", 0));
			Assert.Contains ("m_GameObjectPost/m_ButtonPost", game.Run ("gui 排名上升！！！", "wait 1", "screen"));
			// The own row's score must equal the saved score, which ties the list to the value the
			// post sent.
			string list = game.Run ("tap m_ButtonPost", "wait 1", "gui (主界面 - 点击排行榜)", "wait 1", "screen");
			Assert.Contains ("label " + List + "m_RankOwn/_LabelScore \"" + score + "\"", list);
		}
	}

	[Fact]
	public void StageInfoShowsTheRankTheServerGaveTheSavedScore ()
	{
		// The score comes from RankTest's post; the menu then runs on the same data and server.
		using (Launch test = new Launch ("RankTest")) {
			test.Run ("wait 1", "gui 游戏过关,得分随机", "wait 0.5");
			// Sharing the data folder and the server lets the menu launch see the RankTest post,
			// so stage 0's info shows rank 1.
			using (Launch game = new Launch (dataFolder: test.DataFolder, server: test.Server))
				Assert.Contains ("label UIRoot/SpaceLayer/m_SpaceInfo/m_GameObjectUnLock/m_GameObjRank/m_LabelRank \"1\"", game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonNext", "wait 1", "screen"));
		}
	}
}
