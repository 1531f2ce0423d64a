/*
 * Writes a smoothed frame time and frame rate to this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class fpsCounter : MonoBehaviour {

	private float deltaTime;
	private Text display;


	void Start() {
		display = gameObject.GetComponent<Text>();
	}

	// Update is called once per frame
	void Update () {
		// Moves 10% toward each new frame time; a steady 0.02 s settles at 20.0 ms (50 fps).
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string debugText = string.Format("{0:0.0} ms ({1:0.} fps)",msec,fps);
		display.text = debugText;
	}
}
