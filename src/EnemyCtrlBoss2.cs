/*
 * Runs the boss skill as a chain of animations. RunSkill plays skill_begin, and after that clip's
 * length ani_skill plays "skill". At 70% of each skill clip ani_skill calls eec.Create, repeating
 * until createCounter reaches zero, so five creations per skill. ani_skill_end then clears the
 * skill state and calls BossCopyEnemy.SkillEnd.
 */
using UnityEngine;

public class EnemyCtrlBoss2 : EnemyBossControl
{
	public EECreater eec;
	private int createCounter;
	private bool isSkill;

	public override void ani_skill ()
	{
		animator.PlayInFixedTime("skill", 0, 0.0f);

		// The clip info is read in the delayed callback rather than right after PlayInFixedTime,
		// so the animator has switched to the new state before its clip length is taken.
		GameUtils.DelayFrameRun(this, () => {
			var animationClipInfo = animator.GetCurrentAnimatorClipInfo(0);
			GameUtils.DelayRun(this, animationClipInfo[0].clip.length * 0.7f, () => {

				eec.Create();
				createCounter --;
				if(createCounter > 0) {
					ani_skill();
				}else{
					ani_skill_end();
				}

			});
		});
	}

	public override void RunSkill ()
	{
		ani_skill_begin();
		// Setting the counter after ani_skill_begin is fine, because ani_skill only runs once the
		// begin clip has finished.
		createCounter = 5;
		isSkill = true;
		AnimationName = "Skill";
	}

	public void ani_skill_begin() {
		animator.CrossFade("skill_begin", 0.0f, 0);

		GameUtils.DelayFrameRun(this, () => {
			var animationClipInfo = animator.GetCurrentAnimatorClipInfo(0);
			GameUtils.DelayRun(this, animationClipInfo[0].clip.length, () => {
				ani_skill();
			});
		});
	}

	public void ani_skill_end() {
		animator.CrossFade("skill_end", 0.0f, 0);

		isSkill = false;
		AnimationName = string.Empty;
		gameObject.GetComponent<BossCopyEnemy>().SkillEnd();
	}
}
