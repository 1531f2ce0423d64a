/*
 * Each physics step eases this camera a quarter of the way toward a point nudged toward the
 * target, plus an offset; with Colliding set, its box collider is first sized to the visible area.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	public float interpVelocity;
	public float minDistance;
	public float followDistance;
	public GameObject target;
	public Vector3 offset;
	private Vector3 targetPosition;
	public bool Colliding;
	
	void Start () {
		targetPosition = transform.position;
		
		if(Colliding){
			//Change Camera Boundaries
			float fVertExtent = Camera.main.orthographicSize * 2;
			// Width is height times the aspect ratio; orthographic size 5 on a 1920x1080 screen
			// gives a 10 by about 17.8 unit box.
			float fHorzExtent = fVertExtent * ((float)Screen.width / Screen.height);
			gameObject.GetComponent<BoxCollider2D> ().size = new Vector2 (fHorzExtent, fVertExtent);
		}
	}

	void FixedUpdate () {
		if(target){
			Vector3 posNoZ = transform.position;
			posNoZ.z = target.transform.position.z;
			
			Vector3 targetDirection = (target.transform.position - posNoZ);

			interpVelocity = targetDirection.magnitude * 5f;

			targetPosition = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);
			
			transform.position = Vector3.Lerp( transform.position, targetPosition + offset, 0.25f);
		}
	}
}
