// J5 choosing a stage, J6 buying power-ups.
using Xunit;

public class StageTests
{
	/// <summary>
	/// Path prefix of the stage buttons in screen dumps.
	/// </summary>
	const string Grid = "UIRoot/SpaceLayer/m_Panel/m_Grid/";

	[Fact]
	public void OnlyTheFirstStageIsOpenAndItLeadsToPowerUps ()
	{
		using (Launch game = new Launch ()) {
			string stages = game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonNext", "wait 1", "screen");
			Assert.Contains ("sprite " + Grid + "Level-0/m_ButtonF [UnLockFront]", stages);
			Assert.Contains ("sprite " + Grid + "Level-1/m_ButtonF [LockFront]", stages);
			Assert.Contains ("sprite " + Grid + "Level-2/m_ButtonF [LockFront]", stages);
			Assert.Contains ("label UIRoot/SpaceLayer/m_SpaceInfo/m_GameObjectUnLock/m_LabelScore \"0\"", stages);
			// A locked stage is not tappable, so the tap step reports that instead of opening
			// anything.
			Assert.Contains ("nothing tappable named Level-1", game.Run ("tap Level-1"));
			// Tapping stage 0 opens the power-up layer, where the first prop shows a price of 100.
			Assert.Contains ("label UIRoot/PropLayer/Props/Prop0/m_PropButtons0/m_GoldLable \"100\"", game.Run ("tap Level-0", "wait 1", "screen"));
		}
	}

	[Fact]
	public void PowerUpCostsItsPriceOnceWarnsWhenShortAndNextAsksForLevel01 ()
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonNext", "wait 1", "tap m_ButtonNext", "wait 1");
			object gold = game.Get (game.Type ("GoldManager"), "instance");
			// With 250 gold, prop 0 costs 100 and leaves 150. Calling OnClick directly on the same
			// button must not charge again, and prop 3 must raise the warning without taking any
			// gold.
			game.Call (gold, "addGold", 250u);
			string bought = game.Run ("tap m_PropButtons0", "wait 0.5", "screen");
			Assert.Contains ("sprite UIRoot/PropLayer/Props/Prop0/Sprite - InUse", bought);
			Assert.DoesNotContain ("m_PropButtons0/m_GoldLable", bought);
			Assert.Contains ("m_LabelGold \"150\"", bought);

			object layer = ((object[])game.Get (game.Get (game.Type ("MainUIManager"), "instance"), "m_AllLayers")) [3];
			game.Call (((object[])game.Get (layer, "m_PropButtons")) [0], "OnClick");
			Assert.Equal (150u, game.Get (gold, "totleGold"));

			Assert.Contains ("sprite UIRoot/WarnPanel/m_ButtonOK", game.Run ("tap m_PropButtons3", "screen"));
			Assert.Equal (150u, game.Get (gold, "totleGold"));
			// nProp equal to 1 means only bit 0 is set, so the refused prop 3 left no mark.
			Assert.Equal (1u, game.Get (game.Type ("GameConfig"), "nProp"));

			// Cancel dismisses the warning, then Next loads Level01 with the bought prop and the
			// remaining gold unchanged.
			Assert.Contains ("scene Level01\n", game.Run ("tap m_ButtonCancel", "tap m_ButtonNext", "wait 0.1", "screen"));
			Assert.Equal ("Level01", game.Get (game.Type ("LoadingScene"), "curScene"));
			Assert.Equal (1u, game.Get (game.Type ("GameConfig"), "nProp"));
			Assert.Equal (150u, game.Get (gold, "totleGold"));
		}
	}
}
