/*
 * Checks LifeManager's life count and regeneration. StartLives adds a fresh manager and runs one
 * frame before any count is read. The first test backdates the saved last-life time to trigger
 * regeneration. The second shows that a stage failure starts a grace period in which UseLife
 * leaves the count alone.
 */
using System;
using UnityEngine;
using Xunit;

public class LifeTests : GameTest {
	LifeManager StartLives() {
		var lives = new GameObject("LifeManager").AddComponent<LifeManager>();
		Engine.Frame();
		return lives;
	}

	[Fact]
	public void ALifeComesBackEveryThirtyMinutesUpToTheMaximum() {
		var lives = StartLives();
		Assert.Equal(10, lives.CurrentLives);
		lives.UseLife();
		lives.UseLife();
		Assert.Equal(8, lives.CurrentLives);

		// A time 31 minutes back covers one 30-minute period, so the 8 remaining lives become 9.
		PlayerPrefs.SetString("LastLifeTimeRecord", DateTime.Now.AddMinutes(-31).ToString());
		lives.ReadRecords();
		Assert.Equal(9, lives.CurrentLives);

		// A time 300 minutes back covers ten periods, far more than the one life missing, so the
		// count stops at the maximum of 10.
		PlayerPrefs.SetString("LastLifeTimeRecord", DateTime.Now.AddMinutes(-300).ToString());
		lives.ReadRecords();
		Assert.Equal(10, lives.CurrentLives);
		Assert.True(lives.LifeFull);
	}

	[Fact]
	public void NoLifeIsUsedWhileTheFirstFailureGraceRuns() {
		var lives = StartLives();
		lives.NotifyStageFailed();
		lives.UseLife();
		Assert.Equal(99, lives.CurrentLives);
		Assert.True(lives.IsFirstFailling());
	}
}
