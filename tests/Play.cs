using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays scenes as the example builds them, with typed commands, on fresh saved progress.
public abstract class Play : IDisposable {
	protected const string Close = "click GameEvents CloseDialoguePanel";
	
	protected Play(){
		PlayerPrefs.path = Path.GetTempFileName();
	}
	
	public void Dispose(){
		File.Delete(PlayerPrefs.path);
	}
	
	protected static void Load(string scene, params string[] commands){
		Host.Start(scene);
		Do(commands);
	}
	
	protected static void Do(params string[] commands){
		foreach(string command in commands){
			Assert.Null(Host.Run(command));
		}
	}
	
	protected static GameObject O(string name){
		return Host.Find(name);
	}
	
	protected static T C<T>(string name){
		return O(name).GetComponent<T>();
	}
	
	protected static string Text(string name){
		return C<Text>(name).text;
	}
	
	protected static bool Shown(string name){
		return O(name) != null && O(name).activeInHierarchy;
	}
}
