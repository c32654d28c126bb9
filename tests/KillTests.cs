/*
 * Checks what the Animal does when its trigger meets another collider. With the attack-tagged zone
 * it stops patrolling, faces the zone, plays an attack clip, draws a full-screen effect and hides
 * the gun and the enemy fire. Another tag, or zero hp, changes none of this.
 */
using UnityEngine;
using Xunit;

public class KillTests {
	static GameObject Animal() {
		Game.Start();
		Game.ToDemo();
		return GameObject.Find("Animal");
	}

	[Fact]
	public void AttackZoneInTheTriggerStartsTheKillSequence() {
		GameObject animal = Animal();
		GameObject gun = GameObject.Find("Gun1"), fire = GameObject.Find("EnemyFire");
		// At (2, 0, 2) the Animal is 2.8 from the AttackZone at the origin, within the radii 2 +
		// 3, so its trigger fires. 225 is the yaw that faces the origin from there.
		Game.Do("move Animal 2 0 2", "wait 0.04");
		Assert.Contains("attack", Engine.lines);
		Assert.False(animal.GetComponent<PatrolBehavior>().enabled);
		Assert.Equal(225, animal.transform.eulerAngles.y, 0.5);
		Assert.Contains(animal.GetComponent<Animation>().playing, new[] { "bite", "claw" });
		Assert.Contains("kill-screen-effect (0, 0, 800, 480)", Engine.drawn);
		Assert.False(gun.activeSelf);
		Assert.False(fire.activeSelf);
	}

	[Fact]
	public void AnotherTagOrADeadAnimalChangesNothing() {
		GameObject animal = Animal();
		// At (100, 0, 3) it is 3 from the Untagged Wall, within the radii 2 + 2.
		Game.Do("move Animal 100 0 3", "wait 0.04");
		Assert.Contains("Untagged", Engine.lines);
		Assert.True(animal.GetComponent<PatrolBehavior>().enabled);
		animal.GetComponent<Status>().hp = 0;
		Game.Do("move Animal 2 0 2", "wait 0.04");
		Assert.Contains("attack", Engine.lines);
		Assert.True(animal.GetComponent<PatrolBehavior>().enabled);
		Assert.Empty(Engine.drawn);
		Assert.True(GameObject.Find("EnemyFire").activeSelf);
	}
}
