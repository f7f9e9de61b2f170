/*
 * Carries out the dragon boss's skill effects at points called from outside. It reads the active
 * skill from the AI_Dragon on Parent and reports finished skills through its AnimationEnd. Effects
 * are placed relative to Parent or at fixed stage positions. Some state links the calls: Storage
 * lives from Absorption to AbsorptionEnd, FightData.BossSkillHit opens skill 3's contact kill, and
 * Skill7_IsDz decides whether FlyStateEnd starts or ends the goddess phase.
 */
using UnityEngine;
using System.Collections;

public class DragonStats:MonoBehaviour
{
    public GameObject Tx_Skill1;//1技能
    public GameObject Tx_Skill2;//2技能
    public GameObject Tx_Skill3;//3技能
    public GameObject Tx_Skill3_fire;//3技能
    public GameObject Tx_Skill4;//4技能
    public GameObject Tx_Skill5;//5技能
    public GameObject Tx_Skill6;//6技能
    public GameObject Tx_Skill6_fire;//6技能
    public GameObject Tx_Skill7;//7技能
    public GameObject Tx_Skill7_fire;//7技能

    public Transform Parent;
    private GameObject Storage;
    private GameObject Goddess1;
    private GameObject Goddess2;
    private bool Skill7_IsDz=false;
    private AI_Dragon AiDragon;
    void Start()
    {
        AiDragon = Parent.GetComponent<AI_Dragon>();
    }

    void Update()
    {
    }

    /// <summary>
    /// 龙爪
    /// </summary>
    public void DragonClaw()
    {
        Vector3 _positon;
        const float _y=4 ;
        Quaternion _rotation;
        // Facing comes from the sign of Parent's x scale. A positive scale puts the claw 2 units
        // right with no rotation. Otherwise the claw goes 2 units left, and the quaternion
        // (0,1,0,0), a 180 degree turn about y, mirrors it.
        if (Parent.transform.localScale.x > 0)
        {
            _positon = new Vector3(Parent.position.x + 2, _y, 0);
            _rotation = new Quaternion(0, 0, 0, 1);          
        }
        else 
        {
            _positon = new Vector3(Parent.position.x - 2, _y, 0);
            _rotation = new Quaternion(0, 1, 0, 0);        
        } 
        GameObject _Skill = FightData.NewInstantiate(Tx_Skill1, _positon);
        _Skill.transform.rotation = _rotation;
        GameUtils.ShakeScreen();

        SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill1_Dargon);
    }

    /// <summary>
    /// 1技能的结束事件
    /// </summary>
    public void DragonClawEnd()
    {
        AiDragon.AnimationEnd();     
    }

    /// <summary>
    /// 2技能 火
    /// </summary>    
    public void Onfire()
    {
        Instantiate(Tx_Skill2, new Vector3(Parent.position.x, 1f, 0), Quaternion.identity);       
    }

    /// <summary>
    /// 结束事件
    /// </summary>
    public void EndFire()
    {
        AiDragon.AnimationEnd();
    }

    /// <summary>
    /// 3技能蓄力
    /// </summary>
    public void Absorption()
    {
        // Only skill 3 reacts. BossSkillHit returns to 0, so DragonHitTrigger's contact kill stays
        // off while charging. SKill3 later sets it to 3, and AbsorptionEnd sets it back to 0.
        switch (AiDragon.CurrentSkillId)
        {
            case 3:
                FightData.BossSkillHit = 0;
                Storage = (GameObject)Instantiate(Tx_Skill3, new Vector3(Parent.position.x, 0.2f, 0), Quaternion.identity);
                SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill3_2_Dargon);
                break;
        }
        
    }

    /// <summary>
    /// 蓄力结束
    /// </summary>
    public void SKill3()
    {
        FightData.BossSkillHit = 3;
    }

    /// <summary>
    /// 3技能的结束事件
    /// </summary>
    public void AbsorptionEnd()
    {
        switch (AiDragon.CurrentSkillId)
        {
            case 3:              
                Destroy(Storage);
                AiDragon.AnimationEnd(); 
                FightData.BossSkillHit = 0;
                break;
        }
    }

    /// <summary>
    /// 飞行状态
    /// </summary>
    public void FlyState()
    {
        MoveY(28);

    }
    /// <summary>
    /// 飞行回地面
    /// </summary>
    public void FlyStateEnd()
    {
        // Skill 4 spawns its effect and hands it the AI_Dragon. For skill 7, the first call brings
        // the goddesses in. Once NirvanaFireEnd has set Skill7_IsDz, the next call ends the skill:
        // it sends the goddesses out to x -22 and 22, runs BootEnd on each and destroys them 4 s
        // later.
        if (AiDragon.CurrentSkillId == 4)
        {
            GameObject _Skill = (GameObject)Instantiate(Tx_Skill4);
            _Skill.GetComponent<DragonCs>().aiDragon = AiDragon;           
        }
        else if (AiDragon.CurrentSkillId == 7)
        {
            if (!Skill7_IsDz)
            {
                AiDragon.Skill7_FlyIn();
                AddGoddess();
            }
            else
            {
                AiDragon.AnimationEnd();
                MoveX(Goddess1, -22);
                MoveX(Goddess2, 22);
                Goddess1.GetComponent<GoddessTrigger>().BootEnd();
                Goddess2.GetComponent<GoddessTrigger>().BootEnd();
                StartCoroutine("SmallDragonEnd");
                Skill7_IsDz = false;
            }
        }
    }

    /// <summary>
    /// Builds a linear iTween MoveTo that changes only y. It runs at speed 20 rather than over a
    /// fixed time and starts after 0.1 s.
    /// </summary>
    void MoveY(float _Distance)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("easeType", iTween.EaseType.linear);
        hashtable.Add("speed", 20);
        hashtable.Add("name", "RL");
        hashtable.Add("loopType", "none");
        hashtable.Add("delay", 0.1F);
        hashtable.Add("y", _Distance);
        iTween.MoveTo(Parent.gameObject, hashtable);
    }

    /// <summary>
    /// 6技能调用流星   5技能调用QQ
    /// </summary>
    public void Meteorite()
    {
        if (AiDragon.CurrentSkillId == 6)
        {
            if (FightData.GetPlayer().transform.position.x <= 0)
            {
                AddMeteorite(1);
            }
            else
            {
                AddMeteorite(2);
            }
        }
        else if (AiDragon.CurrentSkillId == 5)
        {
            for (int i = 0; i < 10; i++)
            {
                // Ten x positions from -15 to 12 in steps of 3, at y 15, are written onto
                // Tx_Skill5's transform before each AddCreater call.
                float _X = -15 + i * 3;
                Tx_Skill5.transform.position = new Vector2(_X, 15);
                EnemyCreater.AddCreater(Tx_Skill5, "5002", 1, 100, 0, Vector3.zero, Vector2.zero);
            }
        }
    }

    /// <summary>
    /// 6技能出流星
    /// </summary>
    void AddMeteorite(int LorR)
    {
        // Spawns four meteors started 0.3 s apart. Side 1 uses x -3, 1.1, 5.2 and 9.3; side 2 uses
        // x 3, -1.1, -5.2 and -9.3; the delays are 0, 0.3, 0.6 and 0.9 s. Side 1 is chosen when
        // the player is at x <= 0. The values are packed into one float array because a coroutine
        // started by name takes a single argument.
        for (int i = 0; i < 4; i++)
        {
            float X=0;
            float Length = 0;
            if (LorR == 1)
            {
               X = -3 + (i * 4.1f);
            }
            else
            {
                X = 3 - (i * 4.1f);
            }
            Length += i * 0.3f;

           float[] _Target = new float[3]{X,Length, LorR} ;

            StartCoroutine("Skill6", _Target);
        }

    }

    IEnumerator Skill6(float[] data)
    {
        yield return new WaitForSeconds(data[1]);
        GameObject _Skill = (GameObject)Instantiate(Tx_Skill6, new Vector3(data[0], 23, 0), Quaternion.identity);
        // The fire ball's own trigger is removed and DragonMeteorite takes over. data[2] is cast
        // back from 1.0 or 2.0 to the side number.
        Destroy(_Skill.GetComponent<SkillFireBallTrigger>());
        _Skill.AddComponent<DragonMeteorite>().Data((int)data[2], Tx_Skill6_fire);
    }

    public void MeteoriteEnd()
    {
        AiDragon.AnimationEnd();
    }

    /// <summary>
    /// 涅磐
    /// </summary>
    public void Nirvana()
    {
        // Clears Skill7_IsDz. NirvanaFireEnd sets it again 3.5 s later, which switches the next
        // FlyStateEnd into its ending branch.
        Skill7_IsDz = false;
        FightData.NewInstantiate(Tx_Skill7_fire, new Vector3(-0.4f, 2.4f, 0f));
        SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill7_Dargon);
        Invoke("NirvanaFireSound", 1.8f);
        Invoke("NirvanaFireEnd",3.5f);
    }

    void NirvanaFireSound()
    {
        SoundManage.single.PlaySoundEF(SoundManage.SKill_EF_Skill7_2_Dargon);
        CancelInvoke("NirvanaFireSound");
    }

    void NirvanaFireEnd()
    {
        AiDragon.Skill7_FlyStats("GD_feizou");
        Skill7_IsDz = true;
        CancelInvoke("NirvanaFireEnd");      
    }

    public void NirvanaEnd()
    {
        AiDragon.Skill7_FlyStats("GD_HX");
    }

    /// <summary>
    /// 加载女神
    /// </summary>
    public void AddGoddess()
    {
        // The goddesses start at x -22 and 22, with Goddess1 mirrored by its negative x scale, and
        // tween in to -15 and 15. Their colliders become solid so GoddessTrigger's
        // OnCollisionStay2D sees the player; BootEnd turns them back into triggers.
        Goddess1 = (GameObject)Instantiate(Tx_Skill7, new Vector3(-22, 3, 0), Quaternion.identity);
        Goddess1.transform.localScale = new Vector3(-3.2f, 3.2f, 3.2f);
        Goddess2 = (GameObject)Instantiate(Tx_Skill7, new Vector3(22, 3, 0), Quaternion.identity);
        MoveX(Goddess1, -15);
        MoveX(Goddess2, 15);
        Goddess1.GetComponent<Collider2D>().isTrigger = false;
        Goddess2.GetComponent<Collider2D>().isTrigger = false;
        Invoke("GoddessEnd", 1.4f);
    }

    void GoddessEnd()
    {
        CancelInvoke("GoddessEnd");
    }

    /// <summary>
    /// Same tween shape as MoveY, but it changes only x, runs at speed 5 and has no delay.
    /// </summary>
    void MoveX(GameObject _gameObject, float _Distance)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("easeType", iTween.EaseType.linear);
        hashtable.Add("speed", 5);
        hashtable.Add("name", "RL");
        hashtable.Add("loopType", "none");       
        hashtable.Add("x", _Distance);
        iTween.MoveTo(_gameObject, hashtable);
    }

    IEnumerator SmallDragonEnd()
    {
        yield return new WaitForSeconds(4);
        Destroy(Goddess1);
        Destroy(Goddess2);
    }
}
