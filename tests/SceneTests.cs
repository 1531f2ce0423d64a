/*
 * Plays whole scenes through typed commands and checks what carries between them: the splash's
 * choice of scene, the intro, the dark crystal's quest dialogue, crystals opening the portal,
 * restart, settings, sound and the FPS label. Progress lives in PlayerPrefs, whose file is fresh
 * for each test. A missing key is read with a default such as -1, so a deleted key shows apart
 * from a set one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : Play {
	
	[Fact]
	public void SplashLoadsTheSavedSceneAndProgressOutlivesTheRun(){
		PlayerPrefs.SetInt("EVENT_START", 1);
		Load("SplashScene", "wait 1.48");
		// The splash has deleted EVENT_START and is still showing; one frame later, MainScene is
		// loaded.
		Assert.Equal(-1, PlayerPrefs.GetInt("EVENT_START", -1));
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Do("wait 0.02");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Load("Level4");
		PlayerPrefs.SetInt("QUEST", 3);
		// Setting path to itself drops the cached prefs, so the next read comes from the file, as
		// a new run would see it.
		PlayerPrefs.path = PlayerPrefs.path;
		Load("SplashScene", "wait 1.5");
		// The splash now goes to Level4, the scene last loaded, and QUEST 3 survives.
		Assert.Equal("Level4", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("QUEST", 1));
	}
	
	[Fact]
	public void IntroShowsTheTitleOnceAtQuestOne(){
		Load("MainScene");
		Assert.True(Shown("Title"));
		Assert.False(Shown("UI"));
		Assert.True(O("Camera").transform.position.y > 9);
		Do("wait 2.9");
		Assert.True(Shown("Title"));
		Do("wait 0.1");
		// The title lasts 3 s: it is shown at 2.9 and gone at 3.0.
		Assert.False(Shown("Title"));
		Assert.True(Shown("UI"));
		Assert.Equal("I am waiting for you...", Text("DialogueText"));
		Assert.Equal("0", Text("CrystalRequired"));
		Do("wait 3");
		Assert.Equal(1, O("Camera").transform.position.y, 1);
		Load("MainScene");
		// A second visit skips the title, and so does quest 2 even with EVENT_START deleted.
		Assert.False(Shown("Title"));
		PlayerPrefs.DeleteKey("EVENT_START");
		PlayerPrefs.SetInt("QUEST", 2);
		Load("MainScene");
		Assert.False(Shown("Title"));
	}
	
	[Theory]
	[InlineData(1, 5, "Level0", 0)]
	[InlineData(2, 3, "Level3", 1)]
	[InlineData(3, 3, "Level6", 2)]
	[InlineData(4, 4, "Level9", 0)]
	public void DarkCrystalStepsThroughEachQuest(int quest, int lines, string warp, int weapon){
		PlayerPrefs.SetInt("EVENT_START", 1);
		PlayerPrefs.SetInt("QUEST", quest);
		Load("MainScene", "touch Player DarkCrystal");
		// A null at index 0 lets the quest number index the script directly: quest 1 steps through
		// intro, quest 4 through ending.
		string[] script = new[] { null, StringResources.instance.intro, StringResources.instance.quest1, StringResources.instance.quest2, StringResources.instance.ending }[quest];
		for(int i = 0; i < lines; i++){
			Assert.Equal(script[i], Text("DialogueText"));
			Assert.False(C<BoxCollider2D>("Portal").enabled);
			Do(Close);
		}
		Assert.False(Shown("DialoguePanel"));
		Assert.True(C<BoxCollider2D>("Portal").enabled);
		Assert.Equal(warp, C<PortalScript>("Portal").warp);
		Assert.True(Shown("Weapon" + weapon));
		// Only the quest's weapon is shown; Weapon0 is hidden for quests 2 and 3.
		Assert.Equal(weapon == 0, Shown("Weapon0"));
		Assert.Equal(quest == 4, Shown("SelectionPanel") && Text("SelectionText") == "Restart the Game?");
	}
	
	[Theory]
	[InlineData("Level0", "Level1", 1)]
	[InlineData("Level2", "MainScene", 2)]
	[InlineData("Level9", "MainScene", 4)]
	public void CrystalsOpenThePortalToTheNextScene(string level, string next, int quest){
		// The portal collider starts disabled, so touching it before the crystals are taken does
		// nothing.
		Load(level, "touch Player Portal", "touch Player Crystal1", "touch Player Crystal2");
		Assert.False(Shown("SelectionPanel"));
		Assert.Equal("2", Text("CrystalCount"));
		// A taken crystal is removed from the scene, so Find gives null.
		Assert.Null(O("Crystal1"));
		Assert.False(C<BoxCollider2D>("Portal").enabled);
		Do("touch Player Crystal3");
		Assert.Equal("Level Complete", Text("DialogueText"));
		Do("touch Player Portal");
		Assert.Equal("Enter the portal?", Text("SelectionText"));
		Do("click GameEvents closeSelection");
		Assert.False(Shown("SelectionPanel"));
		Do("touch Player Portal", "click GameEvents executeSelection");
		Assert.Equal(next, Application.loadedLevelName);
		// Level0 leads to Level1 with QUEST still reading 1; Level2 and Level9 lead back to
		// MainScene with QUEST 2 and 4.
		Assert.Equal(quest, PlayerPrefs.GetInt("QUEST", 1));
	}
	
	[Fact]
	public void RestartWipesProgressAndTheButtonReloadsTheScene(){
		Load("Level3", "touch Player Crystal1", "click GameEvents Restart");
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Equal("0", Text("CrystalCount"));
		PlayerPrefs.SetInt("QUEST", 4);
		PlayerPrefs.SetInt("WEAPON", 2);
		// Quest 4's ending has four lines, so four closes reach the restart question.
		Load("MainScene", "touch Player DarkCrystal", Close, Close, Close, Close, "click GameEvents executeSelection");
		Assert.Equal("SplashScene", Application.loadedLevelName);
		Assert.Equal(-1, PlayerPrefs.GetInt("QUEST", -1));
		Assert.Equal(-1, PlayerPrefs.GetInt("WEAPON", -1));
	}
	
	[Fact]
	public void SettingsToggleAndHelpStepsThroughFourLines(){
		Load("Level0", "click GameEvents ToggleSettings");
		Assert.True(Shown("SettingsPanel"));
		Do("click GameEvents ToggleSettings", "click GameEvents ShowHelp");
		Assert.False(Shown("SettingsPanel"));
		foreach(string line in StringResources.instance.help){
			Assert.Equal(line, Text("DialogueText"));
			Do(Close);
		}
		Assert.False(Shown("DialoguePanel"));
	}
	
	[Fact]
	public void SoundAndMusicToggleTheirPrefsTintsAndSounds(){
		Load("Level0", "click GameEvents ToggleMusic", "click GameEvents ToggleSound");
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC", 1));
		Assert.False(O("GameEvents").GetComponents<AudioSource>()[0].isPlaying);
		// An off button is tinted to red 100, and an on one goes back to 255.
		Assert.Equal(100, C<Image>("MusicButton").color.r);
		Assert.Equal(100, C<Image>("SoundButton").color.r);
		// Three weapon hits break the Box, built with 3 hitpoints, into an explosion copy.
		Do("press k", "touch WeaponTrigger Box", "touch WeaponTrigger Box", "touch WeaponTrigger Box");
		GameObject effect = O("Explosion(Clone)");
		Do("wait 0.02");
		Assert.False(effect.GetComponent<AudioSource>().isPlaying);
		Assert.False(O("GameEvents").GetComponents<AudioSource>()[1].isPlaying);
		Do("click GameEvents ToggleMusic", "click GameEvents ToggleSound", "release k", "wait 0.5", "press k");
		Assert.True(O("GameEvents").GetComponents<AudioSource>()[0].isPlaying);
		Assert.Equal(255, C<Image>("SoundButton").color.r);
		Assert.Equal("attack1", O("GameEvents").GetComponents<AudioSource>()[1].clip.name);
		Assert.True(O("GameEvents").GetComponents<AudioSource>()[1].isPlaying);
	}
	
	[Fact]
	public void FpsSettlesAtTheFrameStep(){
		Load("Level0");
		// The first frame shows 2.0 ms; after 1.2 s it settles at 20 ms, 50 fps, the 0.02 s frame.
		Assert.Equal("2.0 ms (500 fps)", Text("FPS"));
		Do("wait 1.2");
		Assert.Equal("20.0 ms (50 fps)", Text("FPS"));
	}
	
	[Fact]
	public void WrongCommandsAndNamesSaySoAndTheRunGoesOn(){
		Load("Level0");
		Assert.StartsWith("unknown command", Host.Run("jump"));
		Assert.StartsWith("usage", Host.Run("press x"));
		// When the first name is found and the second is not, the error names the second.
		Assert.Equal("no object named Nobody", Host.Run("touch Player Nobody"));
		Assert.Equal("GameEvents has no method Fly", Host.Run("click GameEvents Fly"));
		Do("click GameEvents ShowHelp");
		Assert.True(Shown("DialoguePanel"));
	}
}
