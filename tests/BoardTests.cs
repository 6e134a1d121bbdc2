using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The board rules, played through GameEngine on a stage of the stage data, as a player's taps reach it.</summary>
public class BoardTests : GameTest {
	GameEngine engine;

	// The game from its start (the start class), then the player's path into a stage: the map sets the stage,
	// the game view shows and GameEngine builds the board; frames run until the board stands still.
	void PlayStage(int stage) {
		GameScene.Load();
		Engine.Frames(10);
		PlayerPrefs.SetInt("StageTrainedRecordPrefix" + stage, 1);
		UserManager.GetInstance().Stage = stage;
		StageManager.GetInstance().GotoStage(stage);
		StageManager.GetInstance().ReInitStageData(stage);
		UIManager.GetInstance().ShowView(2);
		engine = GameEngine.GetInstance();
		Settle(600);
	}

	void Settle(int frames) {
		Engine.Frames(frames);
		Assert.DoesNotContain(Engine.Errors, e => (e.StackTrace ?? "").Contains("at GameCube.") || (e.StackTrace ?? "").Contains("at GameEngine."));
	}

	IEnumerable<GameCube> Cubes() {
		for (int x = engine.CurrentWindowStartRow; x < System.Math.Min(engine.row, engine.CurrentWindowStartRow + 10); x++)
			for (int y = 0; y < engine.colum; y++) {
				GameCube c = engine.GetCubeScriptWithTarget(x, y);
				if (c != null) yield return c;
			}
	}

	static bool Plain(GameCube c) { return c.GetCubeType() <= 6 && !c.IsPowerCube() && !c.IsChained() && !c.IsMusked(); }

	// the connected cubes of one type around c, as the flood fill of a tap finds them
	List<GameCube> GroupOf(GameCube c) {
		var group = new List<GameCube>();
		var todo = new Stack<GameCube>();
		todo.Push(c);
		while (todo.Count > 0) {
			GameCube g = todo.Pop();
			if (g == null || group.Contains(g) || !Plain(g) || g.GetCubeType() != c.GetCubeType()) continue;
			group.Add(g);
			foreach (var (dx, dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
				todo.Push(engine.GetCubeScriptWithTarget(g.GetCOX() + dx, g.GetCOY() + dy));
		}
		return group;
	}

	void Paint(GameCube c, int type) {
		c.SetCubeType(type, false);
		engine.NotifyCubeTypeChangedNoCheck(c.GetCOX(), c.GetCOY(), type, c);
	}

	void Tap(GameCube c) {
		Vector2 at = new Vector2(100, 100);
		Engine.Press(c.gameObject, true, at);
		Engine.Press(c.gameObject, false, at);
	}

	[Fact]
	public void ATapPopsTheWholeGroupAndNothingElseForOneMoveAndScore() {
		PlayStage(1);
		GameCube tapped = Cubes().Where(Plain).First(c => GroupOf(c).Count >= 2 && GroupOf(c).Count < 5);
		List<GameCube> group = GroupOf(tapped);
		List<GameCube> others = Cubes().Where(c => Plain(c) && !group.Contains(c)).ToList();
		int moves = StageManager.GetInstance().StageMoves;
		int score = GameView.GetInstance().Score;

		Tap(tapped);
		Settle(150);

		Assert.All(group, c => Assert.True(c == null));
		Assert.All(others, c => Assert.False(c == null));
		Assert.Equal(moves - 1, StageManager.GetInstance().StageMoves);
		Assert.True(GameView.GetInstance().Score > score);
	}

	[Fact]
	public void AGroupOfFiveOrMoreLeavesAPowerCubeWhereItWasTapped() {
		PlayStage(2);
		// five plain cubes side by side on the bottom row of the window, painted one colour in a row of another
		int x = engine.CurrentWindowStartRow;
		List<GameCube> row = Enumerable.Range(0, engine.colum).Select(y => engine.GetCubeScriptWithTarget(x, y)).ToList();
		int y0 = Enumerable.Range(0, engine.colum - 4).First(y => row.Skip(y).Take(5).All(c => c != null && Plain(c)));
		List<GameCube> five = row.Skip(y0).Take(5).ToList();
		foreach (GameCube c in row.Where(c => c != null && Plain(c))) Paint(c, 2);
		foreach (GameCube c in five) Paint(c, 1);
		Assert.True(GroupOf(five[0]).Count >= 5);
		List<GameCube> group = GroupOf(five[0]);

		Tap(five[0]);
		Settle(150);

		Assert.False(five[0] == null);
		Assert.True(five[0].IsPowerCube());
		Assert.All(group.Skip(1), c => Assert.True(c == null));
	}

	[Fact]
	public void ABoardWithNoMoveIsReshuffled() {
		PlayStage(1);
		List<GameCube> plain = Cubes().Where(Plain).ToList();
		foreach (GameCube c in plain) Paint(c, (c.GetCOX() + 2 * c.GetCOY()) % 3 + 1);
		Assert.All(plain, c => Assert.Single(GroupOf(c)));
		var before = plain.ToDictionary(c => c, c => (c.GetCOX(), c.GetCOY()));

		engine.NotifyPendingCheckIfCanSwitch();
		Settle(300);

		Assert.Contains(plain, c => c != null && before[c] != (c.GetCOX(), c.GetCOY()));
		Assert.Contains(Cubes().Where(Plain), c => GroupOf(c).Count >= 2);
	}
}
