/*
 * Tests the stage singleton's loading, cell queries, victory and loss checks, star fill and saved
 * lock state. Each test loads a stage through the Stage helper and asserts against the returned
 * singleton. One test swaps StageData's private grids by reflection, another creates a GameView,
 * and the last uses GameTest's prefsFolder.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageTests : GameTest {
	/// <summary>
	/// Calls GotoStage and then ReInitStageData with the same number, and returns the singleton so
	/// assertions can chain from it.
	/// </summary>
	StageManager Stage(int stage) {
		StageManager.GetInstance().GotoStage(stage);
		StageManager.GetInstance().ReInitStageData(stage);
		return StageManager.GetInstance();
	}

	[Fact]
	public void EveryStageHasDataAndItsCellsAreReadThroughTheManager() {
		for (int stage = 1; stage <= MapPanel.STAGE_NUM; stage++)
			Assert.True(Stage(stage).StageMoves > 0);
		var mud = Stage(3);
		Assert.True(mud.BackgroundMud4(0, 0));
		Assert.True(mud.BackgroundMud1(0, 3));
		Assert.False(mud.BackgroundBlockWall(0, 0));
		// A negative row reads as false rather than throwing.
		Assert.False(mud.BackgroundMud4(-1, 0));
		Assert.True(Stage(2).BackgroundBlockWall(9, 0));
	}

	// the chain target counts a chained cube of each level, plain (3..7) or deep yellow (659..663)
	[Fact]
	public void ChainedCubesOfEveryLevelCountTowardsTheChainTarget() {
		StartGame();
		Stage(2);
		StageData data = StageData.GetInstance();
		var cells = new int[data.GetStageRow() + 3, data.GetStageColum()];
		// Levels 0..4 give plain values 3..7 in row 0 and deep yellow 659..663 in row 1, which
		// makes ten chained cubes and so the expected count of 10.
		for (int level = 0; level < 5; level++) { cells[0, level] = 3 + level; cells[1, level] = 659 + level; }
		BindingFlags layer = BindingFlags.NonPublic | BindingFlags.Instance;
		typeof(StageData).GetField("_data", layer).SetValue(data, cells);
		typeof(StageData).GetField("_dataChain", layer).SetValue(data, new int[cells.GetLength(0), cells.GetLength(1)]);
		Assert.Equal(10, data.GetChainedTarget());
	}

	[Fact]
	public void GatheringEveryTargetWins() {
		var stage = Stage(2);
		Assert.Equal(1, stage.GetGatherType(1));
		stage.AddGatherTypeN(1, stage.GetGatherTarget(1));
		// Meeting only the first gather target is not enough for victory.
		Assert.False(stage.CheckVictory());
		stage.AddGatherTypeN(2, stage.GetGatherTarget(2));
		Assert.True(stage.CheckVictory());
	}

	[Fact]
	public void NoMovesLeftLoses() {
		var stage = Stage(2);
		Assert.False(stage.CheckLose());
		stage.StageMoves = 0;
		Assert.True(stage.CheckLose());
	}

	[Fact]
	public void StarsFillFromTheScore() {
		var stage = Stage(1);
		new GameObject("GameView").AddComponent<GameView>();
		// Half the target score fills the first star halfway. Triple the score fills all three
		// stars, so each fill stops at 1.
		GameView.GetInstance().Score = stage.TargetScore / 2;
		stage.GetStarsFillAmount(out float f1, out float f2, out float f3);
		Assert.Equal(new[] { 0.5f, 0f, 0f }, new[] { f1, f2, f3 });
		GameView.GetInstance().Score = stage.TargetScore * 3;
		stage.GetStarsFillAmount(out f1, out f2, out f3);
		Assert.Equal(new[] { 1f, 1f, 1f }, new[] { f1, f2, f3 });
	}

	[Fact]
	public void AnUnlockedStageStaysUnlockedAfterAReload() {
		Assert.False(StageManager.StageLocked(1));
		Assert.True(StageManager.StageLocked(2));
		StageManager.SetStageLocked(2, false);
		// Setting the same prefs folder again acts as the reload, so stage 2's unlock must be read
		// back while stage 3 stays locked.
		PlayerPrefs.Folder = prefsFolder;
		Assert.False(StageManager.StageLocked(2));
		Assert.True(StageManager.StageLocked(3));
	}
}
