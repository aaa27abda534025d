using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host's own scenes on a fresh engine and drives it with the host's
/// commands, as a player would.
/// </summary>
static class Play {
	public const string PlayButton = "click 512 450", World1 = "click 325 375", CloseTutorial = "click 882 114";
	public const string Pause = "click 65 65", Resume = "click 512 595", Shovel = "click 362 700", Pickaxe = "click 512 700", Dynamite = "click 662 700";

	public static string Folder;

	/// <summary>A new game; PlayerPrefs in folder, else in a new one.</summary>
	public static void Start(string folder = null) {
		Environment.SetEnvironmentVariable("PING_ADDRESS", "127.0.0.1");
		Folder = folder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Engine.Reset(Folder);
		GameStateManager.created = false;
		foreach (string e in new[] { "onBillerReady", "onPurchaseCompleteEvent", "onPurchaseFailed", "onPurchaseCancelled" }) {
			typeof(Unibiller).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		GameHost.Start();
	}

	/// <summary>Runs host commands; an error the game logged (an exception in a script, say) fails the test.</summary>
	public static string Run(params string[] commands) {
		StringBuilder output = new StringBuilder();
		foreach (string c in commands) output.Append(GameHost.Run(c));
		Assert.Empty(Engine.Errors);
		return output.ToString();
	}

	public static GameStateManager Gsm { get { return GameStateManager.Instance; } }
	public static Designer Board { get { return GameObject.Find("Grid").GetComponent<Designer>(); } }
	public static bool Drawn(string text) { return GUI.Drawn.Exists(line => line.Contains(text)); }
	public static string Level(int level) { return "click " + (210 + (level - 1) % 6 * 120) + " " + (270 + (level - 1) / 6 * 120); }

	public static void ToStartScreen(string folder = null) {
		Start(folder);
		Run("wait 4");
	}
	/// <summary>Level 1 of a new profile: the tutorial is up.</summary>
	public static void ToTutorial() {
		ToStartScreen();
		Run(PlayButton, World1, Level(1), "wait 2");
	}
	public static void ToGamePlay() {
		ToTutorial();
		Run(CloseTutorial, "wait 4");
	}
	/// <summary>Taps the cell with the shovel until it reaches depth.</summary>
	public static void DigTo(int x, int z, int depth) {
		for (int i = 0; i < 4 && Designer.GridDepth[x, z] < depth; i++) Run("cell " + x + " " + z);
	}
}
