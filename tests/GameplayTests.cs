/*
 * Plays missions through the host's text commands and checks game state, saved values and printed
 * output afterwards. StartMission goes from the menu into play, and Shoot aims at a named object
 * and fires, one frame per shot. Zone reads a Target through GameObject.Find, which sees only the
 * active task's level, so it throws once that zone is removed or hidden.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : HostTest {

	/// <summary>
	/// From the menu to play: the task, the weapons screen, Equip & Start Mission, StartLevel.
	/// </summary>
	void StartMission (int task, params (string key, int value)[] prefs) {
		// The prefs are handed to ToMenu, and each command in the Run list below gets its own
		// frame.
		ToMenu (prefs);
		Run ("GUIManager.OnNext", "MissionsManager.ChapterButtons " + task, "MissionsManager.StartTask", "WeaponManager.EquipGun", "wait 1", "GUIManager.StartLevel");
	}

	void Shoot (string target, int shots) {
		// Aiming at null clears the aim, so the shots still spend rounds but hit nothing.
		Run ("aim " + target);
		for (int i = 0; i < shots; i++) {
			Run ("GUIManager.OnShoot");
		}
	}

	static Target Zone (string name) {
		return GameObject.Find (name).GetComponent<Target> ();
	}

	[Fact]
	public void EquipLoadsTheSeasonsMapWithTheTaskAndItsTime () {
		// Chapter 1 loads Map2, and task 2 shows levels[1].
		StartMission (2, ("chapter", 1));
		Assert.Equal ("Map2", Application.loadedLevelName);
		SetMap map = Object.FindObjectOfType<SetMap> ();
		Assert.Equal (new[] { false, true, false, false, false, false }, map.levels.Select (l => l.activeSelf));
		Assert.Equal (GameManager.MainStates.GAME, State);
		Assert.True (GUIManager.Instance.gameHUDObj.activeSelf);
		Assert.Equal ("0 / 3", LevelManager.Instance.killsTxt.text);
		Assert.Equal ("00:29", LevelManager.Instance.timerTxt.text);
		// 190 frames plus the command's own frame is 9.55 s, so the timer falls from 00:29 to
		// 00:19.
		Run ("wait 9.5");
		Assert.Equal ("00:19", LevelManager.Instance.timerTxt.text);
		Run ("GUIManager.OnPlay", "GUIManager.ActiveLoading 3");
		Assert.True (GUIManager.Instance.LevelLoading.activeSelf && GUIManager.Instance.loadingObj.activeSelf);
		Run ("wait 3");
		Assert.False (GUIManager.Instance.loadingObj.activeSelf);
	}

	[Fact]
	public void TheGunFiresTheClipReloadsFromAMagazineAndFailsWhenSpent () {
		// Gun 0 has a clip size of 6, so 12 saved rounds give a clip of 6 and (12 - 6) / 6 = 1
		// magazine. One shot leaves 5 in the clip and 11 saved.
		StartMission (1, ("totalAmmoGun0", 12));
		GUIManager gui = GUIManager.Instance;
		// Pausing first makes the next assert prove that the shot started this sound again.
		SoundManager.Instance.s1 [1].Pause ();
		Shoot ("dino3 body", 1);
		Assert.True (SoundManager.Instance.s1 [1].isPlaying);
		Assert.Equal ("5", gui.clipInGame.text);
		Assert.Equal ("1", gui.magazinesInGame.text);
		Assert.Equal (11, PlayerPrefs.GetInt ("totalAmmoGun0"));
		Assert.Equal (60, Zone ("dino3 head").health);
		// Five shots empty the clip, and the sixth reloads it from the magazine, leaving a clip of
		// 6 and 0 magazines.
		Shoot (null, 6);
		Assert.Equal ("6", gui.clipInGame.text);
		Assert.Equal ("0", gui.magazinesInGame.text);
		// Six shots spend the last 6 rounds, and the seventh finds the clip and magazines empty,
		// so AmmoFail shows.
		Shoot (null, 7);
		Assert.Equal (0, PlayerPrefs.GetInt ("totalAmmoGun0"));
		Assert.Equal (60, Zone ("dino3 head").health);
		Assert.True (gui.AmmoFail.activeSelf);
		Run ("GUIManager.MsgDeactive", "GUIManager.OnZoom");
		Assert.False (gui.AmmoFail.activeSelf);
		Assert.True (gui.zoomImageObj.activeSelf);
		Assert.All (gui.gamePlayTexts, t => Assert.Equal (Color.black, t.color));
		Run ("GUIManager.OnZoom");
		Assert.False (gui.zoomImageObj.activeSelf);
		Assert.All (gui.gamePlayTexts, t => Assert.Equal (Color.white, t.color));
	}

	[Fact]
	public void HeadShotsKillWithThePopupAndRemoveTheDinosaur () {
		StartMission (1);
		Shoot ("dino1 head", 2);
		Assert.True (Zone ("dino1 head").GetComponent<Movement> ().isActive);
		Shoot ("dino1 head", 1);
		Assert.False (Zone ("dino1 head").GetComponent<Movement> ().isActive);
		Assert.True (LevelManager.Instance.headShot.activeSelf);
		LevelManager level = LevelManager.Instance;
		Assert.Equal ((1, 1, 1), (level.currMainTask, level.currKills, level.currheadShots));
		// A further hit on the dead zone leaves every count unchanged.
		Shoot ("dino1 head", 1);
		Assert.Equal ((1, 1, 1), (level.currMainTask, level.currKills, level.currheadShots));
		// The dinosaur's root is removed after a delay, not on the killing frame.
		Run ("wait 0.5");
		Assert.False (GameObject.Find ("dino1"));
	}

	[Fact]
	public void BodyHitsPassTheirDamageToTheHeadAndScoreABodyKill () {
		StartMission (1);
		Shoot ("dino1 body", 2);
		Assert.Equal (20, Zone ("dino1 head").health);
		Assert.True (Zone ("dino1 body").GetComponent<Movement> ().isActive);
		Shoot ("dino1 body", 2);
		LevelManager level = LevelManager.Instance;
		Assert.Equal ((1, 1, 0), (level.currMainTask, level.currKills, level.currheadShots));
		Assert.False (level.headShot.activeSelf);
	}

	[Fact]
	public void TheHostageZoneShieldsItsDinosaur () {
		StartMission (1);
		Shoot ("hostage", 1);
		Assert.True (LevelManager.Instance.hostageKilled.activeSelf);
		Shoot ("raptor head", 3);
		Assert.Equal (100, Zone ("raptor head").health);
		Assert.False (Zone ("raptor head").GetComponent<Movement> ().isActive);
	}

	[Fact]
	public void TheBrontosaurusZonesReachItsScript () {
		StartMission (1, ("chapter", 2));
		Shoot ("bronto body", 1);
		Assert.True (BrontoScript.Instance.isMoving);
		Shoot ("bronto head", 1);
		Assert.False (BrontoScript.Instance.isMoving);
		Assert.Equal ((0, 1), (LevelManager.Instance.currMainTask, LevelManager.Instance.currKills));
	}

	[Theory]
	[InlineData (0)]
	[InlineData (2)]
	public void AMetHuntIsGradedOnceWithCoinsByTheSeason (int chapter) {
		StartMission (1, ("chapter", chapter), ("Totalcoins", 100));
		for (int n = 1; n <= 3; n++) {
			// Chapter 0 takes three head shots per dinosaur, chapter 2 takes one.
			Shoot ("dino" + n + " head", chapter == 0 ? 3 : 1);
		}
		Run ("wait 3.1");
		Assert.Equal (GameManager.MainStates.LEVELCOMPLETE, State);
		Assert.True (MissionsManager.Instance.ticks.All (t => t.activeSelf));
		// Coins come to 100 + 150 × (chapter + 1): 250 for chapter 0 and 550 for chapter 2.
		Assert.Equal (100 + 150 * (chapter + 1), ScoreManager.Instance.totalCoins);
		Assert.Equal (2, PlayerPrefs.GetInt ("locks"));
		Assert.EndsWith ("[ad] unity/admob/heyzap", output.ToString ().Trim ());
		Run ("GUIManager.OnNext");
		// The lock check binds only in chapter 0, because other chapters pass through the "||
		// chapter > 0".
		Assert.True (MissionsManager.Instance.btnLockedObjs [1].activeSelf || chapter > 0);
		Assert.Equal (GameManager.MainStates.MISSION, State);
		Assert.Equal (100 + 150 * (chapter + 1), ScoreManager.Instance.totalCoins);
	}

	[Fact]
	public void TimeRunningOutFailsTheMissionAndEscapeQuitsToTheMenu () {
		StartMission (1);
		Run ("wait 31");
		Assert.Equal (GameManager.MainStates.LEVELFAILED, State);
		Assert.True (MissionsManager.Instance.cross [0].activeSelf);
		Assert.EndsWith ("[ad] heyzap", output.ToString ().Trim ());
		Assert.Equal (1, PlayerPrefs.GetInt ("locks", 1));
		Run ("key Escape");
		Assert.Equal ("main menui", Application.loadedLevelName);
		Assert.Equal (250, PlayerPrefs.GetInt ("Totalcoins"));
		Assert.False (GameObject.Find ("Map1"));
	}

	[Fact]
	public void TheMainTaskPopupShowsOnce () {
		StartMission (1);
		LevelManager.Instance.requiredKills = 5;
		Shoot ("dino1 head", 3);
		Shoot ("dino2 head", 3);
		Assert.True (LevelManager.Instance.mainTaskDone.activeSelf);
		Run ("wait 3");
		Assert.False (LevelManager.Instance.mainTaskDone.activeSelf);
		Assert.Equal (GameManager.MainStates.GAME, State);
	}

	[Theory]
	[InlineData (0, 3, 3, 0, 4)]
	[InlineData (0, 6, 6, 1, 1)]
	[InlineData (2, 6, 6, 2, 6)]
	[InlineData (1, 4, 2, 1, 4)]
	public void ProgressOpensTheNextTaskThenTheNextSeason (int chapter, int locks, int task, int savedChapter, int savedLocks) {
		ToMenu (("chapter", chapter), ("locks", locks));
		MissionsManager missions = MissionsManager.Instance;
		missions.levelNum = task;
		missions.LevelComplete ();
		Assert.Equal ((savedChapter, savedLocks), (PlayerPrefs.GetInt ("chapter"), PlayerPrefs.GetInt ("locks")));
	}

	[Fact]
	public void TenBitesFailTheMission () {
		StartMission (1);
		Shoot ("dino1 head", 1);
		SoundManager.Instance.s1 [5].Pause ();
		// One head shot starts the walk, and about 10 s later the first bite lands (energy 90).
		// Bites then come a second apart, so eight more seconds leave play running and the tenth
		// bite fails the mission.
		Run ("wait 10.1");
		Assert.True (SoundManager.Instance.s1 [5].isPlaying);
		Assert.Equal (90, energymenager.Instance.playerenergy);
		Run ("wait 8");
		Assert.Equal (GameManager.MainStates.GAME, State);
		Run ("wait 1");
		Assert.Equal (GameManager.MainStates.LEVELFAILED, State);
	}

	[Fact]
	public void PauseResumeBuyAmmoRestartAndQuitInGame () {
		StartMission (1);
		AS_ActionCamera camera = Object.FindObjectOfType<AS_ActionCamera> ();
		Run ("wait 1", "GUIManager.OnPause", "wait 0.25");
		Assert.True (GUIManager.Instance.pauseObj.activeSelf);
		Assert.False (SoundManager.Instance.s1 [2].isPlaying || camera.enabled);
		Assert.EndsWith ("[ad] unity/admob/heyzap", output.ToString ().Trim ());
		Run ("key Escape");
		Assert.True (GUIManager.Instance.gameHUDObj.activeSelf && camera.enabled && SoundManager.Instance.s1 [2].isPlaying);
		Shoot ("dino1 head", 2);
		Run ("WeaponManager.BuyAmmo");
		// After the two shots, BuyAmmo brings gun 0 back to a clip of 6 and 4 magazines, the split
		// of 30 rounds.
		Assert.Equal ((6, 4), (GunHanddle.instance.CurrentGun.Clip, GunHanddle.instance.CurrentGun.Magazine));
		GameObject map = GameObject.Find ("Map1");
		Run ("GUIManager.OnRestart", "wait 0.1");
		// The reference taken before the restart now tests false because its object was destroyed.
		Assert.False (map);
		Assert.Equal (100, Zone ("dino1 head").health);
		Assert.Equal (GameManager.MainStates.GAME, State);
		Run ("GUIManager.OnQuitInGame");
		Assert.Equal (GameManager.MainStates.MENU, State);
		Assert.Equal (180, PlayerPrefs.GetInt ("Totalcoins"));
		Assert.False (GameObject.Find ("Map1"));
	}

	[Fact]
	public void ARewardedVideoRevivesAFailedMission () {
		StartMission (1);
		Shoot ("bronto head", 1);
		Run ("wait 31");
		Run ("GUIManager.RewardedVideo");
		Assert.Equal (GameManager.MainStates.GAME, State);
		// The revive leaves about ten seconds on the timer.
		Assert.InRange (LevelManager.Instance.timerGame, 9.9f, 10);
		Assert.True (Movement.Instance.isActive && BrontoScript.Instance.isMoving);
		Assert.Equal (6, GunHanddle.instance.CurrentGun.Clip);
	}
}
