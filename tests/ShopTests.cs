// J8 the turntable, opened from the shop with a claimed free spin.
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class ShopTests
{
	[Fact]
	public void WheelSpinsStopsPaysASegmentSpendsTheSpinAndOnlyThenCloses ()
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonShop", "wait 1");
			// Claiming the free spin sets the counter to 1 before the wheel layer is opened.
			Assert.Contains ("label UIRoot/ShopLayer/m_LabelTurntableNum \"1\"", game.Run ("tap m_ButtonReceive", "screen"));

			object layer = ((object[])game.Get (game.Get (game.Type ("MainUIManager"), "instance"), "m_AllLayers")) [5];
			object wheel = game.Get (game.Get (layer, "m_SpriteTurntable"), "transform");
			// Close is tapped mid-spin and must be ignored: the wheel sprite stays on screen, no
			// win label appears, and the angle still changes over the next 0.1 seconds.
			string spinning = game.Run ("tap m_ButtonTurntable", "wait 1", "tap m_GameObjectClose", "screen");
			Assert.Contains ("sprite UIRoot/TurntableLayer/m_SpriteTurntable", spinning);
			Assert.DoesNotContain ("m_LabelWinGold", spinning);
			object angle = game.Get (wheel, "localEulerAngles");
			game.Run ("wait 0.1");
			Assert.NotEqual (angle, game.Get (wheel, "localEulerAngles"));

			// After 8 seconds the angle must hold still over 0.5 seconds. The gold must equal one
			// prize, shown with invariant thousands separators (for example 1,000), and the
			// counter must read 0.
			string stopped = game.Run ("wait 8", "screen");
			angle = game.Get (wheel, "localEulerAngles");
			game.Run ("wait 0.5");
			Assert.Equal (angle, game.Get (wheel, "localEulerAngles"));
			uint gold = (uint)game.Get (game.Get (game.Type ("GoldManager"), "instance"), "totleGold");
			Assert.Contains ((int)gold, Prizes ());
			Assert.Contains ("label UIRoot/TurntableLayer/m_GameObjectWin/m_LabelWinGold \"" + gold.ToString ("N0", CultureInfo.InvariantCulture) + "\"", stopped);
			Assert.Contains ("label UIRoot/ShopLayer/m_LabelTurntableNum \"0\"", stopped);

			string closed = game.Run ("tap m_GameObjectClose", "screen");
			Assert.DoesNotContain ("UIRoot/TurntableLayer/", closed);
			Assert.Contains ("sprite UIRoot/ShopLayer/m_ButtonTurntable", closed);
		}
	}

	/// <summary>The gold of each wheel segment, in order, from the shipped Turntable.txt ("gold|weight#...").</summary>
	public static int[] Prizes ()
	{
		string text = File.ReadAllText (Path.Combine (System.AppContext.BaseDirectory, "Resources", "GameData", "Turntable.txt"));
		// Trim drops the trailing newline so that the last piece parses. Each piece's text before
		// | is the gold, so "100|5#200|3" gives [100, 200], and an empty piece makes int.Parse
		// throw.
		return text.Trim ().Split ('#').Select (s => int.Parse (s.Split ('|') [0])).ToArray ();
	}
}
