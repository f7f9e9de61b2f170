using UnityEngine;

/// <summary>
/// 瞬移的敌人的移动
/// </summary>
public class FlyMove : BaseMoveScript {

	/// <summary>
	/// 天空的高度
	/// </summary>
	public float skyLine;
	/// <summary>
	/// 出现在地空时  选择攻击的几率
	/// </summary>
	public float attackPercent;
	/// <summary>
	/// The random.
	/// </summary>
	public ValueRange nextMoveDelay;
	public ValueRange gravityRange;
	public ValueRange hitStopTimeRange;
	public ValueRange flySpeedRange;

	// Use this for initialization
	void Start () {
		Init();
	}


	/// <summary>
	/// Below skyLine the enemy drops under a random gravity. At or above it, with chance
	/// attackPercent it dives straight at a point on the target with gravity off; otherwise it
	/// falls.
	/// </summary>
	void ResetTargetSpeed () {
		
		if(transform.position.y < skyLine) {
			rigid.velocity = Vector2.zero;
			rigid.gravityScale = gravityRange.GetRange();
			
		}else if(Random.Range(0f, 1f) <= attackPercent) {

			Vector3 targetPos = target.GetPointInTarget();
			Vector3 spd = targetPos - this.transform.position;
			Vector2 spd2 = new Vector2(spd.x, spd.y);
			// The direction is normalized, so dive speed comes only from flySpeedRange and not
			// from the distance.
			rigid.velocity = spd2.normalized * flySpeedRange.GetRange();
			rigid.gravityScale = 0;
		}else{
			rigid.velocity = Vector2.zero;
			rigid.gravityScale = gravityRange.GetRange();
		}
	}

	void OnCollisionEnter2D (Collision2D collider ) {
		Debuger.Log("* run collision event ");
	}
			
	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void Init ()
	{
		base.Init ();
	}

	/// <summary>
	/// Move this instance.
	/// </summary>
	public override void Move ()
	{
		// isMove blocks a new decision until the nextMoveDelay timer runs out.
		if(!isMove) {
			isMove = true;

			ResetTargetSpeed();
			
			GameUtils.DelayRun(this, nextMoveDelay.GetRange(),() => {
				isMove = false;
			});
		}
	}

	/// <summary>
	/// Target this instance.
	/// </summary>
	public override void Target ()
	{
		
	}
}
