/*
 * Each weapon trigger hit while destructible removes one hit point, and at zero or below it spawns
 * its optional drop and a destruction effect, then destroys itself.
 */
using UnityEngine;

public class ObjectScript : MonoBehaviour {
	
	public GameObject destroyedAnimation;
	public GameObject drops;
	
	public int hitpoints;
	public bool destructible;
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag.Equals("Weapon") && destructible){
			hitpoints--;
			
			if(hitpoints <= 0){
				Destroyed ();
			}
		}
	}
	
	void Destroyed(){
		
		if(drops != null){
			Instantiate(drops, gameObject.transform.position, drops.transform.rotation);
		}
		
		Instantiate(destroyedAnimation, gameObject.transform.position, destroyedAnimation.transform.rotation);
		Destroy (gameObject);
	}
}
