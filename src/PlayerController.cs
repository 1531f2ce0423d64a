/*
 * Moves the player's Rigidbody2D from input calls, with force halved in the air and one double
 * jump per landing. Ground and object contacts from above are counted to keep onGround; enemy
 * contacts are counted, knock the player back, deal 10 damage and start a drain of 1 hp per 0.1 s
 * while any enemy touches. Health stays within 0 to 100 and updates an optional slider.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {
	
	public static PlayerController instance;
	private Rigidbody2D player;
	
	public float baseSpeed;
	public float jumpSpeed;
	private float moveSpeed;
	public bool moving;
	
	private int jumpCounter;
	private bool doubleJump;
	
	public bool onGround;
	private int groundCounter;
	public bool onFall;
	public bool onJump;
	
	public bool damaged;
	public int hp;
	public Slider hpBar;
	public GameObject destroyedAnimation;
	
	public bool enemyContact;
	private int enemyCounter;
	
	private bool continousDamage;
	
	void Start(){
		instance = this;
		player = gameObject.GetComponent<Rigidbody2D>();
		hp = 100;
		if(hpBar != null){
			hpBar.value = hp;
		}
	}

	void FixedUpdate () {
		//Check movement
		PlayerMovement ();
	}
	
	public void Idle(){
		moving = false;
	}
	
	public void OnMoveLeft(){
		gameObject.transform.localScale = new Vector2 (-Mathf.Abs(transform.localScale.x), transform.localScale.y);
		moveSpeed = -baseSpeed;
		moving = true;
	}
	public void OnMoveRight(){
		gameObject.transform.localScale = new Vector2 (Mathf.Abs(transform.localScale.x), transform.localScale.y);
		moveSpeed = baseSpeed;
		moving = true;
	}
	
	public void OnJump(){
		// jumpCounter is cleared only on key release or landing, so holding the key can't fire
		// repeated jumps.
		if(jumpCounter == 0){
			jumpCounter++;
			if(onGround){
				// Zeroing vertical speed first gives every jump the same push, whether rising or
				// falling.
				player.velocity = new Vector2 (player.velocity.x, 0);
				player.AddForce(new Vector2(0, jumpSpeed));
				onGround = false;
			} else {
				if(doubleJump){
					player.velocity = new Vector2 (player.velocity.x, 0);
					player.AddForce(new Vector2(0, jumpSpeed));
					doubleJump = false;
				}
			}
		}
	}
	
	public void OffJump(){
		jumpCounter = 0;
	}
	
	void PlayerMovement(){
		if(moving){
			if(onGround){
				player.AddForce(new Vector2(moveSpeed, 0));
			} else {
				player.AddForce(new Vector2(moveSpeed/2, 0));
			}
		}

		// At the top of an arc, with vertical speed exactly 0, both flags keep their last values.
		if(!onGround)
		{
			if(player.velocity.y > 0)
			{
				onJump = true;
				onFall = false;
			}
			else if(player.velocity.y < 0)
			{
				onFall = true;
				onJump = false;
			}
		}
	}
	
	IEnumerator OnDamaged(){
		damaged = true;
		hp-= 10;
		
		if(hp < 0){
			hp = 0;
			
			if(hpBar != null){
				hpBar.value = hp;
			}
			GameOver ();
		}
		
		if(hpBar != null){
			hpBar.value = hp;
		}
		
		yield return new WaitForSeconds(0.25f);
		damaged = false;
	}
	
	IEnumerator ContinuousDamaged(){
		continousDamage = true;
		while(enemyCounter > 0){
			yield return new WaitForSeconds(0.1f);
			hp--;
			
			if(hp < 0){
				hp = 0;
				
				if(hpBar != null){
					hpBar.value = hp;
				}
				
				GameOver ();
			}
			
			if(hpBar != null){
				hpBar.value = hp;
			}
		}	
		continousDamage = false;
	}
	
	void GameOver(){
		Instantiate(destroyedAnimation, gameObject.transform.position, destroyedAnimation.transform.rotation);
		GameEvents.instance.showDialogue ("Game Over", 1);
		gameObject.SetActive (false);
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.tag.Equals("Ground") || other.gameObject.tag.Equals("Object")){
			// The 0.9 margin counts a contact only when the player is clearly above the other
			// object, so other contacts don't count as landing.
			if(gameObject.transform.localPosition.y > other.gameObject.transform.localPosition.y + 0.9){
				// Landing after being airborne resets the count so leftover contacts don't carry
				// over.
				if(!onGround){
					groundCounter = 0;
				}
				groundCounter++;
				onGround = true;
				doubleJump = true;
				jumpCounter = 0;
			}
		} else if (other.gameObject.tag.Equals("Enemy")){
			enemyCounter++;
			enemyContact = true;
			
			if(other.gameObject.transform.position.x > gameObject.transform.position.x){
				player.AddForce(new Vector2(-150,150));
			} else {
				player.AddForce(new Vector2(150,150));
			}
			
			// Only one drain coroutine runs at a time; it stops once enemyCounter falls to 0.
			if(enemyContact && !continousDamage){
				StartCoroutine(ContinuousDamaged ());
			}
			StartCoroutine(OnDamaged());
		}
	}
	
	public void clearEnemyCollision(){
		// Called by an enemy destroyed while in contact, lowering the count the same way a
		// collision exit does.
		enemyCounter--;

		if(enemyCounter == 0){
			enemyContact = false;
		}
	}
	
	void OnCollisionExit2D(Collision2D other){
		if(other.gameObject.tag.Equals("Enemy")){
			enemyCounter--;
			
			if(enemyCounter == 0){
				enemyContact = false;
			}
		}
		
		if(other.gameObject.tag.Equals("Ground") || other.gameObject.tag.Equals("Object")){
			if(gameObject.transform.localPosition.y > other.gameObject.transform.localPosition.y + 0.9){
				groundCounter--;
				if(groundCounter == 0){
					onGround = false;
				}
			}
		}
	}
	
	public void lifeSteal(int steal){
		hp += steal;
		
		if(hp > 100){
			hp = 100;
		}
		
		if(hpBar != null){
			hpBar.value = hp;
		}
	}
}
