/*
 * Fires homing bullets from the fairy. CanFire requires at least one enemy. Fire plays the attack
 * animation and, 0.3 s later, fires at up to `times` targets, with each shot delayed `delay`
 * longer than the previous one. If Fire is called while the previous delayed volley is still
 * pending (isFire true), StopAllCoroutines is called and that volley fires at once. Each bullet
 * gets a BulletMove aimed at its enemy and a trail effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FairyBulletCreater : BulletCreater
{
	public Animator animator;

	private bool isFire;
	private List<GameObject> targetEnemyList;

	private Vector3 firePos;
	static Vector3 refpos = new Vector3(0.64f, -0.33f, 0);

	public int times = 1;
	public float delay = 0.1f;
	private float delaytime;

	void Start() {
		targetEnemyList = new List<GameObject>();
	}

	/// <summary>
	/// Mirrors refpos horizontally when the fairy faces left. With refpos (0.64, -0.33) and a
	/// negative x scale, the offset becomes (-0.64, -0.33).
	/// </summary>
	public Vector3 MakeFirePos() {
		firePos = Vector3.zero;
		if(transform.localScale.x > 0) {
			firePos = transform.position + refpos;
		}else{
			firePos = refpos;
			firePos.x *= -1;
			firePos += transform.position;
		}

		return firePos;
	}
	
	protected override bool CanFire() {
		return GameUtils.GetManager().EnemyCount() > 0;
	}

	protected override GameObject Fire() {
		var objlist = GameUtils.GetManager().GetEnemyListObject();
		if(isFire) {
			StopAllCoroutines();
			FireFarEnemy( objlist );
			GameUtils.PlayAudioClipUnLimit((AudioClip)GameGlobal.res_manager.Load("sndfx/fairy_fire"), transform.position);
		}

		ani_attack();
		isFire = true;

		// The closure captures objlist as fetched when Fire was called, so the delayed volley
		// targets that list.
		GameUtils.DelayRun(this, 0.3f, () => {
			isFire = false;
			firePos = Vector3.zero;
			if(transform.localScale.x > 0) {
				firePos = transform.position + refpos;
			}else{
				firePos = refpos;
				firePos.x *= -1;
				firePos += transform.position;
			}
			FireFarEnemy(objlist);
			GameUtils.PlayAudioClipUnLimit((AudioClip)GameGlobal.res_manager.Load("sndfx/fairy_fire"), transform.position);
		});

		return gameObject;
	}

	// 普通攻击
	private void ani_attack() {
		animator.PlayInFixedTime("attack", 0, 0.0f);
	}

	// 技能
	public void ani_skill() {
		StopAllCoroutines();
		animator.PlayInFixedTime("skill", 0, 0.0f);
	}

	public void ani_idle() {
		animator.PlayInFixedTime("idle", 0, 0.0f);
	}

	private void CreateBulletTail(GameObject bullet) {
		GameObject tuowei = (GameObject)GameGlobal.res_manager.Load("items/bullet_fairy_tuowei");
		if(tuowei) {
			var tuoNew = Instantiate(tuowei, bullet.transform.position, Quaternion.identity) as GameObject;
			tuoNew.AddComponent<TailFollow>().target = bullet.transform;
			Destroy(tuoNew, GameUtils.GetEffectTime(tuoNew));
		}
	}

	/// <summary>
	/// Fairies the fire.
	/// </summary>
	/// <param name="objlist">目标队列.</param>
	private List<GameObject> FireFarEnemy(List<GameObject> objlist) {
		// delaytime restarts at zero for each volley. With times 3 and delay 0.1, the shots launch
		// at 0, 0.1 and 0.2 s.
		delaytime = 0;
		if(objlist.Count < times) {
			foreach(var obj in objlist) {
				FireToObject(obj);
			}
		} else {
			Vector3 fairyPos = transform.position;
			// The comparer compares e2's distance to e1's, so the list is sorted farthest-first
			// and the first `times` entries are the farthest enemies.
			objlist.Sort((e1, e2) => {  return Vector3.Distance(e2.transform.position, fairyPos).CompareTo(Vector3.Distance( e1.transform.position, fairyPos));});

			for(int i = 0; i < times; ++i) {
				FireToObject(objlist[i]);
			}
		}

		return null;
	}

	private void FireToObject(GameObject obj) {
		GameUtils.DelayRun(this, delaytime, () => {
			// The fire position is recomputed inside the delayed callback, so each bullet starts
			// from where the fairy is at launch, not when it was scheduled.
			MakeFirePos();
			GameObject bulletIns = Instantiate(bullet, firePos, transform.rotation) as GameObject;
			BulletMove bm = bulletIns.AddComponent<BulletMove>();
			bm.targetobj = obj;
			bm.speed = bulletSpeed;
			bm.damage = bulletDamage;
			
			CreateBulletTail(bulletIns);
		});
		delaytime += delay;
	}

	private List<GameObject> GetRandEnemy(GameObject[] objlist) {

		return null;
	}

	private void FireToObjects(GameObject[] objlist) {
		// Fires at up to `times` enemies, starting from a random index and wrapping with the
		// modulo. With 5 enemies, times 3 and rand 3, the targets are 3, 4, 0. Random.Range(0,
		// Length-1) gives start indices 0..Length-2.
		int objcount = objlist.Length < times ? objlist.Length : times;
		int rand = UnityEngine.Random.Range(0, objlist.Length-1);
		for(int i = 0; i < objcount; ++i) {
			FireToObject(objlist[((rand+i) % objlist.Length)]); // 循环挨个发射 rand+i可能超过数组长度 为了循环便利加的取余运算
		}
		GameUtils.PlayAudioClipUnLimit((AudioClip)GameGlobal.res_manager.Load("sndfx/fairy_fire"), transform.position);
	}

	public override void Game_Win ()
	{
		// Stops pending delayed shots when the game ends, here and in Game_Over.
		StopAllCoroutines();
		base.Game_Win ();
	}

	public override void Game_Over ()
	{
		StopAllCoroutines();
		base.Game_Over ();
	}
}
