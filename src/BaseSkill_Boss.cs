/*
 * Base for boss skills that run on a timer loop. InItUseSKill schedules UseSkill after RefreshTime
 * seconds. UseSkill sets IsSkill and runs the subclass's UseAction. SkillEnd notifies the AI,
 * picks a new delay and schedules the next cast. A subclass must set AI_base before SkillEnd runs.
 */
using UnityEngine;

/// <summary>
/// boss技能基类
/// </summary>
public class BaseSkill_Boss : MonoBehaviour {

    protected AI_Base AI_base;

    public bool IsSkill;

    public GameObject Tx;

    public DialogueControl dialonue;

    protected float RefreshTime = 10;

    protected string SkillStauts = "0";

    void Start()
    {

    }

    public virtual void InItUseSKill()
    {
        Invoke("UseSkill", RefreshTime);
    }

    public virtual void UseSkill()
    {
        IsSkill = true;
        UseAction();
        CancelInvoke("UseSkill");
    }

    public virtual void SkillEnd()
    {
        IsSkill = false;
        AI_base.Skill_End();
        // The integer Random.Range excludes its upper bound, so the next delay is 6 to 11 whole
        // seconds.
        RefreshTime = Random.Range(6, 12);
        InItUseSKill();
        SkillStauts = "0";
    }

    public virtual void UseAction()
    {

    }

    public virtual void Jump()
    {
        (AI_base as AI_Enemy2).SkillJump();
    }

    public virtual void Delet()
    {

    }
}
