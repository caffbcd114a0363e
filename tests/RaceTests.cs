// J12 race start, J13 drive, J14 combat, J15 round won, J16 car destroyed, J17 pause, J18 in-game shop, and the rules they rest on.
using System;
using Xunit;

/// <summary>
/// The tests open a level scene directly or play in from the menu, drive it with hit, swipe, tap
/// and wait commands, and read game state by reflection through the helpers below.
/// </summary>
public class RaceTests
{
	/// <summary>
	/// Path prefix of the in-race UI layers.
	/// </summary>
	const string UI = "UIRoot/GameUIManager/";

	/// <summary>Opens the level as the editor would and plays through the banner and the first race's guide pages.</summary>
	static Launch Race (string scene)
	{
		Launch game = new Launch (scene);
		// Level01 waits 10 s before the first tap and the other levels 3.5 s, since its banner
		// comes later; three m_ButtonNext taps spaced by waits then page through the guide.
		game.Run ("wait " + (scene == "Level01" ? 10 : 3.5), "tap m_ButtonNext", "wait 1", "tap m_ButtonNext", "wait 1", "tap m_ButtonNext", "wait 0.5");
		// The helper fails the test right away unless the game state has reached Playing.
		Assert.Equal ("Playing", game.Get (game.Type ("GameSystem"), "m_GameState").ToString ());
		return game;
	}

	static object MainGame (Launch game) { return game.Get (game.Type ("MainGame"), "Instance"); }

	static object Player (Launch game)
	{
		// PlayerCar_GameObject holds the car object, so the PlayerCar component is fetched by
		// invoking GetComponent(Type) through reflection.
		object car = game.Get (MainGame (game), "PlayerCar_GameObject");
		return car.GetType ().GetMethod ("GetComponent", new[] { typeof (Type) }).Invoke (car, new object[] { game.Type ("PlayerCar") });
	}

	/// <summary>
	/// The index is 0-based into m_AICarControllers, while hit commands number cars from 1, so hit
	/// 1 acts on AICar 0.
	/// </summary>
	static object AICar (Launch game, int i) { return ((Array)game.Get (game.Get (MainGame (game), "AiCarsManager"), "m_AICarControllers")).GetValue (i); }

	static float Blood (Launch game, object car) { return (float)game.Get (car, "bloodValue"); }

	static void Damage (Launch game, object car, float value) { game.Call (car, "ReduceBlood", value, false); }

	/// <summary>
	/// Returns the manager itself, and callers read totleGold or call addGold on it.
	/// </summary>
	static object Gold (Launch game) { return game.Get (game.Type ("GoldManager"), "instance"); }

	[Fact]
	public void RaceHelpersShowTheShieldRingsTheAIShadowAndTheDamageNumber ()
	{
		using (Launch game = Race ("Level02")) {
			object shield = game.Find ("ShieldBar", "ShieldBar");
			// A full shield is 4 rings, each of them active.
			Assert.Equal (4, game.Get (shield, "currentShieldValue"));
			foreach (object ring in (Array)game.Get (shield, "shields"))
				Assert.True ((bool)game.Get (game.Get (ring, "gameObject"), "activeSelf"));
			// The shadow floats 3 units above the AI car it follows.
			object shadow = game.Find ("CarShadowProjector(Clone)", "AICarShadow");
			// The shadow's height minus the height of its lookAtTarget.
			float above = (float)game.Get (game.Get (game.Get (shadow, "transform"), "position"), "y") - (float)game.Get (game.Get (game.Get (shadow, "lookAtTarget"), "position"), "y");
			// The precision of 3 compares the values to three decimal places.
			Assert.Equal (3f, above, 3);
			// The damage number shown after a hit begins with a minus sign.
			Assert.Contains ("label UIDropOfBloodPanel(Clone)/Label_BloodNumber \"-", game.Run ("hit 1 Body 10", "screen"));
		}
	}

	[Fact]
	public void RaceStartsFromPowerUpsWithTheFlightTheBannerReadyGoAndTheGuide ()
	{
		using (Launch game = new Launch ()) {
			// Reaches Level01 from the menu: start, then three m_ButtonNext taps spaced 1 s apart,
			// then 3 s for the level to load.
			game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonNext", "wait 1", "tap m_ButtonNext", "wait 1", "tap m_ButtonNext", "wait 3");
			Assert.Equal ("Level01", game.Get (game.Type ("UnityEngine.Application"), "loadedLevelName"));
			// The AnimationCamera exists during the flight that plays before the banner.
			Assert.NotNull (game.Find ("AnimationCamera", "UnityEngine.Camera"));
			// The waits add up: 4 s to the round banner with a 1 in its decade digit, 1.2 s more
			// to Ready, 1 s to Go and 1 s to the first guide page.
			Assert.Contains (UI + "m_RoundLayer/m_RoundNumber/m_Decade [1]", game.Run ("wait 4", "screen"));
			Assert.Contains (UI + "m_RoundLayer/m_ReadyAlpha [Ready]", game.Run ("wait 1.2", "screen"));
			Assert.Contains (UI + "m_RoundLayer/m_Go [Go]", game.Run ("wait 1", "screen"));
			Assert.Contains (UI + "m_GuideLayer/Page0 [Guide0]", game.Run ("wait 1", "screen"));
			string play = game.Run ("tap m_ButtonNext", "wait 1", "tap m_ButtonNext", "wait 1", "tap m_ButtonNext", "wait 0.5", "screen");
			Assert.Contains ("music Game", play);
			// Level01 has a single AI car, shown as 1/1.
			Assert.Contains (UI + "m_GameLayer/m_LabelEnemy \"1/1\"", play);
			Assert.DoesNotContain ("m_GuideLayer", play);
			Assert.Equal ("PlayerCar0(Clone)", game.Get (game.Get (MainGame (game), "PlayerCar_GameObject"), "name"));
			// The guide flag in the save is read through its property and is false once the pages
			// are closed.
			Assert.False ((bool)game.Get (game.Type ("GameSave"), "instance").GetType ().GetProperty ("guide").GetValue (game.Get (game.Type ("GameSave"), "instance")));
		}
	}

	[Theory]
	[InlineData ("Level01", 1)]
	[InlineData ("Level02", 2)]
	[InlineData ("Level03", 4)]
	public void FirstRoundHasTheLevelsNumberOfAICars (string scene, int cars)
	{
		using (Launch game = new Launch (scene)) {
			// The banner shows later in Level01, which needs 7 s against 0.5 s for the others.
			Assert.Contains (UI + "m_RoundLayer/m_LabelEnamy \"x" + cars + "\"", game.Run ("wait " + (scene == "Level01" ? 7 : 0.5), "screen"));
			// The count on the banner must equal the length of the AICars array.
			Assert.Equal (cars, ((Array)game.Get (game.Get (MainGame (game), "AiCarsManager"), "AICars")).Length);
		}
	}

	[Fact]
	public void SwipesDriveTheCarAndOneAICarAtATimeHunts ()
	{
		using (Launch game = Race ("Level02")) {
			object car = game.Get (MainGame (game), "PlayerCar_GameObject");
			// Swiping up from y 100 to 300 speeds the car up; right after the swipe the speed
			// label still starts with 0, and by the next screen it is no longer 000.
			Assert.Contains ("m_LabelSpeed \"0", game.Run ("swipe 400 100 420 300", "screen"));
			object controller = game.Get (MainGame (game), "CarVehicleController");
			float speed = (float)game.Get (controller, "speed");
			Assert.True (speed > 2, "speed " + speed);
			Assert.DoesNotContain ("m_LabelSpeed \"000\"", game.Run ("screen"));
			// A downward swipe must bring the speed below the value read before it.
			game.Run ("swipe 400 300 400 100");
			Assert.True ((float)game.Get (controller, "speed") < speed);
			// Of Level02's two AI cars, exactly one is in Initiative mode.
			int hunting = 0;
			for (int i = 0; i < 2; i++)
				if (game.Get (AICar (game, i), "AiCarDriverMode").ToString () == "Initiative") hunting++;
			Assert.Equal (1, hunting);
		}
	}

	[Theory]
	[InlineData (false, "1,600", "+1600")]
	[InlineData (true, "3,200", "+1600x2")]
	public void AKillScoresWithItsMultiplierShowsFireAndSlowMotionAndCounts (bool doubleScore, string score, string added)
	{
		using (Launch game = Race ("Level01")) {
			// nProp is a bit mask, and DoubleScore is turned on by setting the bit at its PropType
			// value.
			if (doubleScore) game.Set (game.Type ("GameConfig"), "nProp", 1u << (int)Enum.Parse (game.Type ("PropType"), "DoubleScore"));
			object ai = AICar (game, 0);
			string hit = game.Run ("hit 1 Body 20", "screen");
			Assert.Contains ("m_LabelScore \"" + score + "\"", hit);
			Assert.Contains ("m_LabelScoreAdd \"" + added + "\"", hit);
			// The kill icon uses the AI car's CarIndex, and 0.5 s later it changes to AICarDie.
			Assert.Contains ("m_SpriteCar [AICarItem" + game.Get (ai, "CarIndex") + "]", hit);
			Assert.True ((bool)game.Get (game.Get (ai, "m_FireMobile"), "activeSelf"));
			// The kill's slow motion sets timeScale to 0.2.
			Assert.Equal (0.2f, game.Get (game.Type ("UnityEngine.Time"), "timeScale"));
			Assert.Equal (1u, game.Get (MainGame (game), "DestroyedAICarNumber"));
			Assert.Contains ("m_SpriteCar [AICarDie]", game.Run ("wait 0.5", "screen"));
		}
	}

	[Fact]
	public void HitCommandReportsAMissingCarOrPart ()
	{
		using (Launch game = new Launch ("Level01")) {
			// A car number above the level's count and a part the car lacks are both reported in
			// the command output.
			Assert.Contains ("no AI car 2", game.Run ("wait 0.1", "hit 2 Body 10"));
			Assert.Contains ("AI car 1 has no part Wheels", game.Run ("hit 1 Wheels 10"));
		}
	}

	[Theory]
	[InlineData ("Head", 0.2f)]
	[InlineData ("Body", 0.6f)]
	[InlineData ("Tail", 0.4f)]
	[InlineData ("Top", 0.6f)]
	public void DamageIsTheCrashEnergyTimesThePartsRate (string part, float rate)
	{
		using (Launch game = new Launch ("Level02")) {
			game.Run ("wait 0.5");
			object ai = AICar (game, 0);
			float before = Blood (game, ai);
			// During the banner the AI car stands still; the player's car hits it at 12 m/s on any frame.
			Assert.Contains ("at 12 m/s", game.Run ("hit 1 " + part + " 12"));
			// Equal masses end at half the speed: three eighths of m v v are lost, and AI cars take 1/800 of it.
			float expected = 3f / 8f * 1200 * 12 * 12 * rate / 800;
			// For Body: 3/8*1200*144*0.6/800 = 48.6 health; the 0.1% band absorbs float rounding.
			Assert.InRange (before - Blood (game, ai), expected * 0.999f, expected * 1.001f);
		}
	}

	[Theory]
	[InlineData (4, 1f)]
	[InlineData (8, 1.1f)]
	[InlineData (10, 1.2f)]
	[InlineData (13, 1.5f)]
	[InlineData (16, 2f)]
	public void ScoreIsTheDamageTimesItsBandsFactor (int speed, float factor)
	{
		using (Launch game = Race ("Level02")) {
			object ai = AICar (game, 1);
			float before = Blood (game, ai);
			game.Run ("hit 2 Body " + speed);
			// The score is the damage times the band's factor times 10, cut to a uint; for
			// example, 21.6 damage with a factor of 1.1 gives 237.
			Assert.Equal ((uint)((before - Blood (game, ai)) * factor * 10), game.Call (game.Get (game.Get (game.Type ("GameUIManager"), "instance"), "m_GameLayer"), "getScore"));
		}
	}

	[Fact]
	public void ASecondKillLateInTheSlowMotionRestoresTheCameraAndRoundTenShowsBothDigits ()
	{
		using (Launch game = Race ("Level02")) {
			// The second kill comes with less than 0.08 s of the first one's slow motion left.
			game.Run ("hit 1 Body 20", "wait 1.7", "hit 2 Body 20", "wait 2.5");
			// Once both slow motions are over, timeScale is back to 1 and the follow camera's
			// distance is back to 15.
			Assert.Equal (1f, game.Get (game.Type ("UnityEngine.Time"), "timeScale"));
			Assert.Equal (15f, game.Get (game.Get (MainGame (game), "followCamera"), "distance"));
			// Setting the round index to 8 makes the next banner show round 10, which needs two
			// digits and no hundreds digit.
			game.Set (MainGame (game), "currentRoundIndex", 8);
			string banner = game.Run ("wait 3", "tap m_ButtonNext", "wait 0.5", "screen");
			Assert.Contains (UI + "m_RoundLayer/m_RoundNumber/m_Decade [1]", banner);
			Assert.Contains (UI + "m_RoundLayer/m_RoundNumber/m_Units [0]", banner);
			Assert.DoesNotContain ("m_RoundNumber/m_Hundreds", banner);
		}
	}

	[Fact]
	public void AnAIRamHurtsThePlayer ()
	{
		using (Launch game = Race ("Level02")) {
			game.Run ("wait 2");
			// After 2 s of play the first AI car is carrying kinetic energy.
			Assert.True ((float)game.Get (AICar (game, 0), "currentKineticEnergy") > 0);
			// A speed of 0 leaves the damage to come from the AI car's own energy, which was
			// checked above to be positive.
			string hit = game.Run ("hit 1 Head 0", "screen");
			float blood = Blood (game, Player (game));
			Assert.True (blood < 300, "blood " + blood);
			// The health label shows the whole part of the health over 300.
			Assert.Contains ("m_LabelStrand \"" + (int)blood + "/300\"", hit);
			// The crash shakes the chase camera about where it stood.
			object camera = game.Get (MainGame (game), "followCamera");
			Assert.True ((float)game.Call (game.Type ("UnityEngine.Vector3"), "Distance", game.Get (game.Get (camera, "transform"), "position"), game.Get (camera, "originPosition")) <= 0.5f);
		}
	}

	[Fact]
	public void ACarOffTheGroundForFiveSecondsIsPutBackOnASpawnPoint ()
	{
		using (Launch game = new Launch ("Level02")) {
			game.Run ("wait 0.1");
			object ai = AICar (game, 0);
			object at = game.Get (game.Get (ai, "transform"), "position");
			// Every wheel collider is marked as not grounded.
			foreach (object wheel in (Array)game.Get (game.Get (ai, "m_vehicle"), "wheelData"))
				game.Set (game.Get (wheel, "collider"), "isGrounded", false);
			// At 4.8 s the car has not moved; 0.2 s later it sits exactly on a spawn point and is
			// undying.
			game.Run ("wait 4.8");
			Assert.Equal (at, game.Get (game.Get (ai, "transform"), "position"));
			game.Run ("wait 0.2");
			object now = game.Get (game.Get (ai, "transform"), "position");
			Assert.NotEqual (at, now);
			Assert.NotNull (FindSpawnPoint (game, now));
			Assert.True ((bool)game.Get (ai, "isUndying"));
		}
	}

	[Fact]
	public void WinningARoundPaysThirtyGoldPerCarSavesTheScoreRepairsAndGoesOn ()
	{
		using (Launch game = Race ("Level01")) {
			// 150 damage leaves 150 of the 300 health.
			Damage (game, Player (game), 150);
			// Four seconds after the kill the done layer shows x0, and 3 s later it has counted up
			// to x1.
			Assert.Contains (UI + "m_DoneLayer/m_LabelEnemy \"x0\"", game.Run ("hit 1 Body 20", "wait 4", "screen"));
			string done = game.Run ("wait 3", "screen");
			Assert.Contains (UI + "m_DoneLayer/m_LabelEnemy \"x1\"", done);
			Assert.Contains (UI + "m_DoneLayer/m_LabelIcon \"30\"", done);
			Assert.Equal (30u, game.Get (Gold (game), "totleGold"));
			// The round's 1600 is saved as the score for level 0.
			Assert.Equal (1600, game.Call (game.Get (game.Type ("AspNetSave"), "instance"), "getScoreOfLevel", 0));
			// The automatic repair gives back 20% of full health; the bought one fills it up.
			Assert.Equal (210f, Blood (game, Player (game)));
			// 150 plus 60 (20% of 300) gives the 210 checked; the bought repair then costs the 200
			// just added, leaving the 30 earned.
			game.Call (Gold (game), "addGold", 200u);
			Assert.DoesNotContain ("m_DoneLayer/m_ButtonBuy", game.Run ("tap m_ButtonBuy", "wait 0.5", "screen"));
			Assert.Equal (300f, Blood (game, Player (game)));
			Assert.Equal (30u, game.Get (Gold (game), "totleGold"));
			Assert.Contains (UI + "m_RoundLayer/m_RoundNumber/m_Decade [2]", game.Run ("tap m_ButtonNext", "wait 0.5", "screen"));
			// Winning round 2 and tapping menu returns to MainScene in the ChoiceCar state.
			game.Run ("wait 3", "hit 1 Body 20", "wait 4", "tap m_ButtonMenu", "wait 0.5");
			Assert.Equal ("MainScene", game.Get (game.Type ("UnityEngine.Application"), "loadedLevelName"));
			Assert.Equal ("ChoiceCar", game.Get (game.Type ("MainUIManager"), "mState").ToString ());
		}
	}

	[Theory]
	[InlineData (0, true)]
	[InlineData (100000, false)]
	public void ADestroyedCarOffersTheRepairThenTheFailPopupShowsTheResult (int best, bool newRecord)
	{
		using (Launch game = Race ("Level02")) {
			// The best score is set for the current level, taken from GameConfig.nLevel: 0 makes
			// any score a new record and 100000 makes none.
			game.Call (game.Get (game.Type ("AspNetSave"), "instance"), "setScore", best, game.Get (game.Type ("GameConfig"), "nLevel"));
			// The kill's slow motion ends before the player's car is destroyed.
			game.Run ("hit 1 Body 20", "wait 2.5");
			// The score is read before the car is destroyed so the fail popup can be compared
			// against it.
			uint score = (uint)game.Call (game.Get (game.Get (game.Type ("GameUIManager"), "instance"), "m_GameLayer"), "getScore");
			Damage (game, Player (game), 1000);
			// The repair layer appears between 2.9 s and 3.2 s after the car is destroyed.
			Assert.DoesNotContain ("m_RepairLayer", game.Run ("wait 2.9", "screen"));
			string repair = game.Run ("wait 0.3", "screen");
			Assert.Contains (UI + "m_RepairLayer/m_LabelPrice \"500\"", repair);
			Assert.DoesNotContain ("m_ButtonVedio", repair);
			// Closing the repair layer opens the fail popup with the race's result.
			string fail = game.Run ("tap m_ButtonColse", "wait 0.5", "screen");
			Assert.Contains (UI + "m_FailLayer/m_LabelScore \"" + score + "\"", fail);
			Assert.Contains (UI + "m_FailLayer/m_LabelEnemy \"x1\"", fail);
			Assert.Contains (UI + "m_FailLayer/m_LabelGoldIcon \"30\"", fail);
			Assert.Contains ("UIRoot/PopUpRankBanner/m_gameObjectBanner/m_GameObjectPost/m_ButtonPost", fail);
			// The badge tells a score above the best saved before the race, though the score was saved at the car's death.
			Assert.Equal (newRecord, fail.Contains (UI + "m_FailLayer/m_NewRecord [NewRecord]"));
			// Retry opens the race's power-up screen.
			Assert.Contains (UI + "m_PropLayer/Props", game.Run ("tap m_ButtonRetry", "wait 0.5", "screen"));
			// Power-ups 0 to 2 refresh the race's power-up screen, and the purchase is reported after that.
			game.Call (Gold (game), "addGold", 100u);
			// The 100 gold added above pays for power-up 0, and the analytics call for the
			// purchase is recorded in Calls.
			game.Run ("tap m_PropButtons0");
			Assert.Contains ((System.Collections.Generic.List<string>)game.Get (game.Type ("AndroidActivity"), "Calls"), c => c.StartsWith ("UM_GameAnalytics_Use(购买道具_Prop0"));
			// Closing the power-ups and tapping the space button returns to MainScene in the Space
			// state.
			game.Run ("tap m_Close", "wait 0.5", "tap m_ButtonSpace", "wait 0.5");
			Assert.Equal ("MainScene", game.Get (game.Type ("UnityEngine.Application"), "loadedLevelName"));
			Assert.Equal ("Space", game.Get (game.Type ("MainUIManager"), "mState").ToString ());
		}
	}

	[Fact]
	public void ARepairBoughtWithGoldRevivesAtFullHealthOnTheStartPoint ()
	{
		using (Launch game = Race ("Level02")) {
			game.Run ("hit 1 Head 10");
			Damage (game, Player (game), 1000);
			game.Call (Gold (game), "addGold", 500u);
			// After 3.2 s the repair layer is up, and buying the repair costs all 500 gold.
			game.Run ("wait 3.2", "tap m_ButtonBuy", "wait 0.5");
			Assert.Equal ("Playing", game.Get (game.Type ("GameSystem"), "m_GameState").ToString ());
			Assert.Equal (0u, game.Get (Gold (game), "totleGold"));
			Assert.Equal (300f, Blood (game, Player (game)));
			// The positions are compared with Equals, so the car must sit exactly on
			// CreateCarPosition.
			Assert.Equal (game.Get (game.Get (MainGame (game), "CreateCarPosition"), "position"), game.Get (game.Get (game.Get (MainGame (game), "PlayerCar_GameObject"), "transform"), "position"));
		}
	}

	[Fact]
	public void PauseFreezesTheRaceKeepsTheSettingsAndResumesOrQuits ()
	{
		using (Launch game = Race ("Level02")) {
			// The transform is kept so its position can be read again later.
			object ai = game.Get (AICar (game, 0), "transform");
			string paused = game.Run ("tap m_ButtonPause", "wait 0.5", "screen");
			Assert.Contains (UI + "m_PauseLayer/m_SettingSound/m_SpriteState [On]", paused);
			object at = game.Get (ai, "position");
			game.Run ("wait 1");
			// While the race is paused, a full second passes without the AI car moving.
			Assert.Equal (at, game.Get (ai, "position"));
			// Each tap toggles one setting; turning sound off also stops the music.
			Assert.Contains ("music none", game.Run ("tap m_SettingSound", "tap m_SettingShowControl", "tap m_SettingQuality", "screen"));
			object save = game.Get (game.Type ("GameSave"), "instance");
			Assert.False ((bool)game.Get (save, "sound"));
			Assert.False ((bool)game.Get (save, "showControl"));
			Assert.Equal ("Low", game.Get (save, "quality").ToString ());
			game.Run ("tap m_OKObj", "wait 0.5");
			Assert.Equal ("Playing", game.Get (game.Type ("GameSystem"), "m_GameState").ToString ());
			// After OK the race plays again and the AI car moves.
			Assert.NotEqual (at, game.Get (ai, "position"));
			// Quitting from the pause layer returns to MainScene in the ChoiceCar state.
			game.Run ("tap m_ButtonPause", "wait 0.5", "tap m_QuitObj", "wait 0.5");
			Assert.Equal ("MainScene", game.Get (game.Type ("UnityEngine.Application"), "loadedLevelName"));
			Assert.Equal ("ChoiceCar", game.Get (game.Type ("MainUIManager"), "mState").ToString ());
		}
	}

	[Fact]
	public void TheWarningsOKOpensTheInGameShopWhereBillingAnswersUnpaid ()
	{
		using (Launch game = Race ("Level02")) {
			Damage (game, Player (game), 1000);
			// With no gold, tapping the repair buy opens a warning instead.
			Assert.Contains ("UIRoot/WarnPanel/m_ButtonOK", game.Run ("wait 3.2", "tap m_ButtonBuy", "screen"));
			string shop = game.Run ("tap m_ButtonOK", "wait 0.5", "screen");
			Assert.Contains (UI + "m_ShopLayer/m_GameObjItemsParent/m_ShopGoldButtons0/m_LabelPrice \"", shop);
			Assert.Contains ("元\"", shop);
			game.Run ("tap m_ShopGoldButtons0", "wait 0.5");
			// Billing answers unpaid, so the gold stays at 0.
			Assert.Equal (0u, game.Get (Gold (game), "totleGold"));
			game.Run ("tap m_ButtonReturn", "wait 0.5");
			// After the shop closes, m_PopupList must hold exactly one popup, the repair layer.
			System.Collections.IList popups = (System.Collections.IList)game.Get (game.Get (game.Type ("GameUIManager"), "instance"), "m_PopupList");
			Assert.Equal ("m_RepairLayer", game.Get (Assert.Single (popups), "name"));
		}
	}

	/// <summary>
	/// Returns the spawn point whose position equals the given one exactly, using Vector3's Equals
	/// on the boxed values, or null when none matches.
	/// </summary>
	static object FindSpawnPoint (Launch game, object position)
	{
		foreach (object p in (Array)game.Get (game.Get (MainGame (game), "AiCarCreateGroup"), "m_AICarCreatePositionList"))
			if (game.Get (game.Get (p, "transform"), "position").Equals (position)) return p;
		return null;
	}
}
