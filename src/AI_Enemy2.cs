/*
 * Drives a jumping, boss-like enemy. On the ground it walks for two seconds in AI1, then Attack2
 * chooses between AI2 and walking again. Jumps get their speeds set in SpeedX and SpeedY just
 * before Jump is called. JudgeMaxX keeps it in the arena by teleporting it back in from either
 * side. Landing on the ground, or on the player when the controller is an EnemyBossControl, calls
 * JumpHitRole.
 */
using UnityEngine;

public class AI_Enemy2 : AI_Base
	{

	/// <summary>
	/// Once x passes BLMax (or -BLMax), the enemy is moved to x = BLMin (or -BLMin); these are 20
	/// and 16 by default, and 16 and 14 for enemy 7005.
	/// </summary>
	float BLMax = 20f;	
	float BLMin = 16f;	
		
	public void Start ()
	{				
		JumpBack = 2.5f;		
		Distance_AI2 = 6f;		
		InitFace ();
		InItTbEmeny ();
		if(enemyId == 7005){
		BLMax = 16; BLMin = 14f;
		}
	}

	void FixedUpdate ()
	{
		Ground ();
		ReelArea ();
		ChangeFace ();
		JumpTop ();
	
		JudgeMaxX ();
		
		if (!Pause_AI && !IsHurt) {		
			AI1_Update ();
			AI2_Update ();
			ReelAI ();
		}
		RepelUpdate ();
		
	}

	public override void AttackJudgeJump ()
	{
		// The counter rises on every call. The int ranges give thresholds of 5 to 7 while reeling
		// and 8 to 11 otherwise. Below the threshold it is knocked back only outside the reel.
		ActtackTimes++;
		if (IsReel) {
			if (ActtackTimes >= Random.Range (5, 8)) {
				HitHurt_Jump ();
				ActtackTimes = 0;
			}
		} else {
			if (ActtackTimes >= Random.Range (8, 12)) {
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
			_enemyController.ani_run ();
			// When a paused boss skill lands, gravity goes back to 5 and the skill animation
			// plays.
			if (Pause_AI && IsBossSKill) {
				IsJump = false;
				_rigidbody.gravityScale = 5f;
				ChangeFace ();
				(_enemyController as EnemyBossControl).ani_skill ();
			}
			(_enemyController as EnemyBossControl).JumpHitRole ();
			Collision_Ground ();
			
		}				
		if (collision.gameObject.tag == "Player") {
			if (_enemyController as EnemyBossControl) {
				(_enemyController as EnemyBossControl).JumpHitRole ();
			}
			if (_player.GetComponent<PlayerController> ().isAttack) {
				Hurt_Role ();
				// Only when it lands more than 2.3 above the height saved in Py is it thrown away
				// from the player, at 20 sideways and 30 up.
				if (_transform.position.y > Py + 2.3f) {
					if (_transform.position.x >= _player.transform.position.x) {
						_rigidbody.velocity = new Vector2 (20f, 30f);
					} else {
						_rigidbody.velocity = new Vector2 (-20f, 30f);
					}
				}
			}
			
		}
	}

	public override void OnCollisionStay2D (Collision2D collision)
	{
		if (collision.gameObject.tag == "Player") {
			// While airborne and above y = 5 against the player, 6 is added to its horizontal
			// speed on each physics step, pushing it off to its own side.
			if (!IsGround) {				
				if (_transform.position.y >= 5f) {						
					if (_transform.position.x >= collision.gameObject.transform.position.x) {
						_rigidbody.velocity = new Vector2 (_rigidbody.velocity.x + 6f, _rigidbody.velocity.y);
					} else {
						_rigidbody.velocity = new Vector2 (_rigidbody.velocity.x - 6f, _rigidbody.velocity.y);
					}
				}
			}
		}
	}


	public override void SetJumpAI_Speed ()
	{
		if (IsGround) {					
			IsJump = false;
			_rigidbody.velocity = Vector2.zero;
			SpeedX = Random.Range (10f, 18f);
			SpeedY = Random.Range (32f, 42f);
			ActtackTimes = 0;
			ChangeFace ();
			Jump (false);
		}
	}

	public override void AI1 ()
	{
		if (_rigidbody) {
			_rigidbody.velocity = Vector2.zero;
		}
		if (_enemyController) {
			_enemyController.ani_run ();
		}
		ChangeFace ();
		SpeedX = fristSpeed;
		SpeedY = 0;
		AI_ID = 1;
		IsJump = false;
		// Cancelling first leaves only one pending AI1_End, so the walk lasts 2 seconds from the
		// latest call.
		if (IsInvoking ("AI1_End")) {
			CancelInvoke ("AI1_End");
		}
		Invoke ("AI1_End", 2f);
	}

	public override void AI1_End ()
	{
		CancelInvoke ("AI1_End");
		AI_ID = 0;		
		Attack2 ();
	}

	public override void HitHurt_Jump (float _pro=0.4f)
	{
		AI3 ();	
	}

	public override void Jump (bool IsWall = false)
	{
		base.Jump (IsWall);
	}

	public override void Attack2 ()
	{
		if (Pause_AI) {
			return;
		}
		if (!IsReel) {
			if (Random.value >= 0.5f) {
				AI2 ();
			} else {				
				AI1();
			}
		}
		
	}

	public override void AverageJump ()
	{
		var _pro =Random.value;
		if (_pro <= 0.2f) {
			AI3 ();
		} else {
			AI1();
		}
	}

	public override void JumpDown ()
	{
		if (AI_ID >= 3) {			
			IsJump = false;
			if (_enemyController as EnemyBossControl) {
				(_enemyController as EnemyBossControl).JumpHitRole ();
			}
			if (hitCollider) {
				hitCollider.layer = LayerMask.NameToLayer ("Enemy2");
			}
			Attack4 ();
		}
	}

	public void SkillJump ()
	{
		CancelInvoke ();
		float dis = 0;
		// The jump width is the horizontal distance to x = 14 when facing right, or to x = -14
		// otherwise; from x = 4 facing right, SpeedX becomes 10.
		if ( _transform.localScale.x >= 0) {
			dis = Vector2.Distance ( new Vector2 (_transform.position.x, 0), new Vector2 (14f, 0));
		} else {
			dis = Vector2.Distance ( new Vector2 (_transform.position.x, 0), new Vector2 (-14f, 0));
		}
		SpeedX = dis;
		SpeedY = Random.Range (28f, 32f);
		ChangeFace ();
		Jump (false);
		
		Skill1 ();
		AI_ID = 8;
	
	}
	
	public void TopJump ()
	{
			IsJump = false;
			_rigidbody.velocity = Vector2.zero;
			SpeedX = Random.Range (10f, 12f);
			// Equal bounds make SpeedY exactly 32.
			SpeedY = Random.Range (32f, 32f);
			ActtackTimes = 0;
			ChangeFace ();
			Jump (false);			
			AI_ID = 3;
	}

	public override void JudgeMaxX ()
	{
		if (transform.position.x >= BLMax) {
			_transform.position = new Vector2 (BLMin, 6f);
			_rigidbody.velocity = Vector2.zero;
			SpeedX = -12f;		
			SpeedY = Random.Range (20f, 25f);
			Jump (false);
			_transform.localScale = new Vector2 (-scale, scale);
		}
		if (transform.position.x <= -BLMax) {
			_transform.position = new Vector2 (-BLMin, 6f);
			_rigidbody.velocity = Vector2.zero;
			SpeedX = 12f;			
			SpeedY =Random.Range (20f, 25f);
			Jump (false);
			transform.localScale = new Vector2 (scale, scale);
		}
	}
	public override void Die ()
	{
		if (enemyId == 8005 || enemyId == 7005 || enemyId == 6005 || enemyId == 5005 || enemyId == 4004 || enemyId == 3004) {
			if (gameObject.GetComponent<BaseSkill_Boss> ()) {					
				gameObject.GetComponent<BaseSkill_Boss> ().Delet ();
			}
		}
	}
	
	
}
