/*
 * xUnit tests that drive the Unity scene Level0 through helpers inherited from Play: Load opens
 * the scene and runs a list of step strings, Do runs further steps such as wait, touch, leave and
 * press, O and C look up objects and components by name, and Text reads a label. Each test
 * arranges state, advances time or contacts, then asserts positions, scales, hitpoints, animator
 * states or spawned clones.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class WorldTests : Play {
	
	[Fact]
	public void Enemy2PatrolsAndEnemy1ChasesAndFacesThePlayer(){
		Load("Level0");
		O("Player").transform.position = new Vector3(10, 0, 0);
		// Starting at -5 and keeping the maximum over 250 steps of 0.02 s (5 s in all) gives the
		// rightmost x Enemy2 reached, which must be exactly -1.
		float furthest = -5;
		for(int i = 0; i < 250; i++){
			Do("wait 0.02");
			furthest = System.Math.Max(furthest, O("Enemy2").transform.position.x);
		}
		Assert.Equal(-1, furthest);
		// The sign of localScale.x is read as the facing direction.
		Assert.Equal(1, O("Enemy2").transform.localScale.x);
		Assert.True(O("Enemy2").transform.position.x < -1);
		Assert.True(O("Enemy1").transform.position.x > 5);
		Assert.Equal(-1, O("Enemy1").transform.localScale.x);
	}
	
	[Theory]
	[InlineData(0, 2, 90)]
	[InlineData(1, 2, 94)]
	[InlineData(2, 1, 94)]
	public void WeaponHitsCostEnemyHpHealAndBlockForAMoment(int weapon, int hitpoints, int hp){
		// Set before Load so the chosen weapon is in place when the scene starts; the rows pair
		// weapons 0 and 1 with 2 hitpoints left and weapon 2 with 1.
		PlayerPrefs.SetInt("WEAPON", weapon);
		Load("Level0", "touch Player Enemy1", "leave Player Enemy1", "wait 0.1", "press k", "touch WeaponTrigger Enemy1", "touch WeaponTrigger Enemy1");
		Assert.Equal(hitpoints, C<EnemyController>("Enemy1").hitpoints);
		Assert.Equal(hp, PlayerController.instance.hp);
		Assert.Equal("DAMAGED", C<Animator>("Enemy1").state);
		// The enemy must be back to NORMAL within 0.26 s.
		Do("wait 0.26");
		Assert.Equal("NORMAL", C<Animator>("Enemy1").state);
	}
	
	[Fact]
	public void AKilledEnemyLeavesItsDropAndTheEffect(){
		PlayerPrefs.SetInt("WEAPON", 2);
		Load("Level0", "press k", "touch WeaponTrigger Enemy2");
		Assert.Null(O("Enemy2"));
		Assert.NotNull(O("Crystal(Clone)"));
		Assert.NotNull(O("Explosion(Clone)"));
	}
	
	[Fact]
	public void TouchingThePlayerKnocksTheEnemyBackAndStopsItsChase(){
		Load("Level0", "touch Player Enemy1");
		Assert.Equal(3, C<Rigidbody2D>("Enemy1").velocity.x);
		float x = O("Enemy1").transform.position.x;
		// After 2.9 s the enemy has not moved; by 5.9 s it has moved left again.
		Do("wait 2.9");
		Assert.Equal(x, O("Enemy1").transform.position.x);
		Do("wait 3");
		Assert.True(O("Enemy1").transform.position.x < x);
		// Once the AI has restarted itself, it still reads as running, so a later contact starts no second loop.
		Do("wait 4");
		Assert.True((bool)typeof(EnemyController).GetField("AIactive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(C<EnemyController>("Enemy1")));
	}
	
	[Fact]
	public void BoxBreaksIntoACrystalThatCanBeCollected(){
		Load("Level0", "touch WeaponTrigger Box", "press k", "touch WeaponTrigger Box", "touch WeaponTrigger Box");
		Assert.Equal(1, C<ObjectScript>("Box").hitpoints);
		Do("touch WeaponTrigger Box");
		Assert.Null(O("Box"));
		// Captured before pickup, because O no longer finds the explosion afterwards while its
		// sound still plays.
		GameObject effect = O("Explosion(Clone)");
		Do("touch Player Crystal(Clone)");
		Assert.True(effect.GetComponent<AudioSource>().isPlaying);
		Assert.Null(O("Explosion(Clone)"));
		Assert.Null(O("Crystal(Clone)"));
		Assert.Equal("1", Text("CrystalCount"));
	}
	
	[Fact]
	public void CameraFollowsWithItsOffsetAndFitsItsColliderToTheView(){
		Load("Level0");
		O("Player").transform.position = new Vector3(5, 0, 0);
		Do("wait 5");
		Assert.Equal(5, O("Camera").transform.position.x, 1);
		Assert.Equal(1, O("Camera").transform.position.y, 1);
		Assert.Equal(-10, O("Camera").transform.position.z);
		// The width is the height times the 800 by 480 aspect ratio, 10 × 800 / 480 ≈ 16.667.
		Assert.Equal(10 * 800 / 480f, C<BoxCollider2D>("Camera").size.x, 3);
		Assert.Equal(10, C<BoxCollider2D>("Camera").size.y);
	}
}
