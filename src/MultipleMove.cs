/*
 * Moves a flying enemy at most once per second. Below skyline it floats upward. Above it, the
 * enemy randomly dives at the target, tweens to a random point or hovers.
 */
using UnityEngine;
using System.Collections;

public class MultipleMove : BaseMoveScript {
	public float skyline;
	public ValueRange widthRange;
	public ValueRange highRange;
	public ValueRange attackRange;

	Transform transf;
	// Use this for initialization
	void Start () {
		Init();
		transf = transform;
	}

	public override void Init ()
	{
		base.Init();
	}

	public override void Move(){
		if(isMove)return;
		isMove = true;
		
		if(transform.position.y < skyline){
			//上浮
			FlyUp();
		}else{
			if(transf.position.x > attackRange.min && transf.position.x < attackRange.max){
				// Random.Range(0,100) gives 0–99, so the three cases get 34, 33 and 33 outcomes.
				switch(Random.Range(0,100)%3){
				case 0:
					FlyToTarget();
					break;
				case 1:
					FlyToPoint(new Vector3(widthRange.GetRange(),highRange.GetRange(),0));
					break;
				case 2:
					Stay();
					break;
				}
				
			}else{
				// A result of 0 tweens to a random point, and 1 leaves the current motion
				// unchanged.
				switch(Random.Range(0,100)%2){
				case 0:
					FlyToPoint(new Vector3(widthRange.GetRange(),highRange.GetRange(),0));
					break;
				case 2:
					Stay();
					break;
				default:
					break;
				}
			}
		}
		
		
		GameUtils.DelayRun(this,1,()=>{
			isMove = false;
		});
	}
	
	public override void Target(){
		base.Target();
	}
	
	void DoNothing(){
		
	}
	
	void Stay(){
		rigid.velocity = Vector2.zero;
		rigid.gravityScale = 0;
	}
	
	void FlyToTarget(){
		Vector3 curPos = transform.position;
		Vector3 targetPos = target.GetCenter();
		Vector3 speed = (targetPos -curPos).normalized;
		rigid.gravityScale = 1;
		// The unit direction times 15 gives speed 15 toward the target centre, and gravity bends
		// the path.
		rigid.velocity = speed * 15;
	}
	
	void FlyToPoint(Vector3 targetPoint){
		rigid.gravityScale = 0;
		Hashtable ht = new Hashtable();
		ht.Add("position",targetPoint);
		ht.Add("speed",7f);
		ht.Add("easytype",iTween.EaseType.easeOutSine);
		iTween.MoveTo(gameObject,ht);
	}
	
	void FlyUp(){
		
		// A negative gravity scale makes the body drift upward.
		rigid.gravityScale = -0.2f;
	}
}
