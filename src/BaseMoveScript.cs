/*
 * Base mover for enemies. Each physics step runs Move, or Target once the body is inside the
 * object tagged "target"; subclasses override both. Init fetches the rigidbody, shadow, target
 * area and EnemyController that the other methods use. Stop and StopWithGravity save velocity and
 * gravity, and Play restores them.
 */
using UnityEngine;

public class BaseMoveScript : MonoBehaviour {

	public float targetMoveSpeed;
	protected TargetArea target;
	protected Rigidbody2D rigid;
	protected bool isTarget;
	protected bool isMove;
	protected bool isPlay = true;
	protected bool isGround;

	protected ShadowController shadow;

	float tempGravityScale; 
	Vector2 tempVelocity;

	protected EnemyController enemyCtrl;

	void FixedUpdate(){
		if (isPlay) {
			if(isTarget)
			{
				Target();
			}
			else
			{
				Move ();
			}
		}
	}

	public void RandMove(){
		Move();
	}

	public virtual void Init(){
		isTarget = false;

		shadow = transform.GetComponentInChildren<ShadowController> ();
		// Init requires a ShadowController child, and the shadow starts hidden.
		shadow.gameObject.SetActive (false);

		GameObject go = GameObject.FindGameObjectWithTag("target");
		if(go != null){
			target = go.GetComponent<TargetArea> ();
		}

		rigid = gameObject.GetComponent<Rigidbody2D> ();

		enemyCtrl = gameObject.GetComponent<EnemyController> ();

	}

	Vector2 slowVec = new Vector2();
	public void SlowMoveCenter(){
		Vector3 dir = target.GetCenter() - transform.position;
		slowVec.x = dir.x;
		slowVec.y = dir.y;
		// Example: a center offset of (3,4) with speed 2 gives a velocity of (1.2,1.6).
		rigid.velocity = slowVec.normalized * targetMoveSpeed;

	}

	public virtual void Move(){
		isMove = true;
	}

	public virtual void Target(){

	}

	public void Stop(){
		// This guard keeps a second Stop from overwriting the saved values with zeros.
		if (!isPlay) {
			return;	
		}
		isPlay = false;
		tempGravityScale = rigid.gravityScale;	
		tempVelocity = rigid.velocity;
		rigid.velocity = Vector2.zero;
		rigid.gravityScale = 0;
	}

	public void StopWithGravity(){
		if (!isPlay) {
			return;	
		}
		// Unlike Stop, this leaves gravity on, so the body can still fall.
		tempGravityScale = rigid.gravityScale;	
		tempVelocity = rigid.velocity;
		rigid.velocity = Vector2.zero;
		isPlay = false;
	}

	public void Play(){
		if (isPlay) {
			return;
		}
		isPlay = true;
		rigid.velocity = tempVelocity;
		rigid.gravityScale = tempGravityScale;
	}

	public Rigidbody2D GetRigidbody(){
		return rigid;
	}

	void OnTriggerEnter2D(Collider2D collider){
		if (collider.gameObject.CompareTag ("target")) {
			// The velocity toward the center is set once on entry; this class does not refresh it
			// each step.
			isTarget = true;
			SlowMoveCenter();
			enemyCtrl.ShowOverTimeBar();
		}
	}

	void OnTriggerExit2D(Collider2D collider){
		if (collider.gameObject.CompareTag ("target")) {
			isTarget = false;
			enemyCtrl.HideOverTimeBar();
		}
	}
}
