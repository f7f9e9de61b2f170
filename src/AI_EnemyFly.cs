/*
 * Controls a flying enemy that hovers at points taken from the shared FightData.pArmAarry pool and
 * dives at x positions drawn from FightData.TargetArea. Awake counts flyers in AIData.FlyMax.
 * After a short wait, FirstMove gives each flyer a start point and raises it there with iTween.
 * Once it arrives, Update runs Sprint, which smooth-damps toward pArm. Leaving the reel zone, or
 * recovering from a hit, freeze, stun, tornado or death, sends it to a fresh pool point. Attack
 * picks a target and dives.
 */
using UnityEngine;
using System.Collections;

public class AI_EnemyFly : AI_Base
	{

	/// <summary>
	/// Velocity state that SmoothDamp carries from frame to frame.
	/// </summary>
	Vector2 currentVelocity;
    
	/// <summary>
	/// startArm is the pool point currently held, kept so it can go back to the pool; pArm is the
	/// current destination, either that point or a dive target.
	/// </summary>
	public Vector2 startArm;
	public Vector2 pArm;

	public bool flagpArm;
	public bool flagAttack;

	public bool IsMax;
	public bool IsControl;

	float attackArm;
	bool isDie;
	float BreathingY;

	/// <summary>
	/// Top speed for SmoothDamp; it is reset to InItSpeed whenever a new destination is chosen.
	/// </summary>
	float maxSpeed = 22f;
	float InItSpeed = 22f;

	public bool IsBreathing = true;
		
	
	void Awake ()
	{
		// Every flyer adds itself here. FirstMove waits briefly before reading the total, so
		// flyers created together see the same count.
		AIData.FlyMax++;
	}

	void Start ()
	{		
		_transform = gameObject.transform;
		_rigidbody = gameObject.GetComponent<Rigidbody2D> ();
		_rigidbody.gravityScale = 0;
		_enemyController = gameObject.GetComponent<EnemyController> ();
		_rigidbody.velocity = Vector2.zero;
		currentVelocity = Vector2.zero;
		scale = _transform.localScale.x;
		
		// It starts 5 units higher; FirstMove then moves it to the height of its pool point.
		transform.position = new Vector2 (transform.position.x, transform.position.y + 5f);
		
		maxSpeed = 22f;
		InItSpeed = 22f;
				
		ReelTarget = new float[]{ -4.2f, 4.2f };
		_player = FightData.GetPlayer ();
		_playerBody = _player.GetComponent<Rigidbody2D> ();
		
		StartCoroutine ("FirstMove");
		InItTbEmeny();
		
		// The id is the first four characters of the controller's name read as an int, so a name
		// that does not start with four digits throws here.
		enemyId = int.Parse (_enemyController.name.Substring (0, 4));
		dialogue = Singleton.Instance.DBH.SelectFirstDB<Base_enemy> ("Base_enemy", "id=" + enemyId, string.Empty).Dialogue.Split (new char[]{ ',' });
		
	}

	IEnumerator FirstMove ()
	{
		yield return new WaitForSeconds (0.01f);
		
		int i = 0;
		// Counts that have their own table use it. Otherwise, fewer than 6 use FlyArray12, 7 to 15
		// use FlyArray16, and the rest use FlyArray18. AIData.index hands each flyer the next
		// entry.
		switch (AIData.FlyMax) {
		case 6:
			i = AIData.FlyArray6 [AIData.index]; 
			break;
		case 8:
			i = AIData.FlyArray8 [AIData.index]; 
			break;
		case 10:
			i = AIData.FlyArray10 [AIData.index]; 
			break;
		case 12:
			i = AIData.FlyArray12 [AIData.index]; 
			break;
		case 16:
			i = AIData.FlyArray16 [AIData.index]; 
			break;
		case 18:
			i = AIData.FlyArray18 [AIData.index]; 
			break;
		default:
			if (AIData.FlyMax < 6) {
				i = AIData.FlyArray12 [AIData.index]; 
			} else if (AIData.FlyMax > 6 && AIData.FlyMax < 16) {
				i = AIData.FlyArray16 [AIData.index]; 
			} else {
				i = AIData.FlyArray18 [AIData.index]; 
			}
			break;
		}
		AIData.index++;
		if (i < FightData.pArmAarry.Count) {
			_transform.position = new Vector2 (FightData.pArmAarry [i].x, transform.position.y);

			if (_transform.position.x > 0) {
				_transform.localScale = new Vector2 (-scale, scale);
			} else {
				_transform.localScale = new Vector2 (scale, scale);
			}
			pArm = FightData.pArmAarry [i];
			startArm = FightData.pArmAarry [i];
			AIData.deletList.Add (pArm);
			flagpArm = true;
			Hashtable moveHas = new Hashtable ();
			moveHas.Add ("name", "FirstMove");		
			moveHas.Add ("easeType", iTween.EaseType.linear);
			moveHas.Add ("speed", 15);
			moveHas.Add ("loopType", "none");
			moveHas.Add ("oncomplete", "AnimationEnd");
			moveHas.Add ("y", pArm.y);
			iTween.MoveTo (gameObject, moveHas);		
		// The last flyer to get here removes every claimed point from the pool, resets the shared
		// counters for the next wave, and adds a fresh AI_FlyControl to the main camera.
		if(AIData.index == AIData.FlyMax ){
				for (int j=0; j<AIData.deletList.Count; j++) {
					FightData.pArmAarry.Remove (AIData.deletList [j]);
				}
				AIData.deletList.Clear ();
				AIData.FlyMax = 0;
				AIData.index = 0;
				if (Camera.main.gameObject.GetComponent<AI_FlyControl> ()) {
					Destroy (Camera.main.gameObject.GetComponent<AI_FlyControl> ());
				}
				Camera.main.gameObject.AddComponent<AI_FlyControl> ();
			}
	}
	}
	
	void AnimationEnd ()
	{		
		// Reaching the start point sets IsMax, which lets Update run Sprint.
		iTween.Stop (gameObject);
		flagpArm = false;
		IsMax = true;
	}

	void SetAgainpArm ()
	{
		flagAttack = false;
		flagpArm = false;
		
		if (FightData.pArmAarry.Count <= 0) {
			FightData.SetpArm ();
		}
		// Int Random.Range excludes its top, so this picks 0 to Count-2, or 0 when Count is 1; the
		// point leaves the pool while it is held.
		int i = Random.Range (0, FightData.pArmAarry.Count - 1);
		
		pArm = FightData.pArmAarry [i];
		startArm = FightData.pArmAarry [i];
		FightData.pArmAarry.RemoveAt (i);
		maxSpeed = InItSpeed;
		// The dive target taken in SetpArm goes back for other flyers to use.
		FightData.TargetArea.Add (attackArm);

		_enemyController.ani_run ();

		FlyFace (true);
		iTween.Stop (gameObject);
		
	}

	void SetpArm ()
	{		
		flagpArm = false;
		flagAttack = true;

		int _attackArm = 0;
		if (FightData.TargetArea.Count == 0) {
			FightData.SetTarget ();
		}
		_attackArm = Random.Range (0, FightData.TargetArea.Count - 1);
		attackArm = FightData.TargetArea [_attackArm];		
		FightData.TargetArea.RemoveAt (_attackArm);		
		maxSpeed = InItSpeed;
        
		// The dive ends 2 to 3 units up at the chosen x.
		float posY = Random.Range (2f, 3f);	
		
		pArm = new Vector2 (attackArm, posY);

		_enemyController.ani_attack ();
		iTween.Stop (gameObject);	

	}

	protected bool OnTarget ()
	{
		if (_transform.position.x > ReelTarget [0] && _transform.position.x < ReelTarget [1]) {
			return true;
		} else {
			return false;
		}
	}

	public override void ReelArea ()
	{
	   	
		// It counts as in the reel zone when x is between -4.2 and 4.2 and y is at most 4; the
		// overtime bar shows only while the AI is running.
		if (_transform.position.x >= ReelTarget [0] && _transform.position.x <= ReelTarget [1] && _transform.position.y <= 4f) {		
			Reel_In ();
			IsReel = true;
			if (!Pause_AI) {
				_enemyController.ShowOverTimeBar ();
			} else {
				_enemyController.HideOverTimeBar ();
			}
		} else {		
			Reel_Out ();
			IsReel = false;
		}
		
		
	}

	public override void Reel_In ()
	{
		if (!IsReel) {												
			_enemyController.ani_run ();
		}

	}

	public override void Reel_Out ()
	{
		if (IsReel) {		
			_enemyController.HideOverTimeBar ();
			// Leaving the zone unhurt drops pending invokes and heads for a new pool point; a hurt
			// flyer gets its new point from Fly_Hurt_Repel instead.
			if (!IsHurt) {				
				CancelInvoke ();
				SetAgainpArm ();				
			}
		}
	}


	void Update ()
	{
		if (IsMax) {
			Sprint ();
		}
	}

	void Sprint ()
	{
		if (!flagpArm && !IsVertigo &&!IsTornado) {	
			_rigidbody.velocity = Vector2.zero;	
			// Physics velocity is cleared so that only SmoothDamp moves it, capped at maxSpeed.
			_transform.position = Vector2.SmoothDamp (_transform.position, pArm, ref currentVelocity, Time.deltaTime * 3f, maxSpeed, 0.1f);
			// Within 0.5 of pArm, the flyer finishes its move. After a dive, its held point goes
			// back to the pool. After a return, it faces the middle and registers with
			// AI_FlyControl. flagpArm then stops Sprint from moving it, and the bobbing starts.
			if (Vector2.Distance (new Vector2 (_transform.position.x, _transform.position.y), pArm) <= 0.5f) {
				if (flagAttack) {
					FightData.pArmAarry.Add (startArm);
				} else {
					FlyFace (false);	
					Camera.main.gameObject.GetComponent<AI_FlyControl> ().AddFlyEemy (this);
				}

				flagpArm = true;										
				Breathing ();
				_enemyController.ani_run ();			
			}
		}		
		ReelArea ();
		RepelUpdate ();
	}


	public void Attack ()
	{		
		if(!IsHurt&&!IsDeath&&!IsVertigo&&!IsCongelation){
		CancelInvoke ();
		if (!IsMax) {
			IsMax = true;
		}		
		
		SetpArm ();		
		}		
	}
	
	void FlyFace (bool _Bool)
	{
		// True faces toward pArm; false faces the arena centre, which means facing left when x is
		// above 0.
		if (_Bool) {
			float _vx = pArm.x - _transform.position.x;
			if (_vx > 0) {
				_transform.localScale = new Vector2 (scale, scale);
			} else {
				_transform.localScale = new Vector2 (-scale, scale);
			}
		} else {
			if (_transform.position.x > 0) {
				_transform.localScale = new Vector2 (-scale, scale);
			} else {
				_transform.localScale = new Vector2 (scale, scale);
			}
			
		}
	}

	public override  void Animation_Pause ()
	{	
		Pause_AI = true;		
		_enemyController.HideOverTimeBar ();
		if (!IsDeath) {
		// A paused flyer falls with gravity 5 unless it is dead.
		_rigidbody.gravityScale=5;
		}
		try {		
		_enemyController.animator.Stop ();
		}catch{
		print(" _enemyController.animator.Stop()!!!!");
		}
	
	}

	public override void Hurt_Ice (GameObject[] _arr)
	{	
		iTween.Stop (gameObject);
		base.Hurt_Ice (_arr);
		// Clearing IsMax stops Sprint until Hurt_IceEnd sets it again.
		IsMax = false;
		CancelInvoke ();
	}
	public override IEnumerator Hurt_IceEnd ()
	{
		// Waits for skill 107's duration plus half a second.
		yield return new WaitForSeconds (FightData.SkillTimes (107) + 0.5f);
		Animation_Continue ();
		IsCongelation = false;
		IsMax = true;
		CancelInvoke("ITweenStop");
		CongelationEnd ();
	}
	public void CongelationEnd()
	{
		// Gravity back at 0 lets it hover again, and it then takes a new pool point.
		_rigidbody.gravityScale=0;
		flagAttack = false;
		flagpArm = false;
		
		int i = Random.Range (0, FightData.pArmAarry.Count - 1);		
		pArm = FightData.pArmAarry [i];
		startArm = FightData.pArmAarry [i];
		FightData.pArmAarry.RemoveAt (i);
		maxSpeed = InItSpeed;		
		_enemyController.ani_run ();		
		FlyFace (true);
		IsGround = false;		
	}

	public override void Hurt_Death ()
	{
		if (!IsDeath) {			
			AI_Pause ();
			_rigidbody.gravityScale=0;
			_rigidbody.velocity=new Vector2(0,0);
			IsDeath = true;
			
			// Enemy 9001 keeps solid colliders; every other flyer's colliders become triggers
			// while it is dead.
			if (enemyId != 9001) {			
				gameObject.GetComponent<Collider2D> ().isTrigger = true;
				hitCollider.GetComponent<Collider2D> ().isTrigger = true;
			}
			flagpArm = true;
			iTween.Stop (gameObject);
			FightData.pArmAarry.Clear ();
			FightData.TargetArea.Clear ();
			IsMax = false;		
			IsDeath = true;
			
		}
	}

	public override void Hurt_DeathEnd ()
	{
		// Revival reverses Hurt_Death: gravity 0, solid colliders, rotation reset, and a new pool
		// point with IsMax set so that Sprint flies it there.
		_rigidbody.gravityScale=0;
		if (!IsCongelation && !IsVertigo) {
			AI_Continue ();
		}

		if (enemyId != 9001) {
			gameObject.GetComponent<Collider2D> ().isTrigger = false;
			hitCollider.GetComponent<Collider2D> ().isTrigger = false;
		}
		_transform.rotation=Quaternion.Euler(new Vector3(0f,0f,0f));		
		IsDeath = false;
		
		flagAttack = false;
		flagpArm = false;
		
		int i = Random.Range (0, FightData.pArmAarry.Count - 1);
		
		pArm = FightData.pArmAarry [i];
		startArm = FightData.pArmAarry [i];
		FightData.pArmAarry.RemoveAt (i);
		maxSpeed = InItSpeed;		
		_enemyController.ani_run ();
		IsReel = false;
		FlyFace (true);
		IsGround = false;
		IsMax = true;		
		IsDeath = false;
		CancelInvoke("ITweenStop");
	}

	public override IEnumerator Hurt_VertigoEnd ()
	{
		yield return new WaitForSeconds (FightData.SkillTimes (105));		
		if (!IsCongelation && !IsDeath) {
			Animation_Continue ();
		}
		IsVertigo = false;	
		SetAgainpArm ();
	}

	public override void Hurt_Tornado ()
	{
		if (gameObject.GetComponent<iTween> ()) {
			iTween.Stop (gameObject);
		}
		// Damage is playerDamage times (1 + SkillHurt(104)); for example, 100 with 0.5 gives 150.
		float _damage = LevelDataInit.playerDamage + LevelDataInit.playerDamage * FightData.SkillHurt (104);
		
		_enemyController.DelHP (_damage);
		
		StartCoroutine ("Hurt_TornadoEnd");
		// IsTornado keeps Sprint from moving it until Hurt_TornadoEnd clears the flag 5 seconds
		// later.
		IsTornado = true;
	}

	public override IEnumerator Hurt_TornadoEnd ()
	{
		yield return new WaitForSeconds (5);
		IsTornado = false;
		SetAgainpArm ();
	}
	public void DieOnely ()
	{
		// Hands its held pool point and dive target back to the shared lists while isDie is false.
		if (!isDie) {
			FightData.pArmAarry.Add (startArm);
			FightData.TargetArea.Add (attackArm);
		}
	}

	public void Breathing ()
	{
		// Bobs 0.6 units up and back, 0.6 seconds each way, looping until iTween is stopped.
		iTween.MoveTo (gameObject, iTween.Hash (name, "Breathing", "y", transform.position.y + 0.6f, "time", 0.6f, "easetype", iTween.EaseType.easeInCubic, "looptype", iTween.LoopType.pingPong, "oncomplete", "oncompleteEnd"));
	}

	public override void OnCollisionEnter2D (Collision2D collision)
	{		
		if (collision.gameObject.tag == "Player") {	
			_enemyController.ani_run ();
			// Touching the player cancels any running tween, such as the bob.
			iTween.Stop (gameObject);
			if (_player.GetComponent<PlayerController> ().isAttack) {				
				Hurt_Role ();
			}
		}		
	}

	public override void OnCollisionStay2D (Collision2D collision)
	{
		
		if (collision.gameObject.tag == "Player") {		
			if (_player.GetComponent<PlayerController> ().isAttack) {
				Hurt_Role ();
			}
		}
	}

	public override void Hurt_Role ()
	{
		if (!IsInvoking ("HurtRepel") && !IsHurt) {			
			
			if (_player.transform.localScale.x > 0) {
				if (_playerBody.velocity.x < 0) {					
					IsHurt = true;							
					_rigidbody.velocity = Vector2.zero;
					Repel = Mathf.Abs (Repel);
					// Flyers use a coroutine instead of HurtRepel, which is empty here; IsHurt
					// stays set until the coroutine ends, so only one runs at a time.
					StartCoroutine ("Fly_Hurt_Repel");
					
				}
			}
			if (_player.transform.localScale.x < 0) {
				if (_playerBody.velocity.x > 0) {					
					IsHurt = true;
					_rigidbody.velocity = Vector2.zero;					
					Repel = -Mathf.Abs (Repel);
					StartCoroutine ("Fly_Hurt_Repel");
				}
				
			}
		}
	}

	public override void HurtRepel ()
	{		
		
	}

	IEnumerator Fly_Hurt_Repel ()
	{
		// After 0.4 seconds the hurt flag clears and the flyer heads to a new pool point.
		yield return new WaitForSeconds (0.4f);		
		IsHurt = false;
		CancelInvoke ();
		SetAgainpArm ();
	}

	/// <summary>
	/// The ground AI and attack overrides below are empty, so a flyer moves only through Sprint,
	/// Attack, FirstMove and the hurt handlers.
	/// </summary>
	public override void AI1 ()
	{
		
	}

	public override void AI1_End ()
	{
		
	}

	public override void AI2 ()
	{
		
	}

	public override void AI2_Update ()
	{
		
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

	public override void AI6 ()
	{
		
	}

	public override void AI7 ()
	{
		
	}

	public override void AI_Jump_Control ()
	{
		
	}

	public override void Attack1 ()
	{
		
	}

	public override void Attack2 ()
	{
		
	}

	public override void Attack3 ()
	{
		
	}

	public override void Attack4()
	{
		
	}

	public override void AttackJudgeJump ()
	{
		
	}

	public override void Collision_Ground ()
	{
		
	}

	public override void Collision_Role ()
	{
		
	}

	public override void AverageJump ()
	{
		
	}

	public override void Hurt_Fairy (Vector2 _pontoins)
	{
		
	}

	
}
