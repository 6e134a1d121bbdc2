using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test class gets a fresh engine and its own PlayerPrefs folder.</summary>
public abstract class GameTest : IDisposable {
	/// <summary>
	/// xUnit builds one instance per test, so each test gets a new Guid folder and never reads
	/// another test's saved prefs.
	/// </summary>
	protected readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Engine.Reset();
		PlayerPrefs.Folder = prefsFolder;
		NewSession();
		// Emptied so a test that checks OpenedURLs.Last() or Count sees only the URLs it opened.
		Application.OpenedURLs.Clear();
	}

	/// <summary>A new session: the plain singletons and the billing events outlive a scene in this process, the game builds them anew.</summary>
	protected static void NewSession() {
		foreach (Type t in new[] { typeof(UserManager), typeof(SettingManager), typeof(StageManager), typeof(IAPConnection) })
			t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GoogleIABManager.purchaseSucceededEvent = null;
		GoogleIABManager.purchaseFailedEvent = null;
	}

	/// <summary>The text of the label at a path.</summary>
	protected static string Text(string path) => GameObject.Find(path).GetComponent<UILabel>().text;

	/// <summary>The game from its start class, as far as its splash view.</summary>
	protected static void StartGame() {
		GameScene.Load();
		Engine.Frames(30);
	}

	/// <summary>A tap on the object at a path, then frames enough for its windows to settle.</summary>
	protected static void Click(string path, int frames = 60) {
		GameObject go = GameObject.Find(path);
		// GameObject.Find sees only active objects, so a hidden button fails here with its path
		// rather than later.
		Assert.True(go != null, "no active object at " + path);
		Engine.Click(go);
		Engine.Frames(frames);
	}

	/// <summary>The game started by a returning player: the splash's Play button leads to the map.</summary>
	protected static void StartOnMap() {
		StartGame();
		StageManager.GetInstance().DisableFirstLaunch();
		Click("UIRoot/SplashView/Play-Button");
	}

	// no script of the game threw on the way (Unity would log it and go on, as the loop does)
	public void Dispose() {
		var errors = Engine.Errors.ToArray();
		Engine.Reset();
		if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
		// Asserted last, so the prefs folder is removed even when a script logged an error.
		Assert.Empty(errors);
	}
}
