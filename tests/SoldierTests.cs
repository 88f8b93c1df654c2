/*
 * Checks enemy soldiers: taking bullet damage and shooting back, death and explosion cleanup,
 * waking on sight, choosing a base or the player, and spawning. Until steps 0.02 s at most 200
 * times, about 4 s, and returns quietly on timeout, leaving the asserts to fail.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoldierTests {
	static void Until(System.Func<bool> done) {
		for (int i = 0; i < 200 && !done(); i++) Play.Wait(0.02f);
	}

	[Fact]
	public void BulletsTakeTenLifeLeaveAHoleAndFlashThePlayer() {
		GameObject player = Play.Valley();
		SoldierScript soldier = GameObject.FindGameObjectWithTag("soldier").GetComponent<SoldierScript>();
		// Placed at z 12, the soldier is in the player's line of fire.
		soldier.transform.position = new Vector3(0, 0.5f, 12);
		Program.Run("hold", "Fire1");
		Until(() => soldier.getLife() < 45);
		// The soldier starts at 45 and one bullet takes 10.
		Assert.Equal(35, soldier.getLife());
		// The hole is added as the soldier's last child.
		Assert.Equal("BulletHole", soldier.transform.Cast<Transform>().Last().name);
		Assert.NotNull(GameObject.Find("Explosion"));
		Program.Run("release", "Fire1");
		// After the player stops firing, the soldier shoots back: 100 to 90, and the damage
		// overlay is faint but present.
		Until(() => player.GetComponent<SoldierScript>().getLife() < 100);
		Assert.Equal(90, player.GetComponent<SoldierScript>().getLife());
		Assert.InRange(GameObject.FindGameObjectWithTag("takedamageeffect").GetComponent<CanvasRenderer>().GetAlpha(), 0, 0.3f);
	}

	[Fact]
	public void SoldierAtNoLifeExplodesAndExplosionGoes() {
		Play.Valley();
		GameObject soldier = GameObject.FindGameObjectWithTag("soldier");
		// 45 is a soldier's full life, so it is destroyed on the next frame, leaving a single
		// untagged explosion that is gone by 1.1 s.
		soldier.GetComponent<SoldierScript>().loseLife(45);
		Play.Wait(0.02f);
		Assert.True(!soldier);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Explosion");
		Play.Wait(1.1f);
		Assert.Null(GameObject.Find("Explosion"));
		GameObject particles = new GameObject("Particles");
		particles.AddComponent<ParticleSystem>().duration = 0.5f;
		particles.AddComponent<ParticleScript>();
		// With a 0.5 s duration the object still exists at 2.4 s and is gone by 2.6 s.
		Play.Wait(2.4f);
		Assert.True(particles);
		Play.Wait(0.2f);
		Assert.True(!particles);
	}

	[Fact]
	public void PassiveSoldierWaitsUntilItSeesABodyThenMovesAndFires() {
		GameObject player = Play.Valley();
		GameObject soldier = GameObject.FindGameObjectWithTag("soldier");
		Play.Wait(1);
		// Without seeing anyone, the soldier holds its z of 56.
		Assert.Equal(56, soldier.transform.position.z);
		// At z 38 the player is in view, so the soldier moves toward it and its gunfire sound
		// plays.
		player.transform.position = new Vector3(0, 0.5f, 38);
		Play.Wait(0.5f);
		Assert.True(soldier.transform.position.z < 55);
		Assert.True(soldier.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SoldierGoesForAnEnemyBaseOnlyWhenMoreThan5Nearer() {
		Play.Valley();
		GameObject prefab = GameObject.Find("Spawner").GetComponent<Spawner>().soldierPrefab;
		// This soldier heads for a base with stopping distance 1, moving +z. The other one goes
		// for the player with stopping distance 10, moving −z.
		GameObject toBase = (GameObject)Object.Instantiate(prefab, new Vector3(10, 0.5f, 15), Quaternion.identity);
		GameObject toPlayer = (GameObject)Object.Instantiate(prefab, new Vector3(-6, 0.5f, 12), Quaternion.identity);
		Play.Wait(0.5f);
		Assert.Equal(1, toBase.GetComponent<NavMeshAgent>().stoppingDistance);
		Assert.True(toBase.transform.position.z > 15);
		Assert.Equal(10, toPlayer.GetComponent<NavMeshAgent>().stoppingDistance);
		Assert.True(toPlayer.transform.position.z < 12);
	}

	[Fact]
	public void BasesOfAFactionAndSpawnersSpawnSoldiers() {
		Play.Valley();
		// The spawner adds one soldier after 1 s and then destroys itself.
		GameObject.Find("Spawner").GetComponent<Spawner>().spawnAfter = 1;
		Play.Wait(1.1f);
		Assert.Equal(2, Play.Count("soldier"));
		Assert.Null(GameObject.Find("Spawner"));
		// At 9.9 s there are still two soldiers. By 10.1 s a base has added a third, and every
		// soldier is red.
		Play.Wait(8.8f);
		Assert.Equal(2, Play.Count("soldier"));
		Play.Wait(0.2f);
		Assert.Equal(3, Play.Count("soldier"));
		Assert.All(GameObject.FindGameObjectsWithTag("soldier"), s => Assert.Equal("red", s.GetComponent<FactionObject>().getFactionName()));
	}
}
