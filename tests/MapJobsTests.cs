/*
 * Drives the map screen end to end by clicking objects found through their hierarchy paths. Most
 * tests seed saved progress with Passed or PlayerPrefs, start on the map, click, and then check
 * views, labels, sprite names, currencies and Engine.Errors. The path constants build names under
 * the map panel and the stage panel, so renaming a scene node breaks every lookup built on them.
 * PassStage40 is shared setup: it wins stage 40 so the road block before stage 41 is on show. The
 * quit test runs the example host as a child process, because confirming the quit ends that
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The map's jobs (stage panel, play, road blocks, tutorials, side buttons and ads, quit), played from the start.</summary>
public class MapJobsTests : GameTest {
	const string Map = "UIRoot/MainView/Map/MapPanel/AAATempO/";
	const string StageView = "UIRoot/MainView/StageView/";
	const string Block1 = Map + "RoadBlock1/UnlockOption";

	/// <summary>
	/// A path that finds nothing gives null, so the GetComponent call throws NullReferenceException
	/// and the test fails at this lookup.
	/// </summary>
	static string SpriteOf(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// Only direct children of the game panel are counted, and only those named as cloned cube
	/// prefabs; stage 1's board gives 90.
	/// </summary>
	static int CubeCount() {
		int n = 0;
		foreach (Transform c in GameObject.Find("GameEngine/GamePanel").transform) if (c.name == "cubePrefab(Clone)") n++;
		return n;
	}

	// a returning player who has passed every stage up to `stage` (the progress the game keeps)
	static void Passed(int stage) { StageManager.GetInstance().SyncToStageByFacebook(stage); }

	[Fact]
	public void ChoosingAStageOpensItsPanelWithItsTargetStarsAndBoostersAndCloseHidesIt() {
		Passed(3);
		// Two saved stars on stage 3 should light the first two star sprites and hide the third.
		StageManager.SetStageStars(3, 2);
		StartOnMap();
		Click(Map + "Stage3");
		Assert.Equal(3, UserManager.GetInstance().Stage);
		Assert.True(MainView.GetInstance().IsStageViewShow());
		// The stage panel is shown at the origin; closing it moves it to (1136, -1136, 0), as
		// checked further down.
		Assert.Equal(Vector3.zero, GameObject.Find("UIRoot/MainView/StageView").transform.localPosition);
		Assert.Equal("13", Text(StageView + "StageTarget/Gather/gatherItem1/gatherLabel1"));
		// An earned star has alpha 1 and an unearned one alpha 0, so two stars give 1, 1, 0.
		Assert.Equal(new[] { 1f, 1f, 0f }, new[] { 1, 2, 3 }.Select(i => GameObject.Find(StageView + "StageDescPanel/star" + i).GetComponent<UISprite>().alpha));
		Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal("Star", SpriteOf(StageView + "StageDescPanel/star" + i)));	// the stars it shows have their picture
		// At stage 3 the first booster is available, while the second still shows its lock sprite.
		Assert.Equal("BoosterItem1", SpriteOf(StageView + "BoosterPanel/Booster1/background"));
		Assert.Equal("BoosterLock", SpriteOf(StageView + "BoosterPanel/Booster2/background"));

		Click(StageView + "Close-Button");
		Assert.False(MainView.GetInstance().IsStageViewShow());
		Assert.Equal(new Vector3(1136, -1136, 0), GameObject.Find("UIRoot/MainView/StageView").transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlaySpendsALifeShowsTheGameViewAndBuildsTheStageBoard() {
		StartOnMap();
		Click(Map + "Stage1");
		Click(StageView + "Play-Button", 120);
		// Play takes one of the 10 starting lives.
		Assert.Equal(9, LifeManager.GetInstance().CurrentLives);
		Assert.Equal(2, UIManager.GetInstance().CurrentView());
		Assert.Null(GameObject.Find("UIRoot/MainView"));
		Assert.Equal("Level 1", Text("UIRoot/GameView/Stage-Label"));
		Assert.Equal("20", Text("UIRoot/TopBanner/Moves/Moves-Label"));
		Assert.Equal(90, CubeCount());
		Assert.Empty(Engine.Errors);
	}

	// stage 40 played from the map by a returning player who passed stage 39, to its victory (GameEngine's end of a won stage)
	static void PassStage40() {
		// Passing stages up to 39 makes 40 the next open stage.
		Passed(39);
		StartOnMap();
		Click(Map + "Stage40");
		Click(StageView + "Play-Button", 300);
		// The win is forced directly instead of being played out; the 30 frames let the victory's
		// aftermath finish before the map is checked.
		GameView.GetInstance().StageVictory();
		Engine.Frames(30);
	}

	[Fact]
	public void PassingStage40LeavesStage41BehindARoadBlockThatUnlocksFor20Coins() {
		PassStage40();
		Assert.True(StageManager.StageLocked(41));
		// The unlock countdown starts just under 1 day 8 hours. The seconds vary with timing, so a
		// regex matches them.
		Assert.Matches(@"^1 days 07:59:\d\d$", Text(Block1 + "/UnlockTimeLabel"));
		Click(Block1 + "/Unlock-Button");
		// The 20-coin price is taken from the starting 200, which leaves 180.
		Assert.Equal("180", Text("UIRoot/MainView/Top/Coins-Label"));
		// UnlockOption is reached through transform.Find because GameObject.Find does not return
		// inactive objects.
		Assert.False(GameObject.Find(Map + "RoadBlock1").transform.Find("UnlockOption").gameObject.active);
		Assert.False(StageManager.StageLocked(41));
		Click(Map + "Stage41");
		Assert.True(MainView.GetInstance().IsStageViewShow());
		Assert.Equal(41, UserManager.GetInstance().Stage);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARoadBlockAsksFor20CoinsAndOpensTheDiamondShopWhenShort() {
		PassStage40();
		// With one coin short, the click opens the diamond shop and neither takes coins nor
		// unlocks the stage.
		UserManager.GetInstance().Corns = 19;
		Click(Block1 + "/Unlock-Button");
		Assert.NotNull(GameObject.Find("UIRoot/MessageWindow/purchaseDiamondsWindowPrefab(Clone)"));
		Assert.Equal(19, UserManager.GetInstance().Corns);
		Assert.True(StageManager.StageLocked(41));
		Click("UIRoot/MessageWindow/purchaseDiamondsWindowPrefab(Clone)/Close-Button");
		// Exactly 20 coins is enough and leaves 0, so the check is coins >= 20.
		UserManager.GetInstance().Corns = 20;
		Click(Block1 + "/Unlock-Button");
		Assert.Equal(0, UserManager.GetInstance().Corns);
		Assert.False(StageManager.StageLocked(41));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALockedStageShowsOffAndItsClickDoesNothing() {
		// After only stage 1 is passed, stage 3 stays locked: its background reads StageOff and
		// clicking it leaves the current stage at 1.
		Passed(1);
		StartOnMap();
		Assert.Equal("StageOff", SpriteOf(Map + "Stage3/stageBg"));
		Click(Map + "Stage3");
		Assert.False(MainView.GetInstance().IsStageViewShow());
		Assert.Equal(1, UserManager.GetInstance().Stage);
	}

	[Fact]
	public void AnOpenStageWithoutStarsShowsItsOnPictureABossStageItsBossOne() {
		// After 10 passes, stages 1 and 11 are open and have no stars; stage 11 takes the boss
		// version of the picture.
		Passed(10);
		StartOnMap();
		Assert.Equal("StageOn", SpriteOf(Map + "Stage1/stageBg"));
		Assert.Equal("StageOnBoss", SpriteOf(Map + "Stage11/stageBg"));
	}

	[Fact]
	public void TheFirstStageTeachesWithAWindowAndTheHintHandUntilATapDismissesIt() {
		StartGame();
		// Nothing disables first launch here, so Play goes straight into stage 1 and its tutorial.
		Click("UIRoot/SplashView/Play-Button", 120);
		const string window = "UIRoot/MessageWindow/trainingWindowPrefab(Clone)";
		Assert.Equal("Press 2 or more blocks to destory!", Text(window + "/message"));
		Assert.Equal(1f, GameObject.Find("GameEngine/GamePanel/GameHint").GetComponent<UISprite>().alpha);
		// Stage 1 is recorded as trained as soon as the window shows, before the window is
		// dismissed.
		Assert.True(MessageWindow.GetInstance().IsStageTrained(1));
		// Clicking the window itself closes it and brings up the follow-up tutorial window.
		Click(window);
		Assert.Null(GameObject.Find(window));
		Assert.Equal("Good job! Go on and collect required blocks to finish this level!", Text("UIRoot/MessageWindow/trainingWindowExPrefab(Clone)/message"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ATrainedStageShowsItsTargetBannerWhichClosesItself() {
		Passed(2);
		// Marking stage 2 as trained skips its tutorial, so the target banner appears instead.
		PlayerPrefs.SetInt("StageTrainedRecordPrefix2", 1);
		StartOnMap();
		Click(Map + "Stage2");
		Click(StageView + "Play-Button", 90);
		const string banner = "UIRoot/MessageWindow/stageTargetBannerPrefab(Clone)";
		Assert.Equal("Gather required blocks\nYou have " + StageManager.GetInstance().StageMoves + " moves", Text(banner + "/Label"));
		// Within 200 frames the banner removes itself without any click.
		Engine.Frames(200);
		Assert.Null(GameObject.Find(banner));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoreGamesOpensStoreAddressesGameCenterDoesNothingAndAbsentAdsLetPlayGoOn() {
		StartOnMap();
		const string menu = "UIRoot/MainView/Bottom/SideMenu/";
		Click(menu + "MoreGames-Button");
		Assert.Equal(10, UIManager.GetInstance().CurrentView());
		Click("UIRoot/MoreAppsView/App1");
		Assert.Equal("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=601229245", Application.OpenedURLs.Last());
		Click("UIRoot/MoreAppsView/Back-Button");
		// The URL count is taken before the click so the check shows that the game-center button
		// opened nothing.
		int opened = Application.OpenedURLs.Count;
		Click(menu + "GameCenter-Button");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Equal(opened, Application.OpenedURLs.Count);

		// a restart from the pause window asks for an interstitial: none is ready, the stage starts again
		// (the first back press in play closes the stage panel left open behind the game view, the second pauses)
		PlayerPrefs.SetInt("StageTrainedRecordPrefix1", 1);
		// Stage 1 was marked as trained just above, so no tutorial window sits in front of the two
		// escape presses.
		Click(Map + "Stage1");
		Click(StageView + "Play-Button", 300);
		Engine.Key(KeyCode.Escape);
		Engine.Frames(5);
		Engine.Key(KeyCode.Escape);
		Engine.Frames(30);
		// With no interstitial ready, Restart rebuilds stage 1: the game view is back with 20
		// moves and 90 cubes.
		Click("UIRoot/MessageWindow/pauseWindowPrefab(Clone)/Restart-Button", 120);
		Assert.Equal(2, UIManager.GetInstance().CurrentView());
		Assert.Equal("20", Text("UIRoot/TopBanner/Moves/Moves-Label"));
		Assert.Equal(90, CubeCount());
		Assert.Empty(Engine.Errors);
	}

	// The game's OK on "Quit game?" quits and then kills its own process: the quit is played in the example host.
	[Fact]
	public void EscapeOnTheMapAsksToQuitAndItsOkEndsTheGame() {
		// With first launch off, Play in the host lands on the map, where escape asks whether to
		// quit.
		StageManager.GetInstance().DisableFirstLaunch();
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "example", "Example.csproj"))) dir = Path.GetDirectoryName(dir);
		var start = new ProcessStartInfo("dotnet", "run --project " + Path.Combine(dir, "example", "Example.csproj")) {
			RedirectStandardInput = true, RedirectStandardOutput = true };
		// Points the child at this test's prefs folder, so it starts from the state set up here.
		start.Environment["GAME_PREFS_DIR"] = prefsFolder;
		using Process game = Process.Start(start);
		// The host reads one command per line from stdin. Each screen command prints its labels as
		// lines of the form "path: text", which the asserts below search.
		game.StandardInput.Write("click UIRoot/SplashView/Play-Button\nframes 60\nkey escape\nframes 10\nscreen\n"
			+ "click UIRoot/MessageWindow/messageWindowPrefab(Clone)/OK-Button\nframes 10\nscreen\n");
		game.StandardInput.Close();
		// Output is read to the end before WaitForExit so that a full pipe cannot stall the child.
		string[] lines = game.StandardOutput.ReadToEnd().Split('\n');
		Assert.True(game.WaitForExit(60000));
		Assert.Equal(137, game.ExitCode);	// killed by the game itself, before the second screen
		// Each label appears exactly once, so only the first screen command printed anything.
		Assert.Single(lines, l => l == "UIRoot/MessageWindow/messageWindowPrefab(Clone)/Message-Label: Are your sure to quit game?");
		Assert.Single(lines, l => l == "UIRoot/MainView/Top/Coins-Label: 200");
	}
}
