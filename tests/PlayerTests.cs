/*
 * Checks player control in Valley: axis pushes relative to the camera yaw with a speed cap and
 * damping, and mouse orbit with pitch limits and wall pull-in. It also covers firing, the health
 * kit, the kill zone and hover height.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests {
	[Fact]
	public void AxesPushAlongAndAcrossTheCameraYawCappedAndDamped() {
		GameObject player = Play.Valley();
		Rigidbody body = player.GetComponent<Rigidbody>();
		Program.Run("axis", "Vertical 1");
		Play.Wait(2);
		// Capped at 8 and damped by 1.03, then pushed by this step's force (1000 x 0.02 x 0.02).
		Assert.Equal(8 / 1.03f + 0.4f, body.velocity.z, 3);
		Assert.Equal(0, body.velocity.x, 3);
		Program.Run("axis", "Vertical 0");
		// With no input a step only damps: 8 / 1.03 ≈ 7.767, and one more 0.02 s step gives about
		// 7.541.
		Assert.Equal(8 / 1.03f, body.velocity.z, 3);
		Play.Wait(0.02f);
		Assert.Equal(8 / 1.03f / 1.03f, body.velocity.z, 3);
		body.velocity = new Vector3(0, 0, 0);
		// Mouse X 18 turns the yaw to 90, so Horizontal -1 pushes along +z with the same capped
		// speed and no x.
		Program.Run("axis", "Mouse X 18");
		Program.Run("axis", "Mouse X 0");
		Program.Run("axis", "Horizontal -1");
		Play.Wait(2);
		Assert.Equal(0, body.velocity.x, 3);
		Assert.Equal(8 / 1.03f + 0.4f, body.velocity.z, 3);
	}

	[Fact]
	public void MouseTurnsTheOrbitWithinPitchLimitsAndWallsPullItIn() {
		GameObject player = Play.Valley();
		Transform cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		Vector3 target = player.transform.position + new Vector3(0, 2, 0);
		// Extreme values are held at the pitch limits of 20 and -40.
		Program.Run("axis", "Mouse Y -100");
		Assert.Equal(4.343f, (cam.position - target).y, 2); // pitch 20: 9.95 sin 20 + cos 20
		Program.Run("axis", "Mouse Y 100");
		Assert.Equal(-5.630f, (cam.position - target).y, 2); // pitch -40: cos 40 - 9.95 sin 40
		// These bring pitch back to 0 and yaw to 90, so the camera sits 9.95 behind along -x and 1
		// up.
		Program.Run("axis", "Mouse Y -8");
		Program.Run("axis", "Mouse Y 0");
		Program.Run("axis", "Mouse X 18");
		Program.Run("axis", "Mouse X 0");
		Assert.Equal(new Vector3(-9.95f, 1, 0).ToString(), (cam.position - target).ToString());
		Assert.Equal(90, player.transform.rotation.eulerAngles.y, 2);
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<Collider>().size = new Vector3(1, 20, 20);
		// The wall's near face is 3.5 from the target along x. The camera stops on that face along
		// its ray, at 3.5 × 10 / 9.95 ≈ 3.518.
		wall.transform.position = target + new Vector3(-4, 0, 0);
		Play.Wait(0.02f);
		Assert.Equal(3.5f / 0.995f, Vector3.Distance(cam.position, target), 2);
	}

	[Fact]
	public void FireShootsAtTheAimPointEvery03Seconds() {
		GameObject player = Play.Valley();
		player.transform.position = new Vector3(10, 0.5f, 0); // out of line with the neutral base
		Program.Run("hold", "Fire1");
		// Holding fire shoots at once, angled down toward the aim point.
		Assert.True(GameObject.FindGameObjectWithTag("bullet").transform.forward.y < -0.01f);
		Play.Wait(0.7f);
		// Holes become children of the ground they hit.
		Assert.Equal(2, GameObject.Find("Ground").transform.Cast<Transform>().Count(t => t.name == "BulletHole"));
		Assert.NotNull(GameObject.Find("Explosion"));
	}

	[Fact]
	public void HealthKitHealsCappedKillZoneKillsKitSpinsAndHoverHolds() {
		GameObject player = Play.Valley();
		Assert.NotEqual(0, GameObject.Find("HealthKit").transform.rotation.eulerAngles.y);
		SoldierScript life = player.GetComponent<SoldierScript>();
		life.setLife(80);
		// Touching the kit heals 80 to 95 and removes the kit with an explosion.
		player.transform.position = new Vector3(4, 1.5f, 8);
		Play.Wait(0.04f);
		Assert.Equal(95, life.getLife());
		Assert.Null(GameObject.Find("HealthKit"));
		Assert.NotNull(GameObject.Find("Explosion"));
		// A negative loss heals, but 95 + 15 stops at 100.
		life.loseLife(-15);
		Assert.Equal(100, life.getLife());
		Play.Wait(1);
		Assert.Equal(0.5f, player.transform.position.y, 1);
		// Below the kill zone the player object is destroyed, which Unity's bool test reads as
		// false.
		player.transform.position = new Vector3(0, -29, 0);
		Play.Wait(0.04f);
		Assert.True(!player);
	}
}
