/*
 * Checks the two paths Play takes from the splash screen. With first launch disabled, it opens the
 * main view (view 1) with the map panel and its stage buttons, and no game view. On a first launch
 * it goes straight into stage 1 in the game view (view 2) and clears the first-launch flag.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void TheGameComesUpOnTheMainViewWithTheMapAndItsStageButtons() {
		StartGame();
		Assert.Equal(13, UIManager.GetInstance().CurrentView());
		StageManager.GetInstance().DisableFirstLaunch();
		Click("UIRoot/SplashView/Play-Button");

		Assert.Empty(Engine.Errors);
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.True(GameObject.Find("UIRoot/MainView").activeInHierarchy);
		GameObject map = GameObject.Find("UIRoot/MainView/Map/MapPanel");
		Assert.Same(map.GetComponent<MapPanel>(), MapPanel.GetInstance());
		GameObject stage1 = map.transform.Find("AAATempO/Stage1").gameObject;
		Assert.True(stage1.activeInHierarchy);
		// MapPanel's stage-1 object is the same child found by path, and its label reads 1.
		Assert.Same(stage1, MapPanel.GetInstance().GetStageObject(1));
		Assert.Equal("1", stage1.transform.Find("stageLabel").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("UIRoot/GameView"));
	}

	[Fact]
	public void AFirstLaunchGoesStraightIntoTheFirstStage() {
		StartGame();
		Click("UIRoot/SplashView/Play-Button");
		Assert.Equal(2, UIManager.GetInstance().CurrentView());
		Assert.Equal(1, UserManager.GetInstance().Stage);
		Assert.False(StageManager.GetInstance().IsFirstLaunch());
		Assert.Empty(Engine.Errors);
	}
}
