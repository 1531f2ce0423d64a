/*
 * Moves an enemy either back and forth between its start point and increaseX along x, or in
 * random-length bursts toward the player's x. Weapon hits cost hit points and heal the player,
 * followed by a short invulnerable window. Touching the player knocks the enemy back and halts the
 * chase until a three second contact timer ends.
 */
using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {
	
	public float increaseX;
	
	private Vector3 target;
	private float step;
	private Vector3 initial;
	
	public float speed;
	private int mode; 
	
	public GameObject destroyedAnimation;
	public int hitpoints;
	public bool destructible;
	public bool patrol;
	private bool active;
	
	public GameObject drop;
	public int dropChance;
	
	private bool forceActive;
	private bool AIactive;
	
	private bool playerContact;
	private int contactTime;
	
	void Start () {
		forceActive = true;
		initial = transform.position;
		target = new Vector3 (transform.position.x+increaseX, transform.position.y, transform.position.z);
		// mode stays 0 when speed is zero, so a patrolling enemy with no speed never moves.
		if(speed != 0){
			mode = 1;
		}
		
		if(!patrol){
			StartCoroutine(enemyAI());
		}
	}
	
	IEnumerator enemyAI(){
	
		AIactive = true;
		active = true;
		// With integer bounds the wait is 0, 1 or 2 whole seconds, because the upper bound is
		// excluded.
		yield return new WaitForSeconds(Random.Range(0,3)); //Chases Player until Enemy Loses Player
		active = false;
		yield return new WaitForSeconds(Random.Range(0,3)); //Enemy Stops Facing Player
		
		// This is cleared before the restart call, which sets it again for the new cycle.
		AIactive = false;
		
		// forceActive is cleared when the enemy touches the player; contactTimer restarts this
		// cycle after setting it again.
		if(forceActive){
			StartCoroutine(enemyAI());
		}
	}
	
	void Update () {
		if(patrol){
			OnPatrol ();
		} else {
			//Enemy Chase
			if(active){
				step = speed * Time.deltaTime;
				target = new Vector3(PlayerController.instance.gameObject.transform.position.x,
				                     transform.position.y,
				                     transform.position.z);
				transform.position = Vector3.MoveTowards(transform.position, target, step);
				
				//Enemy Facing
				if(transform.position.x > PlayerController.instance.gameObject.transform.position.x){
					transform.localScale = new Vector2 (1f, 1f);
				} else {
					transform.localScale = new Vector2 (-1f, 1f);				
				}
			}
		}
	}
	
	void OnPatrol(){
		if(mode == 1){
			step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target, step);
			transform.localScale = new Vector2 (-1f, 1f);
		} else if(mode == 2) {
			step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, initial, step);
			transform.localScale = new Vector2 (1f, 1f);
		}
		
		if(transform.position.x == target.x){
			mode = 2;
		} else if(transform.position.x == initial.x){
			mode = 1;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){		
		if(other.gameObject.tag.Equals("Weapon") && destructible){
			// Weapon level 0 deals 1 damage and heals 1, level 1 deals 1 and heals 5, level 2
			// deals 2 and heals 5.
			switch(AttackSystem.instance.weaponLevel){
			case 0:
				hitpoints -=1;
				PlayerController.instance.lifeSteal (1);
				break;
			case 1:
				hitpoints -=1;
				PlayerController.instance.lifeSteal (5);
				break;
			case 2:
				hitpoints -=2;
				PlayerController.instance.lifeSteal (5);
				break;
			}

			GetComponent<Animator>().Play ("DAMAGED");
			StartCoroutine(Invulnerable());
			if(hitpoints <= 0){
				Drop ();
				Destroyed ();
			}
		}
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.tag.Equals("Player")){
			playerContact = true;
			// A new timer starts only when contactTime reads 0, so repeated touches during a
			// countdown don't start another.
			if(contactTime == 0){
				StartCoroutine (contactTimer());
			}
			
			active = false;
			forceActive = false;
			if(other.gameObject.transform.position.x > gameObject.transform.position.x){
				gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-150,150));
			} else {
				gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(150,150));
			}
		}
	}
	
	IEnumerator contactTimer(){
		contactTime = 3;
		while(contactTime > 0){
			contactTime--;
			yield return new WaitForSeconds (1f);
		}
		
		forceActive = true;
		
		// AIactive keeps a second chase loop from starting while the earlier one is still waiting.
		if(!patrol && !AIactive){
			StartCoroutine(enemyAI());
		}
	}
	
	void OnCollisionExit2D(Collision2D other){		
		if(other.gameObject.tag.Equals("Player")){
			contactTime = 0;
			playerContact = false;
		}
	}
	
	void Drop(){
		// Random.Range(dropChance, 101) picks from dropChance to 100, so the odds are 1 in (101 -
		// dropChance); dropChance 90 gives 1 in 11, and 0 never drops.
		if(Random.Range(dropChance, 101) == 100 && dropChance != 0){
			Instantiate(drop, gameObject.transform.position, drop.transform.rotation);
		}
	}
	
	void Destroyed(){
		// Lowers the player's count of touching enemies for this one while contact is still
		// recorded.
		if(playerContact){
			PlayerController.instance.clearEnemyCollision ();
		}
		
		Instantiate(destroyedAnimation, gameObject.transform.position, destroyedAnimation.transform.rotation);
		Destroy (gameObject);
	}
	
	IEnumerator Invulnerable(){
		destructible = false;
		yield return new WaitForSeconds(0.25f);
		GetComponent<Animator>().Play ("NORMAL");
		destructible = true;
	}
}
