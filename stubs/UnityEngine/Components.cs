// A plain stand-in for the Unity engine, not Unity itself: physics, rendering and audio parts that only remember their state.
using System.Linq;

namespace UnityEngine {
	public class Collider2D : Component {
		public bool enabled = true;
		public bool isTrigger;
	}
	
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}
	
	public class Collision2D {
		public GameObject gameObject;
	}
	
	// No body is moved; the engine adds gravity to the velocity each frame.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		
		public void AddForce(Vector2 force){
			velocity += force * Time.deltaTime;
		}
	}
	
	public class TrailRenderer : Component {
		public int sortingOrder;
	}
	
	public class Animator : Component {
		public string state;
		
		public void Play(string stateName){
			state = stateName;
		}
	}
	
	public class Camera : Component {
		public float orthographicSize = 5;
		
		public static Camera main {
			get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
		}
	}
	
	public class AudioClip : Object {
	}
	
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		
		public void Play(){
			isPlaying = true;
		}
		
		public void Stop(){
			isPlaying = false;
		}
	}
	
	public class AudioListener : Component {
	}
}
