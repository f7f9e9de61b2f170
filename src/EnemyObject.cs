using UnityEngine;

///<summary>
/// 敌人对象，
///  被精灵击飞 到达地面  
/// </summary>
public class EnemyObject : MonoBehaviour {

	public bool isGround = false; // 是否是地板
	public float centePosX; // 中心位置
	public float groundlind; // 地面线
	private Transform transf;
	public Vector3 gravity = Vector3.zero;//重力
	public Vector3 speed = Vector3.zero;
	public float mass = 0.1f;

	// 被击飞到左面还是右面
	enum HitDir {
		Left,
		Right,
	}

	private bool isGroundHit = false;
	private HitDir hitPosition;

	void Start () {
		transf = transform;
	}
	
	void Update () {
		
	}

	/// <summary>
	/// Hand-rolled integration per fixed step: speed grows by gravity and position by speed, both
	/// in units per step. With gravity.y -0.01 and speed.y 0.3, the rise peaks after 30 steps.
	/// </summary>
	void FixedUpdate() {
		Vector3 pos = transf.position;
		speed += gravity;
		if(speed.y < 0) {
			isGroundHit = false;
		}
		pos += speed;
		transf.position = pos;
	}

	void OnTriggerEnter2D ( Collider2D collider ) {
		
		Debuger.Log(collider.tag);
		// 与精灵碰撞
		if(collider.tag == "Player") {
			// 是否为攻击
			if(collider.gameObject.GetComponent<PlayerController>().isAttack) {
				Rigidbody2D pcrigid = collider.gameObject.GetComponent<Rigidbody2D> ();

				// 精灵发出撞击力
				SpeedHit(collider.gameObject, pcrigid.velocity);
			}
		}else if (collider.tag == "ground") {
			// Ground contact snaps to the ground line only while no hit has been recorded;
			// isGroundHit is cleared once the enemy starts falling.
			if(!isGroundHit) {
				StopGroundLine();
			}
		}
	}  
	
	// 精灵 
	void SpeedHit(GameObject gameobj, Vector3 speed) {
		// 目标在右侧 被向左击飞
		if( gameobj.transform.position.x - transf.position.x > 0 ) {
			Debuger.Log("Right Hit");
			isGroundHit = true;
			this.speed = new Vector3(-0.1f, 0.1f, 0);
			gravity.y = -0.01f;
			isGround = false;
		}
		// 目标在左侧  被向右击飞
		else {
			Debuger.Log("Left hit");
			isGroundHit = true;
			this.speed = new Vector3(0.1f, 0.1f, 0);
			gravity.y = -0.01f;
			isGround = false;

		}
	}

	/// <summary>
	/// Stops the ground line.
	/// </summary>
	private void StopGroundLine() {
		// 清理重力和速度参数
		gravity = Vector3.zero;
		speed = Vector3.zero;
		// 设置y坐标
		Vector3 pos = transf.position;
		// groundlind is the resting y for this enemy.
		pos.y = groundlind;
		transf.position = pos;
		
		isGround = true;
	}

	void Jump() {
		// Jumps only from the ground, always horizontally toward centePosX, with 0.3 upward speed.
		if(isGround == false) return;
		if(centePosX - transf.position.x > 0) {
			speed = new Vector3(0.1f, 0.3f, 0);
		}else{
			speed = new Vector3(-0.1f, 0.3f, 0);
		}
		gravity.y = -0.01f;
		
		isGround = false;
	}
}
