/*
 * Stores the sound-effect and music switches in PlayerPrefs as 1 for on, treating a missing key as
 * on, and reflects them in two button tints and in background music playback.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {
	
	public Image soundButton;
	public Image musicButton;
	public AudioSource BGM;
	public AudioSource attackSound;
	public AudioClip attack1;
	public AudioClip attack2;
	public AudioClip attack3;
	
	public AudioListener mainListener;
	
	public static SoundManager instance;
	
	// Use this for initialization
	void Start () {
		// Assigned in Start, so the static field stays null for any caller that runs before it.
		instance = this;
		UpdateSound();
		UpdateMusic();
	}
	
	public void UpdateSound() {
		if (PlayerPrefs.GetInt("SOUND",1)==1) {
			soundButton.color = new Color32(255,255,255,255);
		} else {
			soundButton.color = new Color32(100,100,100,255);
		}
	}
	
	public void UpdateMusic() {
		if (PlayerPrefs.GetInt("MUSIC",1)==1) {
			BGM.Play ();
			musicButton.color = new Color32(255,255,255,255);
		} else {
			BGM.Stop ();
			musicButton.color = new Color32(100,100,100,255);
		}
	}
	
	public void AttackSound(int x) {
		if (PlayerPrefs.GetInt("SOUND",1)==1) {
			// Any other value keeps the previously assigned clip and plays it again.
			switch (x) {
				case 1: 
					attackSound.clip = attack1;
					break;
			
				case 2: 
					attackSound.clip = attack2;
					break;
			
				case 3: 
					attackSound.clip = attack3;
					break;
			}
			attackSound.Play ();
			
		}
	}
	
	public void ToggleSound() {
		if (PlayerPrefs.GetInt("SOUND",1)==1) {
			PlayerPrefs.SetInt("SOUND",0);
		} else {
			PlayerPrefs.SetInt("SOUND",1);
		}
		// Refreshes the tint so the button matches the newly stored value.
		UpdateSound();
	}
	
	public void ToggleMusic() {
		if (PlayerPrefs.GetInt("MUSIC",1)==1) {
			PlayerPrefs.SetInt("MUSIC",0);
		} else {
			PlayerPrefs.SetInt("MUSIC",1);
		}
		UpdateMusic();
	}
}
