/*
 * Moves an enemy toward the target's center x, picking one of three moves at random: walk at a
 * random speed, jump with random distance and height, or walk at targetMoveSpeed. Move does
 * nothing while airborne or while the previous move's random delay is running. Landing on ground
 * restores isGround, the shadow and the run animation. Touching the player stops the enemy after a
 * random delay when grounded, or after hitHeadStopTime when airborne.
 */
using UnityEngine;

public class WalkJumpMove : BaseMoveScript
{
    public float hitHeadStopTime;
    public ValueRange delayMoveTimeRange;
    public ValueRange moveSpeedRange;
    public ValueRange hitStopTimeRange;
    public ValueRange jumpDistanceRange;
    public ValueRange jumpHightRange;

	EnemyController controller;

    float centerX;

	void Start ()
	{
		Init ();
		controller = gameObject.GetComponent<EnemyController> ();

		//初始化检查目标
		if (target != null) {
			// centerX is read once here, and every later move uses this stored value.
			centerX = target.GetCenterX ();
		} else {
			centerX = 0;
		}

		isMove = false;

	}

	/// <summary>
	/// 初始化公共组件
	/// </summary>
	public override void Init ()
	{
		base.Init ();
	}

	/// <summary>
	/// 移动
	/// </summary>
	public override void Move ()
	{
		if (!isGround) {
			return;
		}

		if (isMove) {
			return;
		}

		isMove = true;

        if(GameGlobal.isTeachWave){
            Move_Slow();
        }else{
        	// Random.Range(0,100) gives 0 to 99, so results 0, 1 and 2 come up 34, 33 and 33 times
        	// in 100.
        	switch (Random.Range (0, 100) % 3) {
        	case 0:
        		Move_Jump ();
        		break;
        	case 1:
        		Move_Walk ();
        		break;
        	case 2:
        		Move_Slow ();
        		break;
        	}
        }

        GameUtils.DelayRun (this, delayMoveTimeRange.GetRange(), () => {
            isMove = false;
        });
	}

	/// <summary>
	/// 改变怪物在战场上的方向（向玩家靠近）
	/// </summary>
	public override void Target ()
	{
		base.Target ();
	}

	void Move_Walk ()
	{
		controller.ani_run ();
		Vector2 moveVelocity = new Vector2 (moveSpeedRange.GetRange(), 0);

		// Velocity is negated when the enemy is right of centerX, so it heads toward the center.
		// At exactly centerX it moves right.
		if (centerX - transform.position.x < 0) {
			moveVelocity.x *= -1;
		}

		rigid.velocity = moveVelocity;
	}


	void Move_Jump ()
	{
		Vector2 moveVelocity = new Vector2 (jumpDistanceRange.GetRange(), jumpHightRange.GetRange());

		if (centerX - transform.position.x < 0) {
			moveVelocity.x *= -1;
		}

		rigid.velocity = moveVelocity;
		isGround = false;
		shadow.gameObject.SetActive(false);
		controller.ani_jump_up ();
	}


	void Move_Slow ()
	{
		controller.ani_run ();
		Vector2 moveVelocity = new Vector2 (targetMoveSpeed, 0);

		if (centerX - transform.position.x < 0) {
			moveVelocity.x *= -1;
		}
		rigid.velocity = moveVelocity;
	}

	void Move_Stay ()
	{
		rigid.velocity = Vector2.zero;
		enemyCtrl.ani_idle ();
	}

	void OnCollisionEnter2D (Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if(isGround){
                GameUtils.DelayRun(this, hitStopTimeRange.GetRange(), () => {
                    rigid.velocity = Vector2.zero;
                });
            }else{
                GameUtils.DelayRun(this, hitHeadStopTime, () => {
                    rigid.velocity = Vector2.zero;
                });
            }
        }
        else if (collision.gameObject.tag == "ground")
        {
            isGround = true;
            shadow.gameObject.SetActive(true);
            controller.ani_run();
        } 
    }

}
