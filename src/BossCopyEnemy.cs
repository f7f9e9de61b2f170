/*
 * UseAction requests skill 1 and runs it at once when the AI is grounded; otherwise Update retries
 * every frame until landing. SkillStauts "1" stops it from starting twice.
 */
using UnityEngine;

public class BossCopyEnemy : BaseSkill_Boss 
{
	EnemyCtrlBoss2 BossController;


	void Start () 
	{
		SkillStauts = "0";
		RefreshTime = Random.Range(6,12);
		AI_base = this.gameObject.GetComponent<AI_Base>();
		BossController = this.gameObject.GetComponent<EnemyCtrlBoss2>();
		InItUseSKill ();
	}
	
	public override void UseAction ()
	{
		IsSkill = true;
		if (AI_base.IsGround) 
		{
			AI_base.Skill1();
			SkillStauts = "1";
			BossController.RunSkill();
		}
	}

	void Update()
	{
		if (IsSkill && SkillStauts == "0" && AI_base.IsGround) {
			AI_base.Skill1();
			BossController.RunSkill();
			SkillStauts = "1";
		}
	}
}
