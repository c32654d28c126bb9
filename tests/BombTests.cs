/*
 * Plays the Demo level and checks from the log that bombs blast at the three generate points, each
 * with the sound, and that none blast when the level begins paused.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BombTests {
	[Fact]
	public void BlastsAtOnceAndEveryFiveSecondsAtTheFirstThreePointsWithSound() {
		Game.Start();
		Game.ToDemo();
		Game.Do("wait 11");
		string[] blasts = Engine.lines.Where(l => l.StartsWith("Made Blast(Clone)")).ToArray();
		Assert.Equal(3, blasts.Length);
		Assert.All(blasts, b => Assert.Contains(b, new[] { "Made Blast(Clone) at (-20.0, 0.0, 20.0)", "Made Blast(Clone) at (20.0, 0.0, 20.0)", "Made Blast(Clone) at (0.0, 0.0, -20.0)" }));
		Assert.Equal(3, Game.Count("Sound blast on BombSound"));
	}

	[Fact]
	public void NoBlastWhenTheLevelStartsPaused() {
		Game.Start();
		// The pause flag is set after Game.Start clears it and before the Demo level is loaded, so
		// it already holds on the level's first frame.
		Global.isPause = true;
		Game.ToDemo();
		Game.Do("wait 6");
		Assert.Contains("paused !!!!", Engine.lines);
		Assert.Equal(0, Game.Count("Made Blast"));
	}
}
