/*
 * On player contact, shows the first dialogue line for the saved quest stage, with a mode that
 * picks the follow-up lines; stages outside 1 to 4 show nothing.
 */
using UnityEngine;

public class DarkCrystalScript : MonoBehaviour {
	
	public void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag.Equals("Player")){
			
			switch(PlayerPrefs.GetInt("QUEST", 1)){
			case 1:
				GameEvents.instance.showDialogue (StringResources.instance.intro[0], 10);
				break;
			case 2:
				GameEvents.instance.showDialogue (StringResources.instance.quest1[0], 20);
				break;
			case 3:
				GameEvents.instance.showDialogue (StringResources.instance.quest2[0], 30);
				break;
			case 4:
				GameEvents.instance.showDialogue (StringResources.instance.ending[0], 40);
				break;
			}
		}
	}
}
