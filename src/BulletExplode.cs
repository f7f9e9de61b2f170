/*
 * Area blast that deals tower-type damage to each enemy entering its trigger. This only happens
 * during the first 0.4 s, after which the collider is removed; the object is destroyed when its
 * effect time ends.
 */
using UnityEngine;

public class BulletExplode : BaseBulletMove {

	// Use this for initialization
	void Start () {

		Destroy (gameObject, GameUtils.GetEffectTime(gameObject));

		GameUtils.DelayRun (this, 0.4f, () => {
			Destroy(gameObject.GetComponent<CircleCollider2D>());
		});
		GameUtils.PlayAudioClipUnLimit((AudioClip)GameGlobal.res_manager.Load("sndfx/tower_hit"),transform.position);
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "enemy") {
			EnemyController ecs = coll.gameObject.GetComponent<EnemyController> ();
			ecs.DelHP (damage,HitType.Tower);
		}
	}
}
