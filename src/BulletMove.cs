/*
 * Homing bullet that moves toward the center of its target's CircleCollider2D at speed units per
 * second and hits only that target. It is destroyed on a hit, when the target is gone, or after 5
 * s. Both its own pause flag and GameUtils.isPause freeze it.
 */
using UnityEngine;
using System.Collections;

public class BulletMove : BaseBulletMove,IPlayController {
	
	[HideInInspector]
	public  GameObject targetobj;

	private Transform transf;
	private CircleCollider2D circle;

	bool isPlay = true;

	protected void Start () {
		transf = transform;
		Destroy (gameObject,5);

	}

	protected void Update () {
		if (!isPlay) {
			return;			
		}
		if (GameUtils.isPause) {
			return;			
		}
		 ToTargetMove3 ();
	}


	/// <summary>
	/// Moves a fixed fraction of the remaining distance each frame, so the bullet slows as it nears
	/// the target.
	/// </summary>
	private void ToTargetMove()
	{
		if(targetobj!=null) {
			transf.position = Vector3.Lerp (transf.position, targetobj.gameObject.transform.position, Time.deltaTime * speed);

		}
		else
		{
			Destroy(gameObject);
		}
	}


    private void ToTargetMove2()
    {
		if (targetobj != null) {

			Vector3 vec = targetobj.gameObject.transform.position;
			Hashtable ht = GameGlobal.htpool.Create ();
			ht.Clear ();
			ht ["position"] = vec;
			// Tween time is distance divided by speed; the pooled Hashtable is cleared before use
			// and returned afterward.
			ht ["time"] = Vector3.Distance (vec, transform.position) / speed;
			iTween.MoveUpdate (gameObject, ht);
			GameGlobal.htpool.Delete (ht);

		} else {
			Destroy (gameObject);
		}
    }

	private void ToTargetMove3(){

		if (targetobj != null) {
			if (circle == null) {
				// The collider is fetched once and kept for the bullet's whole life.
				circle = targetobj.GetComponent<CircleCollider2D>();
			}
			Vector3 vec = circle.bounds.center;
			float allDis = Vector3.Distance (transf.position, vec);
			float m_distance = speed * Time.deltaTime;
			// Example: speed 10 and a 0.02 s frame give a step of 0.2. At distance 5, t = 0.04
			// moves exactly 0.2 units; at distance 0.1 the bullet snaps to the center.
			if (allDis < m_distance) {
				transf.position = Vector3.Lerp (transf.position, vec, 1);
			} else {
				transf.position = Vector3.Lerp (transf.position, vec, m_distance / allDis);
			}
		} else {
			Destroy (gameObject);
		}
	}


	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.CompareTag ("enemy")) {

			// Other enemies in the bullet's path are ignored.
			if (collider.gameObject != targetobj) {
				return;
			}
			collider.gameObject.GetComponent<EnemyController> ().DelHP (damage,HitType.Fairy);
			// Destroy takes effect at the end of the frame, so the effect and sound below still
			// use this position.
			Destroy (gameObject);
		
			GameObject tempGO = (GameObject)GameGlobal.res_manager.Load("items/bullet_explode_fairy_1");
			GameObject tempGO1 =  (GameObject)Instantiate(tempGO,gameObject.transform.position, Quaternion.identity);
			Destroy (tempGO1,GameUtils.GetEffectTime(tempGO1));
			GameUtils.PlayAudioClipUnLimit((AudioClip)GameGlobal.res_manager.Load("sndfx/fairy_hit"), transform.position);
			AI_Base ai_b = collider.gameObject.GetComponent<AI_Base> ();
			ai_b.Hurt_Fairy (gameObject.transform.position);

		}
	}

	public void Game_Pause(){
		isPlay = false;
		GameUtils.PauseEffect (gameObject);
	}

	public void Game_Resume(){
		isPlay = true;
		GameUtils.ResumeEffect (gameObject);
	}

	public void Game_Over(){
	}

}
