/*
 * Base enemy component. It holds health, reacts to player contact, applies damage and runs the
 * death sequence, and it also switches animator states and manages the over-time bar. Damage flows
 * from OnCollisionEnter2D and OnCollisionStay2D into Hit, which caps velocity and, while the
 * player is attacking, calls DelHP with normal or heavy damage. DelHP updates the blood slider and
 * shows a hit number, then either plays the hit animation or, at zero HP, drops chests and coins,
 * triggers a kill-all for bosses and calls the virtual Die. After each hit, isHit stays false
 * until Update has counted continueHitDelay seconds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using f4m = FluorineFx.AMF3.AsObject;
using FluorineFx;
using FluorineFx.Net;
using FluorineFx.IO;
using UnityEngine.UI;

//////////////////////////////-敵人控制類-///////////////////////////////////
//ani_action:儲存當前動畫的動作function
public class EnemyController : HitParent, IPlayController
{
    protected float initscale = 0f;
    protected Transform transf;
    protected float centerX = 0.0f;  //中心X軸,這個變數尚未完全解析要幹嘛用

    /// <summary>
    /// Static events raised by ShowOverTimeBar and HideOverTimeBar with the enemy as argument. The
    /// isShow guard makes each one fire once per show or hide.
    /// </summary>
    public static event Action<EnemyController> onTriggerAttack;
    public static event Action<EnemyController> onTriggerRemvoe;

    [HideInInspector]
    public OverTimeBar over_time_bar; //在count場景裡面有使用到,觸發一次過後不會再出現

    public string AnimationName = string.Empty;

    public BloodTrack blood_Slider; //掛在手上的紅血條,像是哨兵最上面那個那種
    public ShadowController shadow; //人物設定的影子
    public float currentHP; // 當前血量
    public float fullHP; // 敵人的繞求量
    public float winTime; // 結束時間
    public bool isBoss; // 是否是BOSS
    public bool isStay; //保留的variable目前不知道幹嘛用
    public int crash;  //保留的variable目前不知道幹嘛用
    public int tomb;    //墓碑等級
    [HideInInspector]
    public bool isLoopTrigger; // 如果loop到了,會自己呼叫彈大魔王
    public int coinNum; //生成龍貓幣

    // 連續打擊
    [HideInInspector]
    public float continueHitDelay; //這個timer用來確是無敵或一次地喇到的時間
    /// <summary>
    /// Counts up from 0 after a hit until it reaches continueHitDelay. At that point Update sets
    /// isHit back to true.
    /// </summary>
    private float currentContinueHitDelay;

    protected bool isHit = true; //這個variable保留是想改進傷害時間計算 

    // 死亡旗標
    protected bool isDead = false; //死亡旗標

    /// 心路 RT_Chest
    public BaseEnemy data;
    public List<RT_Chest> rt_chests; //心路enemy的死亡掉落的資料

    [HideInInspector]
    public LevelCreater lvc;
    protected BaseMoveScript basicMove;
    public Animator animator;

    protected PlayerController playerCtrl;

    // 功能施放旗標
    public bool flagHit;
    private AI_Base ai;

    /// <summary>
    /// Stores the last looping animation method so ani_hit can return to it after the hit clip.
    /// ani_attack does not set it.
    /// </summary>
    protected System.Action ani_action; //剛剛提到的動畫的動作

    private Vector3 enemyPos; //目前位置

    public CircleCollider2D hitcollider; //人物的hitter?為了要算中心點

    protected Vector3 time_bar_pos = new Vector3(0f, 1.2f, 0f); //賦予overtimebar的顯示位置

    protected GameObject timebarObj; //我的彈框bar

    protected Slider time_slider; //手前掛的那隻bar
    protected OverTimeBar game_over_time; //彈框bar的屬性
    protected bool isShow; //現在是否有彈出來:? 等於bar目前可不可以顯示

    /// <summary>
    /// Sign of localScale.x: -1 when the scale is negative, otherwise 1 (including 0).
    /// </summary>
    public int direction
    {
        get
        {
            return transform.localScale.x < 0f ? -1 : 1;
        }
    }

    /// <summary>
    /// Reading hp returns fullHP, not current health. Writing it refills the enemy: hp = 200 sets
    /// both fullHP and currentHP to 200, even if the enemy was damaged.
    /// </summary>
    public float hp
    {
        get
        {
            return fullHP;
        }
        set
        {
            fullHP = value;
            currentHP = value;
        }
    }

    #region 初始化

    /// <summary>
    /// Caches the components the other handlers use, hides the shadow (shadow must be assigned or
    /// this throws), and resets health and the hit timer.
    /// </summary>
    protected virtual void Start()
    {
        data = new BaseEnemy();
        transf = transform;
        // save inital scale
        initscale = transform.localScale.x;
        // turn off shadow
        HideShadow();

        if (animator == null)
        {
            animator = gameObject.GetComponent<Animator>();
        }

        ai = gameObject.GetComponent<AI_Base>();
        playerCtrl = GameUtils.GetPlayer();

        isDead = false;
        // The timer starts already expired, so Update does nothing until Hit resets it to 0.
        currentContinueHitDelay = continueHitDelay;

        // Whatever fullHP holds here becomes full health. That includes a value set through hp by
        // EnemyCreater before Start runs.
        currentHP = fullHP;
        hitcollider = this.GetComponent<CircleCollider2D>();
    }
    #endregion

    #region 連續攻擊反應
    /// <summary>
    /// After a hit sets the timer to 0, isHit turns true again once continueHitDelay seconds have
    /// passed. A 0.2 s delay at 60 fps is about 12 frames.
    /// </summary>
    protected void Update()
    {
        if (currentContinueHitDelay < continueHitDelay)
        {
            currentContinueHitDelay += Time.deltaTime;

            if (currentContinueHitDelay >= continueHitDelay)
            {
                isHit = true;
            }
        }
    }
    #endregion
    /// <summary>
    /// Runs after movement each frame, so the bar follows the collider centre.
    /// </summary>
    protected void LateUpdate()
    {
        if (over_time_bar != null)
            over_time_bar.UpdatePosition(hitcollider.bounds.center);
    }

    /// <summary>
    /// Every destroyed enemy adds to killCount, whatever destroyed it.
    /// </summary>
    protected virtual void OnDestroy()
    {
        StopAllCoroutines();
        GameGlobal.killCount++;

        // If the bar was shown, hiding it here fires onTriggerRemvoe and takes one away from
        // targetEvent, keeping that count balanced.
        HideOverTimeBar();
        over_time_bar = null;
        blood_Slider = null;
    }

    /// <summary>
    /// World-space centre of the circle collider. The collider is fetched here if Start has not
    /// cached it yet.
    /// </summary>
    protected virtual Vector3 HitPos()
    {
        if (hitcollider == null)
        {
            hitcollider = this.GetComponent<CircleCollider2D>();
        }
        return hitcollider.bounds.center;
    }

    protected virtual void BloodPos(Transform num)
    {
        if (this.blood_Slider == null)
        {
            Debug.Log("---> blood null!");
        }
        // Hit numbers appear 3 units above the blood slider, at the enemy's x position.
        Vector3 bloodPos = blood_Slider.transform.position;
        bloodPos.y += 3;

        bloodPos.x = this.transform.position.x;
        num.position = bloodPos;
    }

    /// <summary>
    /// Slows the game and resumes it 0.5 s later, with lvc as the host of the delay.
    /// </summary>
    protected virtual void DeathSlow()
    {
        GameUtils.Game_Slow();

        GameUtils.DelayRun(lvc, 0.5f, () =>
        {
            GameUtils.Game_Resume();
        });
    }

    protected virtual void KillAll()
    {
        // The global flag is set before enemies are killed. EnemyControl2003 reads it to skip
        // splitting and to kill children that spawn afterwards.
        GameGlobal.isKillAll = true;
        lvc.KillAllEnemy();
    }

    /// <summary>
    /// Deals exactly currentHP as heavy damage. This brings HP to 0 and runs the death path, unless
    /// the game is over or the enemy is already dead.
    /// </summary>
    public void Kill()
    {
        DelHP((currentHP), HitType.Heavy);
    }

    /// <summary>
    /// Spawns a pooled hit flash at the collider centre, then chooses the number prefab and sound
    /// by hit type. Only Normal and Heavy hits play the hit sound.
    /// </summary>
    protected virtual void HitEffect(float hp, HitType hitType)
    {
        Transform hiteffect = GameGlobal.pool_fx.Spawn("fx_beiji");
        hiteffect.position = HitPos();
        GameGlobal.pool_fx.Despawn(hiteffect, GameUtils.GetEffectTime(hiteffect.gameObject));

        string res = string.Empty;
        switch (hitType)
        {
            case HitType.Normal:
                res = "txt_normal_1";
                GameUtils.PlayAudioClip(GameGlobal.res_manager.Load(GameGlobal.player_hit_snd) as AudioClip, hiteffect.gameObject);
                break;

            case HitType.Heavy:
                res = "txt_heavy_1";
                GameUtils.PlayAudioClip(GameGlobal.res_manager.Load(GameGlobal.player_hit_snd) as AudioClip, hiteffect.gameObject);
                break;

            case HitType.Fairy:
                res = "txt_fairy_1";
                break;

            case HitType.Tower:
                res = "txt_tower_1";
                break;
        }

        Transform numObj = GameGlobal.pool_num.Spawn(res);
        // Setting the parent to null and back makes the number the last child of its parent. It is
        // then ordered after its siblings.
        Transform parent = numObj.parent;
        numObj.SetParent(null);
        numObj.SetParent(parent);

        BloodPos(numObj);

        // The number shows the requested damage, not the clamped amount. Convert.ToInt64 rounds
        // half to even, so 12.5 shows 12.
        numObj.gameObject.GetComponent<TxtNumber2>().SetNumber(Convert.ToInt64(hp));
    }

    public void DelHP(float hp)
    {
        DelHP(hp, HitType.Normal);
    }

    /// <summary>
    /// The shorter overloads default to a Normal hit not dealt by the player.
    /// </summary>
    public void DelHP(float hp, HitType hitType)
    {
        DelHP(hp, hitType, false);
    }

    public void DelHP(float hp, HitType hitType, bool isPlayer)
    {
        // Once the game is over, no damage is taken at all.
        if (GameUtils.isGameOver) return;

        // real hp
        float real_hp = hp > currentHP ? currentHP : hp; //傷害數值是以最大血量或當前血量計算,兩者挑小

        // cal hp
        currentHP -= real_hp; //扣減血量
        // Clamping keeps currentHP at 0 or above. With currentHP 30 and a hit of 50, 30 is
        // subtracted and the slider shows 0 / fullHP = 0.
        blood_Slider.SetValue(currentHP / fullHP); //Refresh血量

        // create hit effect.
        HitEffect(hp, hitType); //秀出傷害數字

        // 死亡
        if (currentHP <= 0)
        {
            // isDead blocks a second death sequence. Later hits before destruction subtract 0 but
            // still refresh the slider and show a number.
            if (isDead) return;
            isDead = true;

            Transform effectTomb = GameGlobal.pool_fx.Spawn("fx_siwang");
            effectTomb.position = transform.position;
            GameGlobal.pool_fx.Despawn(effectTomb, GameUtils.GetEffectTime(effectTomb.gameObject));

            //心路
            CreateReward(rt_chests); //出數據

            // The (bool) cast uses Unity's object truth test, so this is true only when the
            // AI_EnemyFly component exists.
            if ((bool)gameObject.GetComponent<AI_EnemyFly>())
            {
                gameObject.GetComponent<AI_EnemyFly>().DieOnely(); //如果身上有載這個物件下去的話
            }

            // Coins come from a separate CoinCreater object at the death position, so they do not
            // depend on this enemy surviving.
            if (coinNum > 0)
            {
                GameObject objCoin = new GameObject("enemyCoin");
                objCoin.transform.position = gameObject.transform.position;
                CoinCreater cCreater = objCoin.AddComponent<CoinCreater>();
                cCreater.coinPrefab = GameGlobal.res_manager.Load("chestitem/coin") as GameObject;
                cCreater.num = (uint)coinNum; //根據bole_enemy的資料生成對應的coin
                cCreater.type = ItemType.Coin;
                cCreater.delayTime = 0.01f;
                cCreater.Run();
            }

            // A boss death slows time and kills all enemies through lvc before this enemy's own
            // Die runs.
            if (isBoss)
            {
                DeathSlow();
                KillAll();
            }
            // Die is virtual; subclasses such as EnemyControl2003 can delay removal.
            Die();

            // attack death
            if (isPlayer)
            {
                // Only kills dealt by the player push the player back; other sources pass isPlayer
                // as false.
                if (playerCtrl != null)
                {
                    playerCtrl.AttackDeathForce();   //玩家力道處理
                }
            }
            return;
        }

        //攻擊抬送 
        if (isPlayer)
        {
            AttackForce();  //玩家攻擊時候的action
        }

        //hit reaction
        ani_hit();
    }

    protected virtual void AttackForce()
    {
        if (playerCtrl != null)
        {
            playerCtrl.AttackForce();   //詳見playerCtrl裡面
        }
    }

    /// <summary>
    /// Tells lvc to drop the enemy and destroys the object even if DecEnemy throws. Unity destroys
    /// objects at the end of the frame, so ai.Die still runs on a live component.
    /// </summary>
    protected virtual void Die()
    {
        if (lvc != null)
        {
            try
            {
                lvc.DecEnemy(this.gameObject);    //呼叫levelcreater移除怪物(ref to over!!)
            }
            catch (Exception e)
            {
                Debuger.Log("** -> Level Create delete enemy : " + e.Message);
            }
            finally
            {
                Destroy(this.gameObject);  //刪除這隻怪物

                // stop AI
                if (ai != null)
                {
                    ai.Die();           //ref to AI_Base
                }
            }
        }
        else
        {
            Destroy(this.gameObject);

            // stop AI
            if (ai != null)
            {
                ai.Die();
            }

        }
    }

    protected void CreateReward(List<RT_Chest> lc)
    {
        if (lc == null) return;
        // Creates one chest per entry, all from the same prefab, each carrying its own RT_Chest
        // data.
        foreach (RT_Chest data in lc)
        {
            GameObject goChest = GameGlobal.res_manager.Load("items/chest_001") as GameObject;
            Vector3 initpos = transform.position;
            if (initpos.x == 0)
            {
                initpos.x = 0.1f;  //寶箱生成之時,讓x最起碼要有一個初始值,不是
            }
            GameObject item = GameGlobal.om_item_manager.CreateObject(goChest, initpos, Quaternion.identity);

            item.GetComponent<ChestScript>().data = data;
        }
    }

    #region shadow區

    /// <summary>
    /// Shows the shadow while inside a trigger tagged "shadow". Leaving any such trigger hides it,
    /// even if another one still overlaps.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("shadow"))
        {
            ShowShadow();
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("shadow"))
        {
            HideShadow();
        }
    }
    #endregion


    #region collider 判斷
    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Only enemies whose AI_ID is 2 or more push the player on first contact, and only
            // under the same facing test as the hit.
            if (ai && ai.AI_ID >= 2)
            {
                // True when the player faces the enemy. Example: player at x=2 facing right (1),
                // enemy at x=5: 1*(2-5) = -3 < 0. The same player facing left gives 3, so no
                // effect.
                if (playerCtrl.direction * (playerCtrl.transform.position.x - transform.position.x) < 0)
                {
                    playerCtrl.EnemyHitForce();   //p肺也有一隻對應的函式叫enemyhitforce
                }
            }

            if (playerCtrl.direction * (playerCtrl.transform.position.x - transform.position.x) < 0)
            {
                Hit(collision.gameObject); // 面對面碰撞才有效
            }
        }
    }

    /// <summary>
    /// While contact lasts, a new hit lands only after Update restores isHit. continueHitDelay
    /// therefore sets the repeat rate; the first contact in OnCollisionEnter2D ignores isHit.
    /// </summary>
    protected virtual void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (!isHit) return;
            if (playerCtrl.direction * (playerCtrl.transform.position.x - transform.position.x) < 0)
            {
                Hit(collision.gameObject); // 面對面碰撞才有效
            }
        }
    }
    #endregion

    /// <summary>
    /// Caps velocity first, then deals damage only if the player is attacking. Normal is returned
    /// both for a normal hit and when no damage was dealt.
    /// </summary>
    protected HitType Hit(GameObject hit_object)
    {
        Correction(); // correct

        HitType hitType = HitType.Normal;

        // The cooldown starts before DelHP, so the hit's own effects cannot trigger a second hit.
        if (playerCtrl.isAttack)
        {
            isHit = false;
            currentContinueHitDelay = 0f; //連續攻擊

            // Dmg
            if (GameUtils.Rate(playerCtrl.thumpRate)) //觸發爆傷的機率
            {
                // A critical hit deals thump instead of damage.
                DelHP(playerCtrl.thump, HitType.Heavy, true);
                hitType = HitType.Heavy;
            }
            else
            {
                DelHP(playerCtrl.damage, HitType.Normal, true); //一般情況
            }

            flagHit = true;

            //miss Time counter,ref to Count場景
            if(over_time_bar!=null)
                over_time_bar.DecTime(0.1f);
        }

        return hitType;
    }

    /// <summary>
    /// Does nothing when no animator is set; the other ani_ methods call the animator directly.
    /// </summary>
    public virtual void ani_idle()
    {
        if (animator)
        {
            animator.CrossFade("idle", 0.1f);
            ani_action = this.ani_idle;
        }
    }

    public virtual void ani_attack()
    {
        animator.CrossFade("attack", 0.1f);
    }

    public virtual void ani_run()
    {
        animator.CrossFade("run", 0.1f);
        ani_action = this.ani_run;
    }

    public virtual void ani_jump_up()
    {
        animator.CrossFade("jump_up", 0.0f);
        ani_action = this.ani_jump_up;
    }

    public virtual void ani_jump_down()
    {
        animator.CrossFade("jump_down", 0.1f);
        ani_action = this.ani_jump_down;
    }

    /// <summary>
    /// Plays the hit clip and, after it has played, returns to ani_action, or to run if none was
    /// recorded.
    /// </summary>
    public virtual void ani_hit()
    {
        StopAllCoroutines();

        animator.CrossFade("hit", 0.1f);
        // CrossFade does not switch clips at once, so the clip info is read one frame later, when
        // the hit clip is current.
        GameUtils.DelayFrameRun(this, () =>
        {

            AnimatorClipInfo[] animatorinfo;
            animatorinfo = animator.GetCurrentAnimatorClipInfo(0);

            GameUtils.DelayRun(this, animatorinfo[0].clip.length, () =>
            {
                if (ani_action != null)
                {
                    ani_action();
                }
                else
                {
                    ani_run();
                }
            });
        });
    }

    public virtual void ani_skill()
    {
    }

    #region 玩家狀態
    //-------------------------For Player Control---------------------------
    public void Game_Pause()
    {
        // Pauses this enemy's AI and ends the UI skill state; Game_Resume undoes both.
        this.GetComponent<AI_Base>().AI_Pause();
        GameUtils.GetUIScript().EndSkill(); //類似某種按鈕鎖定ux設計
    }

    public void Game_Resume()
    {
        this.GetComponent<AI_Base>().AI_Course_Continue(); // Resum Player Skill
        GameUtils.GetUIScript().BeginSkill();
    }

    public void Game_Over()
    {
        // The movement script is fetched on first use and then stopped.
        if (basicMove == null)
        {
            basicMove = gameObject.GetComponent<BaseMoveScript>();
        }

        if (basicMove != null)
        {
            basicMove.Stop(); //ref to BasicMove
        }

        transf.position = transf.position;
    }

    /// <summary>
    /// Creates the over_bar_2 bar 1.2 units above the enemy, parents it to the enemy, caches its
    /// OverTimeBar for SetOverTimeRate, and plays the scroll sound at its position.
    /// </summary>
    public void BeginEnterTarget()
    {
        GameObject goOverTime = GameGlobal.res_manager.Load("items/over_bar_2") as GameObject;  //res
        Debuger.Log("res length : " + GameGlobal.res_manager.Length);

        timebarObj = GameGlobal.om_over_time_manager.CreateObject(goOverTime, transform.position + time_bar_pos, Quaternion.identity);
        timebarObj.transform.SetParent(this.transform);

        if (timebarObj != null)
        {
            game_over_time = timebarObj.GetComponent<OverTimeBar>(); //為手錶的進度條
        }

        GameUtils.PlayAudioClip(GameGlobal.res_manager.Load("sndfx/scroll") as AudioClip, timebarObj.transform.position);
    }

    public void EndEnterTarget()
    {

        // The field is cleared before the destroy, so later calls see no bar; the cached
        // OverTimeBar and slider are cleared as well.
        if (timebarObj != null)
        {
            GameObject goOverTime = timebarObj;
            timebarObj = null;
            if (goOverTime != null)
            {
                Destroy(goOverTime);
            }
            this.time_slider = null;
            this.game_over_time = null;
        }
    }

    /// <summary>
    /// Ignored until BeginEnterTarget has created a bar.
    /// </summary>
    public void SetOverTimeRate(float value)
    {
        if (game_over_time != null)
            game_over_time.SetTimePercent(value);
    }

    /// <summary>
    /// Game-over sequence: the enemy's over_time_bar is detached and moved to (0, 6, 0) over 3 s.
    /// The tower's Game_Over runs at 2 s and the level cover at 6 s.
    /// </summary>
    public void GameOverMove()
    {
        timebarObj = over_time_bar.gameObject; //為我的彈出來的進度條

        if (timebarObj == null) return;

        // Local position plus the enemy's position keeps the bar at about the same world position
        // when it is detached.
        Vector3 tmpPos = timebarObj.transform.localPosition + transform.position;
        timebarObj.transform.SetParent(null);
        timebarObj.transform.position = tmpPos;

        // go up...    
        Hashtable ht = new Hashtable();
        float moveTime = 3f;
        ht.Add("position", new Vector3(0, 6f, 0));
        ht.Add("time", moveTime);
        iTween.MoveTo(timebarObj, ht);

        // Every other object held by the over-time manager is destroyed; only the moving bar is
        // spared.
        Dictionary<int, GameObject> objManager = GameGlobal.om_over_time_manager.GetObjects();
        foreach (GameObject tmpGo in objManager.Values)
        {
            if (tmpGo != timebarObj)
                Destroy(tmpGo);
        }

        GameUtils.DelayRun(this, moveTime - 1f, () =>
         {
             TowerScript tower = GameUtils.GetTower(); // find Tower
             tower.Game_Over();
         });

        DelayRun.GameOverDelay(moveTime + 3f, () =>
        {
            GameUtils.LevelCover();
        });
    }

    public BaseMoveScript GetBaseMove()
    {
        return basicMove;
    }
    #endregion

    /// <summary>
    /// isShow makes show and hide pair up: each show adds one to targetEvent and each hide removes
    /// one, and repeated calls are ignored.
    /// </summary>
    public void ShowOverTimeBar()
    {
        if (GameUtils.isGameOver) return;
        if (isShow) return;
        isShow = true;

        if (onTriggerAttack != null)
        {
            onTriggerAttack(this);
        }

        GameGlobal.targetEvent.Add();
        GameUtils.PlayAudioClip(GameGlobal.res_manager.Load("sndfx/scroll") as AudioClip);
    }

    public void HideOverTimeBar()
    {
        if (!isShow) return;

        isShow = false;
        if (onTriggerRemvoe != null)
        {
            onTriggerRemvoe(this);
        }

        GameGlobal.targetEvent.Dec();
    }

    public void ShowShadow()
    {
        this.shadow.gameObject.SetActive(true);
    }

    public void HideShadow()
    {
        this.shadow.gameObject.SetActive(false);
    }

    public virtual void RunSkill()
    {
    }

    /// <summary>
    /// Caps each velocity axis at a magnitude of 3 and keeps its sign. (5, -4) becomes (3, -3); (2,
    /// 1) is unchanged.
    /// </summary>
    private void Correction()
    {
        Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();

        if (body.velocity.x >= 3 || body.velocity.x <= -3)
        {
            int dir = body.velocity.x > 0 ? 1 : -1;
            body.velocity = new Vector2(3 * dir, body.velocity.y);
        }

        if (body.velocity.y >= 3 || body.velocity.y <= -3)
        {
            int dir = body.velocity.y > 0 ? 1 : -1;
            body.velocity = new Vector2(body.velocity.x, 3 * dir);
        }
    }
}
