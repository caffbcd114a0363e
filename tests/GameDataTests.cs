// J21: the price tables come from Resources/GameData.
using Xunit;

public class GameDataTests
{
	[Fact]
	public void ShippedTablesComeBackThroughGameData ()
	{
		using (Launch game = new Launch ()) {
			object data = game.Get (game.Type ("GameData"), "instance");
			// Car 1's price of 3000 matches the 3,000 label that CarTests expects on the first
			// locked car.
			object car = game.Call (data, "getCarData", 1);
			Assert.Equal (3000, game.Get (car, "nPrice"));
			Assert.Equal (6, game.Get (car, "nSpeed"));
			object pack = game.Call (data, "getGoldPrice", 0);
			Assert.Equal (30, game.Get (pack, "nPrice"));
			Assert.Equal (4000, game.Get (pack, "nGold"));
			// The RepairType value is built from the integer 2 because the enum lives in the
			// game's load context.
			object repairType = System.Enum.ToObject (game.Type ("RepairType"), 2);
			Assert.Equal (100, game.Get (game.Call (data, "getRepairData", repairType), "nPercent"));
		}
	}
}
