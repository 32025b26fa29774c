/*
 * Each test starts a fresh scene with Play, presses HUD weapon buttons or sends collision messages
 * directly, and advances time with Run or single Engine.Frame steps. Counts of spawned bullets,
 * missiles and effects then show fire rate, cooldown, targeting and cleanup. FireOutOfSight is
 * shared setup for the unguided-missile cases.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : PlayTest
{
	[Fact]
	public void HeldFireSendsAVolleyEveryFifthOfASecondWithFlashAndSound()
	{
		PlayAreaScene scene = Play();
		scene.Hud.Fire_Button();
		// Half a second of held fire yields three bullets, which matches shots at 0, 0.2 and 0.4
		// s.
		Run(0.5f);
		Assert.Equal(3, Count("Bullet"));
		Assert.Equal(1, Count("Muzzle"));
		Assert.True(scene.Sound.Fire_Sound.isPlaying);
		scene.Hud.Fire_Off();
		Run(1);
		Assert.Equal(3, Count("Bullet"));
		// The bullets still alive one second after release are gone within the next second.
		Run(1);
		Assert.Equal(0, Count("Bullet"));
	}

	[Fact]
	public void GuidedMissilesReachTheVisibleOpponentAndExplode()
	{
		PlayAreaScene scene = Play();
		scene.Hud.Fire_Missile();
		Assert.Equal(2, Count("Missile"));
		Assert.True(scene.Sound.missle_Sound.isPlaying);
		Assert.Same(scene.Opponent, Object.FindObjectOfType<MissileShoot>().Target_AI);
		Run(2.5f);
		Assert.Equal(0, Count("Missile"));
		Assert.True(scene.Sound.Expode_Sound.isPlaying);
		Assert.True(scene.Opponent.GetComponent<Rigidbody>().velocity.magnitude > 0);
		Assert.Equal(Vector3.zero, Body(scene).velocity);
	}

	[Fact]
	public void AnOpponentThatComesBackAfterOneIsDestroyedIsTargetedAgain()
	{
		PlayAreaScene scene = Play();
		// After the opponent is destroyed, a new object tagged AI_R with a renderer must be picked
		// up as the target within 0.4 s.
		Object.Destroy(scene.Opponent);
		Run(0.5f);
		GameObject respawned = new GameObject("AI") { tag = "AI_R" };
		respawned.AddComponent<MeshRenderer>();
		Run(0.4f);
		scene.Hud.Fire_Missile();
		Assert.Same(respawned, Object.FindObjectOfType<MissileShoot>().Target_AI);
	}

	/// <summary>
	/// Hides the opponent's renderer and lets one frame pass before firing, so the launcher sees no
	/// visible target.
	/// </summary>
	static PlayAreaScene FireOutOfSight()
	{
		PlayAreaScene scene = Play();
		scene.Opponent.GetComponent<MeshRenderer>().isVisible = false;
		Engine.Frame(0.02f);
		scene.Hud.Fire_Missile();
		return scene;
	}

	[Fact]
	public void WithTheOpponentOutOfSightMissilesFlyUnguidedAtMostEveryOnePointThreeSeconds()
	{
		PlayAreaScene scene = FireOutOfSight();
		// An immediate second press is ignored while the pair is cooling down.
		scene.Hud.Fire_Missile();
		Assert.Equal(2, Count("Missile"));
		MissileShoot missile = Object.FindObjectOfType<MissileShoot>();
		Assert.Null(missile.Target_AI);
		Assert.Equal(CollisionDetectionMode.Continuous, missile.GetComponent<Rigidbody>().collisionDetectionMode);
		Run(0.2f);
		Assert.True(missile.transform.position.z > 10);
		// At 1.3 s after the first launch another press adds a second pair.
		Run(1.1f);
		scene.Hud.Fire_Missile();
		Assert.Equal(4, Count("Missile"));
	}

	[Fact]
	public void AMissileExplodesOnItsFirstCollision()
	{
		FireOutOfSight();
		MissileShoot missile = Object.FindObjectOfType<MissileShoot>();
		// Two collisions in the same frame must still produce only one explosion.
		missile.gameObject.SendMessage("OnCollisionEnter", null);
		missile.gameObject.SendMessage("OnCollisionEnter", null);
		Engine.Frame(0.02f);
		Assert.Equal(1, Count("Explosion"));
		Assert.False(missile);
		Run(5);
		Assert.Equal(0, Count("Missile") + Count("Explosion"));
	}

	/// <summary>
	/// Road and untagged surfaces leave a Rock effect, UserCar leaves Meatal, and Water leaves
	/// none.
	/// </summary>
	[Theory]
	[InlineData("Road", "Rock")]
	[InlineData("Untagged", "Rock")]
	[InlineData("UserCar", "Meatal")]
	[InlineData("Water", null)]
	public void BulletLeavesTheEffectOfWhatItHits(string tag, string effect)
	{
		PlayAreaScene scene = Play();
		Drive(scene).Fire.Fire_Bullet();
		Bullet bullet = Object.FindObjectOfType<Bullet>();
		Collider wall = new GameObject("Wall") { tag = tag }.AddComponent<Collider>();
		bullet.gameObject.SendMessage("OnCollisionEnter", new Collision(wall, new[] { new ContactPoint(Vector3.zero, Vector3.up, bullet.GetComponent<Collider>()) }));
		Engine.Frame(0.02f);
		Assert.False(bullet);
		Assert.Equal(effect == "Rock" ? 1 : 0, Count("Rock"));
		Assert.Equal(effect == "Meatal" ? 1 : 0, Count("Meatal"));
	}
}
