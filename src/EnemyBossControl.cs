/*
 * Guards EnemyController's animation calls for a boss. The ordinary states run only while an
 * AI_Base is attached with IsBossSKill false. Idle, run, attack and hit are also skipped while
 * AnimationName is set. Jumps and skills set AnimationName, and the matching down or end call
 * clears it, so ordinary state changes can't cut off a jump or skill in progress.
 */
using UnityEngine;

public class EnemyBossControl : EnemyController
{
    

    public override void ani_idle()
    {
        if (gameObject.GetComponent<AI_Base>()&& !gameObject.GetComponent<AI_Base>().IsBossSKill)
        {
            if ((AnimationName != string.Empty)) return;
            base.ani_idle();
        }
    }

    public override void ani_run()
    {
        if (gameObject.GetComponent<AI_Base>() && !gameObject.GetComponent<AI_Base>().IsBossSKill)
        {
            if ((AnimationName != string.Empty)) return;
            base.ani_run();
        }
    }

    public override void ani_attack()
    {
        if (gameObject.GetComponent<AI_Base>() && !gameObject.GetComponent<AI_Base>().IsBossSKill)
        {
            if ((AnimationName != string.Empty)) return;
            base.ani_attack();
        }
    }

    public override void ani_jump_up()
    {
        if (gameObject.GetComponent<AI_Base>() && !gameObject.GetComponent<AI_Base>().IsBossSKill)
        {
            base.ani_jump_up();
            AnimationName = "Jump_up";
        }
    }

    public override void ani_jump_down()
    {
        if (gameObject.GetComponent<AI_Base>() && !gameObject.GetComponent<AI_Base>().IsBossSKill)
        {
            AnimationName = string.Empty;
            base.ani_jump_down();
        }
    }

    public override void ani_hit()
    {
        if (gameObject.GetComponent<AI_Base>() && !gameObject.GetComponent<AI_Base>().IsBossSKill)
        {
            if ((AnimationName != string.Empty)) return;
            base.ani_hit();
        }
    }

    public virtual void JumpHitRole()
    {
        if (gameObject.GetComponent<AI_Base>() && !gameObject.GetComponent<AI_Base>().IsBossSKill)
        {
            AnimationName = string.Empty;
            base.ani_run();
        }
    }

    public override void ani_skill()
    {
        // Runs with no boss-skill check and no blend time. It marks Skill until SKillEnd clears
        // it.
        animator.CrossFade("skill", 0.0f);
        AnimationName = "Skill";
    }

    public virtual void SKillEnd()
    {
        // Returns to run only while hp is above 0 and an animator exists. Otherwise AnimationName
        // stays Skill, and idle, run, attack and hit stay blocked.
        if (hp > 0 && animator)
        {
            AnimationName = string.Empty;
            base.ani_run();
        }
    }


    /// <summary>
    /// Same as ani_jump_up and ani_jump_down but without the AI_Base check, so these still run
    /// during a boss skill.
    /// </summary>
    public void ani_skill_jumpUp()
    {
        base.ani_jump_up();
        AnimationName = "Jump_up";
    }

    public void ani_skill_jumpDown()
    {
        AnimationName = string.Empty;
        base.ani_jump_down();
    }  
}
