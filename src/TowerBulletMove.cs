/*
 * Aims a tower bullet at an enemy below it and gives it a gravity-free Rigidbody2D moving at the
 * inherited speed. It also attaches a trailing effect and turns the girl toward the shot. The
 * bullet is destroyed on touching ground or wall, spawning a hit effect that carries its damage.
 * The creator sets girl before calling Init.
 */
using System;
using UnityEngine;

public class TowerBulletMove : BaseBulletMove
{
    public GirlScript girl;
	void Start ()
	{
	}

    public void Init(){
		GameObject[] enemyList = GameUtils.GetManager().GetEnemyList();
        if (enemyList != null)
        {
            Vector3 dir = Vector3.zero;
            Vector3 dpos = Vector3.zero;
            // With int bounds, Random.Range excludes the upper bound, so r runs from 0 to
            // Length-2. With one enemy, Range(0,0) returns 0.
            int r = UnityEngine.Random.Range(0, enemyList.Length - 1);
            // Scans from r around the list, wrapping with modulo. It stops at the first enemy
            // below the bullet and aims at that enemy's position with height 0.5.
            for (int i = 0; i < enemyList.Length; i++)
            {
                dpos = enemyList[(r + i) % enemyList.Length].transform.position;
                dir = dpos - transform.position;
                if (dir.y < 0)
                {
                    dpos.y = 0.5f;
                    dir = dpos - transform.position;
                    break;
                }
            }

            // If no enemy was below, dir still points at the last one scanned, and when that one
            // is above, the aim is lowered to height 0.5.
            if (dir.y > 0)
            {
                dpos.y = 0.5f;
                dir = dpos - transform.position;
            }

            var rgbd = gameObject.AddComponent<Rigidbody2D>();
            rgbd.gravityScale = 0;
            Vector3 n = dir.normalized;
            rgbd.velocity = speed * n;

            GameObject tail = (GameObject)GameGlobal.res_manager.Load("items/bullet_tower_tuowei");
            if (tail != null)
            {
                GameObject objt = (GameObject)GameObject.Instantiate(tail, transform.position, Quaternion.identity);
                TailFollow tailFollow = objt.AddComponent<TailFollow>();
                tailFollow.target = transform;
                GameObject.Destroy(objt, GameUtils.GetEffectTime(objt));
            }

            if (dir.x < 0)
            {
                girl.DirLeft();
            }
            else
            {
                girl.DirRight();
            }
            
        }
        else
        {
            Destroy(gameObject);
        }
	}

	void OnTriggerEnter2D (Collider2D collider)
    {
        if (collider.CompareTag ("ground") || collider.CompareTag ("wall")) {
            // Unity defers Destroy to the end of the frame, so CreateHitEffect can still read
            // transform and damage.
            Destroy (gameObject);
            CreateHitEffect ();
        }
    }

    void CreateHitEffect()
    {
        GameObject efe = (GameObject)GameGlobal.res_manager.Load("items/fx_guangqiu_hit_circle");
        if (efe != null)
        {
            GameObject efeo = (GameObject)GameObject.Instantiate(efe, transform.position, Quaternion.identity);
            BulletExplode be = efeo.AddComponent<BulletExplode>();
            be.damage = damage;
        }
    }

}
