// A plain stand-in for the Unity engine, not Unity itself: objects, components, behaviours and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		
		public static implicit operator bool(Object o){
			return o != null && !o.destroyed;
		}
		
		// The object is gone at the end of the frame.
		public static void Destroy(GameObject o){
			Engine.doomed.Add(o);
		}
		
		// An active copy of a prefab with its components, placed in the scene.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			foreach(Component c in original.components.Skip(1)){
				copy.Attach(c.Copy());
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			return copy;
		}
	}
	
	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		
		// A new object is placed in the scene; the host takes prefabs out of Engine.objects.
		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		
		public void SetActive(bool value){
			activeSelf = value;
		}
		
		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}
		
		public T[] GetComponents<T>(){
			return components.OfType<T>().ToArray();
		}
		
		public T AddComponent<T>() where T : Component, new(){
			return (T)Attach(new T());
		}
		
		internal Component Attach(Component c){
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		
		public static GameObject Find(string name){
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
		
		// Calls the method, public or private, on each script of the object; false if none has it.
		public bool SendMessage(string method, object value = null){
			bool received = false;
			foreach(Component c in components.ToArray()){
				received |= Engine.Call(c, method, value);
			}
			return received;
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		
		public Transform transform {
			get { return gameObject.transform; }
		}
		
		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
		
		internal Component Copy(){
			return (Component)MemberwiseClone();
		}
	}
	
	public class Transform : Component {
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		
		public void SetParent(Transform p){
			parent = p;
			p.children.Add(this);
		}
		
		public Transform GetChild(int index){
			return children[index];
		}
	}
	
	public class MonoBehaviour : Component {
		internal bool started;
		
		// Runs the routine at once up to its first yield.
		public void StartCoroutine(IEnumerator routine){
			Engine.Resume(this, routine);
		}
	}
	
	public class WaitForSeconds {
		internal float seconds;
		
		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}
}
