/*
 * Runs a boss fire-column skill as a chain of timed coroutines. UseAction, or FixedUpdate retrying
 * until SkillContral allows it, jumps and starts AddFireColumn. After 1 s, two ground effects
 * appear at x = ±6; after 1.5 s more, two fire columns appear. Five seconds later, AddDisappear
 * ends the skill and shows a closing pair, and Hide turns everything off 0.5 s after that. Effects
 * are created once, added to FightData.BossTxArray and reactivated on later uses until Delet
 * destroys them.
 */
using UnityEngine;
using System.Collections;

public class BossFireColumnControl : BaseSkill_Boss {

	public GameObject[] fire;
	GameObject skill1;
	GameObject skill2;
	GameObject skill3;
	GameObject skill4;
	GameObject ground1;
	GameObject ground2;
	bool IsActEnd;
	EnemyBossControl _BossController;
	// Use this for initialization
	void Start () 
	{
		// Integer range, so the value is 6 to 11.
		RefreshTime = Random.Range(6,12);
		InItUseSKill ();
		SkillStauts = "0";
		_BossController = gameObject.GetComponent<EnemyBossControl>();

		AI_base = this.gameObject.GetComponent<AI_Base>();

        dialonue = GameObject.FindWithTag("FightUI").GetComponent<DialogueControl>();
	}
	
	public override void UseAction ()
	{
		IsSkill = true;
		if(AI_base.SkillContral())
		{
            Jump();
			dialonue.SetSkill(this.gameObject);
			StartCoroutine("AddFireColumn");
			SkillStauts = "1";
		}
	}

	void FixedUpdate()
	{
		// Retries a requested skill each physics step until the AI can act; SkillStauts "1" keeps
		// it from starting twice.
		if (IsSkill && SkillStauts == "0" &&  AI_base.SkillContral()) 
		{
            Jump();
            dialonue.SetSkill(this.gameObject);
            StartCoroutine("AddFireColumn");
			SkillStauts = "1";
		}
	}


	/// <summary>
	/// Releases the boss controller and AI, rolls a new 6 to 11 value and rearms the trigger.
	/// </summary>
	public override void SkillEnd ()
	{
		IsSkill = false;
		_BossController.SKillEnd ();
		AI_base.Skill_End ();
		RefreshTime = Random.Range(6,12);
		InItUseSKill ();
		SkillStauts = "0";
	}
	IEnumerator AddFireColumn()
	{
		yield return new WaitForSeconds(1f);

		// Unity's object check is false for destroyed objects, so after Delet this branch
		// instantiates fresh copies.
		if (ground1 && ground2) 
		{
			ground1.SetActive(true);
			ground2.SetActive(true);
		}
		else
		{
			ground1 = (GameObject)Instantiate(fire[0],new Vector3(-6,0,0),Quaternion.identity );
			ground2 = (GameObject)Instantiate(fire[0],new Vector3(6,0,0),Quaternion.identity );

			FightData.BossTxArray.Add(ground1);
			FightData.BossTxArray.Add(ground2);
		}
		yield return new WaitForSeconds(1.5f);

		if(skill1 && skill2)
		{
			skill1.SetActive(true);
			skill2.SetActive(true);
			skill1.GetComponent<BossFireColumn>().Show();
			skill2.GetComponent<BossFireColumn>().Show();
		}
		else
		{
			skill1 =(GameObject)Instantiate(fire[1],new Vector3(6,0,0),Quaternion.identity );
			// Each column gets a BossFireColumn that holds a reference back to this controller.
			skill1.AddComponent<BossFireColumn>().fireColunmControl = this;
			skill2 =(GameObject)Instantiate(fire[1],new Vector3(-6,0,0),Quaternion.identity );
			skill2.AddComponent<BossFireColumn>().fireColunmControl = this;
			
			FightData.BossTxArray.Add(skill1);
			FightData.BossTxArray.Add(skill2);
		}
		StopCoroutine ("AddFireColumn");
		StartCoroutine ("FireColumnEnd");
	}
	IEnumerator FireColumnEnd()
	{
		yield return new WaitForSeconds(5f);
		AddDisappear();
	}
	public void AddDisappear()
	{
		// The skill ends before the closing effects play, so the boss is released while they are
		// still visible.
		SkillEnd ();

        if (skill3 && skill4)
        {
            skill3.SetActive(true);
            skill4.SetActive(true);
        }
		else
		{
			skill3 =(GameObject)Instantiate(fire[2],new Vector3(6,0,0),Quaternion.identity );
			skill4 =(GameObject)Instantiate(fire[2],new Vector3(-6,0,0),Quaternion.identity );
			FightData.BossTxArray.Add(skill4);
			FightData.BossTxArray.Add(skill3);
		}

		StopCoroutine ("FireColumnEnd");
		StartCoroutine ("Hide");
	}
	IEnumerator Hide()
	{
		yield return new WaitForSeconds(  0.5f );
		if (ground1) {
			ground1.SetActive(false);
		}
		if (ground2) {
			ground2.SetActive(false);
		}
		if (skill3) 
		{
			skill3.SetActive(false);
			
		}
		if (skill4) 
		{
			skill4.SetActive(false);
		}
		if (skill1) 
		{
			skill1.SetActive(false);
		}
		if (skill2) 
		{
			skill2.SetActive(false);
		}		
		StopCoroutine ("Hide");

	}
	/// <summary>
	/// Destroys every effect and nulls its field so the next use instantiates new ones.
	/// </summary>
	public override void Delet ()
	{
		if (ground1) 
		{
			Destroy(ground1);
			ground1 = null;
		}
		if (ground2) 
		{
			Destroy(ground2);
			ground2 = null;
		}
		if (skill4) 
		{
			Destroy(skill4);
			skill4 = null;
		}
		if (skill3) 
		{
			Destroy(skill3);
			skill3 = null;
		}
		if (skill1) 
		{
			Destroy(skill1);
			skill1 = null;
		}
		if (skill2) 
		{
Destroy(skill2);
skill2 = null;}
}
}
