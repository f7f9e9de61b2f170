/*
 * Moves an enemy toward a stored center x in hops. Each jump sets a random horizontal and vertical
 * velocity and clears isGround and the shadow until a ground collision restores them. A random
 * delay gates the jumps, and a timer forces a jump when deadLineTime passes without one.
 */
using UnityEngine;

public class JumpMove : BaseMoveScript
{
    public float deadLineTime = 10f;
    public float hitHeadStopTime = 0;
    public ValueRange hitStopTimeRange;
    public ValueRange delayMoveRange;
    public ValueRange jumpDistanceRange;
    public ValueRange jumpHightRange;

    private float currentDeadLineTime;

    private float centerX;

    private EnemyController controller;

    void Start()
    {
        Init();
        centerX = target.GetCenterX();
        //第一次移動宣告
        GameUtils.DelayRun(this, delayMoveRange.GetRange(), () => {
            // The first delay ends by clearing isMove, which opens Move for the first jump.
            isMove = false;
        });
        controller = gameObject.GetComponent<EnemyController>();
    }

    void Jump()
    {
        //Target : Jump
        Vector2 velocityPower = new Vector2(jumpDistanceRange.GetRange(), jumpHightRange.GetRange());
        if (centerX - transform.position.x < 0) {
            velocityPower.x *= -1;
        }
        rigid.velocity = velocityPower;
        currentDeadLineTime = 0;
		// Marking the enemy airborne at once keeps Move from jumping again before it lands.
		isGround = false;
		shadow.gameObject.SetActive(false);
        controller.ani_run();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player") {
            if(isGround){
                // A grounded hit waits a random delay before stopping; an airborne hit waits the
                // fixed hitHeadStopTime.
                GameUtils.DelayRun(this, hitStopTimeRange.GetRange(), () =>{
                    rigid.velocity = Vector2.zero;
                });
            }
            else{ // hit head 
                GameUtils.DelayRun(this, hitHeadStopTime, () =>{
                    rigid.velocity = Vector2.zero;
                });
            }
        }
        else if (collision.gameObject.tag == "ground") {
            // Landing restores isGround and the shadow; only Jump clears them again.
            isGround = true;
            shadow.gameObject.SetActive(true);
        }
    }

    #region BaseMove override functions
    public override void Init()
    {
        base.Init();
    }

    public override void Move()
    {


        //<-自動前進
        if (!isMove) { 
			if (isGround)
			{	
				Jump();
                // 開始移動宣告
                isMove = true;
                GameUtils.DelayRun(this, delayMoveRange.GetRange(), () =>
                {
                    isMove = false;

                });

            }
		
		}
        // The timer runs while airborne or waiting, and Jump resets it; with the default of 10, an
        // enemy that has not landed jumps again after 10 seconds.
        currentDeadLineTime += Time.deltaTime;
		
        if (currentDeadLineTime >= deadLineTime) {
            Jump();
        }
        
    }

    public override void Target()
    {
        base.Target();
    }

    #endregion
}
