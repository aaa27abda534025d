// The start of the game: does what Unity would (loads the scenes in Scenes.cs and runs frames on the
// engine stand-in) and takes typed commands, one a line, so a person can play.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class GameHost {
	public const string Help = "commands: show | click X Y | cell X Z | hold X Z | key Escape | wait SECONDS";

	static void Main() {
		Engine.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DiggingGame"));
		Start();
		Console.WriteLine(Help);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			try {
				Console.Write(Run(line));
			}
			catch (Exception e) {
				Console.WriteLine("cannot do that now: " + e.Message);
			}
		}
	}

	/// <summary>Registers the scenes and loads the first one.</summary>
	public static void Start() {
		Scenes.Register();
		Application.LoadLevel("splash");
		Engine.Step();
	}

	/// <summary>Runs one command and returns what it printed.</summary>
	public static string Run(string line) {
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		int sounds = Engine.Sounds.Count;
		StringBuilder output = new StringBuilder();
		switch (words[0]) {
		case "show":
			Engine.Step();
			Show(output);
			break;
		case "click":
			Click(new Vector3(Number(words[1]), Screen.height - Number(words[2]), 0f));
			break;
		case "cell":
			Click(CellPoint(int.Parse(words[1]), int.Parse(words[2])));
			break;
		case "hold":
			Engine.SetMouse(CellPoint(int.Parse(words[1]), int.Parse(words[2])), true, true, false);
			Engine.Step();
			Engine.Step();
			break;
		case "key":
			Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			Engine.Step();
			break;
		case "wait":
			for (int i = (int)Math.Round(Number(words[1]) / Time.deltaTime); i > 0 && !Engine.QuitRequested; i--) Engine.Step();
			break;
		default:
			return Help + "\n";
		}
		if (Engine.Sounds.Count > sounds) output.AppendLine("sounds: " + string.Join(", ", Engine.Sounds.GetRange(sounds, Engine.Sounds.Count - sounds)));
		if (Engine.QuitRequested) output.AppendLine("quit");
		return output.ToString();
	}

	/// <summary>Mouse down, then up a frame later, at a point in pixels from the bottom left.</summary>
	static void Click(Vector3 point) {
		Engine.SetMouse(point, true, true, false);
		Engine.Step();
		Engine.SetMouse(point, false, false, true);
		Engine.Step();
	}

	/// <summary>Where the centre of board cell (x, z) appears to the level's camera.</summary>
	static Vector3 CellPoint(int x, int z) {
		Designer designer = GameObject.Find("Grid").GetComponent<Designer>();
		Vector3[] corners = designer.diggingGrid.quads[z * designer.dimX + x].points;
		return designer.previewCamera.WorldToScreenPoint((corners[0] + corners[1] + corners[2] + corners[3]) / 4f);
	}

	static void Show(StringBuilder output) {
		GameStateManager gsm = UnityEngine.Object.FindObjectOfType(typeof(GameStateManager)) as GameStateManager;
		output.AppendLine("scene " + Application.loadedLevelName + (gsm ? ", screen " + gsm.GUIManager.screenType : ""));
		foreach (string drawn in GUI.Drawn) output.AppendLine("  " + drawn);
		if (gsm && gsm.adMobScript.bannerView != null) output.AppendLine("banner " + (gsm.adMobScript.bannerView.Visible ? "shown" : "hidden"));
		if (gsm && gsm.adMobScript.interstitial != null) output.AppendLine("interstitial " + (gsm.adMobScript.interstitial.Visible ? "shown" : "hidden"));
		GameObject grid = GameObject.Find("Grid");
		Designer designer = grid ? grid.GetComponent<Designer>() : null;
		if (!designer || designer.diggableGrid == null) return;
		LevelSpecific level = designer.levelSpecific;
		output.AppendLine(string.Format("{0} level {1}: you {2}, mole {3}, objective {4}; tool {5}, dynamites {6}{7}", gsm.selectedWorld.name, gsm.selectedLevel, level.userGoldCount, level.moleGoldCount, gsm.levelObjective, gsm.selectedTool, gsm.dynamites, gsm.isPaused ? ", paused" : ""));
		if (designer.highlighter.activeSelf) {
			Vector3 p = designer.highlighter.transform.position;
			output.AppendLine(string.Format("marker on cell ({0}, {1})", Mathf.RoundToInt((designer.wallBoundPos.x - designer.sizeScale * 0.5f - p.x) / designer.sizeScale), Mathf.RoundToInt((designer.wallBoundPos.z - designer.sizeScale * 0.5f - p.z) / designer.sizeScale)));
		}
		output.AppendLine("board: layers dug per cell, x across, z down; exposed G gold, D diamond, C chest, M mine, R rock");
		for (int z = 0; z < designer.dimZ; z++) {
			StringBuilder row = new StringBuilder("  ");
			for (int x = 0; x < designer.dimX; x++) row.Append(Cell(x, z));
			output.AppendLine(row.ToString());
		}
	}

	static readonly Designer.CollectableData.Type[] Letters = { Designer.CollectableData.Type.GOLD, Designer.CollectableData.Type.DIAMOND, Designer.CollectableData.Type.CHEST, Designer.CollectableData.Type.MINE, Designer.CollectableData.Type.HURDLE };

	static char Cell(int x, int z) {
		Vector3 exposed = new Vector3(x, Designer.GridDepth[x, z] - 1, z);
		foreach (Designer.CollectableData c in Designer.collectableList) {
			int kind = Array.IndexOf(Letters, c.type);
			if (kind >= 0 && c.position == exposed && c.obj.activeSelf) return "GDCMR"[kind];
		}
		return (char)('0' + Designer.GridDepth[x, z]);
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
