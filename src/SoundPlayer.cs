/*
 * Plays this object's AudioSource at start unless the stored sound setting is 0.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	private AudioSource sound;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("SOUND",1)==1) {
			sound = gameObject.GetComponent<AudioSource>();
			sound.Play ();
		}
	}
}
