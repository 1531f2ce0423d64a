/*
 * Maps keys to player actions each frame: Space jumps, A and S move left and right, K attacks, and
 * each key release calls the matching release or stop method.
 */
using UnityEngine;

public class KeyboardInput : MonoBehaviour {
	
	void Update () {
		
		//Jump Button
		if(Input.GetKeyDown(KeyCode.Space))
		{
			PlayerController.instance.OnJump();
		}
		if(Input.GetKeyUp(KeyCode.Space))
		{
			PlayerController.instance.OffJump();
		}
		
		//Movement
		if(Input.GetKeyDown(KeyCode.A))
		{
			PlayerController.instance.OnMoveLeft();
		}
		if(Input.GetKeyUp(KeyCode.A))
		{
			// Releasing either direction key stops movement even while the other is held.
			PlayerController.instance.Idle();
		}
		if(Input.GetKeyDown(KeyCode.S))
		{
			PlayerController.instance.OnMoveRight();
		}
		if(Input.GetKeyUp(KeyCode.S))
		{
			PlayerController.instance.Idle();
		}
		
		//Attack Button
		if(Input.GetKeyDown(KeyCode.K))
		{
			AttackSystem.instance.OnAttack();
		}
		if(Input.GetKeyUp(KeyCode.K))
		{
			AttackSystem.instance.OffAttack();
		}
	}
}
