/*
 * Checks the level picker against stored progress in PlayerPrefs.txt: which level it opens on, the
 * lock and the missing Play button above the unlocked level, and the arrows' click sound. It also
 * checks that Play stores the chosen level and loads Demo, and that the back button or Escape
 * returns to the menu.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelMenuTests {
	/// <summary>
	/// Taps the menu point that loads LevelMenu, then waits two frames: one for the load and one
	/// for the picker's Start.
	/// </summary>
	static void Open(string prefs) {
		Game.Start(prefs);
		Game.Do("tap 200 280", "wait 0.04");
	}

	[Fact]
	public void OpensOnTheStoredLevelAndPlayStoresItAndLoadsDemo() {
		Open("unlockLevel=3");
		// The level image is centred on the 800 by 480 screen: 320 + 160 / 2 = 400 and 144 + 192 /
		// 2 = 240.
		Assert.Contains("level3 (320, 144, 160, 192)", Engine.drawn);
		Game.Do("tap 400 370", "wait 0.02");
		Assert.Contains("Activity indicator started", Engine.lines);
		Assert.Contains("selectedLevel=3", File.ReadAllLines("PlayerPrefs.txt"));
		Assert.Contains("Loaded level 2 Demo", Engine.lines);
	}

	[Theory]
	[InlineData("", "level1", "button previous")]
	[InlineData("unlockLevel=12", "level10", "button next")]
	public void OpensOnOneWithoutProgressAndAtMostTenWithNoArrowPastTheEnd(string prefs, string level, string arrow) {
		Open(prefs);
		Assert.Contains(level + " (320, 144, 160, 192)", Engine.drawn);
		Assert.DoesNotContain(Engine.drawn, d => d.StartsWith(arrow));
	}

	[Fact]
	public void LevelAboveTheStoredOneShowsTheLockAndCannotBePlayed() {
		Open("unlockLevel=3");
		Game.Do("tap 560 230", "wait 0.02");
		Assert.Contains("lock (344, 163.2, 120, 144)", Engine.drawn);
		Assert.DoesNotContain(Engine.drawn, d => d.StartsWith("button play"));
		Game.Do("tap 400 370", "wait 0.02");
		Assert.DoesNotContain("Loaded level 2 Demo", Engine.lines);
	}

	[Fact]
	public void ArrowsClickOnlyWhenSoundIsOn() {
		Open("SoundOn=False\nunlockLevel=2");
		Game.Do("tap 200 230");
		Assert.Equal(0, Game.Count("Sound click"));
		Open("unlockLevel=2");
		Game.Do("tap 200 230");
		Assert.Equal(1, Game.Count("Sound click"));
	}

	[Theory]
	[InlineData("tap 100 60")]
	[InlineData("key Escape")]
	public void BackReturnsToTheMenu(string command) {
		Open("");
		Game.Do(command, "wait 0.02");
		Assert.Contains("Activity indicator started", Engine.lines);
		// One Menu load comes from Game.Start and the second from going back.
		Assert.Equal(2, Game.Count("Loaded level 0 Menu"));
	}
}
