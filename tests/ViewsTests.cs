/*
 * Covers saving and reloading the user record through DataManager, UIManager.ShowView switching
 * views, and LangManager's text table.
 */
using UnityEngine;
using Xunit;

public class ViewsTests : GameTest {
	[Fact]
	public void TheUserRecordSavedThroughDataManagerIsReadBackAfterARestart() {
		UserManager.GetInstance().Stage = 7;
		UserManager.GetInstance().Plus2Min = true;
		// The record is already saved right after the two setters, before any explicit save.
		Assert.Equal(29, DataManager.loadRecord("UserRecord").Length);

		// a new session: the prefs file read anew, the user built from it
		PlayerPrefs.Folder = prefsFolder;
		// The saved stage and flag come back together with the default 200 coins, 30 diamonds and
		// the default name.
		NewSession();
		UserManager user = UserManager.GetInstance();
		Assert.Equal(7, user.Stage);
		Assert.True(user.Plus2Min);
		Assert.Equal(200, user.Corns);
		Assert.Equal(30, user.Diamonds);
		Assert.Equal("HIGH SCORE", user.GetUserName());
	}

	[Fact]
	public void ShowViewActivatesOnlyTheViewAskedFor() {
		var ui = new GameObject("UIManager").AddComponent<UIManager>();
		// Only indexes 1, 5 and 13 get objects; the other slots stay null.
		ui.views = new GameObject[14];
		foreach (int v in new[] { 1, 5, 13 }) ui.views[v] = new GameObject("View" + v);

		UIManager.GetInstance().ShowView(13);
		Assert.Equal(13, UIManager.GetInstance().CurrentView());
		Assert.True(ui.views[13].activeInHierarchy);
		Assert.False(ui.views[1].activeInHierarchy);

		// MAIN_VIEW is index 1; showing it deactivates view 13 and leaves view 5 inactive.
		UIManager.GetInstance().ShowView((int)UIManager.VIEW_TYPE.MAIN_VIEW);
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.True(ui.views[1].activeInHierarchy);
		Assert.False(ui.views[5].activeInHierarchy);
		Assert.False(ui.views[13].activeInHierarchy);
	}

	[Fact]
	public void TheTextsLoadWithTheComboTextAndEveryTip() {
		Assert.Equal("Combo ", LangManager.GetInstance().GetString(41));
		// Every id from the first tip to the last, both ends included, must give a non-empty
		// string.
		for (int i = LangManager.STR_ID_GAME_TIP_START; i <= LangManager.STR_ID_GAME_TIP_END; i++) {
			Assert.NotEqual("", LangManager.GetInstance().GetString(i));
		}
	}
}
