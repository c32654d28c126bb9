/*
 * Checks the Soldier through the log and the scene: firing at the player in range, turning and
 * running, line of sight, bursts, reloading, and what death, pause and the Global flags do. Each
 * test starts a fresh game at the Demo level and places the soldier with move commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoldierTests {
	static EnemyController Soldier() {
		Game.Start();
		Game.ToDemo();
		return Game.Find<EnemyController>("Soldier");
	}

	/// <summary>
	/// Counts the Instantiate log lines, so a bullet that was made and later destroyed still
	/// counts.
	/// </summary>
	static int Bullets => Game.Count("Made Bullet(Clone)");

	[Fact]
	public void FiresBulletsAtThePlayerWithinAttackDistance() {
		Soldier();
		// At (0, 0, 20) the soldier is 20 from the player at the origin. Half a second is 25
		// frames.
		Game.Do("move Soldier 0 0 20", "wait 0.5");
		Assert.Contains("Soldier plays fire", Engine.lines);
		Assert.Equal(3, Bullets);
		Vector3 velocity = Engine.scene.First(o => o.name == "Bullet(Clone)").GetComponent<Rigidbody>().velocity;
		// The velocity points from the soldier straight at the origin, along -z.
		Assert.Equal("(0.0, 0.0, -100.0)", velocity.ToString());
		Game.Do("wait 2.5");
		// Fewer clones are left in the scene than were made, so some have been destroyed.
		Assert.True(Engine.scene.Count(o => o.name == "Bullet(Clone)") < Bullets);
	}

	[Fact]
	public void IdlesOutOfRangeTurnsOnlyItsYawInRangeAndRunsWhenSet() {
		EnemyController enemy = Soldier();
		Assert.Equal("idle", enemy.animation.playing);
		Assert.Equal(1, Game.Count("Spark"));
		Game.Do("move Soldier 20 5 -30", "wait 1");
		Vector3 turn = enemy.transform.eulerAngles;
		// The player lies along (-20, -5, 30) from (20, 5, -30). Its yaw is atan2(-20, 30) =
		// -33.7, wrapped to 326.3, and the pitch stays 0 although the player is 5 lower.
		Assert.Equal(326.3, turn.y, 0.5);
		Assert.Equal(0, turn.x, 0.01);
		enemy.runTowrdsPlayer = true;
		Game.Do("wait 0.5");
		Assert.Equal("run", enemy.animation.playing);
		// The starting distance is √1325 ≈ 36.4, so under 35.5 means the soldier has run closer.
		Assert.True(enemy.transform.position.magnitude < 35.5f);
		Game.Do("wait 24");
		Assert.Equal(2, Game.Count("Spark"));
	}

	[Fact]
	public void WallInTheLineOfFireStopsFiring() {
		Soldier();
		// The Wall, of radius 2, now sits at z = 10, between the soldier at z = 20 and the player.
		Game.Do("move Wall 0 0 10", "move Soldier 0 0 20", "wait 1");
		Assert.Equal(0, Bullets);
	}

	[Fact]
	public void PausesAfterFifteenShots() {
		Soldier();
		Game.Do("move Soldier 0 0 20", "wait 3.5");
		Assert.Equal(15, Bullets);
		Game.Do("wait 1");
		Assert.Equal(15, Bullets);
		Game.Do("wait 4.5");
		Assert.True(Bullets > 15);
	}

	[Fact]
	public void EmptyMagazineReloadsAFullOneThenWhatIsLeft() {
		EnemyController enemy = Soldier();
		enemy.currentBulletsInMagazine = 1;
		enemy.totalBullets = 45;
		Game.Do("move Soldier 0 0 20", "wait 1");
		Assert.Equal(1, Bullets);
		Assert.Equal("reload", enemy.animation.playing);
		// An empty magazine with 45 left refills to 30, leaving 45 - 30 = 15.
		Assert.Equal((30, 15), (enemy.currentBulletsInMagazine, enemy.totalBullets));
		Game.Do("wait 1.5");
		Assert.True(Bullets > 1);
		enemy.currentBulletsInMagazine = 0;
		Game.Do("wait 0.5");
		// With only 15 left, the magazine gets those 15 and nothing remains.
		Assert.Equal((15, 0), (enemy.currentBulletsInMagazine, enemy.totalBullets));
	}

	[Fact]
	public void DeadDoesNothingAndPausedIdles() {
		EnemyController enemy = Soldier();
		enemy.status.hp = 0;
		Game.Do("move Soldier 0 0 20", "wait 0.5");
		Assert.Equal(0, Bullets);
		enemy.status.hp = 100;
		Global.isPause = true;
		Game.Do("wait 0.5");
		Assert.Equal(0, Bullets);
		Assert.Equal("idle", enemy.animation.playing);
	}

	[Theory]
	[InlineData("isPause")]
	[InlineData("attack")]
	[InlineData("isSucess")]
	public void EnemyFireHidesWhileAFlagHoldsUnlessDead(string flag) {
		Soldier();
		GameObject fire = GameObject.Find("EnemyFire");
		// Sets the static Global flag named by the test through reflection.
		typeof(Global).GetField(flag).SetValue(null, true);
		Game.Do("wait 0.02");
		Assert.False(fire.activeSelf);
		typeof(Global).GetField(flag).SetValue(null, false);
		Game.Do("wait 0.02");
		Assert.True(fire.activeSelf);
		Game.Find<Status>("Soldier").hp = 0;
		typeof(Global).GetField(flag).SetValue(null, true);
		Game.Do("wait 0.02");
		Assert.True(fire.activeSelf);
	}
}
