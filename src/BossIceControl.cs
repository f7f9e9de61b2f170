/*
 * Boss ice skill built on the base timer loop. Start finds the dialogue UI and boss controller and
 * schedules the first cast after 6 to 11 seconds. When the timer fires, SetSkill acts only if the
 * AI allows a skill. Otherwise FixedUpdate retries every step while IsSkill is set and SkillStauts
 * is "0". A successful cast sets SkillStauts to "1", shows the dialogue, plays the animation and
 * attaches a fresh BossIceSkill. That component drops the ice, and the ice's landing later calls
 * SkillEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 冰技能
/// </summary>
public class BossIceControl : BaseSkill_Boss {

    public GameObject[] B_Ice;

    public EnemyBossControl _BossController;

    GameObject _Tx;

    void Start ()
    {
        dialonue = GameObject.FindWithTag("FightUI").GetComponent<DialogueControl>();
        RefreshTime = Random.Range(6, 12);
        InItUseSKill();
        SkillStauts = "0";
        _BossController = gameObject.GetComponent<EnemyBossControl>();
        AI_base = gameObject.GetComponent<AI_Base>();
    }

    public override void UseAction()
    {
        IsSkill = true;
        SetSkill();
    }

    public override void SkillEnd()
    {
        IsSkill = false;
        // Without a boss controller the skill ends, but no new cast is scheduled.
        if (_BossController)
        {
            _BossController.SKillEnd();
            AI_base.Skill_End();
            RefreshTime = Random.Range(6, 12);
            InItUseSKill();
        }
        SkillStauts = "0";
    }


    void FixedUpdate()
    {
        if (IsSkill && SkillStauts == "0" && AI_base)
        {
            SetSkill();
        }
    }

    void SetSkill()
    {
        if (AI_base.SkillContral())
        {
            AI_base.Skill1();
            dialonue.SetSkill(gameObject);
            SkillStauts = "1";
            //删掉上一次的skill
            if (gameObject.GetComponent<BossIceSkill>())
            {
                Destroy(gameObject.GetComponent<BossIceSkill>());
            }
            // B_Ice is assigned right after AddComponent returns, before BossIceSkill's Start
            // reads it.
            gameObject.AddComponent<BossIceSkill>().B_Ice = B_Ice;
            _BossController.ani_skill();
        }
    }

    public void AddTx()
    {
        // Reuses one effect object: it is reactivated at the boss position, or created once and
        // registered in FightData.BossTxArray. Either way it is hidden after 0.5 seconds.
        if(_Tx)
        {
            _Tx.SetActive(true);
            _Tx.transform.position = gameObject.transform.position;
        }
        else
        {
            _Tx = (GameObject)Instantiate(Tx, gameObject.transform.position, Quaternion.identity);
            _Tx.transform.localScale = gameObject.transform.localScale;
            FightData.BossTxArray.Add(_Tx);
        }
        
        StartCoroutine("DeletTx", _Tx);
    }

    IEnumerator DeletTx(GameObject _tx)
    {
        yield return new WaitForSeconds(0.5f);
        if(_tx)
        {
            _tx.SetActive(false);
        }
    }

    public override void Delet()
    {
        // Clearing the reference makes a later AddTx create a new effect.
        if(_Tx)
        {
            Destroy(_Tx);
            _Tx = null;
        }
    }
}
