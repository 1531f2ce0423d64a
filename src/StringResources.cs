/*
 * Holds the game's dialogue and help lines as public string arrays, filled in Start and reached
 * through the static instance; readers must index within each array's fixed size.
 */
using UnityEngine;

public class StringResources : MonoBehaviour {
	
	public static StringResources instance;
	
	public string[] intro;
	public string[] help;
	public string[] quest1;
	public string[] quest2;
	public string[] ending;
	
	// Use this for initialization
	void Start () {
		
		instance = this;
		
		// Replaces any arrays set in the Inspector, so values entered there are discarded when
		// Start runs.
		intro = new string[5];
		intro[0] = "You have been awakened for a purpose...";
		intro[1] = "The balance has been broken, chaos has overcome peace!";
		intro[2] = "As a preserver of darkness, you must help restore the balance!";
		intro[3] = "Bring back all the crystals to me so I may restore harmony across the land!";
		intro[4] = "Use the portals to locate the crystals and return to me...";
		
		// help holds four lines, indexes 0 to 3; intro above holds five.
		help = new string[4];
		help[0] = "Control the player using the buttons at the lower side of the screen";
		help[1] = "Press jump twice to double jump";
		help[2] = "Higher level weapons allow chaining of attacks";
		help[3] = "Collect required crystals to complete each level";
		
		// quest1 and quest2 each hold three lines, so valid indexes run 0 to 2.
		quest1 = new string[3];
		quest1[0] = "Those crystals were not enough, darkness continues to bring chaos!";
		quest1[1] = "I shall grant you a new weapon to help you on your way...";
		quest1[2] = "Go and continue your quest!";
		
		quest2 = new string[3];
		quest2[0] = "They were getting stronger,you need to have a better weapon";
		quest2[1] = "Now you shall fight your way and find all the remaining crystals!";
		quest2[2] = "This is your last mission...";
		
		// ending holds four lines, indexes 0 to 3.
		ending = new string[4];
		ending[0] = "You did well, the darkness seems to weaken...";
		ending[1] = "Now, I must restore the light...";
		ending[2] = "Goodbye little one...";
		ending[3] = "Game Over";	
	}
}
