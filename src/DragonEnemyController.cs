/*
 * Boss enemy whose damage arrives through trigger contacts and through HitSideDragon, because the
 * collision-enter and collision-stay callbacks are overridden to do nothing. Trigger hits set
 * isHitDragon so the inherited hit effect plays. HitSideDragon clears it and draws its own effect,
 * sound and damage number instead. Death runs DragonDieProcess, which freezes the body and plays a
 * death effect. After either a mask and movie sequence or a short wait, it drops an egg and calls
 * the base Die.
 */
using UnityEngine;

public class DragonEnemyController : EnemyController
{
    public DragonCs side_dragon;
    public bool IsSkill=false;
    /// <summary>
    /// True when the latest hit came through this object's own triggers; HitEffect forwards to the
    /// base effect only while it is set.
    /// </summary>
    private bool isHitDragon = false;

    protected override void Start()
    {
        continueHitDelay = 0.15f;
        base.Start();
        // The inherited bar is hidden and replaced by a boss bar instance whose Canvas renders
        // through the UI camera; if the prefab fails to load, blood_Slider keeps pointing at the
        // hidden bar.
        if (blood_Slider != null)
            blood_Slider.gameObject.SetActive(false);
        GameObject res = GameGlobal.res_manager.Load("items/UI_Boss_Blood") as GameObject;
        if (res != null)
        {
            GameObject source = Instantiate(res) as GameObject;
            source.GetComponent<Canvas>().worldCamera = GameGlobal.uiCamera;
            blood_Slider = source.GetComponent<BloodTrack>();
        }
    }
    
    protected override Vector3 HitPos()
    {
        return this.transform.position;
    }
    protected override void BloodPos(Transform num)
    {
        // Places the number 3 units above this object, taking x from transf rather than from this
        // transform.
        Vector3 pos = this.transform.position;
        pos.y += 3f;
        pos.x = transf.position.x;
        num.position = pos;
    }
    protected override void DeathSlow()
    {
    }
    protected override void KillAll()
    {
    }
    public override void ChildCollisionEnter2D(Collision2D collision, Transform t)
    {
    }
    public override void ChildCollisionStay2D(Collision2D collision, Transform t)
    {
    }
    public override void ChildCollisionExit2D(Collision2D collision, Transform t)
    {
    }
    /// <summary>
    /// Collision contact deals no damage here; only the triggers and HitSideDragon apply hits.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
    }

    protected override void OnCollisionStay2D(Collision2D collision)
    {
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            isHitDragon = true;
            // Player hits count only when (player x minus dragon x) times playerCtrl.direction is
            // negative: player at 2, dragon at 5, direction 1 gives -3, a hit; direction -1 gives
            // 3, no hit.
            if ((collider.gameObject.transform.position.x - this.transform.position.x) * playerCtrl.direction < 0)
            {
                Hit(collider.gameObject);
            }
        }
        else if (collider.gameObject.CompareTag("CopyPlayer"))
        {
            isHitDragon = true;
            Hit(collider.gameObject);
        }
    }
    //原本是 is hit 没有 is hit 进入不会攻击
    void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            // Staying in the trigger hits only while the inherited isHit flag is set.
            if (!isHit)
                return;
            isHitDragon = true;
            if ((collider.gameObject.transform.position.x - this.transform.position.x) * playerCtrl.direction < 0)
            {
                Hit(collider.gameObject);
            }
        }
        else if (collider.gameObject.CompareTag("CopyPlayer"))
        {
            if (!isHit)
                return;
            isHitDragon = true;
            Hit(collider.gameObject);
        }
    }
    protected override void AttackForce()
    {
        playerCtrl.AttackForce(1.5f);
    }

    protected override void HitEffect(float hp,HitType hitType)
    {
        if (isHitDragon)
        {
            base.HitEffect(hp, hitType);
        }
    }

    //负责被顺势龙播放编译，挂在顺势龙上
    public void HitSideDragon(Collision2D collision)
    {
        if (this.side_dragon == null)
            return;
        // Clearing the flag keeps the base HitEffect silent for this hit, since this method draws
        // its own effect, sound and number.
        isHitDragon = false;
        HitType hitTyp = Hit(collision.gameObject);
        float damage = 0;
        //播放受击特效差音效
        Transform myEffect = GameGlobal.pool_fx.Spawn("fx_beiji");
        myEffect.position = collision.gameObject.transform.position + Vector3.up * 4.5f;
        GameGlobal.pool_fx.Despawn(myEffect, GameUtils.GetEffectTime(myEffect.gameObject));
        //播放受击音效
        GameUtils.PlayAudioClip(
            (AudioClip)GameGlobal.res_manager.Load(GameGlobal.player_hit_snd),
            myEffect.gameObject);
        string fstring = "";
        // Heavy hits show thump with the heavy text; every other type falls to default and shows
        // damage.
        switch (hitTyp)
        {
            default:
                {
                    fstring = "txt_normal_1";
                    damage = playerCtrl.damage;
                    //播放数字特效
                    break;
                }
            case HitType.Heavy:
                {
                    fstring = "txt_heavy_1";
                    damage = playerCtrl.thump;
                    //播放数字特效
                    break;
                }
        }
        Transform numSpawn = GameGlobal.pool_num.Spawn(fstring);
        Vector3 pos = collision.gameObject.transform.position + Vector3.up * 9f;
        numSpawn.position = pos;
        // Convert.ToInt32 rounds to the nearest integer with ties going to even, so 12.5 shows 12
        // and 13.5 shows 14.
        numSpawn.gameObject.GetComponent<TxtNumber2>().SetNumber(System.Convert.ToInt32(damage));
        GameUtils.GetPlayer().AttackForce();
    }

    /// <summary>
    /// 变化动作层回调
    /// </summary>
    /*需要的动作 原动作
     idle attack moveleft moveright skill darmage addblood die down
    */
    public override void ani_idle()
    {
        if(!IsSkill)
            animator.CrossFade("GD_HX", 0, 0);
    }
    public override void ani_run()
    {
    }
    public override void ani_attack()
    {
    }
    public override void ani_jump_down()
    {
    }
    public override void ani_jump_up()
    {

    }
    public override void ani_hit()
    {
        if(!IsSkill) {
            animator.CrossFade("GD_hit", 0, 0);
            // Clip info is read one frame later, after the crossfade has switched states, so the
            // scheduled idle waits for the hit clip's length rather than the previous clip's.
            GameUtils.DelayFrameRun(this, delegate()
            {
                AnimatorClipInfo animatorclipinfo = animator.GetCurrentAnimatorClipInfo(0)[0];
                GameUtils.DelayRun(this, animatorclipinfo.clip.length, delegate()
                {
                    ani_idle();
                });
            });
        }
    }
    public override void ani_skill()
    {

    }

    private void DragonDieProcess()
    {
        // Removing AI_Base, disabling every box and circle collider in the hierarchy and making
        // the body kinematic leave the dragon inert while the death sequence plays.
        Destroy(gameObject.GetComponent<AI_Base>());
        animator.CrossFade("GD_hit",0,0);
        BoxCollider2D[] bc2ds = gameObject.GetComponentsInChildren<BoxCollider2D>();

        for (int i = 0; i < bc2ds.Length; i++)
        {
            bc2ds[i].enabled = false;
        }
        CircleCollider2D[] cc2ds = gameObject.GetComponentsInChildren<CircleCollider2D>();
        for (int i = 0; i < cc2ds.Length; i++)
        {
            cc2ds[i].enabled = false;
        }
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        GameUtils.GetUIScript().EndSkill();
        float fx_time = 2f;
        GameObject resfx = (GameObject)GameGlobal.res_manager.Load("fx/fx_dragon_die");
        // If the death effect fails to load, none of the following steps run: no egg appears and
        // base.Die is not called.
        if(resfx)
        {
            GameObject fx = Instantiate(resfx);
            Vector3 pos=fx.transform.position;
            pos.x = transform.position.x;
            fx.transform.position = pos;
            User_copy uc = DataPort.copy.GetSection(LevelDataInit.levelID);

            // When the section's isPass is 0, the mask and movie path runs; any other value only
            // waits fx_time.
            if(uc.isPass==0)
            {
                Debug.Log("----> Boss First Past!");
                GameObject prefab_mask = (GameObject)GameGlobal.res_manager.Load("items/screen_mask");
                if (prefab_mask != null)
                {
                    // UI raycasting is switched off so the UI takes no clicks until the mask
                    // callback turns it back on.
                    GameUtils.GetUIScript().gameObject.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = false;
                    GameObject mask = Instantiate(prefab_mask) as GameObject;
                    ScreenMask script = mask.GetComponent<ScreenMask>();
                    script.start_value = 0f;
                    script.end_value = 1f;
                    script.delay = fx_time + 5f;
                    script.fnAction = () =>
                    {
                        Destroy(fx);
                        //播放电影程序
                        playerCtrl.ActionEnable(false);
                        GameGlobal.bgmCtrl.Stop();
                        //产生音乐就有问题 可能返回后会重现加载音乐
                        Debug.Log("----> Play Movie !");
                        // Player actions are disabled and music stopped before the movie.
                        // Afterwards, input and player actions return, and the same ScreenMask is
                        // re-armed from 1 back to 0, destroying the mask when done.
                        Handheld.PlayFullScreenMovie("end.mp4", Color.black, FullScreenMovieControlMode.Hidden);
                        GameUtils.GetUIScript().gameObject.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = true;
                        playerCtrl.ActionEnable(true);
                        script.start_value = 1f;
                        script.end_value = 0f;
                        script.delay = 1f;
                        script.fnAction = () =>
                        {
                            Destroy(mask);
                        };
                        script.Run();
                        // A second copy of the death effect is lined up on the dragon's x; after
                        // fx_time the egg appears and base.Die runs.
                        GameObject fxave = Instantiate(resfx);
                        Vector3 pos2 = fxave.transform.position;
                        pos2.x = transform.position.x;
                        fxave.transform.position = pos2;
                        GameUtils.DelayRun(this,fx_time, () =>
                        {
                            ShowEgg();
                            base.Die();
                        });
                    };
                    script.Run();
                }
            }
            else
            {
                Debug.Log("----> Boss Passed !");
                // Later clears skip the mask and movie: after fx_time the effect is removed, the
                // egg is spawned and base.Die is called.
                GameUtils.DelayRun(this,fx_time, () =>
                {
                    Destroy(fx);
                    ShowEgg();
                    base.Die();
                });
            }
        }
    }
    //龙的死亡需要写特殊的动作  ，当主龙死亡后，副龙可以继续工作，当副龙死亡后，可以重启主龙
    public void DragonDie()
    {
        // Runs only once the inherited isDead flag is set; base.KillAll is called because this
        // class's KillAll override is empty.
        if (!isDead)
            return;
            
        base.KillAll();
        DragonDieProcess();

    }

    protected override void Die()//副龙去掉击杀后的特效
    {
        // With a side_dragon assigned, Die stops here and the death sequence has to come through
        // DragonDie.
        if (side_dragon)
            return;
        base.KillAll();
        DragonDieProcess();
    }

    void ShowEgg()
    {
        GameObject prefab = (GameObject)GameGlobal.res_manager.Load("items/dragon_egg");
        if (prefab != null)
        {
            Vector3 pos = transform.position;
            // The egg keeps the dragon's x and z but sits at a fixed height of 0.91.
            pos.y = 0.91f;
            GameObject.Instantiate(prefab, pos, Quaternion.identity);
        }
    }
}
