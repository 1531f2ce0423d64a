/*
 * Counts one crystal when the player touches it, then destroys itself.
 */
using UnityEngine;

public class CrystalScript : MonoBehaviour {
		
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag.Equals("Player")){
			GameEvents.instance.CrystalUpdate(1, true);
			Destroy(gameObject);		
		}
	}
}
