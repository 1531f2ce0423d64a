/*
 * Each frame picks one player animation from PlayerController flags in priority order: hurt, then
 * walk or idle on ground, then jump or fall in the air.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour {
	
	private Animator anim;
	
	void Start () {
		anim = gameObject.GetComponent<Animator>();
	}
	
	void Update () {
		AnimationUpdate ();
	}
	
	void AnimationUpdate(){
		if(PlayerController.instance.damaged){
			anim.Play("HURT");
		} else {
			if(PlayerController.instance.onGround){
				if(PlayerController.instance.moving){
					anim.Play ("WALK");
				} else {
					anim.Play ("IDLE");
				}
			} else if(PlayerController.instance.onJump){
				anim.Play ("JUMP");
			} else if(PlayerController.instance.onFall){
				anim.Play ("FALL");
			}
		}
	}
}
