/*
 * Drives the main menu scene through its controller and checks active panels, button
 * interactability, saved prefs and the lines the game writes to the console. Each test loads scene
 * 0 on fresh prefs through Load, sometimes seeding prefs first, then calls controller methods,
 * advances time with Engine.Run and counts the written lines.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	/// <summary>
	/// An expression-bodied property is read again on each access, so it follows whichever scene
	/// Load last loaded.
	/// </summary>
	static MainMenuController Menu => MainMenuController.MMC;

	[Fact]
	public void MenuFadesInAnimatesItsItemsAndUnlocksTheSavedLevels ()
	{
		// The seeding lambda runs after the old prefs are deleted and before the scene loads, so
		// the menu starts with two levels unlocked.
		Load (0, () => PlayerPrefs.SetInt ("LevelsUnlocked", 2));
		Assert.False (Active ("FadePanel"));
		Assert.False (Active ("RateItem"));
		// One second of run time is enough for the fade to finish and the menu items to appear.
		Engine.Run (1);
		Assert.True (Active ("PlayItem") && Active ("RateItem"));
		// A saved count of 2 leaves Level2 interactable and Level3 locked.
		Assert.True (On ("Level2"));
		Assert.False (On ("Level3"));
	}

	[Fact]
	public void MainMenuAdShowsInterstitial0 ()
	{
		Load (0);
		Menu.CallMainMenuAd ();
		Engine.Run (0.1f);
		Assert.Equal (1, Count ("ConsoliAds: interstitial 0"));
	}

	[Fact]
	public void PlayGoesThroughLoadingToLevelSelectAndBackReturns ()
	{
		Load (0);
		Menu.PlayButton ();
		// After 1.5 seconds the loading panel has replaced the main menu, and 4 more seconds later
		// the level select panel is shown.
		Engine.Run (1.5f);
		Assert.True (Active ("Loading"));
		Assert.False (Active ("MainMenuPanel"));
		Assert.Equal (1, Count ("ConsoliAds: interstitial 1"));
		Engine.Run (4);
		Assert.True (Active ("LevelSelectPanel"));
		Assert.False (Active ("Loading"));
		Menu.BackToMM ();
		Engine.Run (1.5f);
		Assert.True (Active ("MainMenuPanel"));
		Assert.False (Active ("LevelSelectPanel"));
	}

	[Fact]
	public void LoadLevelLogsHidesTheBannerShowsAnAdAndLoadsTheScene ()
	{
		Load (0);
		Menu.LoadLevel (3);
		Assert.Equal (1, Count ("Firebase: MainMenu:LoadLevel 3"));
		Assert.Equal (1, Count ("AdMob: banner hidden"));
		Engine.Run (1.5f);
		Assert.True (Active ("Loading"));
		Engine.Run (3);
		Assert.Equal (1, Count ("ConsoliAds: interstitial 2"));
		// The scene has switched, so the player exists and the menu object is gone.
		Assert.Contains (Engine.objects, o => o.name == "Player");
		Assert.DoesNotContain (Engine.objects, o => o.name == "MainMenu");
	}

	[Fact]
	public void RewardUnlocksOneMoreLevelAndUnlockAllUnlocksAll ()
	{
		Load (0);
		// On fresh prefs one reward leaves exactly two levels open.
		Menu.RewardComplete ();
		Assert.True (On ("Level2"));
		Assert.False (On ("Level3"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsUnlocked"));
		Menu.UnlockedAllLevels ();
		// Once all levels are unlocked, another reward keeps the count at 5.
		Menu.RewardComplete ();
		Assert.True (On ("Level5"));
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelsUnlocked"));
	}

	[Fact]
	public void SettingsOpenAndCloseAndQualitySwapsTheButtons ()
	{
		Load (0);
		Menu.Settings ();
		Assert.True (Active ("SettingsPanel"));
		Menu.LowQ ();
		// The default of -1 tells a stored 0 apart from a missing key.
		Assert.Equal (0, PlayerPrefs.GetInt ("Graphics", -1));
		Assert.False (On ("LowQuality"));
		Assert.True (On ("HighQuality"));
		Menu.HighQ ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Graphics"));
		Assert.True (On ("LowQuality"));
		Assert.False (On ("HighQuality"));
		// Calling Settings a second time closes the panel it opened.
		Menu.Settings ();
		Assert.False (Active ("SettingsPanel"));
	}

	[Fact]
	public void LinksOpenTheStoreOrPolicyAndLogAnalytics ()
	{
		Load (0);
		Menu.More ();
		Menu.Rate ();
		Menu.PrivacyPolicy ();
		Menu.NinjaWarLord ();
		// Three of the four link methods open the same store address, only two of them log
		// analytics, and all four play the click sound.
		Assert.Equal (3, Count ("Open URL: http://app.mi.com/details?id=com.example.citygame"));
		Assert.Equal (1, Count ("Firebase: MainMenu:Moreclicked"));
		Assert.Equal (1, Count ("Firebase: MainMenu:RateClicked"));
		Assert.Equal (4, Count ("Sound: ButtonClick"));
	}

	[Fact]
	public void ExitQuitsTheGame ()
	{
		Load (0);
		Menu.ExitFromMain ();
		Assert.Equal (1, Count ("Application.Quit"));
	}

	[Fact]
	public void RewardsUnlockUpToAllLevelsAndNoFurther ()
	{
		Load (0, () => PlayerPrefs.SetInt ("LevelsUnlocked", 4));
		Menu.RewardComplete ();
		Assert.True (On ("Level5"));
		// With the count seeded to 4, the first reward reaches 5 and the second leaves it at 5.
		Menu.RewardComplete ();
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelsUnlocked"));
	}

	[Fact]
	public void ShowAdsOtherThan0SkipsTheMenuAndLoadingAds ()
	{
		Load (0, () => PlayerPrefs.SetInt ("ShowAds", 1));
		Menu.CallMainMenuAd ();
		Menu.PlayButton ();
		Menu.LoadLevel (1);
		// 4.5 seconds covers the delays of both the play and the level load paths.
		Engine.Run (4.5f);
		Assert.Equal (0, Count ("ConsoliAds: interstitial 0"));
		Assert.Equal (0, Count ("ConsoliAds: interstitial 1"));
		Assert.Equal (0, Count ("ConsoliAds: interstitial 2"));
		// With ads off, the level load still writes its loading line exactly once.
		Assert.Equal (1, Count ("Loading 2"));
	}
}
