/*
 * Drives a ground enemy on each physics step. Boundary, ground and facing checks run first. The AI
 * routines run only while it is neither paused (Pause_AI) nor hurt, and knockback is updated every
 * step. It gets hurt by touching the player while the player attacks, or by touching another enemy
 * that is already hurt while the player attacks, so a knocked-back enemy passes the hit on.
 */
using UnityEngine;

public class AI_Enemy1 : AI_Base
	{

	public void Start ()
	{				
		InitFace ();
		InItTbEmeny ();
	}

	void FixedUpdate ()
	{

		JudgeMaxX ();		
		Ground ();
		if (COPY_ID != 1009) {
			ReelArea ();
		}
		ChangeFace ();
		JumpTop ();
			
		if (!Pause_AI && !IsHurt) {		
			AI1_Update ();
			AI2_Update ();
			ReelAI ();
		}
		RepelUpdate ();
	}

	public override void AttackJudgeJump ()
	{
		if (IsReel) {
			if (HpRatio ()) {
				HitHurt_Jump ();				
			}
		} else {
			// Random.Range with int bounds excludes the top, so the threshold is 2 to 5; the
			// counter is reset only after the jump.
			if (ActtackTimes >= Random.Range (2, 6)) {
				HitHurt_Jump ();
				ActtackTimes = 0;
			} else {
				Repel_Attack ();
			}
		}
	}

	public override void OnCollisionEnter2D (Collision2D collision)

	{
		base.OnCollisionEnter2D (collision);	
			
		if (collision.gameObject.tag == "ground") {
			Collision_Ground ();
		}
					
		if (collision.gameObject.tag == "Player") {	
			_enemyController.ani_run ();		
			if (_player.GetComponent<PlayerController> ().isAttack) {				
				Hurt_Role ();
			}

		}
		if (collision.gameObject.tag == "enemy") {
			if (_player.GetComponent<PlayerController> ().isAttack && collision.gameObject.GetComponent<AI_Base> ().IsHurt) {		
				Hurt_Role ();
			}
		}
	}

	public override void OnCollisionStay2D (Collision2D collision)

	{
		base.OnCollisionStay2D (collision);	
					
		if (collision.gameObject.tag == "Player") {		
			if (_player.GetComponent<PlayerController> ().isAttack) {
				Hurt_Role ();
			}
		}
		if (collision.gameObject.tag == "enemy") {
			if (_player.GetComponent<PlayerController> ().isAttack && collision.gameObject.GetComponent<AI_Base> ().IsHurt) {		
				Hurt_Role ();
			}
		}
	}


}
