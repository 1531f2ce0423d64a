/*
 * Destroys its own object as soon as it starts.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour {
	
	void Start(){
		Destroy (gameObject);
	}
}
