/*
 * On player entry, opens the selection prompt to travel to warp.
 */
using UnityEngine;

public class PortalScript : MonoBehaviour {

	public string warp;
	
	void OnTriggerEnter2D(Collider2D other){		
		if(other.gameObject.tag.Equals("Player")){
			GameEvents.instance.showSelection(1, warp);
		}
	}
}
