using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Attack input, energy and combo state for the player's weapon. One per scene, reached through
/// instance.
/// </summary>
public class AttackSystem : MonoBehaviour {	

	public static AttackSystem instance;
	private Animator anim;
	
	public GameObject[] weapon;
	public int weaponLevel;
	private int clickCounter;
	
	public int energy;
	public Slider energyBar;

	private int maxCombo;
	public int currentCombo;

	private bool rechargeActive;
	private bool attackActive;
	private bool comboActive;
	
	private GameObject weaponTrigger;

	// Use this for initialization
	void Start () {
		// The weapon index is saved under "WEAPON" and indexes weapon[], so it must stay within
		// 0..2 to match the switches below.
		weaponLevel = PlayerPrefs.GetInt ("WEAPON", 0);
		instance = this;
		energy = 100;
		energyBar.value = energy;
		rechargeActive = false;
		currentCombo = 1;
		attackActive = true;
		
		//Change Weapon & Script Values
		weapon[weaponLevel].SetActive (true);
		anim = weapon[weaponLevel].GetComponent<Animator>();
		// A weapon at level n allows a combo of n + 1 hits, e.g. level 2 chains three swings.
		maxCombo = weaponLevel + 1;
		
		//Change Weapon Trigger
		weaponTrigger = weapon[weaponLevel].transform.GetChild(0).gameObject;
		
		//Adjust Layer for Weapon
		weaponTrigger.GetComponent<TrailRenderer>().sortingOrder = 5;
	}
	
	/// <summary>
	/// Called after "WEAPON" is saved. It hides the old weapon first, because it reads weaponLevel
	/// before reloading it.
	/// </summary>
	public void weaponChange(){
		
		weapon[weaponLevel].SetActive (false);
		weaponLevel = PlayerPrefs.GetInt ("WEAPON", 0);
		weapon[weaponLevel].SetActive (true);
		anim = weapon[weaponLevel].GetComponent<Animator>();
		maxCombo = weaponLevel + 1;
		
		//Change Weapon Trigger
		weaponTrigger = weapon[weaponLevel].transform.GetChild(0).gameObject;
		
		//Adjust Layer for Weapon
		weaponTrigger.GetComponent<TrailRenderer>().sortingOrder = 5;
	}
	
	//Attack Button Pressed
	public void OnAttack(){
		// clickCounter counts held presses, so holding the key or button attacks only once until
		// it is released.
		clickCounter++;
		
		// The gate is always 25 energy, even for weapons that cost 18 or 10. So 24 energy blocks
		// every weapon.
		if(clickCounter == 1 && attackActive && energy >= 25){
			
			//Use Energy
			switch(weaponLevel){
			case 0:
				energy = energy - 25;
				break;
			case 1:
				energy = energy - 18;
				break;
			case 2:
				energy = energy - 10;
				break;
			}
			energyBar.value = energy;
			
			//Start Energy Recharge
			if(!rechargeActive){
				rechargeActive = true;
				StartCoroutine(energyCounter());
			}
			
			//Attack Actions
			StartCoroutine(attackTrigger());
			// Attacks are locked for 0.5 s, while the hit trigger stays live for only 0.25 s.
			StartCoroutine(attackCooldown());
			
			//Weapon Attack
			switch (weaponLevel){
			case 0:
				Weapon0 ();
				break;
			case 1:
				Weapon1 ();
				break;
			case 2:
				Weapon2 ();
				break;
			}
			
			//Combo System
			comboManager();
		}
	}
	
	//Attack Button Released
	public void OffAttack(){
		clickCounter--;
		
		// Releases can outnumber presses, for example a key-up with no matching key-down, so the
		// count is floored at zero.
		if(clickCounter < 0){
			clickCounter = 0;
		}
	}
	
	//Weapon Methods
	void Weapon0(){
		
		//Combo Checker -> Attack Maxed Combo
		if(currentCombo == 1){
			anim.Play("WEAPON0 COMBO1");
			SoundManager.instance.AttackSound(1);
			currentCombo = 1;
		}
	}
	
	void Weapon1(){
		
		//Combo Checker -> Attack Maxed Combo
		if(currentCombo == 1){
			anim.Play("WEAPON1 COMBO1");
			SoundManager.instance.AttackSound(1);
		} else if(currentCombo == 2){
			anim.Play("WEAPON1 COMBO2");
			SoundManager.instance.AttackSound(2);
			currentCombo = 0;
		}
	}
	
	void Weapon2(){

		//Combo Checker -> Attack Maxed Combo
		if(currentCombo == 1){
			anim.Play("WEAPON2 COMBO1");
			SoundManager.instance.AttackSound(1);
		} else if(currentCombo == 2){
			anim.Play("WEAPON2 COMBO2");
			SoundManager.instance.AttackSound(2);
		} else if(currentCombo == 3){
			anim.Play("WEAPON2 COMBO3");
			SoundManager.instance.AttackSound(3);
			currentCombo = 0;
		}
	}
	
	void comboManager(){
		// After the last swing of a chain the weapon method has set the count to 0, so this raises it
		// back to 1.
		if(currentCombo < maxCombo){
			currentCombo++;
			if(!comboActive){
				StartCoroutine (comboTimer());
			}
		}
	}
	
	IEnumerator attackTrigger(){
		weaponTrigger.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		weaponTrigger.SetActive(false);
	}
	
	IEnumerator attackCooldown(){
		attackActive = false;
		yield return new WaitForSeconds(0.5f);
		attackActive = true;
	}
	
	public IEnumerator comboTimer(){
		comboActive = true;
		// If no further hit changed the combo within 1 s, the combo resets. Otherwise the timer
		// waits again.
		int count = currentCombo;
		yield return new WaitForSeconds(1f);
	
		if(count != currentCombo){
			StartCoroutine(comboTimer());
		} else {
			currentCombo = 1;
			comboActive = false;
		}
	}
	
	public IEnumerator energyCounter(){
		// Refills 1 point every 0.05 s, so an empty bar fills in about 5 s.
		yield return new WaitForSeconds(0.05f);
		
		if(energy < 100){
			energy++;
		} else {
			energy = 100;
		}
		
		energyBar.value = energy;
		
		if(energy != 100){
			StartCoroutine(energyCounter());
		} else {
			rechargeActive = false;
		}
	}
}
