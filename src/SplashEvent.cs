/*
 * Clears the EVENT_START preference, waits 1.5 seconds, then loads the scene named by
 * CURRENT_LEVEL, or MainScene when it is unset.
 */
using UnityEngine;
using System.Collections;

public class SplashEvent : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		PlayerPrefs.DeleteKey("EVENT_START");

		StartCoroutine(LoadMainScene());

	}


	IEnumerator LoadMainScene() {

		yield return new WaitForSeconds(1.5f);

		Application.LoadLevel(PlayerPrefs.GetString("CURRENT_LEVEL","MainScene"));
	}
}
