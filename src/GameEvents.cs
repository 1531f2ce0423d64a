/*
 * Runs the level's UI flow: it records the current scene, plays the main scene intro once per
 * save, counts collected crystals and opens the portal with a destination chosen by scene name
 * once enough are collected. Dialogue advances through CloseDialoguePanel, where dialogueMode
 * picks a string list and dialogueIndex walks it; the last line of a quest sequence opens a portal
 * and may switch the weapon. Selection panels confirm portal travel, saving quest progress, or
 * wipe saved data to restart.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class GameEvents : MonoBehaviour {
	
	public static GameEvents instance;
	
	//Settings Panel Variables
	public GameObject settingsPanel;
	private bool settingsToggled;
	
	//Dialogue Panel Variables
	public GameObject dialoguePanel;
	public Text dialogueText;
	public int dialogueMode;
	/// <summary>
	/// Starts at 1 because whoever calls showDialogue already shows entry 0 of each list; it is set
	/// back to 1 when a sequence ends.
	/// </summary>
	private int dialogueIndex = 1;
	
	//Selection Panel Variables
	public GameObject selectionPanel;
	public Text selectionText;
	private int mode;
	private string command;
	
	//Level Status
	public Text crystalCount;
	public Text crystalRequired;
	
	//Start Event
	public GameObject title;
	public GameObject ui;
	public Camera maincam;
	
	//Portal System
	public GameObject portal;
	
	void Start(){
		PlayerPrefs.SetString("CURRENT_LEVEL", Application.loadedLevelName);
	
		// Empty labels are set to 0 so the int.Parse calls in CrystalUpdate don't get empty text.
		if(crystalRequired.text.Equals(string.Empty)){
			crystalRequired.text = "0";
		}
		
		if(crystalCount.text.Equals(string.Empty)){
			crystalCount.text = "0";
		}
		
		instance = this;
		// The intro plays only in MainScene, before EVENT_START is saved and while the quest stage
		// is still 1.
		if(Application.loadedLevelName.Equals("MainScene") && PlayerPrefs.GetInt("EVENT_START", 0) == 0 && PlayerPrefs.GetInt("QUEST", 1) == 1){
			StartCoroutine(showIntro());
		}
	}
	
	IEnumerator showIntro(){
		//Start Cutscene
		PlayerPrefs.SetInt("EVENT_START", 1);
		title.SetActive (true);
		ui.SetActive (false);
		maincam.transform.position = new Vector3 (0, 10f, -10f);
		yield return new WaitForSeconds(3f);
		
		//End Cutscene
		title.SetActive (false);
		ui.SetActive (true);
		showDialogue ("I am waiting for you...", 0);
	}
	
	public void CrystalUpdate(int amount, bool increase){
		// The counts live in the label texts, so both must parse as integers.
		int tempCount = int.Parse(crystalCount.text);
		int tempRequired = int.Parse(crystalRequired.text);
		
		if(increase){
			amount = tempCount + amount;
		} else {
			amount = tempCount - amount;
		}
		
		crystalCount.text = amount.ToString();
		
		// With 3 required, the third crystal brings the count to 3 and opens the portal; any later
		// crystal shows the message again.
		if(amount >= tempRequired){
			showDialogue ("Level Complete", 0);
			portal.GetComponent<BoxCollider2D>().enabled = true;
			switch(Application.loadedLevelName){
			case "Level0":
				portal.GetComponent<PortalScript>().warp = "Level1";
				break;
			case "Level1":
				portal.GetComponent<PortalScript>().warp = "Level2";
				break;
			case "Level2":
				portal.GetComponent<PortalScript>().warp = "MainScene";
				break;
			case "Level3":
				portal.GetComponent<PortalScript>().warp = "Level4";
				break;
			case "Level4":
				portal.GetComponent<PortalScript>().warp = "Level5";
				break;
			case "Level5":
				portal.GetComponent<PortalScript>().warp = "MainScene";
				break;
			case "Level6":
				portal.GetComponent<PortalScript>().warp = "Level7";
				break;
			case "Level7":
				portal.GetComponent<PortalScript>().warp = "Level8";
				break;
			case "Level8":
				portal.GetComponent<PortalScript>().warp = "Level9";
				break;
			case "Level9":
				portal.GetComponent<PortalScript>().warp = "MainScene";
				break;
				
			default:
				portal.GetComponent<PortalScript>().warp = "MainScene";
				break;
			}
		}
	}
	
	public void ToggleSettings(){
		
		if(!settingsToggled){
			settingsToggled = true;
			settingsPanel.SetActive (true);
			
		} else {
			settingsToggled = false;
			settingsPanel.SetActive (false);
		}
	}
	
	public void showDialogue(string message, int m){
		dialogueText.text = message;
		dialoguePanel.SetActive (true);
		dialogueMode = m;
	}
	
	public void CloseDialoguePanel(){
		
		dialoguePanel.SetActive (false);
		
		// Each case either shows the next line of its list and advances dialogueIndex, or at the
		// list's end resets the index and runs the sequence's closing action; mode 1 reloads the
		// scene after Game Over, and other modes just close.
		switch (dialogueMode){
		case 1:
			Application.LoadLevel(Application.loadedLevelName);
			break;
		case 2:
			// Help shows entries 0 to 3: ShowHelp shows 0, three closes show 1 to 3, and the
			// fourth close ends it.
			if(dialogueIndex == 4){
				dialogueIndex = 1;
			} else {
				showDialogue(StringResources.instance.help[dialogueIndex], 2);
				dialogueIndex++;
			}
			break;
		case 10:
			if(dialogueIndex == 5){
				dialogueIndex = 1;
				portal.GetComponent<BoxCollider2D>().enabled = true;
				portal.GetComponent<PortalScript>().warp = "Level0";
			}else {
				showDialogue(StringResources.instance.intro[dialogueIndex], 10);
				dialogueIndex++;
			}
			break;
		case 20:
			if(dialogueIndex == 3){
				dialogueIndex = 1;

				portal.GetComponent<BoxCollider2D>().enabled = true;
				portal.GetComponent<PortalScript>().warp = "Level3";
				PlayerPrefs.SetInt("WEAPON", 1);
				// WEAPON is saved before weaponChange because that method reads the weapon level
				// back from PlayerPrefs.
				AttackSystem.instance.weaponChange();
			}else {
				showDialogue(StringResources.instance.quest1[dialogueIndex], 20);
				dialogueIndex++;
			}
			break;
		case 30:
			if(dialogueIndex == 3){
				dialogueIndex = 1;
				
				portal.GetComponent<BoxCollider2D>().enabled = true;
				portal.GetComponent<PortalScript>().warp = "Level6";
				PlayerPrefs.SetInt("WEAPON", 2);
				AttackSystem.instance.weaponChange();
			}else {
				showDialogue(StringResources.instance.quest2[dialogueIndex], 30);
				dialogueIndex++;
			}
			break;
		case 40:
			if(dialogueIndex == 4){
				dialogueIndex = 1;
				
				portal.GetComponent<BoxCollider2D>().enabled = true;
				portal.GetComponent<PortalScript>().warp = "Level9";
				// Mode 2 offers a restart; confirming it deletes all saved data.
				showSelection(2, string.Empty);
			}else {
				showDialogue(StringResources.instance.ending[dialogueIndex], 40);
				dialogueIndex++;
			}
			break;

		}
	}
	
	public void showSelection(int m, string c){
		selectionPanel.SetActive(true);
		
		mode = m;
		command = c;

		switch (mode){
		case 1:
			selectionText.text = "Enter the portal?";
			break;
		case 2:
			selectionText.text = "Restart the Game?";
			break;
		default:
			selectionPanel.SetActive(false);
			break;
		}
	}
	
	public void closeSelection(){
		selectionPanel.SetActive (false);
	}
	
	public void executeSelection(){
		switch (mode){
		case 1:
			// Leaving the last level of each group saves the next quest stage, which later picks
			// the dark crystal's dialogue.
			switch(Application.loadedLevelName){
			case "Level2":
				PlayerPrefs.SetInt("QUEST", 2);
				break;
			case "Level5":
				PlayerPrefs.SetInt("QUEST", 3);
				break;
			case "Level9":
				PlayerPrefs.SetInt("QUEST", 4);
				break;
			}
			Application.LoadLevel(command);
			break;
		case 2:
			PlayerPrefs.DeleteAll();
			Application.LoadLevel("SplashScene");
			break;
		default:
			selectionPanel.SetActive(false);
			break;
		}
	}
	
	public void ShowHelp(){
		showDialogue (StringResources.instance.help[0], 2);
	}
	
	public void Restart(){
		Application.LoadLevel(Application.loadedLevelName);
	}
}
