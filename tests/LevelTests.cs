/*
 * Plays level 1 of world 1 through the Play host, which clicks screen points, taps and holds grid
 * cells and waits game seconds from short text commands. The tests check digging with each tool,
 * gold, diamonds, chests, mines and rock, the mole, the win and loss screens, pause and the camera
 * presets. Each test builds its own start with Play.ToStartScreen, ToTutorial or ToGamePlay, so
 * none relies on another. Designer.GridDepth holds how deep each cell is dug.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Level 1 played from the host.</summary>
public class LevelTests {
	/// <summary>Cells of level 1 and the depth that exposes gold there; nine of them reach the objective.</summary>
	static readonly int[][] gold = { new[] { 1, 11, 1 }, new[] { 12, 0, 2 }, new[] { 13, 15, 2 }, new[] { 6, 15, 2 }, new[] { 8, 0, 2 }, new[] { 0, 0, 2 }, new[] { 10, 8, 2 }, new[] { 11, 11, 2 }, new[] { 9, 12, 3 } };

	/// <summary>
	/// The sum of all cell depths: one shovel stroke adds 1, and a 3 by 3 dynamite blast on fresh
	/// cells adds 9.
	/// </summary>
	static int Dug() {
		int sum = 0;
		foreach (int depth in Designer.GridDepth) sum += depth;
		return sum;
	}

	[Fact]
	public void LevelButtonLoadsTheBoardFromItsFile() {
		Play.ToStartScreen();
		Play.Run(Play.PlayButton, Play.World1, Play.Level(1), "show");
		Assert.Equal(GUIManager.GUIScreenType.LoadingScreen, Play.Gsm.GUIManager.screenType);
		Assert.True(Play.Drawn("Loading..."));
		Play.Run("wait 2");
		Assert.Equal("Generator", Application.loadedLevelName);
		Designer board = Play.Board;
		// Level 1 is a 16 by 3 by 16 board. Its 20 collectables include 11 gold, two more than the
		// objective of 9.
		Assert.Equal(new[] { 16, 3, 16 }, new[] { board.dimX, board.dimY, board.dimZ });
		Assert.Equal(new[] { 16, 16 }, new[] { Designer.GridDepth.GetLength(0), Designer.GridDepth.GetLength(1) });
		Assert.Equal(20, Designer.collectableList.Count);
		Assert.Equal(11, board.goldData.Count);
		Assert.True(Designer.collectableList.TrueForAll(c => c.obj.activeInHierarchy));
		Assert.Equal(9, Play.Gsm.levelObjective);
		// Every texture coordinate of the XY mesh must stay within 1.
		Assert.All(GameObject.Find("XY").GetComponent<MeshFilter>().sharedMesh.uv, uv => Assert.True(uv.x <= 1f && uv.y <= 1f));
	}

	[Fact]
	public void EveryLevelFileHoldsMoreGoldThanItsObjective() {
		Play.ToStartScreen();
		World world = Play.Gsm.Worlds[0];
		// minGoldToWin is indexed from 0, so level n is checked against entry n - 1.
		for (int level = 1; level <= world.numOfLevels; level++) {
			LevelData data = xmlUtils.ReadFromString(((TextAsset)Resources.Load("Levels/World1/" + level)).text);
			Assert.True(data.GoldPositions.Count > world.minGoldToWin[level - 1]);
		}
	}

	[Fact]
	public void CountdownRunsThreeTwoOneGoThenThePlayerCanDig() {
		Play.ToTutorial();
		// The preset is set before the countdown starts, so after the countdown the camera must
		// have moved to camreaPositions[1].
		NewCamera.cameraMode = 1;
		Play.Run(Play.CloseTutorial);
		Assert.Equal("3", Play.Gsm.GUIManager.label321.content.text);
		Assert.True(Play.Gsm.GUIManager.shovelButton.disabled);
		// The first wait runs a little past one second so the label has surely changed; the later
		// waits add whole seconds.
		Play.Run("wait 1.1");
		Assert.Equal("2", Play.Gsm.GUIManager.label321.content.text);
		Play.Run("wait 1");
		Assert.Equal("1", Play.Gsm.GUIManager.label321.content.text);
		Assert.True(Play.Board.mole.gameObject.activeSelf);
		Play.Run("wait 1");
		Assert.Equal("GO!", Play.Gsm.GUIManager.label321.content.text);
		Assert.Equal(GUIManager.GUIScreenType.GamePlay, Play.Gsm.GUIManager.screenType);
		Assert.False(Play.Gsm.isPaused);
		Assert.Equal(GameStateManager.tools.shovel, Play.Gsm.selectedTool);
		Assert.False(Play.Gsm.GUIManager.shovelButton.disabled);
		Play.Run("wait 2");
		NewCamera camera = GameObject.Find("Camera").GetComponent<NewCamera>();
		Assert.True((camera.transform.position - camera.camreaPositions[1].position).magnitude < 0.1f);
	}

	[Fact]
	public void ShovelLowersOnlyTheTappedCellCollectsGoldAndStopsAtTheBottom() {
		Play.ToGamePlay();
		// Cell 1, 11 holds gold at depth 1, so one tap collects it and goldData drops from 11 to
		// 10.
		Play.Run("cell 1 11", "wait 1");
		Assert.Equal(1, Designer.GridDepth[1, 11]);
		Assert.Equal(1, Dug());
		Assert.Equal(1, Play.Board.levelSpecific.userGoldCount);
		Assert.Equal(10, Play.Board.goldData.Count);
		Assert.True(Play.Gsm.exProgress > 0);
		Assert.Contains("gold", Engine.Sounds);
		// Depth 3 is the bottom: the extra tap is refused with the negative sound, and Dug stays
		// at 4 (1 from the gold cell plus 3 here).
		Play.DigTo(5, 5, 3);
		Play.Run("cell 5 5");
		Assert.Equal(3, Designer.GridDepth[5, 5]);
		Assert.Equal(4, Dug());
		Assert.Equal("negativeGameplay", Engine.Sounds[Engine.Sounds.Count - 1]);
	}

	[Fact]
	public void DiamondAddsItsRateAndTheFirstChestFiveDynamites() {
		Play.ToGamePlay();
		// Digging cell 9, 8 down to depth 2 uncovers the diamond that adds diamondRate to this
		// level's dollars.
		Play.DigTo(9, 8, 2);
		Play.Run("wait 0.5");
		Assert.Equal(Play.Gsm.diamondRate, Play.Gsm.thisLevelDollars);
		Assert.Contains("diamond", Engine.Sounds);
		Play.Run("cell 13 0");
		Assert.Equal(5, Play.Gsm.dynamites);
		Assert.Contains("chest", Engine.Sounds);
		Assert.Single(Play.Gsm.GUIManager.popups);
	}

	[Fact]
	public void MineBlowsTheCellsAroundItAndBlocksInputForAMoment() {
		Play.ToGamePlay();
		// The mine sits at depth 3 of cell 8, 6. Its blast lowers the eight neighbours (x 7 to 9,
		// z 5 to 7) to depth 1, and the centre stays at 3.
		Play.DigTo(8, 6, 3);
		Assert.True(Play.Board.levelSpecific.smoke);
		Assert.Contains("mine", Engine.Sounds);
		for (int x = 7; x <= 9; x++) {
			for (int z = 5; z <= 7; z++) Assert.Equal(x == 8 && z == 6 ? 3 : 1, Designer.GridDepth[x, z]);
		}
		// While the smoke is up, a tap is ignored and cell 3, 3 stays at 0. After 1.1 s the smoke
		// has cleared and the same tap digs.
		Play.Run("cell 3 3");
		Assert.Equal(0, Designer.GridDepth[3, 3]);
		Play.Run("wait 1.1", "cell 3 3");
		Assert.False(Play.Board.levelSpecific.smoke);
		Assert.Equal(1, Designer.GridDepth[3, 3]);
	}

	[Fact]
	public void ExposedRockBlocksTheShovelUntilThePickaxeBreaksIt() {
		Play.ToGamePlay();
		// The first tap lowers the cell to 1 and exposes rock, so the second tap is refused.
		Play.Run("cell 11 7", "cell 11 7");
		Assert.Equal(1, Designer.GridDepth[11, 7]);
		Assert.Equal("negativeGameplay", Engine.Sounds[Engine.Sounds.Count - 1]);
		Play.Run(Play.Pickaxe, "cell 11 7");
		Assert.Contains("pickAxe", Engine.Sounds);
		Assert.NotNull(GameObject.Find("stoneParticles(Clone)"));
		Assert.Null(DiggingGrid.checkGridForHurdle(11, 0, 7));
		Play.Run(Play.Shovel, "cell 11 7");
		Assert.Equal(2, Designer.GridDepth[11, 7]);
		// The pickaxe on a cell with no rock is refused and does not dig.
		Play.Run(Play.Pickaxe, "cell 3 3");
		Assert.Equal("negativeGameplay", Engine.Sounds[Engine.Sounds.Count - 1]);
		Assert.Equal(0, Designer.GridDepth[3, 3]);
	}

	[Fact]
	public void DynamiteDigsTheSpanOnTheBoardAndUsesOneStick() {
		Play.ToGamePlay();
		// Two sticks: the first blast at 5, 5 lowers all nine cells from 4 to 6 in x and z to
		// depth 1.
		Play.Gsm.dynamites = 2;
		Play.Run(Play.Dynamite, "cell 5 5");
		Assert.Equal(9, Dug());
		for (int x = 4; x <= 6; x++) {
			for (int z = 4; z <= 6; z++) Assert.Equal(1, Designer.GridDepth[x, z]);
		}
		Assert.Equal(1, Play.Gsm.dynamites);
		// The dynamite tool stays selected. A blast at the corner 15, 15 covers only the 2 by 2
		// cells inside the board, so Dug goes from 9 to 13. That uses the last stick, so the next
		// tap at 5, 5 digs nothing.
		Play.Run("cell 15 15");
		Assert.Equal(13, Dug());
		Play.Run("cell 5 5");
		Assert.Equal(13, Dug());
		Assert.Equal("negativeGameplay", Engine.Sounds[Engine.Sounds.Count - 1]);
	}

	[Fact]
	public void ToolButtonsSwapTheirImagesAndTheMarkerFollowsTheHeldPointer() {
		Play.ToGamePlay();
		Play.Run(Play.Pickaxe, "show");
		Assert.True(Play.Drawn("pickaxeButtonSelected"));
		Assert.True(Play.Drawn("shovelButtonNotSelected"));
		Assert.Equal(GameStateManager.tools.pickaxe, Play.Gsm.selectedTool);
		// Play.Run returns its output. With the pickaxe held over undug cell 7, 4, the highlighter
		// takes the disabled colour; with the shovel it takes its normal material colour.
		Assert.Contains("marker on cell (7, 4)", Play.Run("hold 7 4", "show"));
		Assert.Equal(Play.Board.levelSpecific.disabledIndicator, Play.Board.highlighter.renderer.material.color);
		Play.Run(Play.Shovel, "hold 7 4");
		Assert.Equal(Play.Board.highlighterMaterial.color, Play.Board.highlighter.renderer.material.color);
	}

	[Fact]
	public void MoleSurfacesUnderGoldTakesItAndItsBarRises() {
		Play.ToGamePlay();
		// Twelve seconds give the mole time to take one gold, so goldData falls from 11 to 10 and
		// collectables from 20 to 19.
		Play.Run("wait 12");
		Assert.Equal(1, Play.Board.levelSpecific.moleGoldCount);
		Assert.Equal(10, Play.Board.goldData.Count);
		Assert.Equal(19, Designer.collectableList.Count);
		Assert.True(Play.Gsm.moleProgress > 0);
	}

	[Fact]
	public void WinningSavesStarsAndUnlockTalliesDollarsAndOpensTheNextLevel() {
		Play.ToGamePlay();
		// The nine cells in the gold table reach the objective of 9.
		foreach (int[] cell in gold) Play.DigTo(cell[0], cell[1], cell[2]);
		Assert.True(Play.Board.levelSpecific.levelComplete);
		Play.Run("wait 1", "show");
		Assert.True(Play.Drawn("\"You Won!\""));
		Play.Run("wait 15", "show");
		Assert.True(Play.Drawn("\"Next\""));
		Assert.Equal(9000, Play.Gsm.totalDollars);
		Assert.Equal(2, Play.Gsm.selectedWorld.levelsUnlocked);
		// The saved keys start with the profile name test.
		Assert.Equal(1, PlayerPrefs.GetInt("testWorld10STARS3"));
		Assert.Equal(2, PlayerPrefs.GetInt("testWorld1LU"));
		Assert.Equal(9000, PlayerPrefs.GetInt("testTD"));
		Assert.Contains(GoogleAnalytics.instance.screens, s => s.StartsWith("Level End: 1 - User Won"));
		Assert.False(Play.Gsm.adMobScript.bannerView.Visible);
		// The in-memory values are reset here so that LoadLevel must restore them from what the
		// win saved.
		Play.Gsm.selectedWorld.stars3[0] = false;
		Play.Gsm.selectedWorld.levelsUnlocked = 1;
		Play.Gsm.profileManager.GetCurrentProfile().LoadLevel();
		Assert.True(Play.Gsm.selectedWorld.stars3[0]);
		Assert.Equal(2, Play.Gsm.selectedWorld.levelsUnlocked);

		// This click leaves the win screen. The level list then shows three yellow stars for level
		// 1.
		Play.Run("click 516 650", "wait 1", "show");
		Assert.Equal(3, GUI.Drawn.FindAll(l => l.Contains("smallStarYellow")).Count);
		Play.Run(Play.Level(2), "wait 2");
		Assert.Equal(2, Play.Gsm.selectedLevel);
		Assert.Equal(12, Play.Gsm.levelObjective);
		Assert.Equal("Generator", Application.loadedLevelName);
	}

	[Fact]
	public void NextAfterTheWorldsLastLevelShowsTheThanksScreen() {
		Play.ToGamePlay();
		// Level 20 is the last of world 1, so NextLevel leads back to the start scene and the
		// thanks screen.
		Play.Gsm.selectedLevel = 20;
		Play.Gsm.NextLevel();
		Play.Run("wait 0.5", "show");
		Assert.Equal("startScene", Application.loadedLevelName);
		Assert.True(Play.Drawn("Thanks for playing!"));
	}

	[Fact]
	public void MoleReachingTheObjectiveShowsMoleWonAndRestartReplays() {
		Play.ToGamePlay();
		// Left alone for 130 seconds, the mole collects the 9 gold of the objective, so the level
		// is not unlocked.
		Play.Run("wait 130", "show");
		Assert.True(Play.Drawn("\"Mole Won!\""));
		Assert.False(Play.Drawn("\"Next\""));
		Assert.Equal(9, Play.Board.levelSpecific.moleGoldCount);
		Assert.Equal(1, Play.Gsm.selectedWorld.levelsUnlocked);
		Assert.True(Play.Gsm.adMobScript.interstitial.Visible);
		// Restart resets the mole's count to 0 and puts all 11 gold back.
		Play.Run("click 374 650", "wait 2");
		Assert.Equal(GUIManager.GUIScreenType.ReadyScreen, Play.Gsm.GUIManager.screenType);
		Assert.Equal(0, Play.Board.levelSpecific.moleGoldCount);
		Assert.Equal(11, Play.Board.goldData.Count);
	}

	[Fact]
	public void PauseStopsClockInputAndToolsUntilResumeAndItsButtonsWork() {
		Play.ToGamePlay();
		Play.Run(Play.Pause, "show");
		Assert.True(Play.Drawn("\"1 - 1\""));
		Assert.Equal(GameStateManager.tools.none, Play.Gsm.selectedTool);
		float clock = Play.Board.levelSpecific.sec;
		// While paused, neither the level clock nor a tap at 0, 0 changes anything.
		Play.Run("wait 1", "cell 0 0");
		Assert.Equal(clock, Play.Board.levelSpecific.sec);
		Assert.Equal(0, Designer.GridDepth[0, 0]);
		Assert.True(Play.Gsm.adMobScript.interstitial.Visible);
		// This click hits the sound toggle on the pause screen and mutes the music.
		Play.Run("click 152 522");
		Assert.False(Play.Gsm.soundState);
		Assert.True(Play.Gsm.soundManager.backgroundMusic.mute);
		Play.Run(Play.Resume, "wait 0.1", "cell 0 0");
		Assert.Equal(GameStateManager.tools.shovel, Play.Gsm.selectedTool);
		Assert.Equal(1, Designer.GridDepth[0, 0]);
		// Restart from pause undoes the dig at 0, 0. The four-second wait lets the countdown
		// finish before pausing again and leaving to the level selection.
		Play.Run(Play.Pause, "click 512 335", "wait 2");
		Assert.Equal(0, Designer.GridDepth[0, 0]);
		Assert.Equal(GUIManager.GUIScreenType.ReadyScreen, Play.Gsm.GUIManager.screenType);
		Play.Run("wait 4", Play.Pause, "click 512 415", "wait 1");
		Assert.Equal("startScene", Application.loadedLevelName);
		Assert.Equal(GUIManager.GUIScreenType.LevelSelectionScreen, Play.Gsm.GUIManager.screenType);
	}

	[Fact]
	public void CameraButtonMovesToTheNextPresetAndSavesIt() {
		Play.ToGamePlay();
		// One press of the camera button moves from preset 0 to preset 1 and stores the mode under
		// testCAM.
		Play.Run("click 65 165");
		NewCamera camera = GameObject.Find("Camera").GetComponent<NewCamera>();
		Assert.Equal(1, NewCamera.cameraMode);
		Assert.Equal(camera.camreaPositions[1].position, camera.transform.position);
		Assert.Equal(1, PlayerPrefs.GetInt("testCAM"));
	}

	[Fact]
	public void EscapeInALevelReturnsToTheStartScene() {
		Play.ToGamePlay();
		// Escape inside a level only leaves for the start scene; quitting happens only from the
		// start scene itself.
		Play.Run("key Escape", "wait 0.5", "show");
		Assert.Equal("startScene", Application.loadedLevelName);
		Assert.Equal(GUIManager.GUIScreenType.LevelSelectionScreen, Play.Gsm.GUIManager.screenType);
		Assert.Single(GUI.Drawn.FindAll(l => l.Contains("Select a Level")));
		Assert.False(Play.Drawn("\"Play\""));
		Assert.False(Engine.QuitRequested);
	}

	[Fact]
	public void DivingMoleRaisesDustAndSoundThenHidesWithItsTrigger() {
		Play.ToTutorial();
		// About two seconds after the tutorial closes, the mole is diving. 0.6 s later the dive
		// has ended, the model is hidden and its Dive Trigger is gone.
		Play.Run(Play.CloseTutorial, "wait 2.1");
		GameObject model = Play.Board.mole.mole;
		Assert.Contains("moleDig", Engine.Sounds);
		Assert.True(model.GetComponent<Animator>().GetBool("Dive"));
		Assert.NotNull(GameObject.Find("diggingParticles(Clone)"));
		Play.Run("wait 0.6");
		Assert.False(model.GetComponent<Animator>().GetBool("Dive"));
		Assert.False(model.activeSelf);
		Assert.Null(GameObject.Find("Dive Trigger"));
	}
}
