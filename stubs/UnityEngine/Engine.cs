// A plain stand-in for the Unity engine, not Unity itself: the frame loop, contacts, scene loading and the static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		
		// The host's scene builder, called with the scene's name.
		public static Action<string> build;
		
		// One 0.02 s frame, true if it loaded a scene. The host's contacts and clicks come after FixedUpdate, as physics does.
		public static bool Frame(Action host = null){
			Time.frameCount++;
			foreach(MonoBehaviour b in Behaviours()){
				if(!b.started && b.gameObject.activeInHierarchy){
					b.started = true;
					Call(b, "Start");
				}
			}
			Each("FixedUpdate");
			foreach(GameObject o in objects.Where(o => o.activeInHierarchy)){
				foreach(Rigidbody2D body in o.components.OfType<Rigidbody2D>()){
					body.velocity.y -= 9.81f * Time.deltaTime;
				}
			}
			host?.Invoke();
			Each("Update");
			foreach(var r in routines.Where(r => r.frame <= Time.frameCount).ToList()){
				routines.Remove(r);
				Resume(r.owner, r.routine);
			}
			Input.Clear();
			foreach(GameObject o in doomed){
				Remove(o);
			}
			doomed.Clear();
			if(Application.next == null){
				return false;
			}
			Load(Application.next);
			return true;
		}
		
		// Every object of the scene is destroyed and the builder builds the named scene.
		public static void Load(string scene){
			foreach(GameObject o in objects){
				o.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			Application.next = null;
			Application.loadedLevelName = scene;
			build(scene);
		}
		
		// A contact between two objects begins or ends.
		public static void Contact(GameObject a, GameObject b, bool begin){
			Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
			if(!a.activeInHierarchy || !b.activeInHierarchy || ca == null || cb == null || !ca.enabled || !cb.enabled){
				return;
			}
			string phase = begin ? "Enter2D" : "Exit2D";
			if(ca.isTrigger || cb.isTrigger){
				a.SendMessage("OnTrigger" + phase, cb);
				b.SendMessage("OnTrigger" + phase, ca);
			} else {
				a.SendMessage("OnCollision" + phase, new Collision2D { gameObject = b });
				b.SendMessage("OnCollision" + phase, new Collision2D { gameObject = a });
			}
		}
		
		static List<MonoBehaviour> Behaviours(){
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
		
		static void Each(string method){
			foreach(MonoBehaviour b in Behaviours()){
				if(b.started && b.gameObject.activeInHierarchy){
					Call(b, method);
				}
			}
		}
		
		internal static bool Call(Component c, string method, object value = null){
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if(m == null){
				return false;
			}
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch(Exception e){
				// As the engine does, an error in a script or a message with the wrong arguments is logged and the frame goes on.
				Console.Error.WriteLine(e.InnerException ?? e);
			}
			return true;
		}
		
		// A routine stops when its object is destroyed or inactive; it resumes in a later frame.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine){
			if(owner.gameObject.activeInHierarchy && routine.MoveNext()){
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				int frames = wait == null ? 1 : Math.Max(1, (int)Math.Ceiling(wait.seconds / Time.deltaTime - 0.001));
				routines.Add((owner, routine, Time.frameCount + frames));
			}
		}
		
		static void Remove(GameObject o){
			o.destroyed = true;
			objects.Remove(o);
			foreach(Transform child in o.transform.children){
				Remove(child.gameObject);
			}
		}
	}
	
	public static class Time {
		public static int frameCount;
		
		public static float deltaTime {
			get { return 0.02f; }
		}
		
		public static float time {
			get { return frameCount * deltaTime; }
		}
	}
	
	public enum KeyCode { Space, A, S, K }
	
	public static class Input {
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		
		public static bool GetKeyDown(KeyCode key){
			return down.Contains(key);
		}
		
		public static bool GetKeyUp(KeyCode key){
			return up.Contains(key);
		}
		
		// The host presses or releases a key; it reads as down or up in the next frame only.
		public static void Press(KeyCode key, bool pressed){
			(pressed ? down : up).Add(key);
		}
		
		internal static void Clear(){
			down.Clear();
			up.Clear();
		}
	}
	
	// Saved in a file of tab-separated lines, so progress outlives the run.
	public static class PlayerPrefs {
		static string file = "playerprefs.txt";
		static Dictionary<string, string> prefs;
		
		public static string path {
			get { return file; }
			set { file = value; prefs = null; }
		}
		
		static Dictionary<string, string> Prefs {
			get {
				return prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
		}
		
		static void Save(){
			File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
		
		public static int GetInt(string key, int defaultValue = 0){
			return Prefs.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		}
		
		public static string GetString(string key, string defaultValue = ""){
			return Prefs.TryGetValue(key, out string v) ? v : defaultValue;
		}
		
		public static void SetInt(string key, int value){
			SetString(key, value.ToString());
		}
		
		public static void SetString(string key, string value){
			Prefs[key] = value;
			Save();
		}
		
		public static void DeleteKey(string key){
			Prefs.Remove(key);
			Save();
		}
		
		public static void DeleteAll(){
			Prefs.Clear();
			Save();
		}
	}
	
	public static class Application {
		public static string loadedLevelName = "";
		internal static string next;
		
		// The scene is loaded at the end of the frame.
		public static void LoadLevel(string name){
			next = name;
		}
	}
	
	public static class Screen {
		public static int width {
			get { return 800; }
		}
		
		public static int height {
			get { return 480; }
		}
	}
	
	public static class Random {
		static System.Random random = new System.Random();
		
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}
}
