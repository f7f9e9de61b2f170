/*
 * Drives a ground enemy whose moves are mostly jumps. Attack1, Attack2, AI_Control and
 * AI_Jump_Control set AI_ID, and SetJumpAI_Speed turns that ID into a random launch speed before
 * calling Jump. It takes knockback only on the ground, and only when the player's horizontal
 * velocity runs against the player's facing. It bounces off the player when it lands on top. AI3,
 * AI4 and AI5 are overridden with empty bodies.
 */
using UnityEngine;
using System.Collections;

public class AI_Enemy3 : AI_Base
	{

	void Start ()
	{
		InitFace ();
		InItTbEmeny ();
	}

	void FixedUpdate ()
	{   
		
		JudgeMaxX ();

		Ground ();	
		
		ChangeFace ();
		JumpTop ();		
		if (COPY_ID != 1009) {
			ReelArea ();
		}
	
			
		if (!Pause_AI && !IsHurt) {		
			AI1_Update ();
			AI2_Update ();
			ReelAI ();
		} 
		RepelUpdate ();
			
		
	}

	public override void OnCollisionEnter2D (Collision2D collision)
	{
		if (collision.gameObject.tag == "ground") {
			Collision_Ground ();				
			
		}				
		if (collision.gameObject.tag == "Player") {			
			_enemyController.ani_run ();				
			if (_player.GetComponent<PlayerController> ().isAttack) {				
				Hurt_Role ();
				// Py is the height saved on the first Attack1. Landing more than 2.3 above it
				// throws the enemy up and away at int speeds of 15 to 19 sideways and 20 to 34 up.
				if (_transform.position.y > Py + 2.3f) {
					if (_transform.position.x >= _player.transform.position.x) {
						_rigidbody.velocity = new Vector2 (Random.Range (15, 20), Random.Range (20, 35));
					} else {
						_rigidbody.velocity = new Vector2 (-Random.Range (15, 20), Random.Range (20, 35));
					}
				}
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
		
		if (collision.gameObject.tag == "Player" && _player.GetComponent<PlayerController> ().isAttack) {				
			Hurt_Role ();
		}
		
		if (collision.gameObject.tag == "enemy") {
			if (_player.GetComponent<PlayerController> ().isAttack && collision.gameObject.GetComponent<AI_Base> ().IsHurt) {		
				Hurt_Role ();
			}
		}
	}

	public override void Hurt_Role ()
	{
		// A pending HurtRepel blocks new hits, so only one knockback runs at a time. Each counted
		// hit adds to ActtackTimes, and Repel's sign follows the player's facing.
		if (!IsInvoking ("HurtRepel") && IsGround) {
			if (_player.transform.localScale.x > 0) {
				if (_playerBody.velocity.x < 0) {
					ActtackTimes++;
					IsHurt = true;
					RepelDistance = _transform.position.x;
					_rigidbody.velocity = Vector2.zero;
					Invoke ("HurtRepel", 0.2f);
					Repel = Mathf.Abs (Repel);
				}
			}
			if (_player.transform.localScale.x < 0) {
				if (_playerBody.velocity.x > 0) {
					ActtackTimes++;
					IsHurt = true;
					RepelDistance = _transform.position.x;
					_rigidbody.velocity = Vector2.zero;
					Invoke ("HurtRepel", 0.2f);
					Repel = -Mathf.Abs (Repel);
				}
			}
		}
		
	}

	public override void Hurt_Fairy (Vector2 _pontoins)
	{
		if (!IsInvoking ("HurtRepel")) {
			// The knockback direction comes from which side of the given point it stands on; at
			// exactly the same x nothing happens.
			if (_transform.position.x > _pontoins.x) {
				IsHurt = true;
				RepelDistance = _transform.position.x;
				_rigidbody.velocity = Vector2.zero;
				Invoke ("HurtRepel", 0.35f);
				Repel = Mathf.Abs (Repel);
			}
			if (_transform.position.x < _pontoins.x) {
				IsHurt = true;
				RepelDistance = _transform.position.x;
				_rigidbody.velocity = Vector2.zero;
				Invoke ("HurtRepel", 0.35f);
				Repel = -Mathf.Abs (Repel);
			}
		}		
	}

	public override void AI1_End ()
	{
		CancelInvoke ("AI1_End");
		AI_ID=1;
		Attack2 ();
	}

	public override void AI3 ()
	{				
		
	}

	public override void AI4 ()
	{
		
	}

	public override void AI5 ()
	{
		
	}

	public override void Attack1 ()
	{
		if (Pause_AI) {
			return;
		}
		
		if (!IsReel) {		
			var _pro = Random.value;
			if (_pro <= Pro1) {
				// With int bounds AI_ID is 1 to 5. SetJumpAI_Speed has no case for 1 or 2, so
				// those jumps reuse the previous SpeedX and SpeedY.
				AI_ID = Random.Range (1, 6);
				SetJumpAI_Speed ();
			} else {
				AI1 ();
			}
		}
		// Py is recorded only once, on the first call, while only is still false.
		if (!only) {
			Py = _transform.position.y;
			only = true;
		}
	}

	public override void Attack2 ()
	{
		if (Pause_AI) {
			return;
		}
		
		if (!IsReel) {
			var _pro = Random.value;
			if (_pro <= 0.6f) {	
				AI2 ();
			} else {
				AI_ID = Random.Range (1, 6);		
				SetJumpAI_Speed ();
			}
		}
		
	}

	public override void Attack3 ()
	{	
		AI1 ();
	}

	public override void AttackJudgeJump ()
	{
		AI1 ();
	}

	public override void AI_Control ()
	{
		if (!IsReel && IsGround) {		
			var _pro = Random.value;
			// With chance Pro3 it picks the flat dash of case 7 (20 across, 6 up); otherwise it
			// picks an ID from 1 to 6.
			if (_pro <= Pro3) {
				AI_ID = 7;
			} else {
				AI_ID =Random.Range (1,7);
			}
			SetJumpAI_Speed ();

			// Restarting the coroutine keeps IsFastAI true for 5 seconds from the latest call.
			StopCoroutine ("FastAI1_Speed");
			StartCoroutine ("FastAI1_Speed");
		}
			
	}
	IEnumerator FastAI1_Speed ()
	{
			IsFastAI = true;
			yield return new WaitForSeconds (5f);			
			IsFastAI = false;
	}
	
	
	public override void SetJumpAI_Speed ()
	{
		// If any of these states holds, no jump starts: AI_ID stays set and the velocity is left
		// unchanged.
		if (IsGround &&!IsReel && !Pause_AI&&!Pause&&!IsVertigo&&!IsDeath&&!IsCongelation) {					
			IsJump = false;
			
			_rigidbody.velocity = Vector2.zero;
			switch (AI_ID) {
			case 3:
				SpeedX = Random.Range (0f, 0.1f);		
				SpeedY = Random.Range (12f, 28f);
				break;
				
			case 4:
				SpeedX = Random.Range (4f, 12f);		
				SpeedY = Random.Range (26f, 30f);
				break;
				
			case 5:				
				SpeedX = Random.Range (10f, 15f);		
				SpeedY = Random.Range (28f, 32f);
				break;
			case 6:				
				SpeedX = Random.Range (4.5f, 6.5f);		
				SpeedY = Random.Range (26f, 28f);
				break;
			case 7:				
				// Equal bounds always give 20 and 6.
				SpeedX = Random.Range (20f, 20f);		
				SpeedY = Random.Range (6f, 6f);
				break;
			case 8:				
				SpeedX = Random.Range (10f, 15f);		
				SpeedY = Random.Range (28f, 32f);
				break;
			case 9:				
				SpeedX = Random.Range (15f, 20f);		
				SpeedY = Random.Range (28f, 32f);
				break;
			
			
			}
			
			ChangeFace ();
			Jump (false);
		}		
	}


	public override void AI_Jump_Control ()
	{
			if (!IsReel&&!Pause_AI&&!Pause&&!IsVertigo&&!IsDeath&&!IsCongelation) {
			// Picks ID 8 or 9; both are high jumps, and 9 is wider.
			AI_ID = Random.Range (8,10);
			SetJumpAI_Speed ();
		}
		
	}

}
