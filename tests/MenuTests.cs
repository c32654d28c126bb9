/*
 * Checks the first scene. An ad is shown at start, and the buttons log settings, open one https
 * link and load LevelMenu. Escape opens an exit prompt that blocks the other buttons and whose
 * buttons cancel or quit.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void ShowsTheAdAndItsButtonsAnswer() {
		Game.Start();
		Assert.Contains("StartApp: ad shown", Engine.lines);
		Game.Do("tap 200 340", "tap 200 390", "tap 200 280", "wait 0.02");
		Assert.Contains("Settings...", Engine.lines);
		Assert.Equal(1, Game.Count("Open URL https://"));
		Assert.Contains("Loaded level 1 LevelMenu", Engine.lines);
	}

	[Fact]
	public void BackKeyOpensTheExitPromptWhoseCancelReturnsAndQuitEnds() {
		Game.Start();
		Game.Do("key Escape", "tap 200 280");
		Assert.Contains("exit-prompt (160, 112, 480, 288)", Engine.drawn);
		Assert.DoesNotContain("Loaded level 1 LevelMenu", Engine.lines);
		Game.Do("tap 520 280", "tap 200 340");
		Assert.Contains("Settings...", Engine.lines);
		Game.Do("key Escape", "tap 280 280");
		Assert.True(Engine.quit);
	}
}
