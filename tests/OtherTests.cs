// J7's paid answer, J19 intro, J20 saves, J21 spreadsheet, J22 inventory, J23 path test, J24 menu helpers, J25 iOS store; then the shop's rules (first-purchase doubling, the 4-hour free spin, spins to open the turntable).
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

/// <summary>
/// Each test builds its own Launch; the tests that change shipped table files or the console's
/// error stream put them back in finally blocks.
/// </summary>
public class OtherTests
{
	/// <summary>
	/// Path prefix of the shop's gold-pack buttons, whose children are named m_ShopGoldButtons0 and
	/// up.
	/// </summary>
	const string Packs = "UIRoot/ShopLayer/m_GameObjItemsParent/";

	/// <summary>
	/// Reads the total through the GoldManager singleton; the tests compare it with uint literals.
	/// </summary>
	static object Gold (Launch game) { return game.Get (game.Get (game.Type ("GoldManager"), "instance"), "totleGold"); }

	/// <summary>
	/// Waits 2 s for the splash, taps start, waits 1 s for the fade, then opens the shop and waits
	/// 1 s more; the caller owns the returned Launch and must dispose it.
	/// </summary>
	static Launch Shop ()
	{
		Launch game = new Launch ();
		game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonShop", "wait 1");
		return game;
	}

	[Fact]
	public void BillingAnswersUnpaidUntilATestsPaidAnswerGivesThePackDoubledAndClearsItsBadge ()
	{
		using (Launch game = Shop ()) {
			// Child 5 holds pack 0: 30元 for 4,000 gold.
			game.Run ("tap m_ShopGoldButtons5", "wait 0.1");
			Assert.Equal (0u, Gold (game));
			Assert.Contains ("label " + Packs + "m_ShopGoldButtons5/m_GameObjBound/m_LabelBoundIcon \"4,000\"", game.Run ("screen"));

			// PayAnswer is set on the type, so the next billing request answers paid.
			game.Set (game.Type ("AndroidActivity"), "PayAnswer", true);
			string paid = game.Run ("tap m_ShopGoldButtons5", "wait 0.1", "screen");
			// The pack's first purchase is doubled, so 4,000 becomes 8,000.
			Assert.Equal (8000u, Gold (game));
			Assert.Contains ("label UIRoot/MainUIManager/m_CommonLayer/m_LabelGold \"8,000\"", paid);
			// Only the bought pack loses its badge while pack 4 keeps its own, so the
			// first-purchase bonus is tracked per pack.
			Assert.DoesNotContain ("m_ShopGoldButtons5/m_GameObjBound", paid);
			Assert.Contains ("m_ShopGoldButtons4/m_GameObjBound", paid);
		}
	}

	[Fact]
	public void IosStoreAnswersUnpaidUntilATestsBoughtAnswerGivesThePacksGoldThroughPayManager ()
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2");
			object store = game.Get (game.Type ("InAppPurchase"), "instance");
			// The first BuyIndex, made before Bought is set, must add nothing.
			game.Call (store, "BuyIndex", 2u);
			game.Run ("wait 0.1");
			Assert.Equal (0u, Gold (game));

			// Bought does for the iOS store what PayAnswer does for Android billing.
			game.Set (game.Type ("InAppPurchaseManager"), "Bought", true);
			game.Call (store, "BuyIndex", 2u);
			game.Run ("wait 0.1");
			// Pack 2: 1,400 gold, doubled on its first purchase.
			Assert.Equal (2800u, Gold (game));
			// After the doubled purchase, isBuyBounds reports false for pack 2.
			Assert.False ((bool)game.Call (game.Get (game.Type ("GameSave"), "instance"), "isBuyBounds", 2));
		}
	}

	[Fact]
	public void IntroCarsDriveAndACarReachingTheTriggerOpensTheMenu ()
	{
		// The Intro scene is opened directly by name, without going through the splash.
		using (Launch game = new Launch ("Intro")) {
			game.Run ("wait 1");
			foreach (string car in new[] { "Car 1", "Car 2" })
				Assert.True ((float)game.Get (game.Get (game.Find (car, "UnityEngine.Transform"), "position"), "z") > 1f);
			Assert.StartsWith ("scene Intro", game.Run ("screen"));
			// enter fires the Trigger with Car 1; a second later the second line of the screen
			// text must name MainScene.
			Assert.StartsWith ("scene MainScene", game.Run ("enter Trigger \"Car 1\"", "wait 1", "screen").Split ('\n') [1]);
		}
	}

	/// <summary>Everything J20 keeps, as one line.</summary>
	static string Saved (Launch game)
	{
		object save = game.Get (game.Type ("GameSave"), "instance");
		object asp = game.Get (game.Type ("AspNetSave"), "instance");
		object location = game.Get (game.Type ("Location"), "instance");
		// The values are joined with | in a fixed order: gold, car 2 unlocked, level 1 state,
		// chance, pack 3 bonus, sound, quality, controls, guide, level 0 score, country, province,
		// city, last claim time, user id and user name.
		return string.Join ("|", Gold (game), game.Call (save, "isUnlockCar", 2), game.Call (save, "GetLevelState", 1), game.Get (save, "chance"),
			game.Call (save, "isBuyBounds", 3), game.Get (save, "sound"), game.Get (save, "quality"), game.Get (save, "showControl"), game.Get (save, "guide"),
			game.Call (asp, "getScoreOfLevel", 0), game.Call (location, "GetCountry"), game.Call (location, "GetProvince"), game.Call (location, "GetCity"),
			game.Get (game.Get (save, "m_gameData"), "nLastReceiveTime"), game.Get (asp, "userID"), game.Get (asp, "userName"));
	}

	[Fact]
	public void ProgressSettingsAccountScoresAndLocationSurviveARelaunch ()
	{
		// The leaderboard keeps running between the two launches, as the real one does.
		RankServer server = new RankServer ();
		// The server is stopped in finally even when an assertion fails, because it outlives both
		// launches.
		server.Start ();
		try {
			string folder, saved;
			// address supplies the location as country|province|city, which the saved line later
			// reports as CN|Guangdong|Shenzhen.
			using (Launch game = new Launch (server: server.Url, address: "CN|Guangdong|Shenzhen")) {
				folder = game.DataFolder;
				game.Run ("wait 2");
				object save = game.Get (game.Type ("GameSave"), "instance");
				game.Call (game.Get (game.Type ("GoldManager"), "instance"), "addGold", 5000u);
				game.Call (save, "unlockCar", 2);
				game.Call (save, "setLevelUnLock", 1);
				game.Set (save, "chance", 2);
				game.Call (save, "usedBuyBounds", 3);
				game.Set (save, "receiveDateTime", TimeSpan.Zero);
				game.Set (save, "sound", false);
				// Quality is an enum nested in GameSave, so 1 is converted to it before being set;
				// it reads back as Low.
				game.Set (save, "quality", Enum.ToObject (game.Type ("GameSave+Quality"), 1));
				game.Set (save, "showControl", false);
				game.Set (save, "guide", false);
				game.Call (game.Get (game.Type ("AspNetSave"), "instance"), "setScore", 1234, 0);
				saved = Saved (game);
				// Only a prefix is checked here, because the claim time and account fields are not
				// fixed values.
				Assert.StartsWith ("5000|True|UnLock|2|False|False|Low|False|False|1234|CN|Guangdong|Shenzhen|", saved);
				// The last claim time must be a real date and not DateTime.MinValue, so the round
				// trip is tested on a value that differs from the default.
				Assert.DoesNotContain (DateTime.MinValue.ToString (), saved);
				// The game is quit through its own command before its folder is reused.
				game.Run ("quit");
			}
			// The relaunch is given the folder and server but no address, so the location must
			// come back without being supplied again.
			using (Launch again = new Launch (dataFolder: folder, server: server.Url)) {
				again.Run ("wait 2");
				// Every field, claim time and account included, must match the first run exactly.
				Assert.Equal (saved, Saved (again));
			}
		} finally {
			server.Stop ();
		}
	}

	[Fact]
	public void SpreadsheetBesideTheDataRewritesTheTablesFromItsSheetsFirst ()
	{
		// The Data folder is created here and deleted in finally; the three tables it rewrites are
		// held in memory and written back afterwards, so later tests see the shipped files.
		string data = Path.Combine (AppContext.BaseDirectory, "Data");
		string tables = Path.Combine (AppContext.BaseDirectory, "Resources", "GameData");
		string[] rewritten = { "CarPrice", "PropPrice", "Shop(Android)" };
		// The bytes are read before the spreadsheet exists, so they hold the shipped contents.
		byte[][] shipped = Array.ConvertAll (rewritten, n => File.ReadAllBytes (Path.Combine (tables, n + ".txt")));
		try {
			// Row 0 names the fields and column 0 the rows; even car rows are number cells, the rest text.
			HSSFWorkbook book = new HSSFWorkbook ();
			ISheet cars = book.CreateSheet ("CarPrice");
			cars.CreateRow (0).CreateCell (1).SetCellValue ("price");
			// Rows car1 to car4 hold i*1000+c in columns 1 to 5, so row 2 column 1 is 2001; odd
			// rows are written as text and even rows as numbers, so both cell kinds must be read.
			for (int i = 1; i <= 4; i++) {
				IRow row = cars.CreateRow (i);
				row.CreateCell (0).SetCellValue ("car" + i);
				for (int c = 1; c <= 5; c++) {
					if (i % 2 == 0) row.CreateCell (c).SetCellValue (i * 1000 + c);
					else row.CreateCell (c).SetCellValue ((i * 1000 + c).ToString ());
				}
			}
			ISheet props = book.CreateSheet ("PropPrice");
			props.CreateRow (0).CreateCell (1).SetCellValue ("price");
			for (int i = 1; i <= 6; i++) {
				IRow row = props.CreateRow (i);
				row.CreateCell (0).SetCellValue ("prop" + i);
				// Prop i costs 11*i, so prop4 costs 44.
				row.CreateCell (1).SetCellValue ((i * 11).ToString ());
			}
			// Eight rows, of which the six gold packs are kept.
			ISheet shop = book.CreateSheet ("Shop(Android)");
			shop.CreateRow (0).CreateCell (1).SetCellValue ("price");
			for (int i = 1; i <= 8; i++) {
				IRow row = shop.CreateRow (i);
				// Shop row i, column c holds i*100+c as text across columns 0 to 8, so row 6
				// column 4 is 604.
				for (int c = 0; c <= 8; c++) row.CreateCell (c).SetCellValue ((i * 100 + c).ToString ());
			}
			Directory.CreateDirectory (data);
			// The workbook is saved as GameData.xls in the Data folder before the launch below
			// starts.
			using (FileStream f = File.Create (Path.Combine (data, "GameData.xls"))) book.Write (f);

			using (Launch game = new Launch ()) {
				object tableData = game.Get (game.Type ("GameData"), "instance");
				// Index 1 is the second data row, car2, so its first column gives a price of 2001
				// and its fifth gives a speed of 2005.
				object car = game.Call (tableData, "getCarData", 1);
				Assert.Equal (2001, game.Get (car, "nPrice"));
				Assert.Equal (2005, game.Get (car, "nSpeed"));
				// PropType value 3 is the fourth prop row: 4*11 = 44.
				Assert.Equal (44, game.Call (tableData, "getPropPrice", Enum.ToObject (game.Type ("PropType"), 3)));
				// Index 5 is shop row 6, and its nGold of 604 comes from column 4.
				Assert.Equal (604, game.Get (game.Call (tableData, "getGoldPrice", 5), "nGold"));
				// Sheets it does not hold stay as shipped.
				object repairType = Enum.ToObject (game.Type ("RepairType"), 2);
				Assert.Equal (100, game.Get (game.Call (tableData, "getRepairData", repairType), "nPercent"));
				// The rewritten CarPrice.txt joins cells with | and rows with #, in row order, and
				// number cells and text cells come out alike.
				Assert.Equal ("1001|1002|1003|1004|1005#2001|2002|2003|2004|2005#3001|3002|3003|3004|3005#4001|4002|4003|4004|4005", File.ReadAllText (Path.Combine (tables, "CarPrice.txt")).Trim ());
			}
		} finally {
			// Deleting the folder and restoring the bytes both run even when an assertion fails.
			Directory.Delete (data, true);
			for (int i = 0; i < rewritten.Length; i++) File.WriteAllBytes (Path.Combine (tables, rewritten [i] + ".txt"), shipped [i]);
		}
	}

	/// <summary>
	/// Looks up the named object's Transform and calls Transform.Find with a relative path, which
	/// gives null when nothing matches.
	/// </summary>
	static object Child (Launch game, string objectName, string path)
	{
		return game.Call (game.Find (objectName, "UnityEngine.Transform"), "Find", path);
	}

	[Fact]
	public void InventoryEquipsListedItemsARandomItemOnClickAndSwapsItemsBetweenSlots ()
	{
		using (Launch game = new Launch ("Inventory")) {
			// Half a second lets the scene fill its slots; the item names are random, so the
			// regexes match only the kind word.
			string start = game.Run ("wait 0.5", "screen");
			Assert.Matches ("label UIRoot/EquipmentWeapon/label \"\\w+ Sword\"", start);
			Assert.Matches ("label UIRoot/EquipmentHead/label \"\\w+ Helmet\"", start);
			Assert.Contains ("label UIRoot/EquipmentBody/label \"\"", start);
			object weapon = Child (game, "Character", "_Weapon");
			Assert.Equal (1, game.Get (weapon, "childCount"));
			// The equipped sword also exists as a model under the character's _Weapon node.
			Assert.StartsWith ("SwordModel", (string)game.Get (game.Call (weapon, "GetChild", 0), "name"));

			// The item picked is random, so only a change of screen is asserted.
			Assert.NotEqual (start, game.Run ("tap EquipRandomItem", "screen"));

			// Tapping the slot and then a bag cell moves the sword, and its model leaves _Weapon.
			string moved = game.Run ("tap EquipmentWeapon", "tap Storage0", "wait 0.1", "screen");
			Assert.Contains ("label UIRoot/EquipmentWeapon/label \"\"", moved);
			// \r?\n lets the icon line and the label line match with either line ending.
			Assert.Matches ("sprite UIRoot/Bag/Storage0/icon \\[Sword\\]\r?\nlabel UIRoot/Bag/Storage0/label \"\\w+ Sword\"", moved);
			Assert.Equal (0, game.Get (weapon, "childCount"));

			// Tapping in the reverse order moves the sword back and rebuilds its model.
			string back = game.Run ("tap Storage0", "tap EquipmentWeapon", "wait 0.1", "screen");
			Assert.Matches ("label UIRoot/EquipmentWeapon/label \"\\w+ Sword\"", back);
			Assert.Contains ("label UIRoot/Bag/Storage0/label \"\"", back);
			Assert.Equal (1, game.Get (weapon, "childCount"));
		}
	}

	[Fact]
	public void NavTestLogsThePathCornersOfGetPath ()
	{
		using (Launch game = new Launch ("NavTest")) {
			// Console.Error is swapped for a StringWriter to capture what GetPath logs; finally
			// restores it so later output goes to the real stream.
			StringWriter log = new StringWriter ();
			TextWriter stderr = Console.Error;
			Console.SetError (log);
			try {
				game.Run ("wait 0.1", "gui GetPath");
			} finally {
				Console.SetError (stderr);
			}
			// Two corners are expected in this order, the origin and then (10, 0, 20), each
			// printed with one decimal.
			Assert.Contains ("path.corners[0] = (0.0, 0.0, 0.0)\npath.corners[1] = (10.0, 0.0, 20.0)\n", log.ToString ().Replace ("\r", ""));
		}
	}

	[Fact]
	public void MenuHelpersShowTheSignedInUserAdaptWidthLoadTheTextureAndNumberTheLegacyLines ()
	{
		using (Launch game = new Launch ()) {
			// UserId is set before the splash wait, so the menu's user label can show it.
			game.Set (game.Type ("AndroidActivity"), "UserId", "10086");
			string screen = game.Run ("wait 2", "screen");
			Assert.Contains ("label UIRoot/MainUserID/_LabelUserID \"用户ID:10086\"", screen);
			// Localised image: same sprite, placed on whole units.
			Assert.Contains ("sprite UIRoot/LocalizationImages [Title]", screen);
			// The localised image sits on a whole-unit y of -21.
			Assert.Equal (-21f, game.Get (game.Get (game.Find ("LocalizationImages", "UnityEngine.Transform"), "localPosition"), "y"));
			// 960x640 at 1080 units high is 1620 units wide: 1.5 times the 1080 design width.
			Assert.Equal (1.5f, game.Get (game.Get (game.Find ("UINodeAdaptation", "UnityEngine.Transform"), "localScale"), "x"));
			// The texture loaded into UINodeTexture is 1 pixel wide.
			Assert.Equal (1, game.Get (game.Get (game.Find ("UINodeTexture", "UITexture"), "mainTexture"), "width"));
		}
		using (Launch rank = new Launch ("RankTest")) {
			// The lines are named Line0 to Line2 but labelled from No.1.
			string screen = rank.Run ("wait 1", "screen");
			for (int i = 1; i <= 3; i++)
				Assert.Contains ("label UIRoot/LeaderboardPanel/List/_Panel/_Grid/Line" + (i - 1) + "/_LabelIndex \"No." + i + "\"", screen);
		}
	}

	[Fact]
	public void LaterPurchasesOfAPackAreNotDoubledAndOtherPacksKeepTheirBonus ()
	{
		using (Launch game = Shop ()) {
			game.Set (game.Type ("AndroidActivity"), "PayAnswer", true);
			game.Run ("tap m_ShopGoldButtons0", "wait 0.1");
			// Pack 0 gives 400 the first time, doubled from 200; the second purchase adds only
			// 200, for 600.
			Assert.Equal (400u, Gold (game));
			string again = game.Run ("tap m_ShopGoldButtons0", "wait 0.1", "screen");
			Assert.Equal (600u, Gold (game));
			Assert.DoesNotContain ("m_ShopGoldButtons0/m_GameObjBound", again);
			game.Run ("tap m_ShopGoldButtons1", "wait 0.1");
			// Pack 1 has not been bought yet, so it still doubles: 420 twice adds 840.
			Assert.Equal (600u + 840u, Gold (game));
		}
	}

	/// <summary>
	/// The cases straddle four hours: 5 s past it the claim button shows, and 10.5 s before it the
	/// countdown reads 0:00:10, so part seconds are dropped.
	/// </summary>
	[Theory]
	// Time since the last claim, and the countdown shown (null: the free spin is claimable).
	[InlineData ("4:00:05", null)]
	[InlineData ("3:59:49.5", "0:00:10")]
	public void FreeSpinIsClaimableFourHoursAfterTheLastClaimElseACountdownShows (string elapsed, string countdown)
	{
		using (Launch game = Shop ()) {
			object save = game.Get (game.Type ("GameSave"), "instance");
			object data = game.Get (save, "m_gameData");
			// The invariant culture makes "3:59:49.5" parse the same on any machine; the claim
			// time is set that far before now.
			game.Set (data, "nLastReceiveTime", DateTime.Now - TimeSpan.Parse (elapsed, System.Globalization.CultureInfo.InvariantCulture));
			// The changed data is assigned back to the save instead of relying on the edit alone.
			game.Set (save, "m_gameData", data);
			// 0.02 s gives the shop a frame to redraw its claim area.
			string screen = game.Run ("wait 0.02", "screen");
			if (countdown == null) {
				Assert.Contains ("sprite UIRoot/ShopLayer/m_ButtonReceive", screen);
				Assert.DoesNotContain ("m_LabelCountDown", screen);
			} else {
				Assert.Contains ("label UIRoot/ShopLayer/m_GameObjCountDown/m_LabelCountDown \"" + countdown + "\"", screen);
				Assert.DoesNotContain ("m_ButtonReceive", screen);
			}
		}
	}

	[Fact]
	public void TurntableStaysClosedWithoutSpins ()
	{
		using (Launch game = Shop ()) {
			// A fresh save has a chance of 0, and tapping the turntable then leaves its layer
			// closed.
			Assert.Equal (0, game.Get (game.Get (game.Type ("GameSave"), "instance"), "chance"));
			Assert.DoesNotContain ("UIRoot/TurntableLayer/", game.Run ("tap m_ButtonTurntable", "wait 1", "screen"));
		}
	}
}
