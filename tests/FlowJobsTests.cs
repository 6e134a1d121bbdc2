/*
 * Drives the end of a stage, the pause window and the boosters through the game's own UI. Helpers
 * open a stage from the map, tap cubes with a press and a release at one point, and run frames for
 * the game to react. Tests force the state they need by writing StageManager, UserManager and
 * GameView values directly, such as one move left, a score, or a balance one short of a price.
 * They then click window buttons by their paths and read the results from labels, sprite alphas,
 * currency totals and saved progress.
 */
using UnityEngine;
using Xunit;

/// <summary>The end of a stage (victory, out of moves, failure), pause, and the boosters, played from the map.</summary>
public class FlowJobsTests : GameTest {
	static StageManager Stage => StageManager.GetInstance();
	static UserManager User => UserManager.GetInstance();
	/// <summary>
	/// Windows are found as clones under MessageWindow, so "(Clone)" is appended to the prefab
	/// name; a window that is not open comes back null, which the Assert.Null checks rely on.
	/// </summary>
	static GameObject Window(string name) => GameObject.Find("UIRoot/MessageWindow/" + name + "(Clone)");

	// the map, then the stage's panel; the stage's tutorial already seen
	static void OpenStage(int stage) {
		// For stage 1 this loop does nothing; the unlocks and the prefs key are written before
		// StartOnMap, so they are in place from the game's start.
		for (int s = 2; s <= stage; s++) StageManager.SetStageLocked(s, false);
		PlayerPrefs.SetInt("StageTrainedRecordPrefix" + stage, 1);
		StartOnMap();
		Click("UIRoot/MainView/Map/MapPanel/AAATempO/Stage" + stage);
	}

	static void Play() {
		// 300 frames instead of Click's default 60 give the board time to come up before a test
		// touches it.
		Click("UIRoot/MainView/StageView/Play-Button", 300);
	}

	static void PlayFromMap(int stage) {
		OpenStage(stage);
		Play();
	}

	// a tap on a plain cube with a same neighbour, then frames for the board to settle
	static void TapAGroup(int frames = 120) {
		GameEngine e = GameEngine.GetInstance();
		// The search covers at most ten rows from CurrentWindowStartRow and stops at e.row: with a
		// start row of 5 and 12 rows, x runs from 5 to 11.
		for (int x = e.CurrentWindowStartRow; x < System.Math.Min(e.row, e.CurrentWindowStartRow + 10); x++)
			for (int y = 0; y < e.colum; y++) {
				// Only pairs side by side along y are tried, and a null on either side skips the
				// cell.
				GameCube c = e.GetCubeScriptWithTarget(x, y), n = e.GetCubeScriptWithTarget(x, y + 1);
				// Types above 6 and power cubes are passed over, so the tap pops a plain group,
				// which the tests count as one move.
				if (c != null && n != null && c.GetCubeType() <= 6 && n.GetCubeType() == c.GetCubeType() && !c.IsPowerCube() && !n.IsPowerCube()) {
					Tap(c);
					Engine.Frames(frames);
					// The first pair found is tapped once and the search ends, so each call spends
					// one move.
					return;
				}
			}
		// A window with no pair fails the test here rather than going on with no move made.
		Assert.Fail("no group to tap");
	}

	static void Tap(GameCube c) {
		Engine.Press(c.gameObject, true, new Vector2(100, 100));
		// Releasing at the press point makes a tap, not a drag; unlike TapAGroup, no frames are
		// run here.
		Engine.Press(c.gameObject, false, new Vector2(100, 100));
	}

	static void RunOutOfMoves() {
		// With one move left, the tap spends the last one, and the 300 frames let the out-of-moves
		// window open before it is checked.
		Stage.StageMoves = 1;
		TapAGroup(300);
		Assert.NotNull(Window("OutMovesWindowPrefab"));
	}

	[Fact]
	public void APreGameBoosterAddsFiveMovesAndAnInGameBoosterIsUsedThenBoughtAtZero() {
		PlayerPrefs.SetInt("BoostRecordNamePrefix1", 1);
		OpenStage(4);
		// The balance is set and kept in one step, and later checks count from it: 30 - 8 leaves
		// 22 after the pre-game booster, and 30 - 23 leaves 7 after the pack of three at 15.
		int diamonds = User.Diamonds = 30;
		Click("UIRoot/MainView/StageView/BoosterPanel/Booster1");
		Click("UIRoot/MessageWindow/buyBoosterWindowPrefab(Clone)/Buy-Button");
		Play();
		Assert.Equal(diamonds - 8, User.Diamonds);
		// The pre-game booster shows as five moves above the stage's TargetMoves.
		Assert.Equal(Stage.TargetMoves + 5, Stage.StageMoves);
		UILabel count = GameObject.Find("UIRoot/BottomBanner/Booster1/countLabel").GetComponent<UILabel>();
		Assert.Equal("1", count.text);

		// B1, the magic stick: armed, then a tap takes one cube away
		Click("UIRoot/BottomBanner/Booster1/button");
		GameEngine e = GameEngine.GetInstance();
		// A cube three rows into the visible window, in column 3.
		GameCube cube = e.GetCubeScriptWithTarget(e.CurrentWindowStartRow + 3, 3);
		Tap(cube);
		Engine.Frames(120);
		Assert.True(cube == null);
		// Once the count reaches zero, the label shows "+" rather than a number.
		Assert.Equal("+", count.text);

		// at zero, the buy window: three more for 15 diamonds
		Click("UIRoot/BottomBanner/Booster1/button");
		Assert.Equal("15", Window("boostPurchasePrefab").transform.Find("price-Label").GetComponent<UILabel>().text);
		Click("UIRoot/MessageWindow/boostPurchasePrefab(Clone)/OK-Button", 120);
		Assert.Equal(diamonds - 23, User.Diamonds);
		Assert.Equal("3", count.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BoosterB5AddsThreeMovesToTheBanner() {
		PlayFromMap(9);
		int moves = Stage.StageMoves;
		Click("UIRoot/BottomBanner/Booster5/button");
		Assert.Equal(moves + 3, Stage.StageMoves);
		Assert.Equal((moves + 3).ToString(), GameObject.Find("UIRoot/TopBanner/Moves/Moves-Label").GetComponent<UILabel>().text);
		// The bottom banner's booster count after this one use.
		Assert.Equal(2, GameBottomBannerView.GetInstance().Boost5Num);
	}

	[Fact]
	public void Stage1PlayedToAWinShowsItsStarsAndCoinsAndUnlocksStage2() {
		PlayFromMap(1);
		int coins = User.Corns;
		// The loop ends when CurrentView is no longer 2 or after 40 rounds; it taps only while
		// moves are left and no end is pending, and otherwise waits 60 frames.
		for (int i = 0; i < 40 && UIManager.GetInstance().CurrentView() == 2; i++) {
			if (Stage.StageMoves > 0 && !GameEngine.GetInstance().GamePendingEnd()) TapAGroup();
			else Engine.Frames(60);
		}
		Engine.Frames(300);

		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.True(MainView.GetInstance().IsStagePassViewShow());
		Assert.Equal(0, Stage.StageMoves);	// the moves left went into the bonus
		int stars = StageManager.StageStars(1);
		Assert.InRange(stars, 1, 3);
		StagePassPanel pass = StagePassPanel.GetInstance();
		Assert.Equal(1f, pass._star1.alpha);
		Assert.Equal((10 * stars).ToString(), pass._rewardCoinsLabel.text);
		// Each star adds 10 coins: two stars show "20" on the reward label and raise Corns by 20.
		Assert.Equal(coins + 10 * stars, User.Corns);
		Assert.Equal(1, StageManager.HighestStage);
		PlayerPrefs.Folder = prefsFolder;	// the saved progress, read anew
		Assert.False(StageManager.StageLocked(2));
		Assert.Equal(stars, StageManager.StageStars(1));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AGatherStageIsWonWhenItsLastPiecesLandAfterTheBoardHasSettled() {
		PlayFromMap(2);
		TapAGroup();
		// Both gather slots are raised straight to their targets after the tap, while the board
		// may still be moving; the 900 frames let the win arrive once it settles.
		for (int i = 1; i <= 2; i++) Stage.AddGatherTypeN(Stage.GetGatherType(i), Stage.GetGatherTarget(i));
		Engine.Frames(900);
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.False(StageManager.StageLocked(3));
		Assert.Empty(Engine.Errors);
	}

	// star 1 at the target score, star 3 at the full score, star 2 half way; each star brings 10 coins
	[Theory]
	[InlineData(0, 0, 1)]
	[InlineData(1, -1, 1)]
	[InlineData(1, 0, 2)]
	[InlineData(2, 0, 3)]
	public void AWonStageKeepsTheStarsItsScoreReached(int threshold, int offset, int stars) {
		PlayFromMap(12);	// a score stage
		int coins = User.Corns;
		StageData.GetInstance().GetStageTargetScore(out int target, out int full);
		// The index picks the target score, the midpoint (rounded down by integer division) or the
		// full score, and the offset moves it by one: with target 1000 and full 3000, (1, -1)
		// gives 1999 and one star, while (1, 0) gives 2000 and two.
		GameView.GetInstance().Score = new[] { target, (target + full) / 2, full }[threshold] + offset;
		// With no moves left and two frames run, CheckVictory must hold before GameVictoryPending
		// is called directly to start the win.
		Stage.StageMoves = 0;
		Engine.Frames(2);
		Assert.True(Stage.CheckVictory());
		GameEngine.GetInstance().GameVictoryPending();
		Engine.Frames(600);

		Assert.Equal(stars, StageManager.StageStars(12));
		StagePassPanel pass = StagePassPanel.GetInstance();
		// The first star is lit in every case; the second and third have alpha 1 only when the
		// stars reach them, and 0 otherwise.
		Assert.Equal(new[] { 1f, stars > 1 ? 1 : 0, stars > 2 ? 1 : 0 }, new[] { pass._star1.alpha, pass._star2.alpha, pass._star3.alpha });
		Assert.Equal(coins + 10 * stars, User.Corns);
	}

	[Fact]
	public void OutOfMovesFiveMoreMovesCostSixteenDiamonds() {
		PlayFromMap(1);
		int diamonds = User.Diamonds = 30;
		// RunOutOfMoves leaves the out-of-moves window open; PlayOn buys 5 moves for 16 diamonds,
		// taking 30 down to 14.
		RunOutOfMoves();
		Click("UIRoot/MessageWindow/OutMovesWindowPrefab(Clone)/PlayOn-Button", 100);
		Assert.Null(Window("OutMovesWindowPrefab"));
		Assert.Equal(5, Stage.StageMoves);
		Assert.Equal("5", GameObject.Find("UIRoot/TopBanner/Moves/Moves-Label").GetComponent<UILabel>().text);
		Assert.Equal(diamonds - 16, User.Diamonds);
		TapAGroup();
		// The next tap takes the 5 bought moves down to 4.
		Assert.Equal(4, Stage.StageMoves);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayingOnWithTooFewDiamondsOpensTheDiamondShop() {
		PlayFromMap(1);
		// 15 diamonds is one short of the 16 that playing on costs, so the shop opens and neither
		// the moves nor the diamonds change.
		User.Diamonds = 15;
		RunOutOfMoves();
		Click("UIRoot/MessageWindow/OutMovesWindowPrefab(Clone)/PlayOn-Button", 100);
		Assert.NotNull(Window("purchaseDiamondsWindowPrefab"));
		Assert.Equal(0, Stage.StageMoves);
		Assert.Equal(15, User.Diamonds);
	}

	[Theory]
	[InlineData("Replay-Button", true)]
	[InlineData("Home-Button", false)]
	[InlineData("Close-Button", false)]
	public void TheStageFailedWindowLeadsBackToTheMap(string button, bool stagePanel) {
		PlayFromMap(1);
		RunOutOfMoves();
		// Closing the out-of-moves window without buying leads, after 300 frames, to the
		// stage-failed window.
		Click("UIRoot/MessageWindow/OutMovesWindowPrefab(Clone)/Close-Button", 300);
		Assert.Equal("Level 1", Window("stageFailedWindowPrefab").transform.Find("Level-Label").GetComponent<UILabel>().text);
		Click("UIRoot/MessageWindow/stageFailedWindowPrefab(Clone)/" + button, 100);
		Assert.Null(Window("stageFailedWindowPrefab"));
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		// Only Replay leaves the stage panel open on the map; Home and Close show the map alone.
		Assert.Equal(stagePanel, MainView.GetInstance().IsStageViewShow());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnAGatherStageTheOutOfMovesAndFailedWindowsListTheGathersLeft() {
		PlayFromMap(2);
		// Two pieces of the first gather type are added, so the number left differs from the
		// target.
		Stage.AddGatherTypeN(Stage.GetGatherType(1), 2);
		RunOutOfMoves();
		Transform outMoves = Window("OutMovesWindowPrefab").transform;
		// Outside a boss stage, the boss-life label is hidden by an alpha of 0, and the failed
		// window's Boss part is inactive.
		Assert.Equal(0f, outMoves.Find("BossLife-Label").GetComponent<UILabel>().alpha);
		Assert.Equal((Stage.GetGatherTarget(1) - Stage.GetGatherNum(1)).ToString(), outMoves.Find("Gather/gatherItem1/gatherLabel1").GetComponent<UILabel>().text);
		Click("UIRoot/MessageWindow/OutMovesWindowPrefab(Clone)/Close-Button", 300);
		Transform failed = Window("stageFailedWindowPrefab").transform;
		Assert.False(failed.Find("Boss").gameObject.active);
		Assert.Equal((Stage.GetGatherTarget(2) - Stage.GetGatherNum(2)).ToString(), failed.Find("Gather/gatherItem2/gatherLabel1").GetComponent<UILabel>().text);
	}

	[Fact]
	public void EscapePausesTheStageToResumeRestartForALifeOrGiveUp() {
		PlayFromMap(1);
		// Escape opens the pause window, and 60 frames pass before its buttons are clicked.
		Engine.Key(KeyCode.Escape);
		Engine.Frames(60);
		Click("UIRoot/MessageWindow/pauseWindowPrefab(Clone)/Resume-Button");
		Assert.Null(Window("pauseWindowPrefab"));
		TapAGroup();
		Assert.Equal(Stage.TargetMoves - 1, Stage.StageMoves);

		int lives = LifeManager.GetInstance().CurrentLives;
		Engine.Key(KeyCode.Escape);
		Engine.Frames(60);
		Click("UIRoot/MessageWindow/pauseWindowPrefab(Clone)/Restart-Button", 300);
		// Restarting costs one life and resets the moves to TargetMoves and the score to 0.
		Assert.Equal(lives - 1, LifeManager.GetInstance().CurrentLives);
		Assert.Equal(Stage.TargetMoves, Stage.StageMoves);
		Assert.Equal(0, GameView.GetInstance().Score);

		Engine.Key(KeyCode.Escape);
		Engine.Frames(60);
		Click("UIRoot/MessageWindow/pauseWindowPrefab(Clone)/GiveUp-Button");
		// Giving up asks for confirmation in a message window, and its OK leads to the
		// stage-failed window.
		Click("UIRoot/MessageWindow/messageWindowPrefab(Clone)/OK-Button", 300);
		Assert.NotNull(Window("stageFailedWindowPrefab"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThePauseWindowsMusicCheckboxTurnsMusicOffForGood() {
		PlayFromMap(1);
		Engine.Key(KeyCode.Escape);
		Engine.Frames(60);
		Click("UIRoot/MessageWindow/pauseWindowPrefab(Clone)/Options/BGMCheckbox");
		Assert.False(SettingManager.GetInstance().IsBGMEnable());
		// The folder is set again and NewSession clears the singletons, so SettingManager reads
		// the saved settings anew: music stays off and sound effects stay on.
		PlayerPrefs.Folder = prefsFolder;	// the saved settings, read anew
		NewSession();
		Assert.False(SettingManager.GetInstance().IsBGMEnable());
		Assert.True(SettingManager.GetInstance().IsSEEnable());
	}

	[Fact]
	public void TwoRocketsCombinedByADragShowTheMoveAtOnce() {
		PlayFromMap(1);
		GameEngine e = GameEngine.GetInstance();
		GameCube left = e.GetCubeScriptWithTarget(e.CurrentWindowStartRow, 0), right = e.GetCubeScriptWithTarget(e.CurrentWindowStartRow, 1);
		// ChangeToPowerCube(2) turns two side-by-side cells in the window's first row into
		// rockets; the release 40 pixels along x drags the left one onto the right.
		left.ChangeToPowerCube(2);
		right.ChangeToPowerCube(2);
		Engine.Press(left.gameObject, true, new Vector2(100, 100));
		Engine.Press(left.gameObject, false, new Vector2(140, 100));
		// Only 30 frames pass, so the move count and its label are checked soon after the drag,
		// not after the board settles.
		Engine.Frames(30);
		Assert.Equal(Stage.TargetMoves - 1, Stage.StageMoves);
		Assert.Equal(Stage.StageMoves.ToString(), Text("UIRoot/TopBanner/Moves/Moves-Label"));
	}

	// +5 moves and output x2 cost diamonds, three spoons (B1) coins; short of it, that currency's shop opens instead
	[Theory]
	[InlineData(1, 8, false)]
	[InlineData(2, 600, true)]
	[InlineData(3, 12, false)]
	public void APreGameBoosterCostsItsPrice(int booster, int price, bool inCoins) {
		OpenStage(1);
		int spoons = GameBottomBannerView.GetInstance().Boost1Num;
		// A balance one short of the price opens the shop of that currency; booster 2 is left out
		// of the not-enabled check.
		if (inCoins) User.Corns = price - 1; else User.Diamonds = price - 1;
		MessageWindow.GetInstance().ShowBuyBoosterWindow(booster);
		Click("UIRoot/MessageWindow/buyBoosterWindowPrefab(Clone)/Buy-Button");
		Assert.NotNull(Window(inCoins ? "purchaseCoinsWindowPrefab" : "purchaseDiamondsWindowPrefab"));
		Assert.False(booster != 2 && JMBoosterPanel.GetInstance().IsBoostEnable(booster));

		// At the exact price, the balance falls to zero and the booster is enabled; only the
		// coin-priced booster also adds three to Boost1Num.
		if (inCoins) User.Corns = price; else User.Diamonds = price;
		Click("UIRoot/MessageWindow/buyBoosterWindowPrefab(Clone)/Buy-Button");
		Assert.Equal(0, inCoins ? User.Corns : User.Diamonds);
		Assert.True(JMBoosterPanel.GetInstance().IsBoostEnable(booster));
		Assert.Equal(spoons + (inCoins ? 3 : 0), GameBottomBannerView.GetInstance().Boost1Num);
	}

	// the in-game boosters' price in diamonds; short of it, the diamond shop opens instead
	[Theory]
	[InlineData(1, 15)]
	[InlineData(2, 24)]
	[InlineData(3, 36)]
	[InlineData(4, 24)]
	[InlineData(5, 15)]
	public void AnInGameBoosterPackOfThreeCostsItsPrice(int booster, int price) {
		PlayFromMap(1);
		// Index 0 is padding, so the booster number picks its own count.
		int[] counts() => new[] { 0, GameBottomBannerView.GetInstance().Boost1Num, GameBottomBannerView.GetInstance().Boost2Num,
			GameBottomBannerView.GetInstance().Boost3Num, GameBottomBannerView.GetInstance().Boost4Num, GameBottomBannerView.GetInstance().Boost5Num };
		int before = counts()[booster];
		User.Diamonds = price - 1;
		MessageWindow.GetInstance().ShowBoostPurchaseWindow(booster);
		// One diamond short, the OK opens the diamond shop and leaves the balance untouched.
		Click("UIRoot/MessageWindow/boostPurchasePrefab(Clone)/OK-Button", 120);
		Assert.NotNull(Window("purchaseDiamondsWindowPrefab"));
		Assert.Equal(price - 1, User.Diamonds);

		User.Diamonds = price;
		MessageWindow.GetInstance().ShowBoostPurchaseWindow(booster);
		Click("UIRoot/MessageWindow/boostPurchasePrefab(Clone)/OK-Button", 120);
		// At the exact price, the balance falls to 0 and the count rises by three.
		Assert.Equal(0, User.Diamonds);
		Assert.Equal(before + 3, counts()[booster]);
	}
}
