/*
 * Drives the menu scenes through Fixture and checks what they leave behind: each test seeds
 * PlayerPrefs, loads or starts a scene, advances frames, then reads components and stored prefs.
 * PlayerPrefs carry over between loads, so G2's second load sees what its first load wrote, and G3
 * runs on from one state to the next. Menu() starts MenuScene and hands back its StartPage for G3
 * to G5. Buttons are reached either by calling the page's handlers directly or by pressing a named
 * object through Fixture.Press.
 */
using UnityEngine;
using Xunit;

/// <summary>The game's menu jobs (G1-G6), from the scenes the start builds.</summary>
public class MenuTests
{
	/// <summary>
	/// Starts MenuScene through Fixture.Start rather than Fresh plus LoadScene, and returns the
	/// StartPage found there.
	/// </summary>
	static StartPage Menu()
	{
		Fixture.Start("MenuScene");
		return Fixture.Find<StartPage>();
	}

	[Fact]
	public void G1_SplashCountsTheLaunchShowsTheLogoByLanguageAndLoadsTheMenu()
	{
		Fixture.Fresh();
		// One frame of Splash must raise the launch count from 2 to 3 and clear RateMessageShown
		// from 1 to 0.
		PlayerPrefs.SetInt("GameLaunch", 2);
		PlayerPrefs.SetInt("Language", (int)Languages.English);
		PlayerPrefs.SetInt("RateMessageShown", 1);
		UnityEngine.Engine.LoadScene("Splash");
		Fixture.Frames(1);
		var splash = Fixture.Find<SplashLoader>();
		Assert.Equal(3, PlayerPrefs.GetInt("GameLaunch"));
		Assert.Equal(0, PlayerPrefs.GetInt("RateMessageShown"));
		// With English saved, exactly one of the four logos is active: the full-HD English one,
		// along with the full-HD background.
		Assert.True(splash.fullhd_LogoEN.activeSelf && !splash.fullhd_LogoRU.activeSelf && !splash.tablet_LogoEN.activeSelf && !splash.tablet_LogoRU.activeSelf);
		Assert.True(splash.fullhd_background.activeSelf && !splash.tablet_background.activeSelf);
		// The splash is still up after the first two Frames(2, 0.5f) steps and has moved to
		// MenuScene after the next two.
		Fixture.Frames(2, 0.5f);
		Assert.Equal("Splash", Fixture.Scene);
		Fixture.Frames(2, 0.5f);
		Assert.Equal("MenuScene", Fixture.Scene);
	}

	[Fact]
	public void G2_MenuStartsWithSoundLogoRatePromptAndNewGameOnFirstLoad()
	{
		Fixture.Fresh();
		// On a fresh start with launch count 10 and no saved language, the menu shows the Russian
		// logo and the rate prompt, and it stores RateMessageShown as 1.
		PlayerPrefs.SetInt("GameLaunch", 10);
		UnityEngine.Engine.LoadScene("MenuScene");
		Fixture.Frames(1);
		var page = Fixture.Find<StartPage>();
		Assert.Same(page.soundOn, page.btn_sound_Image.sprite);
		Assert.True(page.audioSource.isPlaying && !AudioListener.pause);
		Assert.True(page.LogoRU.activeSelf && !page.LogoEN.activeSelf);
		Assert.True(page.RateMessage.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("RateMessageShown"));
		// With prefs freshly reset, Continue is disabled and New Game uses the green sprite.
		Assert.False(page.buttonContinue.GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.Same(page.green, page.buttonNewgame.GetComponent<UnityEngine.UI.Image>().sprite);

		// The second load keeps the prefs the first load wrote. With Audio 0 and launch 11,
		// Continue is enabled, New Game turns grey, sound shows off with the listener paused, and
		// the rate prompt stays hidden.
		PlayerPrefs.SetInt("Audio", 0);
		PlayerPrefs.SetInt("GameLaunch", 11);
		UnityEngine.Engine.LoadScene("MenuScene");
		Fixture.Frames(1);
		page = Fixture.Find<StartPage>();
		Assert.True(page.buttonContinue.GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.Same(page.grey, page.buttonNewgame.GetComponent<UnityEngine.UI.Image>().sprite);
		Assert.Same(page.soundOff, page.btn_sound_Image.sprite);
		Assert.True(AudioListener.pause);
		Assert.False(page.RateMessage.activeSelf);
	}

	[Fact]
	public void G3_MenuButtonsAndEscapeReachTheirPanelsAndScenes()
	{
		var page = Menu();
		// Each call flips the Audio pref between 0 and 1, and the off state also disables the
		// page's audio source.
		page.btn_AudioSound();
		Assert.Equal(0, PlayerPrefs.GetInt("Audio"));
		Assert.False(page.audioSource.enabled);
		page.btn_AudioSound();
		Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
		page.btn_AddMoney();
		Assert.Equal(100, PlayerPrefs.GetInt("Money"));
		page.btn_settings();
		page.RateMessage.SetActive(true);
		// Each Escape closes one layer: the language panel first, with the rate message left open,
		// then the rate message. With nothing open it shows the sure-exit panel, and the next
		// press hides it.
		Editing.Keys(KeyCode.Escape);
		Assert.False(page.SelectLanguagePanel.activeSelf);
		Assert.True(page.RateMessage.activeSelf);
		Editing.Keys(KeyCode.Escape);
		Assert.False(page.RateMessage.activeSelf);
		Editing.Keys(KeyCode.Escape);
		Assert.True(page.sureExitPanel.activeSelf);
		Editing.Keys(KeyCode.Escape);
		Assert.False(page.sureExitPanel.activeSelf);
		page.RateMessage.SetActive(true);
		// Rating stores GameRated as 1, and confirming exit sets Application.quitting.
		page.RateYes();
		Assert.Equal(1, PlayerPrefs.GetInt("GameRated"));
		page.sureExit_btn_Yes();
		Assert.True(Application.quitting);

		// Opening the levels page hides the StartPage object, and Back shows it again.
		page.btn_LevelsPage();
		Assert.False(page.gameObject.activeSelf);
		Fixture.Find<LevelsPage>().btn_Back_Click();
		Assert.True(page.gameObject.activeSelf);
		page.btn_LevelsPage();
		// The world-3 play handler reads the passed Level4 text and loads Level_3_4, storing world
		// 3 and level 4.
		Fixture.Find<LevelsPage>().btn_w3_LevelPlay(Fixture.Named("Level4").GetComponent<UnityEngine.UI.Text>());
		Fixture.Frames(1);
		Assert.Equal("Level_3_4", Fixture.Scene);
		Assert.Equal((3, 4), (PlayerPrefs.GetInt("SelectedWorld"), PlayerPrefs.GetInt("CurrentLevel")));

		// After a new start with only CurrentLevel set, Continue stays in MenuScene. Once
		// SelectedWorld is 2 as well, it loads Level_2_7.
		Menu();
		PlayerPrefs.SetInt("CurrentLevel", 7);
		Fixture.Press("buttonContinue");
		Assert.Equal("MenuScene", Fixture.Scene);
		Fixture.Press("buttonNewgame");
		Assert.Equal("SelectGameWorld", Fixture.Scene);
		// New Game resets CurrentLevel from 7 to 1 on its way to world selection.
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		UnityEngine.Engine.LoadScene("MenuScene");
		Fixture.Frames(1);
		PlayerPrefs.SetInt("SelectedWorld", 2);
		PlayerPrefs.SetInt("CurrentLevel", 7);
		Fixture.Press("buttonContinue");
		Assert.Equal("Level_2_7", Fixture.Scene);
	}

	[Fact]
	public void G4_LanguageButtonShowsTheCurrentLanguageAndSwitchesIt()
	{
		var page = Menu();
		page.btn_settings();
		Fixture.Frames(1);
		// The language button for the saved language shows its Active sprite, and the other one
		// shows NotActive.
		var russian = Fixture.Named("LanguageRussian").GetComponent<LanguageButton>();
		Assert.Same(russian.Active, russian.GetComponent<UnityEngine.UI.Image>().sprite);
		Assert.Same(Fixture.Named("LanguageEnglish").GetComponent<LanguageButton>().NotActive, Fixture.Named("LanguageEnglish").GetComponent<UnityEngine.UI.Image>().sprite);
		Fixture.Press("LanguageEnglish");
		Fixture.Frames(1);
		Assert.Equal((int)Languages.English, PlayerPrefs.GetInt("Language"));
		// StartPage is looked up again after the frame that follows the press before its logos are
		// checked.
		page = Fixture.Find<StartPage>();
		Assert.True(page.LogoEN.activeSelf && !page.LogoRU.activeSelf);
		Assert.Equal(Languages.English, Localisation.CurrentLanguage);
	}

	[Fact]
	public void G5_ShopSellsAHeartOrArmorForSixtyCoins()
	{
		var page = Menu();
		var shop = Fixture.Find<ShopPanel>();
		// The shop is hidden and shown through its x scale, 0 for hidden and 1 for shown, not by
		// deactivating it.
		Assert.Equal(0f, shop.transform.localScale.x);
		PlayerPrefs.SetInt("Money", 130);
		page.btn_shop();
		Assert.Equal(1f, shop.transform.localScale.x);
		Assert.Equal("130", shop.moneyText.text);
		Fixture.Press("btnHeart");
		// Each item costs 60: 130 coins buy a heart, leaving 70, then armor, leaving 10. At 10
		// coins both buttons turn non-interactable and a further heart press changes nothing.
		Assert.Equal((4, 70), (PlayerPrefs.GetInt("Heart"), PlayerPrefs.GetInt("Money")));
		Assert.True(shop.btnArmor.interactable);
		Fixture.Press("btnArmor");
		Assert.Equal((200f, 10), (PlayerPrefs.GetFloat("Armor"), PlayerPrefs.GetInt("Money")));
		Assert.False(shop.btnHeart.interactable || shop.btnArmor.interactable);
		Fixture.Press("btnHeart");
		Assert.Equal((4, 10), (PlayerPrefs.GetInt("Heart"), PlayerPrefs.GetInt("Money")));
		shop.closeShop();
		Assert.Equal(0f, shop.transform.localScale.x);
		page.btn_shop();
		// Escape with the shop open closes the shop only and does not bring up the sure-exit
		// panel.
		Editing.Keys(KeyCode.Escape);
		Assert.Equal(0f, shop.transform.localScale.x);
		Assert.False(page.sureExitPanel.activeSelf);
	}

	[Fact]
	public void G6_SelectWorldShowsLocksResetsTheRunAndLoadsTheWorld()
	{
		Fixture.Fresh();
		// World3_locked 0 unlocks world 3. World 2 shows its lock panel, and world 1 starts out
		// selected.
		PlayerPrefs.SetInt("World3_locked", 0);
		PlayerPrefs.SetInt("Money", 500);
		UnityEngine.Engine.LoadScene("SelectGameWorld");
		Fixture.Frames(1);
		var select = Fixture.Find<SelectGameWorld>();
		Assert.True(select.lockPanel_w2.activeSelf && !select.lockPanel_w1.activeSelf && !select.lockImage_w3.activeSelf);
		Assert.True(select.selected_w1.activeSelf && !select.selected_w2.activeSelf && !select.selected_w3.activeSelf);
		// Selecting the locked world 2 keeps the scene and leaves the 500 coins untouched.
		select.SelectWorld(2);
		Fixture.Frames(1);
		Assert.Equal("SelectGameWorld", Fixture.Scene);
		Assert.Equal(500, PlayerPrefs.GetInt("Money"));
		select.SelectWorld(3);
		Fixture.Frames(1);
		Assert.Equal("Level_3_1", Fixture.Scene);
		// Entering world 3 starts a new run: 5 hearts, 0 armor and the 500 coins reset to 0.
		Assert.Equal((5, 0f, 0), (PlayerPrefs.GetInt("Heart"), PlayerPrefs.GetFloat("Armor"), PlayerPrefs.GetInt("Money")));
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedWorld"));
		UnityEngine.Engine.LoadScene("SelectGameWorld");
		// Escape on world selection returns to MenuScene.
		Editing.Keys(KeyCode.Escape);
		Assert.Equal("MenuScene", Fixture.Scene);
	}
}
