/*
 * Charging enemy that runs across the arena at a fixed speed once SprintMove is called. Start
 * parks it off-screen at x -45 or 45 according to ISLR. SprintMove moves it to x -20 or 20 on the
 * same side and points its speed toward the far side. While IsStart is set and it is not dizzy,
 * FixedUpdate checks bounds, ground, the reel-in zone and knockback, and Move pushes the body
 * toward the target horizontal velocity. Touching the ground or walls named L or R re-faces it by
 * its x position, so it turns back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 冲锋
/// </summary>
public class AI_Sprint : AI_Base {

    public const string SPRINT_LEFT = "left";
    public const string SPRINT_RIGHT = "right";
    /// <summary>
    /// 冲锋
    /// </summary>
    public bool IsStart = false;
    /// <summary>
    /// 雪地暴风雪
    /// </summary>
    public bool IsSnowstorm = false;

    /// <summary>
    /// Signed horizontal target speed: positive moves right, negative left. SprintMove and SetFace
    /// set it to plus or minus MaxSpeedX.
    /// </summary>
    public float Sprint_SpeedX = 5;
    public float MaxSpeedX = 30;

    void Start()
    {
        _transform = gameObject.transform;
        _rigidbody = gameObject.GetComponent<Rigidbody2D>();
        // Expects a child named hit; Hurt_DeathEnd restores that child's collider.
        hitCollider = gameObject.transform.FindChild("hit").gameObject;

        if (ISLR == SPRINT_LEFT)
        {
            _transform.position = new Vector3(-45, 3, 0);
        }
        else if (ISLR == SPRINT_RIGHT)
        {
            _transform.position = new Vector3(45, 3, 0);
        }
       
    }

    public void SprintMove()
    {
        IsStart = true;
        // SetFace reads the current position. The branch below then forces position and speed to
        // match ISLR; for example, left gives x -20 and speed +30.
        SetFace();
        if (ISLR == SPRINT_LEFT)
        {
            _transform.position = new Vector3(-20, 3);
            Sprint_SpeedX = MaxSpeedX;
        }
        else if (ISLR == SPRINT_RIGHT)
        {
            _transform.position = new Vector3(20, 3);
            Sprint_SpeedX = -MaxSpeedX;
        }
    }

    public void SetFace()
    {
        // On the left half, x scale is made positive and speed rightward; on the right half, both
        // are reversed. Either way the sprite faces the way it will run, toward the centre.
        if(_transform.position.x < 0)
        {
            ISLR = SPRINT_LEFT;
            _transform.localScale = new Vector2(Mathf.Abs(_transform.localScale.x), _transform.localScale.y);
            Sprint_SpeedX = MaxSpeedX;
        }else
        {
            ISLR = SPRINT_RIGHT;
            _transform.localScale = new Vector2(-Mathf.Abs(_transform.localScale.x), _transform.localScale.y);
            Sprint_SpeedX = -MaxSpeedX;
        }
    }

    void FixedUpdate()
    {
        if (IsStart && !IsVertigo)
        {
            JudgeMaxX();
            Ground();
            ReelArea();
            RepelUpdate();
            if (!IsHurt)
            {
                // Both branches call Move, because the sign of Sprint_SpeedX already carries the
                // direction.
                if (ISLR == SPRINT_LEFT)
                {
                    //向右移动
                    Move();
                }
                else if (ISLR == SPRINT_RIGHT)
                {
                    //向左移动
                    Move();
                }
            }
        }
    }

    void Move()
    {
        if(!IsTornado && !IsCongelation && !IsDeath)
        {
            if (!IsReel)
            {
                Vector2 m_targetVelocity = new Vector2(Sprint_SpeedX, 0);
                // The impulse equals the gap between target and current velocity. For a body of
                // mass 1 this reaches the target in one step; for example, target 30 and current
                // 12 give an impulse of 18, applied in the body's local axes.
                Vector2 dlete = m_targetVelocity - _rigidbody.velocity;
                _rigidbody.AddRelativeForce(dlete, ForceMode2D.Impulse);
            }
            else
            {
                // Inside the reel zone it steers only while grounded, and it uses the slow SpeedX
                // set by Reel_In instead of the charge speed.
                if (IsGround)
                {
                    Vector2 m_targetVelocity = new Vector2(SpeedX, 0);
                    Vector2 dlete = m_targetVelocity - _rigidbody.velocity;
                    _rigidbody.AddRelativeForce(dlete, ForceMode2D.Impulse);
                }
            }


        }
    }

    public override void ReelArea()
    {
        // ReelTarget holds the zone as [min x, max x]. Reel_In is called every step inside the
        // zone but acts only on the first, since IsReel is set after it.
        if (_transform.position.x >= ReelTarget[0] && _transform.position.x <= ReelTarget[1])
        {
            Reel_In();
            IsReel = true;

            if(!Pause_AI)
            {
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

    public override void Reel_In()
    {
        if (!IsReel)
        {
            // Clears velocity, cancels all pending Invoke calls on this component, and switches to
            // a slow walk at speed 2 with AI_ID 10.
            _rigidbody.velocity = Vector2.zero;
            _enemyController.ani_run();
            CancelInvoke();
            SpeedX = 2;
            SpeedY = 0;
            IsHurt = false;
            AI_ID = 10;
            ChangeFace();
        }
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        // Landing clears the death and tornado flags and re-faces the enemy toward the arena
        // centre.
        if (collision.gameObject.tag == "ground")
        {

            if (IsDeath)
            {
                IsDeath = false;
            }
            if(IsTornado)
            {
                IsTornado = false;
            }

            SetFace();

        }

        if(collision.gameObject.name == "L" || collision.gameObject.name == "R")
        {
            SetFace();
        }

        // Touching the player, or an enemy already hurt, while the player is attacking calls
        // Hurt_Role. OnCollisionStay2D repeats this check on every physics step of contact.
        if (collision.gameObject.tag == "Player" && _player.GetComponent<PlayerController>().isAttack)
        {
            Hurt_Role();
        }
        if (collision.gameObject.tag == "enemy" && _player.GetComponent<PlayerController>().isAttack)
        {
            if (collision.gameObject.GetComponent<AI_Base>().IsHurt)
            {
                Hurt_Role();
            }
        }
    }

    public override void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player" && _player.GetComponent<PlayerController>().isAttack)
        {
            Hurt_Role();
        }

        if (collision.gameObject.tag == "enemy" && _player.GetComponent<PlayerController>().isAttack)
        {
            if (collision.gameObject.GetComponent<AI_Base>().IsHurt)
            {
                Hurt_Role();
            }
        }

    }



    public override void AI1()
    {

    }

    public override void AI2()
    {

    }

    public override void AI3()
    {

    }

    public override void AI4()
    {

    }

    public override void AI5()
    {

    }

    public override void Attack1()
    {

    }
    public override void Attack2()
    {

    }
    public override void Attack3()
    {

    }


    public override void Hurt_DeathEnd()
    {
        // Restores gravity, resumes the AI and resets rotation to upright; the collider changes
        // are skipped for enemyId 9001.
        _rigidbody.gravityScale = 5;
        AI_Continue();
        if (enemyId != 9001)
        {
            gameObject.GetComponent<Collider2D>().isTrigger = false;
            hitCollider.GetComponent<Collider2D>().isTrigger = false;
        }
        _transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    /// <summary>
    /// 气绝旋转
    /// </summary>
    public override void Hurt_Vertigo()
    {
        // Zeroes velocity as well as pausing animation. The end coroutine starts only on first
        // entry, so repeated calls while dizzy do not stack timers.
        Animation_Pause();
        //防止气绝时水平速度继续发生变化
        _rigidbody.velocity = new Vector2(0, 0);
        if (!IsVertigo)
        {
            StartCoroutine("Hurt_VertigoEnd");
            IsVertigo = true;
        }
    }

    /// <summary>
    /// 气绝特效结束
    /// </summary>
    /// <returns></returns>
    public override IEnumerator Hurt_VertigoEnd()
    {
        // Waits the duration FightData gives for this skill id, then clears IsVertigo so
        // FixedUpdate moves the enemy again.
        yield return new WaitForSeconds(FightData.SkillTimes(104));
        Animation_Continue();
        IsVertigo = false;
    }


}
