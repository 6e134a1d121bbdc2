using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The board, played from the start: the map's stage button, the stage panel's Play button, then taps and drags on cubes.</summary>
public class BoardTests : GameTest {
	/// <summary>
	/// Set by Play once the stage has started.
	/// </summary>
	GameEngine engine;
	StageManager stage => StageManager.GetInstance();

	// a returning player who has reached the stage and seen its tutorial picks it on the map and plays it
	void Play(int n, string play = "UIRoot/MainView/StageView/Play-Button") {
		// Stage 1 is left as it is; only stages 2..n are unlocked.
		for (int s = 2; s <= n; s++) StageManager.SetStageLocked(s, false);
		PlayerPrefs.SetInt("StageTrainedRecordPrefix" + n, 1);
		StageManager.HighestStage = n - 1;	// the map shows the stages up to the next one
		StartOnMap();
		Click("UIRoot/MainView/Map/MapPanel/AAATempO/Stage" + n);
		// A null play stops at the stage panel, so a test can act before pressing Play, as the
		// boss test sets coins.
		if (play != null) Click(play, 300);
		engine = GameEngine.GetInstance();
	}

	GameCube At(int x, int y) { return engine.GetCubeScriptWithTarget(x, y); }

	IEnumerable<GameCube> Cubes() {
		// Only the rows from CurrentWindowStartRow up are walked; empty cells give no cube.
		for (int x = engine.CurrentWindowStartRow; x < engine.row; x++)
			for (int y = 0; y < engine.colum; y++)
				if (At(x, y) != null) yield return At(x, y);
	}

	/// <summary>
	/// Types above 6 are obstacles, as PopsNextToObstaclesWearThemDown picks them.
	/// </summary>
	static bool Plain(GameCube c) { return c.GetCubeType() <= 6 && !c.IsPowerCube() && !c.IsChained() && !c.IsMusked(); }

	// the connected cubes of one colour around c, as a tap's flood fill finds them
	List<GameCube> GroupOf(GameCube c) {
		var group = new List<GameCube>();
		var todo = new Stack<GameCube>(new[] { c });
		while (todo.Count > 0) {
			GameCube g = todo.Pop();
			// A neighbour with no cube comes back null and is skipped.
			if (g == null || group.Contains(g) || !Plain(g) || g.GetCubeType() != c.GetCubeType()) continue;
			group.Add(g);
			foreach (var (dx, dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) }) todo.Push(At(g.GetCOX() + dx, g.GetCOY() + dy));
		}
		return group;
	}

	// the board is random: a test paints the plain cubes of some cells one colour (and their other plain neighbours another)
	void Paint(int type, params (int x, int y)[] cells) {
		// Plain neighbours outside the cells get type % 4 + 1, which never equals a type of 1..6
		// (1 gives 2, 4 gives 1), so the painted group neither grows nor merges. Cells are painted
		// last so they keep the type.
		foreach (var (x, y) in cells)
			foreach (var (dx, dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
				if (At(x + dx, y + dy) is GameCube n && Plain(n) && !cells.Contains((x + dx, y + dy))) Set(n, type % 4 + 1);
		foreach (var (x, y) in cells) Set(At(x, y), type);
	}

	void Set(GameCube c, int type) {
		c.SetCubeType(type, false);
		// Both the cube and the engine are told of the new type.
		engine.NotifyCubeTypeChangedNoCheck(c.GetCOX(), c.GetCOY(), type, c);
	}

	/// <summary>
	/// Row(0, 0, 5) gives (0, 0) to (0, 4).
	/// </summary>
	static (int, int)[] Row(int x, int from, int n) { return Enumerable.Range(from, n).Select(y => (x, y)).ToArray(); }

	// a tap, or a drag by (dx, dy) pixels, on a cube as NGUI delivers it to GameCube.OnPress; then frames for the board to settle
	void Tap(GameCube c, int frames = 150, float dx = 0, float dy = 0) {
		// Release at the press point is a tap; an offset release is a drag.
		Engine.Press(c.gameObject, true, new Vector2(100, 100));
		Engine.Press(c.gameObject, false, new Vector2(100 + dx, 100 + dy));
		Engine.Frames(frames);
	}

	void AssertSettled() {
		Assert.Empty(Engine.Errors);
		// Positions are compared as Vector2, so z is ignored.
		Assert.All(Cubes(), c => Assert.Equal((Vector2)engine.GetCubePosition(c.GetCOX(), c.GetCOY()), (Vector2)c.transform.localPosition));
	}

	[Fact]
	public void ATapPopsTheGroupForOneMoveAndCubesFallIn() {
		Play(1);
		// At least 2 to pop, and fewer than 5 so no power cube is left
		// (ABigGroupLeavesAPowerCubeThatATapFires).
		GameCube tapped = Cubes().First(c => Plain(c) && GroupOf(c).Count >= 2 && GroupOf(c).Count < 5);
		List<GameCube> group = GroupOf(tapped), others = Cubes().Except(group).ToList();
		int cubes = Cubes().Count(), score = GameView.GetInstance().Score;

		Tap(tapped);

		// A destroyed cube compares equal to null, as Unity objects do.
		Assert.All(group, c => Assert.True(c == null));
		Assert.All(others, c => Assert.False(c == null));
		// The count is unchanged because the emptied cells are filled again.
		Assert.Equal(cubes, Cubes().Count());
		// The stage starts with 20 moves, as TwoPlainCubesDraggedTogetherSwapBack shows, so one
		// tap leaves 19.
		Assert.Equal("19", Text("UIRoot/TopBanner/Moves/Moves-Label"));
		Assert.True(int.Parse(Text("UIRoot/GameView/Score-Label")) > score);
		AssertSettled();
	}

	[Theory]
	[InlineData(5)]	// a row or column rocket
	[InlineData(7)]	// a bomb
	public void ABigGroupLeavesAPowerCubeThatATapFires(int size) {
		Play(12);
		Paint(1, Row(0, 0, size));
		GameCube power = At(0, 2);
		List<GameCube> group = GroupOf(power);
		Tap(power);
		Assert.True(power.IsPowerCube());
		Assert.All(group.Where(c => c != power), c => Assert.True(c == null));

		int kind = power.GetPowerType();
		// Kind 2 clears row 0 and kind 3 clears column 2; any other kind clears the 3×3 block
		// around (0, 2).
		List<GameCube> reach = Cubes().Where(c => kind == 2 ? c.GetCOX() == 0 : kind == 3 ? c.GetCOY() == 2
			: System.Math.Abs(c.GetCOX()) <= 1 && System.Math.Abs(c.GetCOY() - 2) <= 1).ToList();
		Tap(power, 60);	// (the bomb's score reaches the target: later the left moves turn into bonus)

		// A group of 5 gives kind 2 or 3, and a group of 7 gives kind 1.
		Assert.Contains(kind, new[] { size == 5 ? 2 : 1, size == 5 ? 3 : 1 });
		Assert.All(reach, c => Assert.True(c == null));
		// 20 moves less the two taps.
		Assert.Equal(18, stage.StageMoves);
		AssertSettled();
	}

	[Fact]
	public void TwoRocketsDraggedTogetherFireTogetherForOneMove() {
		Play(12);
		foreach (int y in new[] { 0, 1 }) {
			Paint(1, Row(0, y, 5));
			Tap(At(0, y));
		}
		GameCube left = At(0, 0), right = At(0, 1);
		Assert.True(left.IsPowerCube() && right.IsPowerCube());
		List<GameCube> row = Cubes().Where(c => c.GetCOX() == 0).ToList();

		// A drag of 40 px onto the neighbouring rocket fires both for one move: 20 - 2 - 1 = 17.
		Tap(left, 60, 40);

		Assert.All(row, c => Assert.True(c == null));
		Assert.Equal(17, stage.StageMoves);
		AssertSettled();
	}

	[Fact]
	public void ALoneCubeBesideAPowerCubeOfItsColourDoesNotPop() {
		Play(12);
		Paint(1, Row(0, 0, 5));
		Tap(At(0, 0));
		Paint(1, (1, 0));
		GameCube lone = At(1, 0);

		Tap(lone);

		Assert.False(lone == null);
		// The failed tap costs no move; 19 is what the tap that made the power cube left.
		Assert.Equal(19, stage.StageMoves);
	}

	[Fact]
	public void AColourCubeDraggedOntoACubeTakesEveryCubeOfItsColour() {
		Play(12);
		// Nine in a row leaves a colour cube (IsPowerSuperBomb) at the tapped cell.
		Paint(1, Row(0, 0, 9));
		Tap(At(0, 4));
		GameCube super = At(0, 4), target = At(1, 4);
		Assert.True(super.IsPowerSuperBomb());
		List<GameCube> colour = Cubes().Where(c => Plain(c) && c.GetCubeType() == target.GetCubeType()).ToList();

		Tap(super, 60, 0, 40);

		Assert.All(colour, c => Assert.True(c == null));
		Assert.Equal(18, stage.StageMoves);
	}

	[Fact]
	public void TwoPlainCubesDraggedTogetherSwapBack() {
		Play(1);
		GameCube a = At(0, 0), b = At(0, 1);
		// type % 4 + 1 makes b's colour differ from a's, so the swap makes no group.
		Set(b, a.GetCubeType() % 4 + 1);

		Vector3 from = a.transform.localPosition;
		// Three frames catch the swap mid-way; the next 150 let it go back.
		Tap(a, 3, 40);
		Assert.NotEqual(from, a.transform.localPosition);
		Engine.Frames(150);

		Assert.Equal((0, 0), (a.GetCOX(), a.GetCOY()));
		Assert.Equal((0, 1), (b.GetCOX(), b.GetCOY()));
		// A swap that goes back costs no move.
		Assert.Equal(20, stage.StageMoves);
		AssertSettled();
	}

	[Fact]
	public void PopsNextToObstaclesWearThemDown() {
		Play(8);
		// ToDictionary throws if stage 8 holds two obstacles of one type.
		Dictionary<int, GameCube> obstacles = Cubes().Where(c => c.GetCubeType() > 6).ToDictionary(c => c.GetCubeType());
		foreach (int t in new[] { 36, 667, 61 }) {	// a pair popped under the flower, the foam and the pumpkin
			int x = obstacles[t].GetCOX() - 1, y = obstacles[t].GetCOY();
			// In the last column, 8, the pair's second cell is taken from column 7 to stay on the
			// board.
			Paint(1, (x, y), (x, y == 8 ? 7 : y + 1));
			Tap(At(x, y));
		}

		Assert.Equal(37, obstacles[36].GetCubeType());
		Assert.Equal(666, obstacles[667].GetCubeType());
		Assert.Equal(62, obstacles[61].GetCubeType());
		Assert.Equal(88, obstacles[87].GetCubeType());	// the honey pot under the pumpkin's pair
		Assert.True(obstacles[27] == null);	// the bug under the flower's pair
		AssertSettled();
	}

	const string Gather1 = "UIRoot/TopBanner/TargetGather/gathergrid/gatherItem1/gatherLabel1";

	[Fact]
	public void GatheredCubesFlyToTheTopBannerAndItsCountGoesDown() {
		Play(2);
		Assert.Equal(1, stage.GetGatherType(1));
		int left = int.Parse(Text(Gather1));
		Paint(1, (0, 0), (0, 1), (0, 2));

		Tap(At(0, 0), 20);
		// Twenty frames catch the bullets still in flight.
		List<GatherBullet> flying = Engine.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<GatherBullet>()).Where(b => b != null).ToList();
		Assert.Equal(3, flying.Count);
		// The banner drops by the summed Output, which can be more than the 3 cubes popped.
		int output = flying.Sum(b => b.Output);	// a pop raises its neighbours' output
		Engine.Frames(150);

		Assert.Equal((left - output).ToString(), Text(Gather1));
		AssertSettled();
	}

	[Fact]
	public void ADiamondThatReachesTheBottomRowIsCollectedAndTheBannerCountsItDown() {
		Play(26);
		Assert.Equal("3", Text(Gather1));
		GameCube diamond = Cubes().Single(c => c.GetCubeType() == 64 && !c.IsChained());
		// Each pass pops up to 4 cells below the diamond in its column, so it falls that far. From
		// row 6 it goes to row 2, then to row 0.
		while (diamond != null && diamond.GetCOX() > 0) {	// pops under it, four cubes at a time
			int y = diamond.GetCOY(), n = System.Math.Min(4, diamond.GetCOX());
			Paint(1, Enumerable.Range(0, n).Select(x => (x, y)).ToArray());
			Tap(At(0, y));
		}
		Engine.Frames(150);

		Assert.True(diamond == null);
		Assert.Equal(1, stage.GetGatherNum(1));
		Assert.Equal("2", Text(Gather1));
		AssertSettled();
	}

	// sand flies nowhere, and moves a cell each turn: the banner counts the sand left, and the stage is won when none is left
	[Fact]
	public void ASandStageCountsTheSandLeftDownToAWin() {
		Play(211);
		const string sand = "UIRoot/TopBanner/TargetGather/gathergrid/gatherItem3/gatherLabel3";
		Assert.Equal("15", Text(sand));
		// Stops at 20 moves or on a win. Row starts no later than column 5, so its 4 cells fit
		// columns 0..8 and still hold y.
		for (int move = 0; move < 20 && !stage.CheckVictory(); move++) {	// pops of four on the sand (sand 2 takes two)
			var (x, y) = Cubes().Select(c => (c.GetCOX(), c.GetCOY())).First(c => stage.BackgroundFrameSandAll(c.Item1, c.Item2));
			Paint(move % 2 + 1, Row(x, System.Math.Min(y, 5), 4));
			Tap(At(x, y));
			Assert.Equal((15 - stage.GetGatherNum(3)).ToString(), Text(sand));
		}
		Assert.True(stage.CheckVictory());
		Assert.Equal(stage.GetGatherTarget(3), stage.GetGatherNum(3));
	}

	// an ice block (a mushroom) broken to its last level leaves the board, and the banner counts those left
	[Fact]
	public void AnIceBlockBrokenByAPopNextToItIsCountedOff() {
		Play(6);
		const string ice = "UIRoot/TopBanner/TargetGather/gathergrid/gatherItem3/gatherLabel3";
		Assert.Equal("7", Text(ice));
		Assert.True(At(2, 2).IsMushroom1());
		Paint(1, Row(1, 1, 3));
		Tap(At(1, 2));

		Assert.Equal("6", Text(ice));
		Assert.Equal(1, stage.GetGatherNum(3));
		AssertSettled();
	}

	// a bird stage, played to its bird target: the blocks of colour 4 are eggs; each power that hits one grows it a step,
	// and the third hatches it into a bird that flies to the banner
	[Fact]
	public void EggsHitThreeTimesHatchTheBirdsTheStageAsks() {
		Play(27);
		Assert.Equal("2", Text(Gather1));
		// Eggs in row 0 are made plain, so the rockets hit only the egg placed at (0, 8).
		foreach (GameCube c in Cubes().Where(c => c.IsEggCube() && c.GetCOX() == 0)) Set(c, 3);
		for (int bird = 1; bird <= 2; bird++) {
			GameCube egg = At(0, 8);
			Set(egg, CubeType.EGG_1);
			foreach (int grown in new[] { CubeType.EGG_2, CubeType.EGG_3, CubeType.EGG_4 }) {
				GameCube rocket = Cubes().First(c => c.GetCOX() == 0 && Plain(c));
				rocket.ChangeToPowerCube(2);	// a row rocket
				Tap(rocket);
				Assert.Equal(grown, egg.GetCubeType());
			}
			if (bird == 1) Assert.Equal("1", Text(Gather1));
		}

		Assert.True(stage.GetGatherNum(1) >= 2);	// (eggs that fell into the row grew too)
		// An alpha of 1 on gatherOK1 shows the bird target as met.
		Assert.Equal(1f, GameObject.Find("UIRoot/TopBanner/TargetGather/gathergrid/gatherItem1/gatherOK1").GetComponent<UISprite>().alpha);
		AssertSettled();
	}

	[Fact]
	public void ABossStageAsksTheBossLevelAtItsCoinPriceAndPopsOfItsColoursTakeItsLife() {
		Play(11, null);
		// Coins are set before Play so the 350 price can be paid: 1000 - 350 = 650.
		UserManager.GetInstance().Corns = 1000;
		Click("UIRoot/MainView/StageView/Play-Button");
		const string selector = "UIRoot/MessageWindow/bossStageSelectorWindowPrefab(Clone)/";
		Assert.Equal("350", Text(selector + "Play-Button2/Price-Label"));
		Assert.Equal("600", Text(selector + "Play-Button3/Price-Label"));

		Click(selector + "Play-Button2", 300);
		const string life = "UIRoot/TopBanner/TargetBoss/BossLifePercent-Label";
		Assert.Equal(650, UserManager.GetInstance().Corns);
		Assert.Equal("85%", Text(life));
		Assert.Equal("51/60", Text("UIRoot/TopBanner/TargetBoss/BossLifeAmt-Label"));

		Paint(stage.GetBossCubeType(1), Row(0, 0, 3));
		Tap(At(0, 0));

		Assert.True(stage.GetBossLifePercent() < 85);
		Assert.Equal(stage.GetBossLifePercent() + "%", Text(life));
		AssertSettled();
	}

	[Fact]
	public void ABoardLeftWithNoMoveIsReshuffled() {
		Play(1);
		List<GameCube> cubes = Cubes().ToList();
		// Across, x + 1 adds 1; down, y + 1 adds 2. Neither is 0 mod 3, so neighbours differ:
		// (0,0)→1, (1,0)→2, (0,1)→3.
		foreach (GameCube c in cubes) Set(c, (c.GetCOX() + 2 * c.GetCOY()) % 3 + 1);	// no two alike side by side
		Assert.All(cubes, c => Assert.Single(GroupOf(c)));
		var before = cubes.ToDictionary(c => c, c => (c.GetCOX(), c.GetCOY()));

		engine.NotifyPendingCheckIfCanSwitch();	// as after every move
		Engine.Frames(300);

		Assert.Contains(cubes, c => before[c] != (c.GetCOX(), c.GetCOY()));
		Assert.Contains(Cubes(), c => GroupOf(c).Count >= 2);
		// The reshuffle costs no move.
		Assert.Equal(20, stage.StageMoves);
		AssertSettled();
	}

	[Fact]
	public void APigStageIsWonAsItsPigsAreTaken() {
		Play(32);
		Assert.Equal(3, Cubes().Count(c => c.IsPigCube()));
		for (int moves = 0; moves < 2; moves++) {
			Paint(1, (9, 0), (9, 1));
			Tap(At(9, 0));
		}

		Assert.Equal(6, stage.PigNum);
		Assert.True(stage.CheckVictory());
	}

	[Fact]
	public void AColourSequenceStageIsWonByPoppingGroupsOfTheSizesItAsks() {
		Play(18);
		foreach (int size in new[] { 2, 3, 4, 5 }) {	// it asks 3, then 4, then 5
			Paint(1, Row(0, 0, size));
			Tap(At(0, 0));
			// A group of 2 counts nothing; 3, 4 and 5 count 1, 2 and 3.
			Assert.Equal(size - 2, stage.ColorSeqCount);
		}
		Assert.True(stage.CheckVictory());
	}

	// a cube popped while cubes fall past it holds its cell until it is gone: nothing falls into it twice
	[Fact]
	public void TapsOnAnObstacleStageLeaveEveryCubeInACellOfItsOwn() {
		Play(19);
		Transform panel = GameObject.Find("GameEngine/GamePanel").transform;
		// Cubes are picked by their order among the panel's children, so these taps hit the same
		// cubes only while the board comes out the same.
		foreach (int k in new[] { 55, 72, 47, 53 })
			Tap(panel.Cast<Transform>().Where(t => t.name == "cubePrefab(Clone)").ElementAt(k).GetComponent<GameCube>(), 120);

		List<GameCube> cubes = panel.GetComponentsInChildren<GameCube>().ToList();
		Assert.All(cubes, c => Assert.InRange(c.GetCOX(), 0, engine.row - 1));
		// No two cubes share a cell.
		Assert.Equal(cubes.Count, cubes.Select(c => (c.GetCOX(), c.GetCOY())).Distinct().Count());
		AssertSettled();
	}
}
