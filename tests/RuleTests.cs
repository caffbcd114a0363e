// The rules under the menu jobs: power-up refunds (J6), the wheel's angle to segment (J8), the car index's bounds (J3, J4).
using System;
using System.Linq;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Picks a menu layer by its index in MainUIManager.instance.m_AllLayers. These tests use index
	/// 1 for the car choice and index 5 for the turntable.
	/// </summary>
	static object Layer (Launch game, int state)
	{
		return ((object[])game.Get (game.Get (game.Type ("MainUIManager"), "instance"), "m_AllLayers")) [state];
	}

	[Fact]
	public void LeavingPowerUpsBackwardsRefundsEveryBoughtProp ()
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonNext", "wait 1", "tap m_ButtonNext", "wait 1");
			object gold = game.Get (game.Type ("GoldManager"), "instance");
			// 1000 gold covers both props: prop 1 costs 150 and prop 4 costs 200, which leaves
			// 650. nProp holds one bit per bought prop index, here 2 | 16 = 18.
			game.Call (gold, "addGold", 1000u);
			game.Run ("tap m_PropButtons1", "tap m_PropButtons4");
			Assert.Equal (1000u - 150u - 200u, game.Get (gold, "totleGold"));
			Assert.Equal ((1u << 1) | (1u << 4), game.Get (game.Type ("GameConfig"), "nProp"));

			// Going back from the power-up screen must refund both prices and clear every prop
			// bit.
			game.Run ("tap m_ButtonReturn", "wait 1");
			Assert.Equal (1000u, game.Get (gold, "totleGold"));
			Assert.Equal (0u, game.Get (game.Type ("GameConfig"), "nProp"));
		}
	}

	/// <summary>
	/// Segment 7 covers both 359.8 and 2 degrees, so it spans the zero angle, and segment 0 begins
	/// somewhere above 2.
	/// </summary>
	[Theory]
	// One angle per segment, just short of where the next one starts.
	[InlineData (25.9f, 0)]
	[InlineData (84.3f, 1)]
	[InlineData (107.1f, 2)]
	[InlineData (179.9f, 3)]
	[InlineData (224f, 4)]
	[InlineData (267.6f, 5)]
	[InlineData (309.2f, 6)]
	[InlineData (359.8f, 7)]
	[InlineData (2f, 7)]
	public void WheelAngleGivesThatSegmentsGold (float angle, int segment)
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2");
			object layer = Layer (game, 5);
			object wheel = game.Get (game.Get (layer, "m_SpriteTurntable"), "transform");
			// The wheel's z rotation is set directly and the stop handler is called without a
			// spin. chance is set to 1 so the stop has a spin to spend, and it must drop back to
			// 0.
			game.Set (wheel, "localEulerAngles", Activator.CreateInstance (game.Type ("UnityEngine.Vector3"), 0f, 0f, angle));
			object save = game.Get (game.Type ("GameSave"), "instance");
			game.Set (save, "chance", 1);
			game.Call (layer, "OnTurntableStop");
			// The expected total is exactly the segment's prize, so the fresh launch must hold no
			// gold before the stop.
			Assert.Equal ((uint)ShopTests.Prizes () [segment], game.Get (game.Get (game.Type ("GoldManager"), "instance"), "totleGold"));
			Assert.Equal (0, game.Get (save, "chance"));
		}
	}

	[Theory]
	[InlineData (0, "OnPre", "m_ButtonLeft")]
	[InlineData (3, "OnNext", "m_ButtonRight")]
	public void CarIndexStopsAtTheEnds (int end, string step, string hiddenArrow)
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2", "tap m_ButtonStart", "wait 1");
			game.Set (game.Type ("GameConfig"), "nCar", end);
			// The one-element array passes a single null argument to OnPre or OnNext. At index 0
			// or 3 the step must leave nCar unchanged, keep only that car active and hide that
			// side's arrow.
			game.Call (Layer (game, 1), step, new object[] { null });
			Assert.Equal (end, game.Get (game.Type ("GameConfig"), "nCar"));
			Array cars = (Array)game.Get (game.Get (game.Type ("ChooseCar3D"), "m_Instance"), "m_carGroup");
			Assert.Equal (new[] { end }, Enumerable.Range (0, cars.Length).Where (i => (bool)game.Get (game.Get (cars.GetValue (i), "gameObject"), "activeSelf")));
			Assert.DoesNotContain ("ChoiceCarLayer/" + hiddenArrow, game.Run ("screen"));
		}
	}
}
