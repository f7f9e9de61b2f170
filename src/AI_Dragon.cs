/*
 * Drives a dragon boss through a timed loop. Start schedules Breathing, which idles in "GD_HX" for
 * StandbyTime seconds and then calls Attact to pick a skill. Each skill sets CurrentSkillId and
 * marks the DragonEnemyController as busy. AnimationEnd is called from outside this class; it
 * switches on that id to either repeat the move or return to Breathing. StepId counts base attacks
 * so special skills 5, 6 and 7 fire at fixed points in the cycle. Update applies per-frame skill
 * effects: pulling the player during skill 3 and holding the dragon in the air during skills 4 and
 * 7.
 */
using UnityEngine;
using System.Collections;

public class AI_Dragon : AI_Base 
{

	public Animator animator;
	public GameObject [] Tx_Skill;

	float [] SkillPro = new float[]{0.25f,0.25f,0.25f};
	float Skill1_Distance = 10;
	float Skill2_Dsitance = 2.5f;
	/// <summary>
	/// Seconds the dragon idles between the end of one skill and the next Attact.
	/// </summary>
	float StandbyTime = 4;
	public int CurrentSkillId = 0;
	/// <summary>
	/// Replaced in Start by the object's own x scale; facing changes flip the sign of this value
	/// rather than using a fixed size.
	/// </summary>
	float ScaleX =1.7f;

	/// <summary>
	/// Advanced by skills 1 to 4; the values 3, 5 and 7 make Attact play a special skill.
	/// </summary>
	public int StepId = 0;
	protected int HH = 1;

	Transform D_Transform;
	Rigidbody2D D_Rigidbody;
	/// <summary>
	/// While true, KeepSky repositions the dragon every frame for skills 4 and 7.
	/// </summary>
	bool IsKeepSky = false;

	// Use this for initialization
	void Start () {
		Invoke ("Breathing", 1);

		D_Transform = this.gameObject.transform;
		D_Rigidbody = this.gameObject.GetComponent<Rigidbody2D>();
		ScaleX=D_Transform.localScale.x;
		// Strong gravity and a large mass make the dragon fall fast and barely move when other
		// bodies hit it.
		D_Rigidbody.gravityScale = 700f;
		D_Rigidbody.mass = 5000;
		StepId = 1;
		D_Transform.position = new Vector2(0 , D_Transform.position.y);
		enemyId = 9001;

	}
	/// <summary>
	/// Set after a special skill so the next Attact, with StepId unchanged, falls back to
	/// BaseAttack; BaseAttack clears it again.
	/// </summary>
	bool IsTBSkill = false;
	GameObject SmallDragon;

	/// <summary>
	/// Shared by DragonSkill2 and the repeat hops in AnimationEnd; each hop recomputes it from the
	/// player's side.
	/// </summary>
	string Skill2LR = "L";
	// Update is called once per frame
	void Update () {
		Suction();
		KeepSky ();
	}

	/// <summary>
	/// Returns to idle: clears the skill id, tells the controller no skill is running, restores
	/// normal facing and size (undoing skill 7's 0.5 scale), then starts the countdown to the next
	/// attack.
	/// </summary>
	void Breathing()
	{
		CurrentSkillId = 0;
		(_enemyController as DragonEnemyController).IsSkill = false;
		animator.CrossFade("GD_HX",0.1f);
		this.gameObject.transform.localScale = new Vector2(ScaleX,ScaleX);
		StartCoroutine ("BreathingOver");
	}
	
	IEnumerator BreathingOver ()
	{
		yield return  new WaitForSeconds (StandbyTime);
		Attact ();
	}

	/// <summary>
	/// Tweens only x, to the absolute position _Distance, at speed 10 with an ease-out; the tween
	/// is stopped by AnimationEnd.
	/// </summary>
	void MoveX (float _Distance)
	{
		Hashtable DragonMove = new Hashtable ();
		DragonMove.Add ("easeType",  iTween.EaseType.easeOutCirc);
		DragonMove.Add ("speed",  10);
		DragonMove.Add ("name","RL");
		DragonMove.Add ("loopType",	"none");
		DragonMove.Add ("delay",	0.1f);
		DragonMove.Add ("x", _Distance);

		iTween.MoveTo (this.gameObject,DragonMove);
	}

	public void AnimationEnd()
	{
		// Stops any move still easing out so it does not carry into the next state.
		iTween.Stop (this.gameObject);
		switch (CurrentSkillId) {
		case 1:
			Breathing ();
			break;
		case 2:
			// skill2Onec is 1 after DragonSkill2, so this branch runs for counts 1 and 2. That
			// gives three hops in all; the fourth call resets the counter to 0 and goes back to
			// Breathing.
			if (skill2Onec <= 2) {
				if (_player.transform.position.x < D_Transform.position.x) {
					Skill2LR = "R";
				} else {
					Skill2LR = "L";
				}
				MoveLR (Skill2LR, "GD_touchui", Skill2_Dsitance, true);
				SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill2_Dargon);
				skill2Onec ++;
			} else {
				skill2Onec = 0;
				Breathing ();
			}
			break;
		case 3:
			Breathing ();
			break;
		case 4:
			Breathing ();
			// With HP gone after skill 4, death is delayed 3 seconds; Breathing has already
			// restarted the idle loop meanwhile.
			if (_enemyController.currentHP <= 0) {
				Invoke ("Skill4_DragonDie", 3);
			}
			break;
		case 5:
			Breathing ();
			break;
		case 6:
			Breathing ();
			break;
		case 7:
			Breathing ();
			this.gameObject.transform.localScale = new Vector2(ScaleX,ScaleX);
			break;
		}
	}

	/// <summary>
	/// Trace from Start (StepId 1): base attacks raise StepId to 3, and skill 5 plays once. The
	/// next call runs a base attack (StepId 4) and clears IsTBSkill. The same happens at 5 with
	/// skill 6. At 7, skill 7 plays and StepId returns to 0.
	/// </summary>
	void Attact()
	{
		if (StepId == 3) 
		{
			if(!IsTBSkill)
			{
				DragonSkill5();
				IsTBSkill = true;
			}
			else
			{
				BaseAttack();
			}
		}
		else if (StepId == 5) 
		{
			if(!IsTBSkill)
			{
				DragonSkill6();
				IsTBSkill = true;
			}
			else
			{
				BaseAttack();
			}
		}
		else if (StepId == 7) 
		{
			if(!IsTBSkill)
			{
				DragonSkill7();
				IsTBSkill = true;
				StepId = 0;
			}
			else
			{
				BaseAttack();
			}
		}
		else
		{
			BaseAttack();
		}
	}

	void BaseAttack()
	{
		// The integer Random.Range excludes its upper bound, so this picks skill 1 to 4.
		int randomSkillID = Random.Range (1, 5);
		// Within 14 units of either side, only skill 1 or 2 is chosen.
		if (this.gameObject.transform.position.x >= 14 
		    || this.gameObject.transform.position.x <= -14) {
			randomSkillID = Random.Range(1,3);
		}
		switch (randomSkillID) {
		case 1:
			DragonSkill1 ();
			break;		
		case 2:
			DragonSkill2 ();
			break;		
		case 3:
			DragonSkill3 ();
			break;		
		case 4:
			DragonSkill4 ();
			break;		
		} 
		IsTBSkill = false;
	}


	void DragonSkill1()
	{
		Quaternion Q = new Quaternion(0,1,0,0); 
		string LR = "L";

		// "R" when the player is to the dragon's left; MoveLR turns that into a move to the left,
		// toward the player.
		if (_player.transform.position.x < D_Transform.position.x) {
			LR = "R";
		} else {
			LR = "L";
		}
		MoveLR (LR, "GD_zhua", Skill1_Distance);
		StepId ++;
		CurrentSkillId = 1;
		(_enemyController as DragonEnemyController).IsSkill = true;

	}
	
	/// <summary>
	/// "L" faces right and moves _distance to the right. "R" moves left and turns to face left only
	/// when IsScale is true. Any other string starts no move but still plays the animation.
	/// </summary>
	void MoveLR (string lr ,string skillName, float _distance = 10 , bool IsScale = true)
	{
		if (lr == "L") {
			D_Transform.localScale = new Vector2(ScaleX,ScaleX);
			MoveX (D_Transform.position.x + _distance);
		} else if (lr == "R") {

			if(IsScale)
			D_Transform.localScale = new Vector2(-ScaleX,ScaleX);
			MoveX (D_Transform.position.x - _distance);
		}
		animator.CrossFade(skillName,0.1f);

	}

	void DragonSkill2()
	{

		if (_player.transform.position.x < D_Transform.position.x) {
			Skill2LR = "R";
		} else {
			Skill2LR = "L";
		}

		// The first hop passes false, so on an "R" hop the dragon moves left without turning; the
		// repeat hops from AnimationEnd pass true.
		MoveLR (Skill2LR, "GD_touchui", Skill2_Dsitance ,false);
		skill2Onec ++;
		StepId ++;
		CurrentSkillId = 2;
		(_enemyController as DragonEnemyController).IsSkill = true;
        
          SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill2_Dargon);
    }

	void DragonSkill3()
	{
		StepId ++;
		CurrentSkillId = 3;
		animator.CrossFade("GD_penghuo",0.1f);
        // Skill 3 is cast in place, so any leftover move tween is halted.
        iTween.Stop(base.gameObject);

		(_enemyController as DragonEnemyController).IsSkill = true;
		
		
		SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill3_Dargon);
    }
	void Suction()
	{
		// Pulls the player toward the dragon every frame while skill 3 runs, unless
		// FightData.BossSkillHit is 3. Example: dragon at x 5, player at 0 gives +55, toward the
		// dragon.
		if (CurrentSkillId == 3 && FightData.BossSkillHit != 3) {
			Rigidbody2D rigidbody1 = FightData.GetPlayer ().GetComponent<Rigidbody2D> ();
			if ( this.gameObject.transform.position.x > FightData.GetPlayer().transform.position.x )
			{
				SuctionMove(rigidbody1 , 55);
			}
			else
			{
				SuctionMove(rigidbody1 , -55);
			}
		}
	}



	/// <summary>
	/// The impulse is the target velocity (Force, current y) minus the current velocity, so only x
	/// is affected. For a body of mass 1 this sets its x speed to exactly Force. AddRelativeForce
	/// applies it along the body's local axes.
	/// </summary>
	void SuctionMove(Rigidbody2D rigidbody1 , float Force)
	{
		if (rigidbody1) {
			Vector2 Velocity = new Vector2 (Force, rigidbody1.velocity.y);
			Vector2 velocity = Velocity - rigidbody1.velocity;

			rigidbody1.AddRelativeForce (velocity, ForceMode2D.Impulse);
		}
	}

	void DragonSkill4()
	{
		animator.CrossFade("GD_feizou",0.1f);
		StepId ++;
		CurrentSkillId = 4;
		IsKeepSky = false;
		(_enemyController as DragonEnemyController).IsSkill = true;
        
    }
	
	/// <summary>
	/// After f seconds, spawns the side dragon from Tx_Skill[3] and gives it this AI, so it can
	/// call back HxAnimation and AnimationEnd.
	/// </summary>
	IEnumerator FlyOut(float f)
	{
		yield return new WaitForSeconds(f);
		GameObject Tx = GameObject.Instantiate (Tx_Skill [3]);
		Tx.GetComponent<DragonCs> ().aiDragon = this;
	}

	void Skill4_DragonDie(){
		// Cancels any further pending calls of itself so the death handler runs once.
		CancelInvoke ("Skill4_DragonDie");
		(_enemyController as DragonEnemyController).DragonDie ();
	}

	/// <summary>
	/// Skills 5 and 6 leave StepId unchanged; IsTBSkill keeps Attact from repeating them.
	/// </summary>
	void DragonSkill5()
	{
		animator.CrossFade("GD_houjiao",0.1f);
		this.gameObject.transform.localScale = new Vector2(ScaleX,ScaleX);
		(_enemyController as DragonEnemyController).IsSkill = true;
		CurrentSkillId = 5;
		SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill5_Dargon);
    }

	void DragonSkill6()
	{
		animator.CrossFade("GD_houjiao",0.1f);
		CurrentSkillId = 6;
		(_enemyController as DragonEnemyController).IsSkill = true;

		SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill6_Dargon);
    }
	
	void DragonSkill7()
	{
		animator.CrossFade("GD_feizou",0.1f);
		CurrentSkillId = 7;
		SKill7_Ani = false;
		IsKeepSky = false;
		(_enemyController as DragonEnemyController).IsSkill = true;
		FightData.IsBoot = false;
        
    }

	bool SKill7_Ani = false;
	/// <summary>
	/// Shrinks the dragon to half size at x = 0 and enables KeepSky; Breathing later restores
	/// ScaleX.
	/// </summary>
	public void Skill7_FlyIn()
	{
		animator.CrossFade("GD_HX",0.1f);
		this.gameObject.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
		this.gameObject.transform.position = new Vector3 (0, this.gameObject.transform.position.y, 0);
		IsKeepSky = true;
	}
	public void Skill7_FlyStats(string _name = "GD_HX")
	{
		animator.CrossFade(_name,0.1f);
	}

	/// <summary>
	/// Called by the side dragon; plays idle and holds the dragon in the sky until KeepSkyEnd.
	/// </summary>
	public void HxAnimation()
	{
		animator.CrossFade("GD_HX",0.1f);
		IsKeepSky = true;
	}

	public void KeepSkyEnd()
	{
		IsKeepSky = false;
	}

	/// <summary>
	/// Skill 4 fixes the dragon at (0, 31). Skill 7 centres x while y ≥ 21. Once y drops to 12 or
	/// below, it pins the dragon at (0, 12) and plays "GD_open" a single time, guarded by
	/// SKill7_Ani.
	/// </summary>
	void KeepSky()
	{
		if (IsKeepSky) {
			if (CurrentSkillId == 4) {
				this.gameObject.transform.position = new Vector3 (0 , 31 , 0);

			}

		
			if (CurrentSkillId == 7) {
				if(D_Transform.position.y >= 21)
				{
					this.gameObject.transform.position = new Vector3 (0 , this.gameObject.transform.position.y , 0);
				}

				if(D_Transform.position.y <= 12)
				{
					if(!SKill7_Ani)
					{
						animator.CrossFade("GD_open",0.1f);
					}
					SKill7_Ani = true;
					D_Transform.position = new Vector3 (0 , 12 , 0);
				}
			}
		}
	}


	public GameObject DieTx;
	/// <summary>
	/// Number of skill 2 hops done so far; see AnimationEnd.
	/// </summary>
	int skill2Onec= 0 ;
}
