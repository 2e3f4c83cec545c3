// One test for each thing the game does, then the rules and branches those rest on: every test
// loads a scene from the example's list and plays it with the example's own commands.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
	/// <summary>
	/// Each test instance gets its own temporary prefs file, so no saved progress, score or
	/// purchase carries from one test into another; Dispose removes it.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	public void Dispose() => File.Delete(prefs);

	/// <summary>Starts the game at scene, with the prefs file as a last run left it or as given.</summary>
	void Start(string scene, string prefsText = null)
	{
		// With no text the file is left as it is, so a second Start in the same test sees what the
		// last run saved. Spaces become line breaks, so "one=1 two=1" is written as two entries.
		if (prefsText != null)
			File.WriteAllText(prefs, prefsText.Replace(' ', '\n'));
		// These static flags outlive a scene load and a test, so they are cleared before every
		// start or one test's pause, fail or mute would leak into the next.
		GuiManager.soundOffbool = GuiManager.mainadd = FireMissile.fail = FireMissile.hit = FailScript.killIt = false;
		ControlesScript.ended = ControlesScript.Reverse = ControlesScript.handBreakon = false;
		Player.Begin(prefs, scene);
	}

	/// <summary>
	/// Commands run in the order given and their results are dropped; a test that needs the answer
	/// calls Player.Do itself.
	/// </summary>
	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Player.Do(line);
	}

	static GameObject Get(string name) => Player.Get(name);
	/// <summary>
	/// activeInHierarchy is false when any parent is inactive, so a button inside a hidden panel
	/// counts as hidden.
	/// </summary>
	static bool Shown(string name) => Get(name).activeInHierarchy;
	static Vector3 At(string name) => Get(name).transform.position;
	static float Bar(string name) => Get(name).GetComponent<Image>().fillAmount;
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	static string Scene => Application.loadedLevelName;
	static int Interstitials => Engine.Lines.Count(l => l.StartsWith("Interstitial shown"));
	/// <summary>
	/// Skips the intro, drives 20 forward onto the launch point, waits for the holder to finish,
	/// then fires.
	/// </summary>
	static void Launch() => Do("click Skip", "drive 0 20", "wait 10.5", "click Fire");

	[Fact]
	public void LoadingScreenEndsWithTheInterstitialAndOneMoreComesAfterALevel()
	{
		Start("MainMenu");
		// A fresh main menu shows one interstitial once loading ends.
		Assert.Equal(1, Interstitials);
		Assert.False(Shown("Loading"));
		Start("Level1");
		Do("click Skip", "wait 1", "click Pause");
		int shown = Interstitials;
		Do("click Menu");
		Assert.Equal("MainMenu", Scene);
		// Two more after a level: going back to the menu and the loading screen that follows.
		Assert.Equal(shown + 2, Interstitials);
	}

	[Fact]
	public void AdsBought_NoInterstitialAnywhereAndTheLoadingBarRunsSixSeconds()
	{
		Start("MainMenu", "ads=1");
		Do("wait 3");
		Assert.True(Shown("Loading"));
		// Three of six seconds: 3 / 6 = 0.5, with slack for frame steps.
		Assert.InRange(Bar("LoadingBar"), 0.48f, 0.54f);
		Assert.False(Shown("RemoveAds"));
		Do("wait 3.1");
		Assert.False(Shown("Loading"));
		Start("Level1");
		// Driving 30 along x within two seconds reaches the fail zone.
		Do("click Skip", "wait 1", "click Pause", "click Restart", "click Skip", "drive 30 0", "wait 2");
		Assert.True(Shown("LevelFail"));
		Assert.Equal(0, Interstitials);
	}

	[Fact]
	public void CountryIsPickedOnceKeptOverARestartAndWornByTheMissile()
	{
		Start("MainMenu");
		Assert.True(Shown("CountryPanel"));
		Do("click Country 5");
		Assert.False(Shown("CountryPanel"));
		Do("click Countries");
		Assert.True(Shown("CountryPanel"));
		// Same prefs file, so the picked country stays and the panel stays shut.
		Start("MainMenu");
		Assert.False(Shown("CountryPanel"));
		Do("click Play", "wait 1.1", "click Level1", "click Play", "click Skip", "wait 0.1");
		Assert.Equal("flag5", Get("Missile").GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void EscapeAsksToQuitNoStaysYesQuits()
	{
		// A country is already picked so the country panel doesn't cover the menu.
		Start("MainMenu", "CounterSelected=1");
		Do("key Escape");
		Assert.True(Shown("QuitPanel"));
		// The quit panel takes the "main" banner down, and No puts it back.
		Assert.DoesNotContain("main", admob.Admob.Instance().banners);
		Do("click No");
		Assert.False(Shown("QuitPanel"));
		Assert.Contains("main", admob.Admob.Instance().banners);
		Do("key Escape");
		// Yes ends the run: Player.Do returns false and Engine.Quit is set.
		Assert.False(Player.Do("click Yes"));
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void InfoPanelAndTheThreeLinks()
	{
		Start("MainMenu");
		Do("click Info");
		Assert.True(Shown("InfoPanel"));
		Do("click CloseInfo", "click MoreGames", "click RateUs", "click Privacy");
		Assert.False(Shown("InfoPanel"));
		Assert.Equal(3, Engine.Lines.Count(l => l.StartsWith("Open URL https://")));
	}

	[Fact]
	public void SoundOffHoldsInEveryScene()
	{
		Start("MainMenu");
		// The button that reads SoundOn turns sound off: it pauses the listener and swaps itself
		// for SoundOff.
		Do("click SoundOn");
		Assert.True(AudioListener.pause);
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
		Do("click Play", "wait 1.1", "click Level1", "click Play", "click Skip", "wait 0.1");
		Assert.True(AudioListener.pause);
		Assert.False(Shown("SoundOn"));
		Do("click SoundOff", "wait 0.1");
		Assert.False(AudioListener.pause);
		Assert.True(Shown("SoundOn"));
		Assert.False(Shown("SoundOff"));
	}

	[Fact]
	public void PlayOpensTheLevelSelectionOneSecondLater()
	{
		Start("MainMenu");
		// At 0.9 s the menu is still up; by 1.1 s the level selection has loaded.
		Do("click Play", "wait 0.9");
		Assert.Equal("MainMenu", Scene);
		Do("wait 0.2");
		Assert.Equal("LevelSelection", Scene);
	}

	[Fact]
	public void ALevelStaysLockedUntilTheOneBeforeIsDone()
	{
		Start("LevelSelection");
		Assert.True(Shown("Lock1"));
		Do("click Level2");
		// A locked level's button can't be clicked; Player logs that it is not on screen.
		Assert.Contains("Level2 is not on screen", Engine.Lines);
		Start("LevelSelection", "one=1");
		Assert.False(Shown("Lock1"));
		Assert.True(Shown("Lock2"));
		Do("click Level2", "click Play");
		Assert.Equal("Level2", Scene);
	}

	[Fact]
	public void BriefingAchievementPlayAndBack()
	{
		Start("LevelSelection", "one=1 two=1");
		Do("click Level3");
		Assert.EndsWith("Gun ships...", Get("MissionText").GetComponent<Text>().text);
		// Opening the briefing reports the achievement at 100 percent.
		Assert.Contains("progress CgkIu8f40vIFEAIQAA 100", Social.Reported);
		Do("click Play");
		Assert.Equal("Level3", Scene);
		Start("LevelSelection");
		Do("click Back");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void PlayBeforeALevelIsPicked_LogsAndStays()
	{
		Start("LevelSelection");
		Do("click Play", "wait 0.1");
		Assert.Equal("LevelSelection", Scene);
		// With no level picked, Play tries to load "Level0", which fails and is logged.
		Assert.Contains(Engine.Lines, l => l.StartsWith("Error: Scene 'Level0'"));
	}

	[Fact]
	public void TotalScoreIsPostedWhenTheLevelSelectionOpens_OnlyWhenSignedIn()
	{
		Start("LevelSelection", "Score=300");
		Assert.Equal(new[] { "score CgkIu8f40vIFEAIQBQ 300" }, Social.Reported);
		// Signed out, Report skips the record and its callback gets false, so reopening the
		// selection adds nothing.
		Social.localUser.authenticated = false;
		Do("click Back", "click Play", "wait 1.1", "click Level1");
		Assert.Equal("LevelSelection", Scene);
		Assert.Single(Social.Reported);
	}

	[Fact]
	public void IntroShowsTheTargetAndEnds15SecondsLater()
	{
		Start("Level1");
		Do("wait 8");
		Assert.True(Shown("TargetText"));
		// At 14.5 s the controls are still hidden; by 15.5 s the intro has handed over to the
		// drive camera.
		Do("wait 14.5");
		Assert.False(Shown("Controls"));
		Do("wait 1");
		Assert.False(Shown("TargetText"));
		Assert.False(Shown("IntroCamera"));
		Assert.True(Get("DriveCamera").GetComponent<Camera>().enabled);
		Assert.True(Shown("Controls"));
		Assert.True(Shown("TimeBar"));
	}

	[Fact]
	public void GearBlinksTheReverseLightAndTheHandbrakeHolds()
	{
		Start("Level1");
		Do("click Skip", "wait 0.1", "click Forward");
		Assert.True(Shown("Reverse"));
		Assert.True(Shown("ReversePedal"));
		// The red light blinks in steps of about 0.6 s while in gear.
		Do("wait 0.6");
		Assert.True(Shown("RedLight"));
		Do("wait 0.6");
		Assert.False(Shown("RedLight"));
		Do("click Reverse", "wait 0.6");
		Assert.True(Shown("Forward"));
		Assert.False(Shown("RedLight"));
		// With HandbrakeOff clicked the launcher doesn't move at all; after HandbrakeOn one second
		// of driving moves it about 10.
		Do("click HandbrakeOff", "drive 0 10", "wait 1");
		Assert.Equal(0, At("Launcher").z);
		Do("click HandbrakeOn", "wait 1");
		Assert.InRange(At("Launcher").z, 9, 11);
	}

	[Fact]
	public void TimeBarRunsDownAndTimeOutFails()
	{
		Start("Level1");
		Do("click Skip", "wait 60");
		// Sixty seconds leaves half the bar, so the limit is about 120 s: 60 / 120 = 0.5.
		Assert.InRange(Bar("TimeBar"), 0.49f, 0.52f);
		Assert.False(Shown("LevelFail"));
		Do("wait 61");
		Assert.True(Shown("LevelFail"));
		Assert.Equal(0, Time.timeScale);
		int requested = admob.Admob.Instance().bannerRequests;
		Do("wait 1");
		// The fail banner is asked for once, not again each frame, because time is stopped.
		Assert.Equal(requested, admob.Admob.Instance().bannerRequests);
	}

	[Fact]
	public void FailZone_FailsAndStopsTime()
	{
		Start("Level1");
		Do("click Skip", "drive 20 0", "wait 2");
		Assert.True(Shown("LevelFail"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("fail2", admob.Admob.Instance().banners);
	}

	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		Start("Level1");
		Do("click Skip", "wait 0.1", "click Pause");
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0, Time.timeScale);
		Do("click Resume");
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1, Time.timeScale);
		Do("key Escape", "click Restart");
		Assert.Equal("Level1", Scene);
		Assert.False(Shown("PausePanel"));
		Do("click Skip", "wait 0.1", "click Pause", "click Menu");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LaunchPointHidesTheControlsHoldsTheLauncherAndSavesProgress()
	{
		Start("Level1");
		// Without Skip the intro runs its own time before driving starts.
		Do("wait 23.5", "drive 0 20", "wait 5");
		Assert.False(Shown("Controls"));
		Assert.False(Shown("Fire"));
		Assert.True(Get("RocketHolder").GetComponent<Animation>().IsPlaying("RocketHolder"));
		Vector3 held = At("Launcher");
		Do("wait 5");
		// For the next five seconds the launcher stays put, then Fire and the launch camera appear
		// and level one is saved as done.
		Assert.Equal(held, At("Launcher"));
		Assert.False(Shown("Controls"));
		Assert.True(Shown("Fire"));
		Assert.True(Shown("LaunchCamera"));
		Assert.Equal(1, Pref("one"));
	}

	[Fact]
	public void TheMissileArcsOntoTheBaseAndTheLevelCompletesOnce()
	{
		Start("Level1");
		Launch();
		Assert.False(Shown("Fire"));
		Do("wait 4");
		// Four seconds after firing, the missile is 20 to 30 up on its arc.
		Assert.InRange(At("Missile").y, 20, 30);
		Do("wait 6");
		Assert.True(Shown("HitEffect"));
		Assert.True(Shown("OtherCamera"));
		Assert.True(Shown("LevelComplete"));
		Assert.Equal(100, Pref("Score"));
		// The hit sound plays once, and nothing touches a destroyed object after the hit.
		Assert.Equal(1, Get("Scripts").GetComponent<AudioSource>().played);
		Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("MissingReferenceException"));
		Do("click Next");
		Assert.Equal("LevelSelection", Scene);
	}

	[Fact]
	public void TheBaseSplitsIntoTrianglesThatFlyApartAndVanish()
	{
		Start("Level1");
		Launch();
		Do("wait 7");
		var parts = Engine.Objects.Where(o => o.name.StartsWith("Triangle")).ToList();
		// The base is replaced by 12 triangle pieces, and each one has already moved more than 0.5
		// from the point (0, 0, 198).
		Assert.Equal(12, parts.Count);
		Assert.Null(Get("EnemyBase"));
		Assert.All(parts, p => Assert.True(Vector3.Distance(p.transform.position, new Vector3(0, 0, 198)) > 0.5f));
		Do("wait 10");
		// Ten seconds later all the pieces are gone.
		Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("Triangle"));
	}

	[Fact]
	public void HelicoptersComeWithTheZoneAndPatrol()
	{
		Start("Level1");
		Assert.False(Shown("Helicopter"));
		// The helicopter shows only after the car drives into the zone.
		Do("click Skip", "drive 0 20", "wait 2");
		Assert.True(Shown("Helicopter"));
		Do("wait 8");
		Assert.True(At("Helicopter").x > 10);
	}

	[Fact]
	public void SoldiersPatrol()
	{
		Start("Level1");
		Do("wait 7.5");
		// The soldier is left of -5 at 7.5 s and right of 5 at 15 s.
		Assert.True(At("Soldier").x < -5);
		Do("wait 7.5");
		Assert.True(At("Soldier").x > 5);
	}

	[Fact]
	public void TheArrowTurnsTowardTheLaunchPoint()
	{
		Start("Level1");
		Do("wait 0.1");
		Vector3 toPoint = (At("LaunchPoint") - At("Arrow")).normalized;
		// A dot product above 0.99 means the arrow points within about 8 degrees of the launch
		// point.
		Assert.True(Vector3.Dot(Get("Arrow").transform.forward, toPoint) > 0.99f);
	}

	[Fact]
	public void TheDoorOpensWithin20()
	{
		Start("Level1");
		Do("click Skip", "drive 0 20", "wait 2");
		// Two seconds into the drive the door hasn't started; by three it has.
		Assert.False(Get("Door").GetComponent<Animation>().IsPlaying("DoorAnim"));
		Do("wait 1");
		Assert.True(Get("Door").GetComponent<Animation>().IsPlaying("DoorAnim"));
	}

	[Fact]
	public void TheTargetTextIsTypedLetterByLetter()
	{
		Start("Level1");
		Do("wait 8.3");
		string typed = Get("TargetText").GetComponent<Text>().text;
		Assert.InRange(typed.Length, 2, 6);
		// Checks that the typed part is the start of the full line, not that the full line is
		// typed yet.
		Assert.StartsWith(typed, "Target: enemy base");
		Do("wait 3");
		Assert.Equal("Target: enemy base", Get("TargetText").GetComponent<Text>().text);
	}
}
