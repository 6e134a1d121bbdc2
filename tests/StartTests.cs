using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void TheGameComesUpOnTheMainViewWithTheMapAndItsStageButtons() {
		GameScene.Load();
		Engine.Frames(30);

		Assert.Empty(Engine.Errors);
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.True(GameObject.Find("UIRoot/MainView").activeInHierarchy);
		GameObject map = GameObject.Find("UIRoot/MainView/Map/MapPanel");
		Assert.Same(map.GetComponent<MapPanel>(), MapPanel.GetInstance());
		GameObject stage1 = map.transform.Find("AAATempO/Stage1").gameObject;
		Assert.True(stage1.activeInHierarchy);
		Assert.Same(stage1, MapPanel.GetInstance().GetStageObject(1));
		Assert.Equal("1", stage1.transform.Find("stageLabel").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("UIRoot/GameView"));
	}
}
