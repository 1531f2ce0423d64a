// The host's part of the Unity engine for this game: loads a scene, runs frames, takes typed commands and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	
	public static void Main(string[] args){
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start(args.Length > 0 ? args[0] : "SplashScene");
		Console.Write(Screen());
		string line;
		while((line = Console.ReadLine()) != null){
			string error = Run(line);
			Console.Write(error == null ? Screen() : error + "\n");
		}
	}
	
	// Builds the scene and runs its first frame.
	public static void Start(string scene){
		Engine.build = Scenes.Build;
		Engine.Load(scene);
		Engine.Frame();
	}
	
	// Runs one command and its frames; returns what was wrong with it, or null.
	public static string Run(string line){
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = w.Length > 0 ? w[0] : "";
		if(verb == "press" || verb == "release"){
			if(w.Length != 2 || !Enum.TryParse(w[1], true, out KeyCode key) || !Enum.IsDefined(key)){
				return "usage: " + verb + " space|a|s|k";
			}
			Input.Press(key, verb == "press");
			Step();
		} else if(verb == "wait"){
			if(w.Length != 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)){
				return "usage: wait SECONDS";
			}
			for(int i = 0; i < Math.Round(seconds / Time.deltaTime); i++){
				Step();
			}
		} else if(verb == "click" || verb == "touch" || verb == "leave"){
			if(w.Length != 3){
				return verb == "click" ? "usage: click OBJECT METHOD" : "usage: " + verb + " A B";
			}
			GameObject a = Find(w[1]), b = verb == "click" ? a : Find(w[2]);
			if(a == null || b == null){
				return "no object named " + (a == null ? w[1] : w[2]);
			}
			bool received = true;
			Step(() => {
				if(verb == "click"){
					received = a.SendMessage(w[2]);
				} else {
					Engine.Contact(a, b, verb == "touch");
				}
			});
			if(!received){
				return w[1] + " has no method " + w[2];
			}
		} else {
			return "unknown command: " + line + " (press, release, click, touch, leave, wait)";
		}
		return null;
	}
	
	// A frame; a scene loaded at its end runs its first frame at once, as a player would see it.
	static void Step(Action host = null){
		if(Engine.Frame(host)){
			Engine.Frame();
		}
	}
	
	// An object of the scene by name, an active one first.
	public static GameObject Find(string name){
		return Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
	}
	
	// The scene and game time, then each active object with what a player sees or hears of it.
	public static string Screen(){
		StringBuilder s = new StringBuilder($"== {Application.loadedLevelName}  t={Time.time:0.00} s\n");
		foreach(GameObject o in Engine.objects.Where(o => o.activeInHierarchy)){
			Vector3 p = o.transform.position;
			s.Append($"{o.name} ({p.x:0.00}, {p.y:0.00})");
			foreach(Component c in o.GetComponents<Component>()){
				s.Append(c switch {
					Text t => $" \"{t.text}\"",
					Slider slider => $" value {slider.value}",
					Image image => $" tint {image.color.r},{image.color.g},{image.color.b}",
					Animator anim when anim.state != null => " anim " + anim.state,
					AudioSource audio when audio.isPlaying => " sound " + audio.clip?.name,
					Collider2D collider => " collider " + (collider.enabled ? "on" : "off"),
					_ => ""
				});
			}
			s.Append('\n');
		}
		return s.ToString();
	}
}
