/*
 * Drives the splash, the start screen and its menus through the Play host by clicking screen
 * points, and checks screens, sounds, saved PlayerPrefs and profiles. Play.ToStartScreen gives a
 * fresh start. ToStartScreen(Play.Folder) starts again with the same folder, which two tests use
 * to check that a second start reads back what the first saved.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The splash and the start scene.</summary>
public class StartTests {
	[Fact]
	public void SplashScalesTheLogoShowsLoadingThenLoadsTheStartScene() {
		Play.Start();
		// At 2.3 s the splash still shows, with the logo almost fully scaled and Loading drawn.
		// One more second loads the start scene.
		Play.Run("wait 2.3");
		Assert.True(GameObject.Find("Logo").transform.localScale.x > 0.9f);
		Assert.True(Play.Drawn("\"Loading\""));
		Assert.Equal("splash", Application.loadedLevelName);
		Play.Run("wait 1");
		Assert.Equal("startScene", Application.loadedLevelName);
	}

	[Fact]
	public void FirstStartCreatesProfileTestAndTheNextStartReadsItBack() {
		Play.ToStartScreen();
		ProfileData profile = Play.Gsm.profileManager.GetCurrentProfile();
		Assert.Equal("test", profile.userName);
		Assert.Equal("test", PlayerPrefs.GetString("username0"));
		Assert.True(Play.Gsm.isFirstPlay);
		Assert.True(Play.Gsm.soundState);
		Play.Gsm.totalDollars = 1234;
		Play.Gsm.dynamites = 7;
		Play.Gsm.isFirstPlay = false;
		NewCamera.cameraMode = 2;
		// These values are changed and saved so that the second start must bring them back.
		profile.Save();

		Play.ToStartScreen(Play.Folder);
		Assert.Single(Play.Gsm.profileManager.profiles);
		Assert.Equal("test", Play.Gsm.profileManager.GetCurrentProfile().userName);
		Assert.Equal(1234, Play.Gsm.totalDollars);
		Assert.Equal(7, Play.Gsm.dynamites);
		Assert.False(Play.Gsm.isFirstPlay);
		Assert.Equal(2, NewCamera.cameraMode);
	}

	[Fact]
	public void LinkIconsOpenTheirLinks() {
		Play.ToStartScreen();
		// The host writes each OpenURL call to the console, so the console is captured for the
		// clicks. The finally block puts it back even when a click throws.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			Play.Run("click 615 712", "click 715 712", "click 795 712", "click 875 712", "click 955 712");
		}
		finally {
			Console.SetOut(console);
		}
		string[] opened = output.ToString().Split('\n');
		// Only the OpenURL lines are compared, in the order the five icons were clicked.
		Assert.Equal(new[] { "OpenURL http://www.studio.example", "OpenURL https://www.facebook.com/pages/example-game/1000000000000000", "OpenURL https://twitter.com/ExampleGame", "OpenURL https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID", "OpenURL https://plus.google.com/app/basic/100000000000000000000/about" }, Array.FindAll(opened, l => l.StartsWith("OpenURL")));
	}

	[Fact]
	public void SoundToggleMutesBothSourcesAndTheNextStartKeepsItOff() {
		Play.ToStartScreen();
		// The sound icon at 80, 712 mutes both sources and saves the OFF state under the profile's
		// key.
		Play.Run("click 80 712");
		Assert.True(Play.Gsm.soundManager.audio.mute);
		Assert.True(Play.Gsm.soundManager.backgroundMusic.mute);
		Assert.False(Play.Gsm.soundState);
		Assert.Equal((int)SoundState.OFF, PlayerPrefs.GetInt("testSOUND"));

		Play.ToStartScreen(Play.Folder);
		Assert.False(Play.Gsm.soundState);
		Assert.True(Play.Gsm.soundManager.backgroundMusic.mute);
		// After the second start the toggle shows its off state, and one more click turns sound
		// back on.
		Assert.True(Play.Gsm.GUIManager.soundButton.bVal);
		Play.Run("click 80 712");
		Assert.True(Play.Gsm.soundState);
		Assert.False(Play.Gsm.soundManager.audio.mute);
	}

	[Fact]
	public void HelpPagesStepAndCloseReturnsToTheStartScreenWhileFirstPlayGoesOnToTheCountdown() {
		Play.ToStartScreen();
		Play.Run("click 195 712", "show");
		Assert.Equal(GUIManager.GUIScreenType.Tutorial, Play.Gsm.GUIManager.screenType);
		Assert.True(Play.Drawn("tutorial page 1"));
		Play.Run("click 862 650", "show");
		Assert.True(Play.Drawn("tutorial page 2"));
		Play.Run("click 162 650", "show");
		Assert.True(Play.Drawn("tutorial page 1"));
		// From the first page, three more clicks on next step past the last page and close the
		// help.
		Play.Run("click 862 650", "click 862 650", "click 862 650");
		Assert.Equal(GUIManager.GUIScreenType.StartScreen, Play.Gsm.GUIManager.screenType);

		// On a first play, the level opens the tutorial and clears isFirstPlay. Closing the
		// tutorial moves on to the countdown.
		Play.Run(Play.PlayButton, Play.World1, Play.Level(1), "wait 2");
		Assert.Equal(GUIManager.GUIScreenType.Tutorial, Play.Gsm.GUIManager.screenType);
		Assert.False(Play.Gsm.isFirstPlay);
		Play.Run(Play.CloseTutorial, "show");
		Assert.Equal(GUIManager.GUIScreenType.ReadyScreen, Play.Gsm.GUIManager.screenType);
		Assert.True(Play.Drawn("\"3\""));
	}

	[Fact]
	public void WorldOneOpensLevelSelectionTheLockedWorldDoesNothingAndBackReturns() {
		Play.ToStartScreen();
		Play.Run(Play.PlayButton, "show");
		Assert.Equal(GUIManager.GUIScreenType.WorldScreen, Play.Gsm.GUIManager.screenType);
		Assert.True(Play.Drawn("\"Locked\""));
		// The locked world's button only plays the negative click. The button at 70, 70 goes back.
		Play.Run("click 699 375", "show");
		Assert.Equal(GUIManager.GUIScreenType.WorldScreen, Play.Gsm.GUIManager.screenType);
		Assert.Equal("negativeClick", Engine.Sounds[Engine.Sounds.Count - 1]);
		Play.Run("click 70 70");
		Assert.Equal(GUIManager.GUIScreenType.StartScreen, Play.Gsm.GUIManager.screenType);
		Play.Run(Play.PlayButton, Play.World1);
		Assert.Equal(GUIManager.GUIScreenType.LevelSelectionScreen, Play.Gsm.GUIManager.screenType);
		Assert.Equal("World1", Play.Gsm.selectedWorld.name);
	}

	[Fact]
	public void LevelSelectionShowsEveryLevelALockedOneOnlyComplainsAndBackReturns() {
		Play.ToStartScreen();
		Play.Run(Play.PlayButton, Play.World1, "show");
		// Buttons sit in rows of six, 120 apart: level 8 is at x 160 + 1 * 120 = 280 and y 220 + 1
		// * 120 = 340.
		for (int level = 1; level <= 20; level++) Assert.True(Play.Drawn("Button " + (160 + (level - 1) % 6 * 120) + " " + (220 + (level - 1) / 6 * 120) + " 100 100 \"" + level + "\""));
		// Only level 1 is unlocked, so it shows its three grey stars and the other 19 levels show
		// a lock.
		Assert.Equal(3, GUI.Drawn.FindAll(l => l.Contains("smallStarGray")).Count);
		Assert.Equal(19, GUI.Drawn.FindAll(l => l.Contains("lockIcon")).Count);
		Play.Run(Play.Level(2), "show");
		Assert.Equal(GUIManager.GUIScreenType.LevelSelectionScreen, Play.Gsm.GUIManager.screenType);
		Assert.Equal("negativeClick", Engine.Sounds[Engine.Sounds.Count - 1]);
		Play.Run("click 70 70");
		Assert.Equal(GUIManager.GUIScreenType.WorldScreen, Play.Gsm.GUIManager.screenType);
	}

	[Fact]
	public void EscapeOnTheStartSceneQuits() {
		Play.ToStartScreen();
		Assert.Contains("quit", Play.Run("key Escape"));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ConnectionCheckPingsTheConfiguredAddressOnlyWhileReachable() {
		Play.ToStartScreen();
		// Only a local-network connection counts; carrier data and no network both give false.
		Assert.True(Play.Gsm.internetState);
		Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Assert.True(InternetChecker.checkConnection());
		Engine.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.False(InternetChecker.checkConnection());
		Engine.Reachability = NetworkReachability.NotReachable;
		Assert.False(InternetChecker.checkConnection());
	}

	[Fact]
	public void ProfileCallsRefuseDuplicatesAndASixthAndSaveLoadAndDelete() {
		Play.ToStartScreen();
		Play.Run(Play.PlayButton, Play.World1);
		ProfileManager profiles = Play.Gsm.profileManager;
		// CreateNew gives 0 for the existing name test, 1 for each new name and -1 for a sixth
		// profile.
		Assert.Equal(0, profiles.CreateNew("test"));
		for (int i = 1; i < 5; i++) Assert.Equal(1, profiles.CreateNew("p" + i));
		Assert.Equal(-1, profiles.CreateNew("p5"));
		profiles.SetProfile("p2");
		profiles.SaveProfiles();
		profiles.LoadProfiles();
		Assert.Equal(new[] { "test", "p1", "p2", "p3", "p4" }, profiles.profiles.ConvertAll(p => p.userName));
		Assert.Equal("p2", profiles.GetCurrentProfile().userName);
		// Deleting the current p2 leaves no current profile, which frees a place so p5 is
		// accepted.
		profiles.DeleteProfile();
		profiles.LoadProfiles();
		Assert.Equal(new[] { "test", "p1", "p3", "p4" }, profiles.profiles.ConvertAll(p => p.userName));
		Assert.Null(profiles.GetCurrentProfile());
		Assert.Equal(1, profiles.CreateNew("p5"));
		profiles.SaveProfiles();
		profiles.LoadProfiles();
		Assert.Equal("p5", profiles.GetCurrentProfile().userName);
		// DeleteAll empties the list and removes profileCount. A profile created afterwards but
		// never saved is not found by LoadProfiles.
		profiles.DeleteAll();
		Assert.Empty(profiles.profiles);
		Assert.False(PlayerPrefs.HasKey("profileCount"));
		profiles.CreateNew("p6");
		profiles.LoadProfiles();
		Assert.Empty(profiles.profiles);
	}
}
