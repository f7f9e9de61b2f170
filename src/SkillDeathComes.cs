/*
 * Runs a pulling skill: SetDeathComes snapshots the scene's enemies, and each fixed step init
 * drags them toward this object while RotateHit hurts them in pulses, until Reply releases them
 * with a final hit and knockback. The shared FightData.IsDeathStatus flag lets one cast pull at a
 * time, and the saved link id stops the work once FightData.current changes. Reply runs after 3
 * seconds, or 2.1 seconds after the first enemy gets within 1 unit, whichever comes first.
 */
using UnityEngine;

public class SkillDeathComes : MonoBehaviour
{
    /// <summary>
    /// 灵气时间
    /// </summary>
    float time;

    /// <summary>
    /// 一次性死亡击中
    /// </summary>
    bool isLock;

    /// <summary>
    /// 备份时候切换链接id
    /// </summary>
    int current;

    /// <summary>
    /// 灵气特效
    /// </summary>
    GameObject tx;

    /// <summary>
    /// 死亡的速度
    /// </summary>
    float speedX = 5, speedY = 5;

    /// <summary>
    /// 死亡击中的次数
    /// </summary>
    int max;

    /// <summary>
    /// 敌人出现的抖动
    /// </summary>
    int shake;

    /// <summary>
    /// 当前场景所有的敌人
    /// </summary>
    GameObject[] DeathArray;

    /// <summary>
    /// 是否是死亡链接
    /// </summary>
    bool IsDeath;

    /// <summary>
    /// 是否是降灵
    /// </summary>
    public bool IsDelet;

    /// <summary>
    /// 设置死亡动画
    /// </summary>
    public void SetDeathComes(GameObject _tx)
    {
        // Saved so later steps can tell whether the fight link has changed since the cast.
        current = FightData.current;
        time = 2.1f;

        //相机开始抖动
        if (Camera.main.gameObject.GetComponent<AI_FlyControl>())
        {
            Camera.main.gameObject.GetComponent<AI_FlyControl>().CancelRandStart(false);
        }

        //效果实例化
        tx = FightData.NewInstantiate(_tx,
                                                              gameObject.transform.position);
        tx.SetActive(false);

        // Ends the skill even if no enemy ever comes close enough to start the 2.1-second timer in
        // init.
        Invoke("HitTime", 3f);

        //动画
        GameUtils.GetPlayer().BeginSkillPose(SkillRole.Girl);

        //敌人一次性击中
        DeathArray = FightData.GetCurrentSceneEnemys();

        // If another cast already holds the status, this one waits: IsDeath blocks init until that
        // cast's Reply sets the status back to 0.
        if (FightData.IsDeathStatus == 1)
        {
            IsDeath = true;
        }

        FightData.IsDeathStatus = 1;

        gameObject.transform.parent = GameObject.FindWithTag("Blood").transform;
    }

    void HitTime()
    {
        Reply();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void FixedUpdate()
    {
        // Releases a waiting cast once the other cast has finished.
        if (FightData.IsDeathStatus == 0)
            IsDeath = false;

        if (!isLock && !IsDeath && current == FightData.current && DeathArray != null)
        {
            init();
        }
    }

    // 初始化
    void init() {
        for (int i = 0; i < DeathArray.Length; i++)
        {
            if (DeathArray[i] != null)
            {
                GameObject ob = DeathArray[i];

                if (ob == null)
                {
                    continue;
                }

                if (ob.GetComponent<AI_Base>() == null)
                {
                    continue;
                }

                // The dragon is never pulled; while it stays within 8 units RotateHit is scheduled
                // again one second after each run, so it pulses every second until Reply locks the
                // skill.
                if (ob.GetComponent<AI_Base>().EnemyId() == EnemyId.DragonBoss)
                {
                    float d = Vector3.Distance(ob.transform.position,
                                      gameObject.transform.position);

                    if (!IsInvoking("RotateHit") && d <= 8f) {
                        Invoke("RotateHit", 1f);
                    }

                    if (d >= 8f) {
                        CancelInvoke("RotateHit");
                    }

                    continue;
                }

                if (ob.GetComponent<AI_Base>().IsInSitu)
                {
                    continue;
                }

                //敌人朝着光球移动 
                ob.GetComponent<EnemyController>().	blood_Slider.GetComponent<BloodTrack>().SetBlood(true);
                ob.GetComponent<AI_Base>().Hurt_Death();

                if (FightData.COPY_ID == 1009)
                {
                    ob.layer = LayerMask.NameToLayer("Tip");
                }

                float px = gameObject.transform.position.x - ob.transform.position.x;
                float py = gameObject.transform.position.y - ob.transform.position.y;
                // Moves a share of the remaining gap each step: with a fixed step of 0.02 s the
                // factor is 0.07, so an enemy 10 units away is 9.3 units away after one step. z is
                // forced to 0.
                ob.transform.position = new Vector3(Mathf.Lerp(ob.transform.position.x,
                                                               gameObject.transform.position.x,
                                                               Time.deltaTime * 3.5f),
                                                    Mathf.Lerp(ob.transform.position.y,
                                                               gameObject.transform.position.y,
                                                               Time.deltaTime * 3.5f),
                                                    0);


                Vector2 v3 = ob.transform.position;
                // Once an enemy is within 1 unit it spins 30 degrees per step and starts the Reply
                // timer once, and max allows at most three 0.35-second pulses from this path.
                if (Vector2.Distance(v3, gameObject.transform.position) <= 1f)
                {
                    ob.transform.Rotate(0, 0, 30);

                    if (!IsInvoking("Reply"))
                    {
                        Invoke("Reply", time);
                    }

                    if (!IsInvoking("RotateHit") && max < 3)
                    {
                        max++;
                        Invoke("RotateHit", 0.35f);
                    }
                }
            }
        }
    }

    void RotateHit()
    {
        CancelInvoke("RotateHit");

        //灵压计算公式
        double hp = (FightData.GetSkillData(108).lv - 1) * 0.001 + 0.06;

        if (FightData.current != current || DeathArray == null)
            return;

        GameUtils.ShakeScreen();

        for (int i = 0; i < DeathArray.Length; i++)
        {
            if (DeathArray[i] != null)
            {

                GameObject ob = DeathArray[i];

                if (ob.GetComponent<AI_Base>().IsInSitu)
                {
                    continue;
                }

                double skillRatio = ob.GetComponent<EnemyController>().currentHP * hp;

                // A non-positive result is raised to 1 before being cut to a whole number.
                if (skillRatio <= 0) {
                    skillRatio = 1;
                }

                ob.GetComponent<EnemyController>().DelHP((float)(long)skillRatio);

                if (tx)
                {
                    // Shows the hit effect here; it stays hidden until the first pulse.
                    tx.SetActive(true);
                    tx.transform.position = gameObject.transform.position;
                }
            }
        }
    }

    /// <summary>
    /// 击中敌人
    /// </summary>
    void Reply()
    {
        GameUtils.ShakeScreen();
        // Locking stops FixedUpdate from calling init again.
        isLock = true;
        Destroy(tx);

        FightData.SetpArm();
        FightData.SetTarget();

        GameUtils.GetPlayer().EndSkillPose(SkillRole.Girl);

        //相机停止抖动
        if (Camera.main.gameObject.GetComponent<AI_FlyControl>())
        {
            Camera.main.gameObject.GetComponent<AI_FlyControl>().CancelRandStart(true);
        }

        if (FightData.current != current || DeathArray == null)
            return;

        for (int i = 0; i < DeathArray.Length; i++)
        {
            if (DeathArray[i] != null)
            {
                GameObject ob = DeathArray[i];

                //敌人卡死
                if (ob.GetComponent<AI_Base>().IsInSitu)
                {
                    continue;
                }
                ob.GetComponent<EnemyController>().blood_Slider.GetComponent<BloodTrack>().SetBlood(false);

                //扣血
                double skillRatio = FightData.GetSkillData(108).addPerValue() * LevelDataInit.playerDamage;
                ob.GetComponent<EnemyController>().DelHP((float)(long)skillRatio);

                // The dragon takes the hit but keeps its state, layer and velocity.
                if (ob.GetComponent<AI_Base>().EnemyId() == EnemyId.DragonBoss)
                {
                    continue;
                }

                //解除死亡光状态
                ob.GetComponent<AI_Base>().Hurt_DeathEnd();

                if (MainSelectCopy.COPY_ID == 1009)
                {
                    ob.layer = LayerMask.NameToLayer("Enemy");
                }

                // Knockback is 25 units per second, or 36 when this object stands between x = -5
                // and 5, sent left or right with even odds.
                float v = Random.Range(25, 25);
                if (gameObject.transform.position.x <= 5)
                {
                    if (gameObject.transform.position.x >= -5)
                    {
                        v = 36;
                    }
                }
                if (Random.value <= 0.5)
                {
                    v = -v;
                }
                ob.GetComponent<Rigidbody2D>().velocity = new Vector2(v, 0);
            }
        }

        // Frees the shared status so a waiting cast can start pulling.
        FightData.IsDeathStatus = 0;

        // Drops any pending HitTime, Reply or RotateHit call.
        CancelInvoke();
        gameObject.SetActive(false);

        IsDelet = true;

        // Re-enables every BloodTrack under the Blood-tagged object, including ones that were
        // hidden.
        Transform trans = GameObject.FindWithTag("Blood").transform;
        Transform[] transforms = trans.GetComponentsInChildren<Transform>();
        for (int i = 0; i < transforms.Length; i++)
        {
            if (transforms[i].GetComponent<BloodTrack>())
            {
                transforms[i].GetComponent<BloodTrack>().gameObject.SetActive(true);
                transforms[i].GetComponent<BloodTrack>().enabled = true;
            }
        }
    }

}	
