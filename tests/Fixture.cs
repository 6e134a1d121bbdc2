using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test class gets a fresh engine and its own PlayerPrefs folder.</summary>
public abstract class GameTest : IDisposable {
	protected readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Engine.Reset();
		PlayerPrefs.Folder = prefsFolder;
	}

	public void Dispose() {
		Engine.Reset();
		if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
	}
}
