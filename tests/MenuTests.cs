// J1 launch, J2 title screen, J9 settings, J10 top bar.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Each test builds a fresh Launch inside using, so it is disposed before the next test runs; Run
/// applies its commands in order and returns the screen text that the assertions search.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Path prefix of the common layer that holds the top bar's gold label, which shows once car
	/// selection opens.
	/// </summary>
	const string Bar = "UIRoot/MainUIManager/m_CommonLayer/";

	[Fact]
	public void SplashSetsChineseAndOpensTheCoverWithMenuMusic ()
	{
		using (Launch game = new Launch ()) {
			string screen = game.Run ("wait 2", "screen");
			// Carriage returns are stripped so that the prefix check works with either line
			// ending; the scene line must come first and the music line second.
			Assert.StartsWith ("scene MainScene\nmusic Menu\n", screen.Replace ("\r", ""));
			Assert.Contains ("sprite UIRoot/CoverLayer/m_ButtonStart", screen);
			Assert.Equal ("CHINESE", game.Get (game.Type ("GameConfig"), "nLanguage").ToString ());
			Assert.Equal ("CN", game.Get (game.Type ("Localization"), "language"));
		}
	}

	[Fact]
	public void StartFadesIntoCarSelectionWithTheTopBar ()
	{
		using (Launch game = new Launch ()) {
			// The screen is taken in the same Run as the tap, with no wait, to catch the fade in
			// progress: the start button is still listed and the car-selection layer is not yet.
			string during = game.Run ("wait 2", "tap m_ButtonStart", "screen");
			Assert.Contains ("m_ButtonStart", during);
			Assert.DoesNotContain ("ChoiceCarLayer", during);
			// One more second lets the fade finish, and the cover layer is gone.
			string after = game.Run ("wait 1", "screen");
			Assert.DoesNotContain ("CoverLayer", after);
			// A fresh data folder starts with 0 gold.
			Assert.Contains ("label " + Bar + "m_LabelGold \"0\"", after);
			Assert.Contains ("label UIRoot/ChoiceCarLayer/m_ChoiceCarInfo/m_ChoiceCarInfoLine_Power/m_Label \"50%\"", after);
			Assert.Contains ("label UIRoot/ChoiceCarLayer/m_ChoiceCarInfo/m_ChoiceCarInfoLine_Defense/m_Label \"40%\"", after);
			Assert.Contains ("label UIRoot/ChoiceCarLayer/m_ChoiceCarInfo/m_ChoiceCarInfoLine_Speed/m_Label \"50%\"", after);
		}
	}

	[Fact]
	public void SoundSwitchStopsAndRestartsTheMusicAndIsSaved ()
	{
		string folder;
		using (Launch game = new Launch ()) {
			// The data folder is kept so that a second launch can read what this one saved.
			folder = game.DataFolder;
			Assert.Contains ("sprite UIRoot/PopUpSetting/m_ButtonOK", game.Run ("wait 2", "tap m_ButtonStart", "wait 1", "tap m_ButtonSetting", "screen"));
			string off = game.Run ("tap m_SettingSound", "screen");
			Assert.Contains ("music none", off);
			Assert.Contains ("sprite UIRoot/PopUpSetting/m_SettingSound/m_SpriteState [Off]", off);
			string on = game.Run ("tap m_SettingSound", "screen");
			Assert.Contains ("music Menu", on);
			Assert.Contains ("sprite UIRoot/PopUpSetting/m_SettingSound/m_SpriteState [On]", on);
			// The third tap leaves sound off (off, on, off), and closing the popup does not bring
			// the music back.
			string closed = game.Run ("tap m_SettingSound", "tap m_ButtonOK", "screen");
			Assert.Contains ("music none", closed);
			Assert.DoesNotContain ("PopUpSetting", closed);
		}
		// The relaunch reuses the folder and starts silent, so the sound-off choice was persisted
		// rather than only held in the first run.
		using (Launch again = new Launch (dataFolder: folder))
			Assert.Contains ("music none", again.Run ("wait 2", "screen"));
	}

	[Fact]
	public void TopBarFollowsGoldNavigatesSharesAndOpensTheLeaderboard ()
	{
		using (Launch game = new Launch ()) {
			game.Run ("wait 2", "tap m_ButtonStart", "wait 1");
			game.Call (game.Get (game.Type ("GoldManager"), "instance"), "addGold", 1234u);
			// After 0.1 s the label has refreshed, and 1234 is shown with a thousands separator.
			Assert.Contains ("label " + Bar + "m_LabelGold \"1,234\"", game.Run ("wait 0.1", "screen"));

			Assert.Contains ("sprite UIRoot/SpaceLayer/", game.Run ("tap m_ButtonNext", "wait 1", "screen"));
			string back = game.Run ("tap m_ButtonReturn", "wait 1", "screen");
			Assert.Contains ("sprite UIRoot/ChoiceCarLayer/", back);
			Assert.DoesNotContain ("UIRoot/SpaceLayer/", back);

			game.Run ("tap m_ButtonShare");
			// Calls is read as a list of strings, and the share is found by its UM_share( prefix
			// together with the message text it carries.
			List<string> calls = (List<string>)game.Get (game.Type ("AndroidActivity"), "Calls");
			Assert.Contains (calls, c => c.StartsWith ("UM_share(") && c.Contains ("今天我又破坏了1辆汽车"));

			// One second after the leaderboard button is tapped, the rank banner's post button is
			// on screen.
			Assert.Contains ("sprite UIRoot/PopUpRankBanner/m_gameObjectBanner/m_GameObjectPost/m_ButtonPost", game.Run ("tap m_ButtonLeanderboard", "wait 1", "screen"));
		}
	}
}
