/*
 * Plays Level0 through typed commands and checks the player's movement, jumps, health, animation
 * and attacks. It reads the rigidbody, transform and animator, and the scripts' static instance
 * fields. Each command runs at least one 0.02 s frame, so wait 0.1 is five frames.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play {
	
	static Rigidbody2D Body {
		get { return C<Rigidbody2D>("Player"); }
	}
	
	[Fact]
	public void ButtonsFaceAndPushThePlayerHalfAsHardInTheAir(){
		Load("Level0", "touch Player Ground", "click Player OnMoveLeft", "wait 0.02");
		Assert.True(O("Player").transform.localScale.x < 0);
		float vx = Body.velocity.x;
		Do("wait 0.1");
		// Over five frames on the ground, x changes by -2, which is -0.4 a frame, what AddForce
		// gives a force of 20 (20 × 0.02). In the air the change is +1, half as much.
		Assert.Equal(-2, Body.velocity.x - vx, 3);
		Do("click Player OnMoveRight", "leave Player Ground", "wait 0.02");
		Assert.True(O("Player").transform.localScale.x > 0);
		vx = Body.velocity.x;
		Do("wait 0.1");
		Assert.Equal(1, Body.velocity.x - vx, 3);
		Do("click Player Idle", "wait 0.02");
		vx = Body.velocity.x;
		Do("wait 0.1");
		Assert.Equal(vx, Body.velocity.x);
	}
	
	[Fact]
	public void JumpsFromTheGroundAndOnceMoreInTheAir(){
		// Touching the solid Box gives no jump, and gravity from the frames so far leaves velocity
		// y below zero.
		Load("Level0", "touch Player Box", "click Player OnJump", "click Player OffJump");
		Assert.True(Body.velocity.y < 0);
		Do("touch Player Ground", "click Player OnJump");
		Assert.True(Body.velocity.y > 5);
		Do("click Player OnJump", "leave Player Ground", "wait 0.5");
		float vy = Body.velocity.y;
		Do("click Player OffJump", "click Player OnJump");
		// After OffJump, one more jump in the air raises velocity y. After another release, a
		// third press leaves it lower, with gravity still pulling.
		Assert.True(Body.velocity.y > vy);
		Do("click Player OffJump", "wait 0.5");
		vy = Body.velocity.y;
		Do("click Player OnJump");
		Assert.True(Body.velocity.y < vy);
	}
	
	[Fact]
	public void EnemyContactHurtsUntilGameOverAndHitsHeal(){
		Load("Level0", "touch Player Ground", "touch Player Enemy1");
		PlayerController player = PlayerController.instance;
		// Contact takes 10 hp at once and pushes the player left, away from Enemy1 at x 5.
		Assert.Equal(90, player.hp);
		Assert.True(Body.velocity.x < 0);
		Do("wait 0.1");
		Assert.Equal(89, player.hp);
		Do("press k", "touch WeaponTrigger Enemy1");
		// A weapon hit on the enemy gives one hp back, 89 to 90.
		Assert.Equal(90, player.hp);
		Do("wait 7.9", "leave Player Enemy1", "wait 0.1");
		// About eight more seconds of contact take the remaining 80 points, roughly one per 0.1 s.
		Assert.Equal(10, player.hp);
		Do("touch Player Enemy1");
		Assert.Equal(0, player.hp);
		Assert.True(Shown("Player"));
		Do("wait 0.1");
		Assert.False(Shown("Player"));
		Assert.NotNull(O("Explosion(Clone)"));
		Assert.Equal("Game Over", Text("DialogueText"));
		Do(Close);
		Assert.True(Shown("Player"));
		Assert.Equal(100, PlayerController.instance.hp);
	}
	
	[Fact]
	public void AnimationFollowsThePlayersState(){
		Load("Level0");
		foreach(var (command, state) in new[] { ("wait 0.1", "FALL"), ("touch Player Ground", "IDLE"), ("click Player OnMoveRight", "WALK"),
				("click Player OnJump", "FALL"), ("wait 0.02", "JUMP"), ("wait 1", "FALL"), ("touch Player Enemy1", "HURT") }){
			Do(command);
			Assert.Equal(state, C<Animator>("Player").state);
		}
	}
	
	[Theory]
	[InlineData(0, 75)]
	[InlineData(1, 82)]
	[InlineData(2, 90)]
	public void AttackCostsEnergyByWeaponAndSwingsOncePerPress(int weapon, int energy){
		PlayerPrefs.SetInt("WEAPON", weapon);
		// The second OnAttack, with no OffAttack between, swings no more: one swing per press.
		Load("Level0", "click Player OnAttack", "click Player OnAttack");
		Assert.Equal(energy, AttackSystem.instance.energy);
		Assert.Equal("WEAPON" + weapon + " COMBO1", C<Animator>("Weapon" + weapon).state);
		Do("click Player OffAttack", "click Player OffAttack", "wait 0.18");
		Assert.True(Shown("WeaponTrigger"));
		Do("wait 0.02");
		Assert.False(Shown("WeaponTrigger"));
		Do("click Player OnAttack");
		Assert.Equal(energy + 4, AttackSystem.instance.energy);
		Do("click Player OffAttack", "wait 5");
		Assert.Equal(100, AttackSystem.instance.energy);
		AttackSystem.instance.energy = 24;
		Do("click Player OnAttack");
		// With 24 energy, a press shows no trigger, whatever the weapon.
		Assert.False(Shown("WeaponTrigger"));
	}
	
	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	public void CombosChainByWeaponRestartAfterTheLastSwingAndResetAfterASecond(int weapon, int chain){
		PlayerPrefs.SetInt("WEAPON", weapon);
		Load("Level0");
		Animator anim = C<Animator>("Weapon" + weapon);
		// Weapon 2 chains three swings, so hits 0 to 5 play COMBO1, 2, 3, 1, 2, 3. The clips
		// attack1 to attack3 play in the same order on the second AudioSource of GameEvents.
		for(int hit = 0; hit < 2 * chain; hit++){
			Do("press k", "release k");
			Assert.Equal("WEAPON" + weapon + " COMBO" + (hit % chain + 1), anim.state);
			Assert.Equal("attack" + (hit % chain + 1), O("GameEvents").GetComponents<AudioSource>()[1].clip.name);
			Do("wait 0.5");
		}
		// Two seconds after the last press, the chain starts again at COMBO1.
		Do("wait 1.5", "press k");
		Assert.Equal("WEAPON" + weapon + " COMBO1", anim.state);
	}
	
	[Fact]
	public void KeysReachThePlayerAndTheAttack(){
		Load("Level0", "touch Player Ground", "press a", "wait 0.1");
		Assert.True(O("Player").transform.localScale.x < 0);
		Assert.True(PlayerController.instance.moving);
		Do("release a");
		Assert.False(PlayerController.instance.moving);
		Do("press s");
		Assert.True(O("Player").transform.localScale.x > 0);
		Do("release s", "press space");
		Assert.True(Body.velocity.y > 5);
		Do("press k");
		Assert.Equal(75, AttackSystem.instance.energy);
		Do("release space", "release k", "wait 0.5", "press space");
		Assert.True(Body.velocity.y > 5);
		int energy = AttackSystem.instance.energy;
		Do("press k");
		Assert.Equal(energy - 25, AttackSystem.instance.energy);
	}
}
