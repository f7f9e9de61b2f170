/*
 * Base enemy AI that drives a Rigidbody2D through numbered actions stored in AI_ID: 1 walk, 2 dash
 * to a point, 3 to 5 jumps, 10 the reel-in move, 0 idle or hurt. Awake caches components and calls
 * Init, which sets mass, speeds and the ground height LowPoint from an enemy id parsed from the
 * controller's name. Actions chain through timed Invokes: AI1 ends in Attack2, which may start
 * AI2, whose end calls Attack3; a landing reported to Collision_Ground leads back into Attack1 or
 * JumpDown. Freeze, stun and death pause the AI, and their timers restart it with AI1. This class
 * has no Update, so Ground, ReelArea, AI1_Update, AI2_Update, RepelUpdate, PauseIng and JumpTop
 * take effect only when called from outside it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 怪物AI基础类
/// </summary>
public class AI_Base : MonoBehaviour {
    //渲染
    protected Transform _transform;
    //刚体
    protected Rigidbody2D _rigidbody;
    //玩家
    protected GameObject _player;
    //怪物控制器
    protected EnemyController _enemyController;
    /// <summary>
    /// Write-only setters; scalevalue replaces the facing magnitude that Awake read from the
    /// transform and that InitFace and ChangeFace apply.
    /// </summary>
    public EnemyController enemyCtrl { set { _enemyController = value; } }
    public float scalevalue { set { scale = value; } }
    //受击触发器
    public GameObject hitCollider;
    public bool Pause_AI;
    public bool Pause;   //暂停
    public bool IsHurt;     //受击
    public bool IsJump;     //是否是跳跃状态
    protected bool IsJumpTop; //跳跃最高点
    public bool IsWall;      //是否撞到墙面 或者 撞到人物 

    /// <summary>
    /// Incremented in Hurt_Role each time a qualifying hit starts a knockback; nothing in this
    /// class resets it.
    /// </summary>
    protected int ActtackTimes;  //玩家反击计数
    protected bool IsFirstWave;       //第一波动作
    public bool IsInSitu;       //原地动作
    protected float FastSpeed = 30;  // 被攻击是的移动速度
    protected float ReedSpeed = 3;           //怪物移动速度
    protected float Repel = 25;      //被攻击的时候的击退距离
    protected float scale = 1;           //怪物缩放
    protected float LowPoint = 2;    //怪物地面Y坐标
    protected float fristSpeed = 5;  //第一波动作速度
    /// <summary>
    /// Signed horizontal speed: MoveFace makes its sign follow the facing, so a negative value
    /// moves the enemy left.
    /// </summary>
    protected float SpeedX;
    protected float SpeedY;
    protected int enemyId;
    public bool IsGround;           //是否在地面
    public bool IsReel;      //是否移动到指定位置
    public int AI_ID;       //AI动作编号
    protected float RepelDistance;
    protected float Py;     //记录y轴坐标
    protected bool only;    //下落是只允许一次

    protected bool IsStealth;   //是否进入隐身状态
    protected EnemyStealth _enemyShealth;
    protected bool IsTombstone;  //是否有墓碑
    public bool IsSprint;   //是否是冲撞
    //极寒状态 减少AI Force Time;
    protected bool IsFastAI;
    /// <summary>
    /// Set once in Awake to SpeedX + 5, after Init has made SpeedX equal to fristSpeed, e.g. 4 + 5
    /// = 9 for an ordinary mass; AI1 uses it while IsFastAI is set.
    /// </summary>
    protected float Fast_SpeedX;

    private float reelSpeed = 3;   //恢复移动速度
    private float Time_AI2 = 8;      //基础力度

    protected float Distance_AI2 = 4.5f;  //基础动作移动的距离
    /// <summary>
    /// World x that AI2 slides toward: Distance_AI2 ahead of the start position in the facing
    /// direction.
    /// </summary>
    private float MDis_AI2;
    /// <summary>
    /// Inner band in x: ReelArea counts a grounded enemy inside [-3.8, 3.8] as reeled in, and
    /// ChangeFace turns an enemy outside it back toward the centre.
    /// </summary>
    protected float[] ReelTarget = new float[] { -3.8f, 3.8f };
    /// <summary>
    /// Pro1, Pro2 and Pro3 are scaled in Awake by FightData.current; Pro1 gates the jump in Attack1
    /// and Pro2 the jump in HitHurt_Jump.
    /// </summary>
    protected float Pro1 = 0.03f;    //概率
    protected float Pro2 = 0.04f;    //概率
    protected float Pro3 = 1;        //概率   第三波的概率递减

    /// <summary>
    /// Jump shifts the enemy this far against its facing before it launches.
    /// </summary>
    protected float JumpBack = 0.6f;   //地面跳跃离地距离
    public string ISLR = string.Empty;

    public Rigidbody2D _playerBody;
    public string[] dialogue;
    /// <summary>
    /// Read from FightData in Awake; the value 1009 suppresses the over-time bar in ReelArea.
    /// </summary>
    protected int COPY_ID;

    public bool IsCongelation;
    public bool IsDeath;
    public bool IsVertigo;
    public bool IsTornado;
    public bool IsBossSKill;  //是否是Boss技能动画 动画技能的时候不能重置初始化动作
    void Awake()
    {
        _transform = gameObject.transform;
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
        _player = FightData.GetPlayer();
        _playerBody = _player.GetComponent<Rigidbody2D>();
        _enemyController = gameObject.GetComponent<EnemyController>();
        // The sign of scale is dropped here, because facing is rebuilt from plus or minus scale.
        scale = Mathf.Abs(_transform.localScale.x);
        // Baseline gravity; Jump raises it to 6 and Collision_Ground, Collision_Role and
        // Hurt_DeathEnd put it back to 5.
        _rigidbody.gravityScale = 5;
        // Init must run before the lines below, because Fast_SpeedX is derived from the SpeedX
        // that Init sets.
        Init();
        COPY_ID = FightData.COPY_ID;
        if (FightData.current == 1 && COPY_ID == 1001)
        {
            IsFirstWave = true;
        }
        // With FightData.current = 2, Pro1 becomes 0.03 + 0.06 = 0.09, Pro2 becomes 0.04 + 0.08 =
        // 0.12, and Pro3 becomes 1 - 0.09 = 0.91.
        Pro1 += Pro1 * FightData.current;
        Pro2 += Pro2 * FightData.current;
        Pro3 -= 0.045f * FightData.current;
        Fast_SpeedX = SpeedX + 5;
    }

    /// <summary>
    /// 存在墓碑和隐身
    /// </summary>
    public void InItTbEmeny()
    {
        // tomb 1 enables stealth and tomb 2 a tombstone on death; any other value leaves both off.
        switch (_enemyController.tomb)
        {
            case 1:
                IsStealth = true;
                break;
            case 2:
                IsTombstone = true;
                break;
        }

        if (IsStealth)
        {
            // The new EnemyStealth receives this AI before being cached; Reel_In, Jump and
            // Collision_Ground later set its IsAppear and IsStealth flags.
            gameObject.AddComponent<EnemyStealth>().Ai = this;
            _enemyShealth = gameObject.GetComponent<EnemyStealth>();
        }

        // crash 1 marks a sprinting enemy and registers it with the sprint controller.
        if (_enemyController.crash == 1)
        {
            IsSprint = true;
            FightData.GetAI_SprintControl().AddSprint(this);
        }

    }

    /// <summary>
    /// 质量决定 速度和后移 离地 和表现状态
    /// </summary>
    public virtual void Init()
    {
        // The first four characters of the controller object's name are parsed as the enemy id,
        // e.g. a name starting with 2004 gives 2004; a name shorter than four characters, or one
        // not starting with four digits, makes Substring or int.Parse throw.
        enemyId= int.Parse(_enemyController.name.Substring(0, 4));
        

        int mass = GameGlobal.db_base_enemy.GetItem(enemyId.ToString()).mass;
        // Database mass 5 gives the heavy profile (rigidbody mass 50, fast walk and reel); every
        // other mass value gets the same light profile as mass 1.
        switch (mass)
        {
            case 5:
                _rigidbody.mass = 50;
                fristSpeed = 24;
                Repel = 28;
                reelSpeed = 22;
                break;
            case 1:
                _rigidbody.mass = 5;
                fristSpeed = 4;
                Repel = 25;
                reelSpeed = 3;
                break;
            default:
                _rigidbody.mass = 5;
                fristSpeed = 4;
                Repel = 25;
                reelSpeed = 3;
                break;

        }
       
        // LowPoint is the y at or below which Ground counts the enemy as grounded; ids not listed
        // use 2.
        switch (enemyId)  //依次类推
        {
            case 1004:
                LowPoint = 5.9f;
                break;
            case 2003:
                LowPoint = 2.7f;
                break;
            case 2004:
                LowPoint = 4.95f;
                break;
            case 2005:
                LowPoint = 2;
                break;
            case 3003:
                LowPoint = 4.2f;
                break;
            case 3004:
                LowPoint = 4.5f;
                break;
            case 3005:
                LowPoint = 4.7f;
                break;
            case 4002:
                LowPoint = 2.45f;
                break;
            case 4003:
                LowPoint = 3.1f;
                break;
            case 4004:
                LowPoint = 6.15f;
                break;
            case 5004:
                LowPoint = 2.9f;
                break;
            case 5005:
                LowPoint = 6.8f;
                break;
            case 6003:
                LowPoint = 2.9f;
                break;
            case 6004:
                LowPoint = 4;
                break;
            case 6005:
                LowPoint = 6.45f;
                break;
            case 7003:
                LowPoint = 2.85f;
                break;
            case 7004:
                LowPoint = 3.7f;
                break;
            case 7005:
                LowPoint = 6.75f;
                break;
            case 8004:
                LowPoint = 2.85f;
                break;
            case 8005:
                LowPoint = 6.58f;
                break;
            default:
                LowPoint = 2;
                break;
        }
        // SpeedX starts positive; MoveFace flips its sign once the facing is known.
        SpeedX = fristSpeed;
    }
    public int EnemyId()
    {
        return enemyId;
    }
    /// <summary>
    /// AI的初始化朝向和位置
    /// </summary>
    public virtual void InitFace()
    {
        // An enemy left of x = 0 gets positive scale, which MoveFace turns into positive SpeedX,
        // and one at or right of 0 gets negative scale, so either way it faces toward the centre.
        if (_transform.position.x < 0)
        {
            _transform.localScale = new Vector2(scale, scale);
        }
        else
        {
            _transform.localScale = new Vector2(-scale, scale);
        }
    }

    /// <summary>
    /// 改变AI朝向
    /// </summary>
    public virtual void ChangeFace()
    {
        // Acts only when grounded and not jumping; inside the band the facing is kept, but
        // MoveFace still realigns the sign of SpeedX with it.
        if (IsGround && !IsJump && _transform)
        {
            if (_transform.position.x > ReelTarget[1])
            {
                _transform.localScale = new Vector2(-scale, scale);
            }

            if (_transform.position.x < ReelTarget[0])
            {
                _transform.localScale = new Vector2(scale, scale);
            }
            MoveFace();


        }
    }

    private void MoveFace()
    {
        // Keeps the magnitude and copies the facing sign, e.g. SpeedX 4 with localScale.x of -1
        // becomes -4.
        SpeedX = Mathf.Abs(SpeedX);
        if (_transform.localScale.x < 0)
        {
            SpeedX = -SpeedX;
        }
    }
    /// <summary>
    /// 动作定位要移动部分
    /// </summary>
    public virtual void ReelArea()
    {
        // The bounds are inclusive; being airborne counts as outside, so a jump out of the band
        // also goes through Reel_Out.
        if (_transform.position.x >= ReelTarget[0] && _transform.position.x <= ReelTarget[1] && IsGround)
        {
            // Reel_In must run before IsReel is set, because it does its setup only while IsReel
            // is still false, which makes it fire once per entry into the band.
            Reel_In();
            IsReel = true;
            if (Pause_AI == false)
            {
                if (COPY_ID != 1009)
                    _enemyController.ShowOverTimeBar();
            }
            else
            {
                _enemyController.HideOverTimeBar();
            }
        }
        else
        {
            Reel_Out();
            IsReel = false;
        }
    }

    /// <summary>
    /// 地面检测
    /// </summary>
    public virtual void Ground()
    {
        // A height test, not a contact test: any y at or below LowPoint counts as grounded.
        if (_transform.position.y <= LowPoint)
        {
            IsGround = true;
        }
        else
        {
            IsGround = false;
        }
    }
    /// <summary>
    /// 不执行Update 动画不处理
    /// </summary>
    public virtual void AI_Pause()
    {
        Pause_AI = true;
        _enemyController.HideOverTimeBar();
    }
    /// <summary>
    /// 执行Update 动画不处理
    /// </summary>
    public virtual void AI_Continue()
    {
        Pause_AI = false;
    }
    /// <summary>
    /// 继续AI
    /// </summary>
    public void AI_Course_Continue()
    {
        Pause_AI = false;
        AI1();
    }
    /// <summary>
    /// 暂停
    /// </summary>
    /// 
    public virtual void Animation_Pause()
    {
        // Summon 9001 keeps its current gravity; every other enemy is reset to the baseline 5.
        Pause_AI = true;
        _enemyController.HideOverTimeBar();
        if (enemyId != 9001)   //召唤物不处理
        {
            _rigidbody.gravityScale = 5;
        }
        // A failure from Stop is caught and logged, and the pause flags set above remain in
        // effect.
        try
        {
            _enemyController.animator.Stop();
        }
        catch
        {
            print("_enemyController.animator.Stop!!!!");
        }
    }

    /// <summary>
    /// 继续
    /// </summary>
    public virtual void Animation_Continue()
    {
        Pause_AI = false;
        // Turns the animator's enabled flag off and on again to bring it back after
        // Animation_Pause stopped it.
        _enemyController.animator.enabled = false;
        _enemyController.animator.enabled = true;

    }

    /// <summary>
    /// 暂停每一帧都刷新
    /// </summary>
    public virtual void PauseIng()
    {
        // For jump actions (AI_ID 3 and up), velocity is zeroed each time this runs, so a paused
        // jumper stays still in the air.
        if (Pause_AI == true && AI_ID >= 3)
        {
            _rigidbody.velocity = Vector2.zero;
        }
    }

    public virtual void Hurt_Ice(GameObject[] _arr)
    {
        Animation_Pause();
        // The guard keeps a repeated hit during a freeze from adding a second
        // SKillCongelationTrigger or timer; Animation_Pause above still runs on every hit.
        if (IsCongelation == false)
        {
            gameObject.AddComponent<SKillCongelationTrigger>().GetIceArray(_arr);
            IsCongelation = true;
            // Only an airborne enemy is stopped here, so a frozen jumper halts instead of
            // finishing its arc.
            if (!IsGround)
            {
                _rigidbody.velocity = new Vector2(0, 0);
            }
            StartCoroutine("Hurt_IceEnd");
        }
    }

    public virtual IEnumerator Hurt_IceEnd()
    {
        // The freeze lasts the skill 107 duration plus 0.5 s; the animation resumes only if no
        // stun or death began meanwhile, but AI1 restarts in either case.
        yield return new WaitForSeconds(FightData.SkillTimes(107) + 0.5f);
        if (IsVertigo == false && IsDeath == false)
        {
            Animation_Continue();
        }
        IsCongelation = false;
        AI1();
    }

    public virtual void Hurt_Death()
    {
        AI_Pause();
        // A dying enemy hangs with no gravity, and except for summon 9001 both colliders become
        // triggers so it stops blocking; Hurt_DeathEnd reverses all three.
        _rigidbody.gravityScale = 0;
        _rigidbody.velocity = new Vector2(0, 0);
        IsDeath = true;
        if (enemyId != 9001)
        {
            gameObject.GetComponent<Collider2D>().isTrigger = true;
            hitCollider.GetComponent<Collider2D>().isTrigger = true;
        }
    }

    public virtual void Hurt_DeathEnd()
    {
        // The AI resumes only when no freeze or stun is still running, since those effects restart
        // it when their own timers end.
        _rigidbody.gravityScale = 5;
        if (IsCongelation == false && IsVertigo == false)
        {
            AI_Continue();
        }
        if (enemyId != 9001)
        {
            gameObject.GetComponent<Collider2D>().isTrigger = false;
            hitCollider.GetComponent<Collider2D>().isTrigger = false;
        }
        // Clears any rotation left from the death state before walking again.
        _transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        AI1();
        IsDeath = false;
    }

    public virtual void Hurt_Vertigo()
    {
        Animation_Pause();
        _rigidbody.velocity = new Vector2(0, 0);
        // A repeated stun still pauses and stops the enemy, but the guard prevents a second timer
        // from starting.
        if (IsVertigo == false)
        {
            StartCoroutine("Hurt_VertigoEnd");
            IsVertigo = true;
        }
    }

    public virtual IEnumerator Hurt_VertigoEnd()
    {
        // The stun lasts the skill 105 duration; as with the freeze, AI1 restarts even when the
        // animation stays paused.
        yield return new WaitForSeconds(FightData.SkillTimes(105));
        if (IsCongelation == false && IsDeath == false)
        {
            Animation_Continue();
        }
        IsVertigo = false;
        AI1();
    }

    public virtual void Hurt_Tornado()
    {
        // Damage is playerDamage times the skill 104 multiplier, e.g. 100 x 1.5 = 150, and the
        // cast to long drops any fraction; only summon 9001 shows the hit effect here.
        float hurt = LevelDataInit.playerDamage * FightData.SkillHurt(104);
        if (enemyId == 9001)
        {
            FightData.HitEffect(gameObject, hurt);
        }
        _enemyController.DelHP((long)hurt);
        IsTornado = true;
        StartCoroutine("Hurt_TornadoEnd");
    }

    public virtual IEnumerator Hurt_TornadoEnd()
    {
        // IsTornado is cleared 5 s after the hit that started this coroutine.
        yield return new WaitForSeconds(5);
        IsTornado = false;
    }

    /// <summary>
    /// 行走
    /// </summary>
    public virtual void AI1()
    {
		// The rigidbody is checked before use, and the rest of AI1 runs regardless of the result.
		if (_rigidbody) {
			_rigidbody.velocity = Vector2.zero;	
		}
       
        _enemyController.ani_run();
        IsJump = false;
        ChangeFace();
        if (IsFastAI)
        {
            SpeedX = Fast_SpeedX;
        }
        else
        {
            SpeedX = fristSpeed;
        }
        SpeedY = 0f;
        AI_ID = 1;
        // Cancelling first means a repeated AI1 restarts the 0.8 s walk window instead of stacking
        // a second AI1_End.
        CancelInvoke("AI1_End");
        Invoke("AI1_End", 0.8f);

    }
    public virtual void AI1_End()
    {
        CancelInvoke("AI1_End");
        AI_ID = 0;
        // Clearing AI_ID stops AI1_Update from pushing before Attack2 picks the next action.
        Attack2();
    }

    /// <summary>
    /// 没0.8秒朝向某目标移动
    /// </summary>
    public void AI1_Update()
    {
        if (IsGround && AI_ID == 1)
        {
            // The impulse is the gap between the target and the current velocity, so each call
            // changes velocity by that gap divided by mass: with mass 5, SpeedX 4 and x velocity
            // 1.5, the x velocity rises by 0.5, and the y part damps vertical speed the same way.
            Vector2 force = new Vector2(SpeedX, 0f) - _rigidbody.velocity;
            _rigidbody.AddRelativeForce(force, ForceMode2D.Impulse);
        }
    }
    /// <summary>
    /// 突袭
    /// </summary>
    public virtual void AI2()
    {
        _enemyController.ani_attack();
        _rigidbody.velocity = Vector2.zero;
        IsJump = false;
        ChangeFace();
        AI_ID = 2;
        if (_transform.localScale.x < 0)
        {
            // Negative scale faces left, so the target lies Distance_AI2 to the left; otherwise it
            // lies to the right.
            MDis_AI2 = _transform.position.x - Distance_AI2;
        }
        else
        {
            MDis_AI2 = _transform.position.x + Distance_AI2;
        }
		if (hitCollider) 
		{
			// The hit collider stays on layer Enemy3 for the dash and during jumps, and goes back
			// to Enemy2 on arrival or on the way down.
			hitCollider.layer = LayerMask.NameToLayer("Enemy3");
		}
    }


    public virtual void AI2_Update()
    {
        if (IsGround && AI_ID == 2)
        {
            // Lerp covers deltaTime times Time_AI2 of the remaining gap per call, e.g. at 60 fps
            // with Time_AI2 = 8 about 13 percent, so the approach slows as the target nears.
            _transform.position = Vector3.Lerp(_transform.position, new Vector3(MDis_AI2, _transform.position.y, 0), Time.deltaTime * Time_AI2);
            float MDis = Vector2.Distance(_transform.position, new Vector2(MDis_AI2, _transform.position.y));
            if (MDis <= 1)
            {
                // Within 1 unit of the target, Time_AI2 drops to 2; nothing in this class sets it
                // back to 8, so later dashes approach more slowly.
                Time_AI2 = 2;
				if (hitCollider)
				{
					hitCollider.layer = LayerMask.NameToLayer("Enemy2");
				}
                _enemyController.ani_idle();
                // This branch runs on every call while within 1 unit, so the check keeps AI2_End
                // from being rescheduled, which would keep pushing its 0.3 s delay back.
                if (!IsInvoking("AI2_End"))
                {
                    Invoke("AI2_End", 0.3f);
                }


            }

        }
    }
    public void AI2_End()
    {
        CancelInvoke("AI2_End");
        Attack3();
    }

    /// <summary>
    /// 下落快速移动
    /// </summary>
    public virtual void AI3()
    {
        AI_ID = 3;
        // AI3 to AI5 only record AI_ID; SetJumpAI_Speed does nothing when airborne, so an airborne
        // call changes AI_ID without jumping.
        SetJumpAI_Speed();
    }
    /// <summary>
    /// 跳跃往返
    /// </summary>
    public virtual void AI4()
    {
        AI_ID = 4;
        SetJumpAI_Speed();

    }
    /// <summary>
    /// 跳跃立定
    /// </summary>
    public virtual void AI5()
    {
        AI_ID = 5;
        SetJumpAI_Speed();

    }

    public virtual void SetJumpAI_Speed()
    {

        if (IsGround)
        {
            IsJump = false;
            _rigidbody.velocity = Vector2.zero;
            switch (AI_ID)
            {
                case 3:
                    // The near-vertical hop of AI3 has little sideways speed (0.5 to 0.8) and a
                    // high launch (29 to 32).
                    SpeedX = UnityEngine.Random.Range(0.5f, 0.8f);
                    SpeedY = UnityEngine.Random.Range(29f, 32f);
                    break;

                case 4:
                    // Random.value of 0.7 or more, about 30 percent of calls, gives the shorter
                    // and lower hop; otherwise the jump is faster and higher.
                    if (UnityEngine.Random.value >= 0.7f)
                    {
                        SpeedX = UnityEngine.Random.Range(4.5f, 6.5f);
                        SpeedY = UnityEngine.Random.Range(26f, 28f);
                    }
                    else
                    {
                        SpeedX = UnityEngine.Random.Range(6f, 8f);
                        SpeedY = UnityEngine.Random.Range(27, 30f);
                    }
                    break;

                case 5:

                    SpeedX = UnityEngine.Random.Range(10f, 15f);
                    SpeedY = UnityEngine.Random.Range(28f, 32f);
                    break;

            }
            // ChangeFace runs before Jump so that Jump's MoveFace signs SpeedX from the updated
            // facing.
            ChangeFace();
            Jump();
        }
    }
    /// <summary>
    /// 技能
    /// </summary>
    public virtual void AI6()
    {
    }
    /// <summary>
    /// 冲撞
    /// </summary>
    public virtual void AI7()
    {

    }



    public virtual void Attack1()
    {
        // A paused AI returns before the Py capture below, so Py is recorded by the first unpaused
        // call.
        if (Pause_AI)
        {
            return;
        }
        if (IsReel == false)
        {
            
            // The first wave only walks; later waves jump with probability Pro1, otherwise walk.
            if (IsFirstWave)
            {
                AI1();
            }
            else
            {
                float pro = UnityEngine.Random.value;
                if (pro <= Pro1)
                {
                    AverageJump();
                }
                else
                {
                    AI1();
                }
            }
        }
        // only latches Py once, so later calls keep the y from the first unpaused call.
        if(only==false)
        {
            Py = _transform.position.y;
            only = true;
        }
    }
    public virtual void Attack2()
    {
        if (Pause_AI)
        {
            return;
        }
        if (IsReel==false)
        {
            float pro = UnityEngine.Random.value;
            // In the first wave, 40 percent dash; the other 60 percent split 90/10, giving 54
            // percent walk and 6 percent AI3 overall.
            if (IsFirstWave)
            {
                if (pro <= 0.4f)
                {

                    AI2();
                }
                else
                {
                    pro = UnityEngine.Random.value;
                    if (pro <= 0.9f)
                    {
                        AI1();
                    }
                    else
                    {
                        AI3();
                    }
                }
            }
            else
            {
                pro = UnityEngine.Random.value;
                // Outside the first wave, a dash and a random jump are equally likely.
                if (pro <= 0.5f)
                {
                    AI2();
                }
                else
                {
                    AverageJump();
                }
            }
        }
    }

    public virtual void Attack3()
    {
        if (Pause_AI)
        {
            return;
        }
        if (IsReel==false)
        {
            if (IsFirstWave)
            {
                AI1();
            }
            else
            {
                // Attack3 follows the end of a dash: walk in the first wave, otherwise a random
                // jump.
                AverageJump();
            }
        }
    }
    public virtual void AverageJump()
    {
        // 40 percent AI4 and 60 percent AI5.
        float pro = UnityEngine.Random.value;
        if (pro <= 0.4f)
        {
            AI4();
        }
        else
        {
            AI5();
        }
    }
    public virtual void Attack4()
    {
        if (Pause_AI)
        {
            return;
        }
        // Reached from JumpDown after a jump action lands; it resumes walking unless paused or
        // reeled.
        if (IsReel==false)
        {
            AI1();
        }
    }
    /// <summary>
    /// 等待下落
    /// </summary>
    public virtual void AttackJudgeJump()
    {

    }


    /// <summary>
    /// 攻击击退
    /// </summary>
    public virtual void HitHurt_Jump(float _pro = 0.4f)
    {
        float pro = UnityEngine.Random.value;
        // First wave: 10 percent AI3, otherwise walk; later waves jump with probability Pro2,
        // otherwise walk.
        if (IsFirstWave)
        {
            if (pro <= 0.1f)
            {

                AI3();
            }
            else
            {
                AI1();
            }
        }
        else
        {
            if (pro <= Pro2)
            {

                AverageJump();
            }
            else
            {
                AI1();
            }
        }
    }

    public virtual bool HpRatio()
    {
        return _enemyController.currentHP / _enemyController.fullHP < 0.5f;
    }

    public virtual void Repel_Attack()
    {
        AI1();
    }

    /// <summary>
    /// 移动阶段AI
    /// </summary>
    public virtual void ReelAI()
    {
        // While reeled in and grounded, the same velocity-gap impulse as AI1_Update drives the
        // enemy at the SpeedX set by Reel_In.
        if (IsReel && IsGround)
        {
            Vector2 force = new Vector2(SpeedX, 0f) - _rigidbody.velocity;
            _rigidbody.AddRelativeForce(force, ForceMode2D.Impulse);
        }
    }
    /// <summary>
    /// 定位移动
    /// </summary>
    public virtual void Reel_In()
    {
        // Runs once on entering the band; CancelInvoke drops any pending AI1_End, AI2_End or
        // HurtRepel, and AI_ID 10 keeps AI1_Update and AI2_Update from acting.
        if (IsReel == false)
        {
            if (IsStealth)
            {
                _enemyShealth.IsAppear = true;
            }
            _enemyController.ani_run();
            // Without this, a pending action end could fire during the reel and start a new
            // action.
            CancelInvoke();
            SpeedX = reelSpeed;
            SpeedY = 0;
            IsHurt = false;
            AI_ID = 10;
        }
    }
    public virtual void Reel_Out()
    {
        // Acts only on the transition out of the band, since ReelArea sets IsReel false right
        // after calling this.
        if (IsReel)
        {
            _enemyController.HideOverTimeBar();
            Reel_Attack();
        }
    }
    /// <summary>
    /// 定位移动后必须执行该方法
    /// </summary>
    public virtual void Reel_Attack()
    {
		// During a boss skill the walk is not restarted here; Skill_End calls AI1 itself.
		if (!IsBossSKill) 
		{
			AI1();
		}
    }
    /// <summary>
    /// 触底
    /// </summary>
    public virtual void Collision_Ground()
    {
        if (IsStealth)
        {
            _enemyShealth.IsAppear = true;
        }
        // Landing restores the baseline gravity that Jump raised to 6.
        _rigidbody.gravityScale = 5;
        _enemyController.ani_run();
        ChangeFace();
        if (!Pause_AI)
        {
            // AI_ID 0 to 2 (idle or hurt, walk, dash) continue through Attack1; jump actions end
            // through JumpDown.
            if (AI_ID <= 2)
            {
                Attack1();
            }
            else
            {
                JumpDown();
            }
        }
    }
    /// <summary>
    /// 跳跃
    /// </summary>
    public virtual void Jump(bool IsWall = false)
    {
        MoveFace();
		if (hitCollider) {
			hitCollider.layer = LayerMask.NameToLayer("Enemy3");
		}
        // Higher gravity while in the air.
        _rigidbody.gravityScale = 6;
        // A left-facing enemy is moved right by JumpBack and a right-facing one left, before the
        // launch.
        if (_transform.localScale.x < 0)
        {
            _transform.position = new Vector3(_transform.position.x + JumpBack, _transform.position.y, 0);
        }
        else
        {
            _transform.position = new Vector3(_transform.position.x - JumpBack, _transform.position.y, 0);
        }
        // Launch velocity, e.g. an AI4 draw of SpeedX 5 and SpeedY 27 while facing left gives (-5,
        // 27).
        _rigidbody.velocity = new Vector2(SpeedX, SpeedY);
        _enemyController.ani_jump_up();
        IsJump = true;
        IsHurt = false;
        // Drops every pending Invoke, including AI1_End and HurtRepel, so a jump cannot be cut
        // short by an old timer.
        CancelInvoke();
        // A stealth enemy goes invisible on every jump except the sprint action AI_ID 7.
        if (IsStealth && AI_ID != 7)
        {
            _enemyShealth.IsStealth = true;
        }
    }
    /// <summary>
    /// 跳跃到最高点 以及下落
    /// </summary>
    protected void JumpTop()
    {
        if (AI_ID >= 3)
        {
            // The hit collider returns to Enemy2 once the enemy falls faster than 1 unit per
            // second.
            if (_rigidbody.velocity.y < -1 && hitCollider)
            {
                hitCollider.layer = LayerMask.NameToLayer("Enemy2");
            }
        }
    }
    public virtual void JumpDown()
    {
        // Only jump actions end here; a landing during walk or dash is handled by Attack1 instead.
        if (AI_ID >= 3)
        {
            IsJump = false;
            _enemyController.ani_idle();
            if (hitCollider)
            {
                hitCollider.layer = LayerMask.NameToLayer("Enemy2");
            }
            Attack4();
        }
    }

    /// <summary>
    /// 碰撞到人物
    /// </summary>
    public virtual void Collision_Role()
    {
        _rigidbody.gravityScale = 5;
    }


    /// <summary>
    /// 检测击退 被击退的方向
    /// </summary>
    public virtual void Hurt_Role()
    {
        // A knockback starts only when grounded and none is pending. A player with positive scale
        // moving left (velocity x below 0) makes Repel positive; a player with negative scale
        // moving right makes it negative; any other pairing, including zero velocity, starts no
        // knockback.
        if (!IsInvoking("HurtRepel") && IsGround)
        {
            if (_player.transform.localScale.x > 0)
            {
                if (_playerBody.velocity.x < 0)
                {
                    ActtackTimes++;
                    IsHurt = true;
                    AI_ID = 0;
                    RepelDistance = _transform.position.x;
                    _rigidbody.velocity = Vector2.zero;
                    // RepelUpdate pushes while IsHurt is set; HurtRepel ends that after 0.16 s.
                    Invoke("HurtRepel", 0.16f);
                    Repel = Mathf.Abs(Repel);
                }
            }

            if (_player.transform.localScale.x < 0)
            {
                if (_playerBody.velocity.x > 0)
                {
                    ActtackTimes++;
                    IsHurt = true;
                    AI_ID = 0;
                    RepelDistance = _transform.position.x;
                    _rigidbody.velocity = Vector2.zero;
                    Invoke("HurtRepel", 0.16f);
                    Repel = -Mathf.Abs(Repel);
                }
            }
        }
    }
    public virtual void Hurt_Fairy(Vector2 _pontoins)
    {

    }
    /// <summary>
    /// 受技能攻击
    /// </summary>
    public virtual void EnemyHit()
    {
        if (!IsInvoking("HurtRepel") && IsGround)
        {
            IsHurt = true;
            AI_ID = 0;
            RepelDistance = _transform.position.x;
            _rigidbody.velocity = Vector2.zero;
            // A skill hit keeps the sign Repel had from its last assignment and ends sooner, after
            // 0.11 s.
            Invoke("HurtRepel", 0.11f);
        }
    }
    /// <summary>
    /// 击退
    /// </summary>
    protected void RepelUpdate()
    {
        if (IsHurt)
        {
            // The velocity-gap impulse drives x velocity toward Repel, e.g. 25 or -25, and y
            // velocity toward 0.
            Vector2 force = new Vector2(Repel, 0f) - _rigidbody.velocity;
            _rigidbody.AddRelativeForce(force, ForceMode2D.Impulse);
        }
    }
    /// <summary>
    /// 击退复位
    /// </summary>
    public virtual void HurtRepel()
    {
        CancelInvoke("HurtRepel");
        IsHurt = false;
        if (Pause_AI == false)
        {
            // AttackJudgeJump is empty in this class, so after knockback the next action comes
            // only from an override.
            AttackJudgeJump();
        }
    }
    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "L" || collision.gameObject.name == "R")
        {
            // IsWall makes the response to the L and R walls run once per contact until the exit
            // callback clears it; during a boss skill the wall is ignored.
            if (!IsBossSKill&&!IsWall)
            {
                _enemyController.ani_run();
                CancelInvoke();
                ChangeFace();
                IsHurt = false;
                _rigidbody.velocity = Vector2.zero;
                IsWall = true;
                AI1();
            }
        }
    }
    public virtual void OnCollisionStay2D(Collision2D collision)
    {

    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        OnCollisionExte2D(collision);
    }
    /// <summary>
    /// Unity will not call this name as a collision callback, so OnCollisionExit2D forwards to it
    /// to clear IsWall.
    /// </summary>
    public virtual void OnCollisionExte2D(Collision2D collision)
    {
        if (collision.gameObject.name == "L" || collision.gameObject.name == "R")
        {
            IsWall = false;
        }
    }
    /// <summary>
    /// 防止怪物出DrawArea
    /// </summary>
    public virtual void JudgeMaxX()
    {
        // An enemy at x 20 or beyond is placed at (17, 4), and one at -20 or below at (-17, 4),
        // both with velocity cleared.
        if (this.transform.position.x >= 20)
        {
            _transform.position = new Vector2(17, 4);
            _rigidbody.velocity = Vector2.zero;
        }
        if (this.transform.position.x <= -20)
        {
            _transform.position = new Vector2(-17, 4);
            _rigidbody.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Boss技能释放期间的技能方法
    /// 技能释放期间需要执行的暂停方法
    /// </summary>
    public virtual void Skill1()
    {
        AI_Pause();
        IsBossSKill = true;
        AI_ID = 0;
    }

    public virtual void Skill_End()
    {
        // Clears the skill flag before AI1, because Reel_Attack and the wall handler skip
        // restarting while it is set.
        IsBossSKill = false;
        AI_Continue();
        if (_enemyController)
        {
            _enemyController.ani_run();
        }
        AI1();
    }

    public virtual void Die()
    {
        if (IsTombstone)
        {
            CancelInvoke();
            StopAllCoroutines();
            GameObject Mb = Func.getResourcesGameObject("enemys/Mb");
            Vector3 MbV3 = _transform.position;
            // If the enemy dies within 1 unit of the player in x and at least 2 above its ground
            // height, the tombstone is moved 2 units in the player's facing direction, e.g. with
            // LowPoint 2 and y 4.5 it shifts.
            if (Vector3.Distance(new Vector3(_transform.position.x, 0, 0), new Vector3(FightData.GetPlayer().transform.position.x, 0, 0)) <= 1)
            {
                if (_transform.position.y >= LowPoint + 2)
                {

                    if (FightData.GetPlayer().transform.localScale.x > 0)
                    {
                        MbV3.x += 2;
                    }
                    else
                    {
                        MbV3.x -= 2;
                    }
                }
            }
            // Any death height at or below 2.7 puts the tombstone at y 2.7, keeping its x.
            if (_transform.position.y <= 2.7f)
            {
                MbV3 = new Vector3(MbV3.x, 2.7f, 0);
            }
            Mb = Instantiate(Mb, MbV3, Quaternion.identity) as GameObject;
            // The tombstone starts with the enemy's full HP.
            Mb.GetComponent<EnemyTombstone>().Hp = _enemyController.fullHP;

        }
    }
    /// <summary>
    /// AI检测
    /// </summary>
    /// <returns></returns>
    public virtual bool SkillContral()
    {
        bool _bool = true;
        // True only when grounded and neither frozen nor stunned.
        if (IsGround && IsCongelation == false && IsVertigo == false)
        {
            _bool = true;
        }
        else
        {
            _bool = false;
        }
        return _bool;
    }
    /// <summary>
    /// AI开启
    /// </summary>
    public virtual void AI_Control()
    {

    }
    /// <summary>
    /// AI跳跃
    /// </summary>
    public virtual void AI_Jump_Control()
    {

    }

}
