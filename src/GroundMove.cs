/*
 * Drives a ground enemy toward a stored center x. Each Move call, once the enemy is grounded and
 * not locked, sets a horizontal velocity and locks further moves for a random delay. Ground
 * collisions toggle isGround and the shadow. Contact with a Player object zeroes velocity after a
 * delay that depends on whether the enemy was grounded.
 */
using UnityEngine;

public class GroundMove : BaseMoveScript
{
    public float hitHeadStopTime = 0;
    public ValueRange hitStopTimeRange;
    public ValueRange delayMoveTimeRange;
    public ValueRange moveSpeedRange;

    private float centerX;
    private EnemyController controller;

    /// <summary>
    /// centerX is captured once here, and both movement methods compare against that stored value.
    /// </summary>
    void Start()
    {
        Init();
        controller = gameObject.GetComponent<EnemyController>();
        centerX = target.GetCenterX();
    }

    void Move_Target()
    {
        //Target : Move
        controller.ani_run();

        Vector2 moveSpeed = new Vector2(moveSpeedRange.GetRange(), 0);
        // The speed is used as a magnitude and negated when the enemy is right of centerX, so a
        // positive range heads toward it.
        if (centerX - transform.position.x < 0) {
            moveSpeed.x *= -1;
        }
        rigid.velocity = moveSpeed;
    }

    void Move_Stay()
    {
        rigid.velocity = Vector2.zero;
		enemyCtrl.ani_idle();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player") {
            if(isGround){
                // The stop is delayed, so the enemy keeps its velocity briefly after touching the
                // player: a random delay when grounded, the fixed hitHeadStopTime when airborne.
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
            isGround = true;
            shadow.gameObject.SetActive(true);
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "ground") {
            isGround = false;
            shadow.gameObject.SetActive(false);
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
            // isMove works as a lock: it is set here and cleared only by the delayed callback
            // below, so velocity is reissued at most once per delay.
            if (isGround) {
                isMove = true;
                if (GameGlobal.isTeachWave) {
                    Move_Slow(); // 新手教學
                } else {
                    Move_Target(); // 正常移動功能
                }
                GameUtils.DelayRun(this, delayMoveTimeRange.GetRange(), () => {
                    isMove = false;
                });
            }
        }
    }

    private void Move_Slow()
    { // for 新手教學
        controller.ani_run();

        Vector2 moveSpeed = new Vector2(targetMoveSpeed, 0);
        if (centerX - transform.position.x < 0) {
            moveSpeed.x *= -1;
        }
        rigid.velocity = moveSpeed;
    }

    public override void Target()
    {
        base.Target();
    }

    #endregion
}
