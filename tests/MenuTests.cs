/*
 * Drives the menu scenes through the host's text commands and checks the screens, saved prefs and
 * printed output that follow. Each test gets a fresh host from the base constructor, and most
 * first save progress through ToMenu and wait past the splash. They then call manager methods by
 * name, press keys and advance simulated time, in an order where each step acts on the screen the
 * last one opened. Assertions read the singleton managers, PlayerPrefs and the captured console
 * text, where ads, links and shares show up as bracketed lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest {

	[Theory]
	[InlineData (0, true)]
	[InlineData (1, false)]
	public void SplashShowsTheAdUnlessRemovedThenLoadsTheMenu (int removeads, bool ad) {
		// The pref must be set before any wait, because the splash decides on the ad while it
		// runs; 0 expects an interstitial line and 1 expects none.
		PlayerPrefs.SetInt ("removeads", removeads);
		Run ("wait 4.8");
		Assert.Equal ("splash", Application.loadedLevelName);
		// The menu loads between 4.8 and 5.1 seconds, which is why ToMenu waits 5.5.
		Run ("wait 0.3");
		Assert.Equal ("main menui", Application.loadedLevelName);
		Assert.Equal (ad, output.ToString ().Contains ("[ad] interstitial"));
		// After the load the splash's Spl object is gone, while an AdsManager object is found.
		Assert.False (GameObject.Find ("Spl"));
		Assert.True (GameObject.Find ("AdsManager"));
	}

	[Fact]
	public void EscapeWalksTheMenuScreensBack () {
		ToMenu ();
		GUIManager gui = GUIManager.Instance;
		Run ("GUIManager.OnHowToPlay");
		Assert.True (gui.howToPlayObj.activeSelf);
		Run ("key Escape", "GUIManager.OnOptions");
		Assert.True (gui.OptionsObj.activeSelf);
		Run ("key Escape");
		Assert.True (gui.mainMenuObj.activeSelf);
		// Escape on the main menu opens the quit panel and prints the multi-network ad line.
		Run ("key Escape");
		Assert.True (gui.quitObj.activeSelf);
		Assert.Contains ("[ad] unity/admob/heyzap", output.ToString ());
		Run ("GUIManager.BackTOMenu");
		Assert.Equal (GameManager.MainStates.MENU, State);
		// Escape on the open start-task panel leaves the mission screen showing.
		Run ("GUIManager.OnNext", "MissionsManager.ChapterButtons 1", "MissionsManager.StartTask", "key Escape");
		Assert.True (gui.missionObj.activeSelf);
		// Reopening the task and pressing Escape hides it but keeps the MISSION state, so one more
		// Escape is needed to reach the main menu.
		Run ("MissionsManager.ChapterButtons 1", "key Escape");
		Assert.False (MissionsManager.Instance.startTaskObj.activeSelf);
		Assert.Equal (GameManager.MainStates.MISSION, State);
		Run ("key Escape");
		Assert.True (gui.mainMenuObj.activeSelf);
		Run ("GUIManager.MoreApps", "GUIManager.share", "GUIManager.OnQuit");
		Assert.Contains ("[open url] https://", output.ToString ());
		Assert.Contains ("[share] ", output.ToString ());
		Assert.True (Application.quitting);
	}

	[Fact]
	public void OptionsShowTheSavedControlsAndSaveTheChoice () {
		// A saved Controls of 0 shows the tilt button and hides the touch one.
		ToMenu (("Controls", 0));
		GUIManager gui = GUIManager.Instance;
		Run ("GUIManager.OnOptions");
		Assert.True (gui.TiltButton.activeSelf);
		Assert.False (gui.TouchButton.activeSelf);
		Run ("GUIManager.OnTOuch");
		Assert.Equal (1, PlayerPrefs.GetInt ("Controls"));
		Assert.True (gui.TouchButton.activeSelf);
		Run ("GUIManager.OnTilt");
		Assert.Equal (0, PlayerPrefs.GetInt ("Controls"));
	}

	[Fact]
	public void SoundPlaysAndMutesEverySource () {
		ToMenu ();
		SoundManager sound = SoundManager.Instance;
		// Thirteen seconds in all, after which sources 2, 7, 9 and 10 are expected to be playing.
		Run ("wait 7.5");
		Assert.True (sound.s1 [2].isPlaying && sound.s1 [7].isPlaying && sound.s1 [9].isPlaying && sound.s1 [10].isPlaying);
		Run ("SoundManager.SoundOFF");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (0, AudioListener.volume);
		Assert.All (sound.s1, s => Assert.True (s.mute));
		Run ("SoundManager.SoundON", "GUIManager.OnHowToPlay");
		Assert.Equal (1, AudioListener.volume);
		Assert.All (sound.s1, s => Assert.False (s.mute));
		Assert.True (sound.s1 [0].isPlaying);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	[InlineData (2)]
	public void TaskMarkersFollowTheSavedSeasonAndLocks (int chapter) {
		// With locks at 3, the first three of the season's six markers are active and the rest are
		// not.
		ToMenu (("chapter", chapter), ("locks", 3));
		MissionsManager missions = MissionsManager.Instance;
		Run ("GUIManager.OnNext");
		Assert.True (GUIManager.Instance.missionObj.activeSelf);
		Assert.Equal (chapter, missions.indexChp);
		var markers = new[] { missions.btnLockedObjs, missions.btnLockedObjs2, missions.btnLockedObjs3 } [chapter];
		Assert.Equal (new[] { true, true, true, false, false, false }, markers.Select (m => m.activeSelf));
		Assert.Equal ("", missions.ChapterLockedText.text);
		if (chapter > 0) {
			Run ("MissionsManager.PrevChp");
			Assert.All (missions.btnLockedObjs, m => Assert.True (m.activeSelf));
		}
		// From saved season 0, or 1 after PrevChp, two steps reach season 3, which counts as
		// locked.
		Run ("MissionsManager.NextChp", "MissionsManager.NextChp");
		if (chapter < 2) {
			Assert.True (missions.chpLockedObj.activeSelf);
			Assert.All (missions.btnLockedObjs, m => Assert.False (m.activeSelf));
			Assert.Equal ("Complete Season 2 to Unlock Season 3", missions.ChapterLockedText.text);
		}
	}

	[Fact]
	public void ATaskSetsItsHuntForTheSeasonAndOpensTheWeapons () {
		ToMenu (("chapter", 2));
		// In season 3, task button 6 sets a hunt of 13 and a time of 100; in season 2, button 2
		// sets 3.
		Run ("GUIManager.OnNext", "MissionsManager.ChapterButtons 6");
		Assert.Equal ("Hunt All 13 Dinosaurs", MissionsManager.Instance.mainTaskText.text);
		Assert.Equal (13, LevelManager.Instance.requiredMainTask);
		Assert.Equal (100f, MissionsManager.Instance.gameTime);
		Run ("MissionsManager.PrevChp", "MissionsManager.ChapterButtons 2");
		Assert.Equal (3, LevelManager.Instance.requiredMainTask);
		Run ("MissionsManager.SetTaskOff");
		Assert.False (MissionsManager.Instance.startTaskObj.activeSelf);
		Run ("MissionsManager.ChapterButtons 2", "MissionsManager.StartTask");
		Assert.True (GUIManager.Instance.WeaponsObj.activeSelf);
		// Only the text after the last mention of the menu scene name is searched, so the ad must
		// come from starting the task and not from the splash.
		Assert.Contains ("[ad] interstitial", output.ToString ().Split ("main menui").Last ());
	}

	[Theory]
	[InlineData (0, 3, 0)]
	[InlineData (0, 4, 1)]
	[InlineData (1, 1, 2)]
	[InlineData (1, 4, 3)]
	[InlineData (2, 1, 4)]
	public void TheWeaponsScreenUnlocksFromProgress (int chapter, int locks, int weapon) {
		// Progress picks the first weapon: (0,3) gives 0, (0,4) gives 1, (1,1) gives 2, (1,4)
		// gives 3 and (2,1) gives 4.
		ToMenu (("chapter", chapter), ("locks", locks));
		WeaponManager weapons = WeaponManager.Instance;
		Run ("GUIManager.OnNext", "MissionsManager.ChapterButtons 1", "MissionsManager.StartTask");
		Assert.Equal (weapon, weapons.indexWeapon);
		Assert.True (weapons.EquipBtnObj.activeSelf);
		Run ("WeaponManager.NextWeapon");
		Assert.Equal (weapon < 4, weapons.weaponLockObj.activeSelf);
		Assert.True (weapons.weaponObjs [weapons.indexWeapon].activeSelf);
		Assert.Equal (weapons.clipSizeGuns [weapons.indexWeapon].ToString (), weapons.clipsWeaponScreenText.text);
		// The bar fills by (index + 1) / 6, so weapon 2 shows 0.5.
		Assert.Equal ((weapons.indexWeapon + 1) / 6f, weapons.weaponsAttributes [1].fillAmount);
		Run ("WeaponManager.PrevWeapon", "WeaponManager.BackFromWeapons");
		// Starting from weapon 4, Next then Prev ends on 3 rather than 4.
		Assert.Equal (weapon < 4 ? weapon : 3, weapons.indexWeapon);
		Assert.True (GUIManager.Instance.missionObj.activeSelf);
	}

	[Fact]
	public void AmmoIsBoughtWithCoinsAndRefusedWithout () {
		// A saved 30 coins shows as 50, and each purchase costs 20: 50 to 30, then 30 to 10, and
		// the third purchase is refused.
		ToMenu (("Totalcoins", 30));
		WeaponManager weapons = WeaponManager.Instance;
		Assert.Equal ("50", GUIManager.Instance.totalCurrency.text);
		Run ("GUIManager.OnNext", "MissionsManager.ChapterButtons 1", "MissionsManager.StartTask", "WeaponManager.BuyAmmo");
		Assert.Equal (36, PlayerPrefs.GetInt ("totalAmmoGun0"));
		Assert.Equal ("30", GUIManager.Instance.totalCurrency.text);
		Assert.Equal ("6", weapons.magazinesWeaponScreenText.text);
		Run ("WeaponManager.BuyAmmo", "WeaponManager.BuyAmmo");
		Assert.Equal (10, ScoreManager.Instance.totalCoins);
		Assert.True (weapons.notEnoughCurrency.activeSelf);
		// The not-enough-currency notice hides itself within three seconds.
		Run ("wait 3");
		Assert.False (weapons.notEnoughCurrency.activeSelf);
	}

	[Theory]
	[InlineData (5, "00:05")]
	[InlineData (125, "02:05")]
	[InlineData (600, "10:00")]
	[InlineData (605, "10:05")]
	public void TimeShowsAsMinutesAndSeconds (int seconds, string shown) {
		ToMenu ();
		Assert.Equal (shown, ScoreManager.Instance.GetTimeString (seconds));
	}
}
