// J3 choosing and buying a car, J4 the showroom.
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Each test starts a fresh game through Launch, drives it with host commands, and checks either
/// the printed screen (lines such as "sprite path" or "label path "text"") or game fields read
/// through reflection.
/// </summary>
public class CarTests
{
	/// <summary>
	/// The shared path prefix of the car-info widgets under the car choice layer.
	/// </summary>
	const string Info = "UIRoot/ChoiceCarLayer/m_ChoiceCarInfo/";

	[Fact]
	public void ArrowsStepThroughTheCarsAndBuyingTakesGoldAndIsSaved ()
	{
		// The data folder is kept outside the first using block, so a second launch can read the
		// same GAME_DATA folder and check what the first run saved.
		string folder;
		using (Launch game = new Launch ()) {
			folder = game.DataFolder;
			// On the first, already owned car, there is no left arrow, the lock sprite shows
			// UnLock, and the Next button is offered.
			string owned = game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "screen");
			Assert.DoesNotContain ("ChoiceCarLayer/m_ButtonLeft", owned);
			Assert.Contains ("sprite " + Info + "m_SpriteLock [UnLock]", owned);
			Assert.Contains ("m_CommonLayer/m_ButtonNext", owned);

			// One tap to the right reaches a locked car: a left arrow appears, a price of 3,000
			// and a Buy button are shown, and Next is hidden until the car is bought.
			string locked = game.Run ("tap m_ButtonRight", "screen");
			Assert.Contains ("sprite UIRoot/ChoiceCarLayer/m_ButtonLeft", locked);
			Assert.Contains ("sprite " + Info + "m_SpriteLock [Lock]", locked);
			Assert.Contains ("label " + Info + "m_LabelPrice \"3,000\"", locked);
			Assert.Contains ("sprite " + Info + "m_ButtonBuy", locked);
			Assert.DoesNotContain ("m_ButtonNext", locked);

			// Without enough gold, Buy opens the warning panel, and its OK button leads to the
			// shop layer.
			Assert.Contains ("sprite UIRoot/WarnPanel/m_ButtonOK", game.Run ("tap m_ButtonBuy", "screen"));
			Assert.Contains ("sprite UIRoot/ShopLayer/", game.Run ("tap m_ButtonOK", "wait 1", "screen"));

			game.Run ("tap m_ButtonReturn", "wait 1");
			game.Call (game.Get (game.Type ("GoldManager"), "instance"), "addGold", 5000u);
			// The expected 2,000 is the 5000 just added less the 3,000 price, so the test assumes
			// a fresh save starts with no gold.
			string bought = game.Run ("tap m_ButtonBuy", "screen");
			Assert.Contains ("sprite " + Info + "m_SpriteLock [UnLock]", bought);
			Assert.Contains ("m_LabelGold \"2,000\"", bought);
			Assert.Contains ("m_CommonLayer/m_ButtonNext", bought);
			Assert.DoesNotContain ("sprite " + Info + "m_ButtonBuy", bought);

			// Two more taps reach the last of the four cars, where the right arrow disappears.
			Assert.DoesNotContain ("ChoiceCarLayer/m_ButtonRight", game.Run ("tap m_ButtonRight", "tap m_ButtonRight", "screen"));
			game.Run ("quit");
		}
		// The second launch reads the first run's folder: car 1 must still be unlocked, and the
		// gold must still be 2000.
		using (Launch again = new Launch (dataFolder: folder)) {
			Assert.True ((bool)again.Call (again.Get (again.Type ("GameSave"), "instance"), "isUnlockCar", 1));
			Assert.Equal (2000u, again.Get (again.Get (again.Type ("GoldManager"), "instance"), "totleGold"));
		}
	}

	[Fact]
	public void ShowroomShowsTheChosenCarTurnsCoastsZoomsAndFlashes ()
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonRight");
			object showroom = game.Get (game.Type ("ChooseCar3D"), "m_Instance");
			IEnumerable<object> cars = ((Array)game.Get (showroom, "m_carGroup")).Cast<object> ();
			// After one tap to the right, only the car at index 1 of the four is active.
			Assert.Equal (new[] { false, true, false, false }, cars.Select (c => (bool)game.Get (game.Get (c, "gameObject"), "activeSelf")));

			// The orbit camera spins by itself at 30 degrees a second, on past a half turn.
			object orbit = game.Get (game.Type ("ChoiseCarCamera"), "Instance");
			float spin = (float)game.Get (orbit, "x");
			game.Run ("wait 4");
			// The spin lowers x by 30 × 4 = 120 degrees over the 4 seconds, with a tolerance of
			// one degree either way.
			Assert.InRange (spin - (float)game.Get (orbit, "x"), 119f, 121f);

			// The table turns by itself (30 degrees a second), a swipe to the right turns it back, and it coasts to a stop.
			object table = game.Get (showroom, "RotationTable");
			float before = Yaw (game, table);
			game.Run ("wait 0.5");
			float alone = Yaw (game, table);
			// Half a second at 30 degrees a second gives about 15 degrees, so the check allows 10
			// to 20.
			Assert.InRange (Turn (before, alone), 10f, 20f);
			float x = (float)game.Get (orbit, "x");
			// A swipe 300 pixels to the right at the same height turns the table back by more than
			// 40 degrees and raises the orbit's x by about 90.
			game.Run ("swipe 300 320 600 320");
			float swiped = Yaw (game, table);
			Assert.True (Turn (alone, swiped) < -40f);
			Assert.InRange ((float)game.Get (orbit, "x") - x, 89f, 91f);
			game.Run ("wait 0.2");
			float coasting = Yaw (game, table);
			// The table is still turning the same way 0.2 seconds after the swipe, which shows it
			// coasts rather than stopping at once.
			Assert.True (Turn (swiped, coasting) < -5f);
			game.Run ("wait 3");
			float rest = Yaw (game, table);
			game.Run ("wait 1");
			// Exact equality after one more second shows the table has come to rest and no longer
			// turns by itself.
			Assert.Equal (rest, Yaw (game, table));

			// Pinching in moves the orbit camera out.
			game.Run ("pinch -200", "wait 2");
			Assert.True ((float)game.Get (orbit, "distance") > 18f);
			// Vector3.Distance is called on the game's own Vector3 type, because the engine types
			// are loaded in the launch's own load context and not in the test's.
			object distance = game.Call (game.Type ("UnityEngine.Vector3"), "Distance", game.Get (game.Get (orbit, "transform"), "position"), game.Get (table, "position"));
			Assert.True ((float)distance > 17.5f);

			// The stage lights alternate, neighbours opposite; the mission arrows move.
			HashSet<string> seen = new HashSet<string> ();
			// Four samples taken 0.25 seconds apart: each time the two neighbouring lights must
			// differ, and over the samples light 0 must show both materials.
			for (int i = 0; i < 4; i++) {
				string even = Light (game, 0), odd = Light (game, 1);
				Assert.NotEqual (even, odd);
				seen.Add (even);
				game.Run ("wait 0.25");
			}
			Assert.Equal (new[] { "lightOff", "lightOn" }, seen.OrderBy (s => s));
			object arrow = game.Get (game.Find ("m_Sprites0", "UISprite"), "transform");
			object x0 = game.Get (game.Get (arrow, "localPosition"), "x");
			game.Run ("wait 0.1");
			// The mission arrow's local x must change within 0.1 seconds.
			Assert.NotEqual (x0, game.Get (game.Get (arrow, "localPosition"), "x"));
		}
	}

	static float Yaw (Launch game, object transform)
	{
		return (float)game.Get (game.Get (transform, "eulerAngles"), "y");
	}

	/// <summary>
	/// Gives the signed shortest turn in the range -180 to 180; for example, from 350 to 10 gives
	/// (10 − 350 + 540) % 360 − 180 = 20, and from 10 to 350 gives −20.
	/// </summary>
	static float Turn (float from, float to)
	{
		return (to - from + 540f) % 360f - 180f;
	}

	static string Light (Launch game, int i)
	{
		// Reads the name of the material on the renderer of the active object "Lights0" or
		// "Lights1".
		return (string)game.Get (game.Get (game.Find ("Lights" + i, "UnityEngine.Renderer"), "material"), "name");
	}
}
