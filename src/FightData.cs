/*
 * Holds fight-wide state in static fields and offers static helpers that other fight scripts call
 * for the player, skill numbers, spawning and hit feedback. Scripts coordinate through these
 * fields: DragonStats writes BossSkillHit and DragonHitTrigger reads it, and GoddessTrigger sets
 * IsBoot, which DragonTxNirvanaTrigger checks. The lookups search the scene by tag or name on
 * every call.
 */
using UnityEngine;
using System.Collections.Generic;


[ExecuteInEditMode]
public class FightData : MonoBehaviour
{
	public const string BOSS_SKILL_STAUITS_NO="0";
	public const string BOSS_SKILL_STAUITS_START="1";
	public const string BOSS_SKILL_STAUITS_ING="2";
	public const string BOSS_SKILL_STAUITS_JUMP="3";
	public const string BOSS_SKILL_STAUITS_END="4";

    public static float skillHight = -0.5f;
    public static bool e_Ice = false;
    public static int current = 1;
    public static string GameStatus = string.Empty;
    public static int AttackAI_Max = 0;
    public static List<Vector2> pArmAarry = new List<Vector2>();
    public static List<float> TargetArea = new List<float>();
    public static bool IsIceOnly;
    public static int FireBallOnce;
    public static float Shield = 0.7f;
    public static float IceFire = 20;
    /// <summary>
    /// DragonStats sets this to 3 for skill 3's lethal phase and back to 0 around it.
    /// </summary>
    public static int BossSkillHit;
    /// <summary>
    /// Once set, GoddessTrigger ignores all further contact and DragonTxNirvanaTrigger spares the
    /// player.
    /// </summary>
    public static bool IsBoot;
    public static bool IsFightEnd;
    public static bool PlayerDizzy;
    public static bool IsEndLessbuff8 = true;
    public static bool IsEndLess;
    public static int IsDeathStatus;
    public static List<GameObject> BurstArray = new List<GameObject>();
    public static List<GameObject> VertigoArray = new List<GameObject>();
    public static List<GameObject> FireBallArray = new List<GameObject>();
    public static List<GameObject> TornadoArray = new List<GameObject>();
    public static List<GameObject> BossTxArray = new List<GameObject>();
    public static List<GameObject> DeathArray = new List<GameObject>();
    public static int COPY_ID;
    #region 获取当前场景敌人或者BOSS

    /// <summary>
    /// 获取当前场景中所有怪物
    /// </summary>
    /// <returns></returns>
    public static GameObject[] GetCurrentSceneEnemys()
    {
        // Throws if no object is tagged manager or that object lacks a LevelCreater.
        return (GameObject.FindWithTag("manager").GetComponent<LevelCreater>().GetEnemyList());
    }
    #endregion

    #region 获取技能信息

    /// <summary>
    /// 获取技能信息静态方法
    /// </summary>
    /// <param name="_skillId">技能ID</param>
    /// <returns></returns>
    public static User_skill GetSkillData(int _skillId)
    {
        User_skill _User_skill = DataPort.skill.GetUserSkillBuySkillID(_skillId);
        return _User_skill;
    }
    #endregion

    #region 默认高度

    /// <summary>
    /// 角色默认高度
    /// </summary>
    /// <param name="PlayerHight">角色高度</param>
    /// <returns></returns>
    public static float PlayerHight()
    {
        return 4.0f;
    }
    #endregion

    #region 技能对象
    /// <summary>
    /// 获取场景中角色对象
    /// </summary>
    /// <returns></returns>
    public static GameObject GetPlayer()
    {
        // Searches by tag on each call and returns null when no player is in the scene.
        return GameObject.FindWithTag("Player");
    }
    #endregion

    #region 技能伤害

    /// <summary>
    /// 计算技能伤害
    /// </summary>
    /// <param name="_skillId">技能ID</param>
    /// <returns></returns>
    public static float SkillHurt(int _skillId)
    {
        float _damage = 1;
        // Finds the player by name, not by tag as GetPlayer does. Without a player the result
        // stays 1. Otherwise it is damage times addPerValue(), so damage 50 with a value of 1.2
        // gives 60.
        if (GameObject.Find("Player"))
            _damage = GameObject.Find("Player").GetComponent<PlayerController>().damage * GetSkillData(_skillId).addPerValue();

        return _damage;
    }
    #endregion

    #region 技能伤害时间配置方法

    /// <summary>
    /// 同一技能伤害时间段表
    /// </summary>
    /// <param name="_skillId">技能ID</param>
    /// <returns></returns>
    public static float SkillTimes(int _skillId)
    {
        return GetSkillData(_skillId).getSecPerValue();
    }
    #endregion

    #region 震屏时间

    /// <summary>
    /// 技能震动延迟时间
    /// </summary>
    /// <returns></returns>
    public static float GetSreen()
    {
        return 0.2f;
    }
    #endregion

    #region 战斗结束标识

    /// <summary>
    /// 通知战斗界面胜利
    /// </summary>
    public static void GameFightStatus()
    {
        GameObject.FindWithTag("FightUI").GetComponent<FightUI>().GameWin(true);
    }
    #endregion

    # region GET AI_SprintControl Script
    /// <summary>
    /// 获取AI_SprintControl挂载脚本
    /// </summary>
    /// <returns></returns>
    public static AI_SprintControl GetAI_SprintControl()
    {
        if (GameObject.FindWithTag("FightUI").GetComponent<AI_SprintControl>())
        {
            return GameObject.FindWithTag("FightUI").GetComponent<AI_SprintControl>();
        }
        else {
            return null;
        }
    }
    #endregion

    /// <summary>
    /// Ice P arm
    /// </summary>
    /// 声明p字臂点集合
    public static void SetpArm()
    {
        // Builds 18 points, three rows per column. Columns i 0-2 sit at x -13, -10 and -7, columns
        // i 3-5 at x 13, 10 and 7, and each has y 17.5, 14 and 10.5. The starting _X and _Y are
        // always overwritten.
        float _X = -9;
        float _Y = 17.5f;
        pArmAarry.Clear();
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (i < 3)
                {
                    _X = -13 + i * 3;
                    _Y = 17.5f - j * 3.5f;
                }
                else
                {
                    _X = 13 - (i - 3) * 3;
                    _Y = 17.5f - j * 3.5f;
                }
                Vector2 _Vector2 = new Vector2(_X, _Y);
                pArmAarry.Add(_Vector2);
            }
        }
    }
    /// <summary>
    /// 声明技能释放范围
    /// </summary>
    public static void SetTarget()
    {
        TargetArea.Clear();
        float _T = -3;
        // The loop runs 18 times, but only the first 13 passes add a value, from -3 to 3 in steps
        // of 0.5. Because 0.5 is exact in binary, 3 itself is included.
        for (int i = 0; i < 18; i++)
        {
            if (_T <= 3)
            {
                TargetArea.Add(_T);
                _T += 0.5f;
            }
        }
    }

    public static GameObject NewInstantiate(GameObject _skill, Vector3 _postion)
    {
        GameObject _Skill = (GameObject)Instantiate(_skill);
        _Skill.transform.position = _postion;
        // The object is destroyed once its longest particle system ends. With no particle systems
        // the delay is 0, and the object goes at the end of the frame.
        Destroy(_Skill, FightData.GetEffectTime(_Skill));
        return _Skill;
    }

    public static float GetEffectTime(GameObject go)
    {
        ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();
        float maxEffectTime = 0.0f;
        float _EffectTime = 0.0f;
        foreach (ParticleSystem p in ps)
        {
            // Counts only startDelay plus duration, so particle lifetime past the duration isn't
            // added. For example, systems of 0.5 + 2 and 0 + 1.5 give 2.5.
            _EffectTime = p.startDelay + p.duration;
            if (_EffectTime > maxEffectTime)
            {
                maxEffectTime = _EffectTime;
            }
        }
        return maxEffectTime;
    }

    /// <summary>
    /// 获取boss出生位置
    /// </summary>
    /// <returns></returns>
    public static float GetBossPostion()
    {
        float x = 4;
        // Picks a side at even odds, then an x 4 to 18 units from centre on that side.
        // Random.Range with the bounds reversed still returns a value between them. The initial 4
        // is always replaced.
        if (Random.value >= 0.5f)
        {
            x = Random.Range(-18f, -4f);
        }
        else
            x = Random.Range(18f, 4f);
        return x;
    }

    public static void FightEnd(bool _Is)
    {
        IsFightEnd = _Is;
    }

    public static void HitEffect(GameObject _gameObject, float hp, HitType hitType = HitType.Normal, float xg = 1, float h = 1)
    {
        Transform _fightEffect = GameGlobal.pool_fx.Spawn("fx_beiji");
        _fightEffect.position = _gameObject.transform.position + Vector3.up * xg;
        GameGlobal.pool_fx.Despawn(_fightEffect, GameUtils.GetEffectTime(_fightEffect.gameObject));
        string _ress = string.Empty;
        // Only Normal and Heavy choose a text prefab and play the hit sound. For any other HitType
        // the name is still empty when it is spawned.
        switch (hitType)
        {
            case HitType.Normal:
                _ress = "txt_normal_1";
                GameUtils.PlayAudioClip((AudioClip)GameGlobal.res_manager.Load(GameGlobal.player_hit_snd), _fightEffect.gameObject);
                break;
            case HitType.Heavy:
                _ress = "txt_heavy_1";
                GameUtils.PlayAudioClip((AudioClip)GameGlobal.res_manager.Load(GameGlobal.player_hit_snd), _fightEffect.gameObject);
                break;
        }

        Transform _fightshow = GameGlobal.pool_num.Spawn(_ress);
        Vector3 _position = _gameObject.transform.position + Vector3.up * h;
        _fightshow.position = _position;
        // Convert.ToInt32 rounds halves to even, so hp 2.5 shows 2 and 3.5 shows 4.
        _fightshow.gameObject.GetComponent<TxtNumber2>().SetNumber(System.Convert.ToInt32(hp));
    }

}
