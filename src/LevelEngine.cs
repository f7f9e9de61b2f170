/*
 * Spawns waves from a LevelAsset. Start waits one second and then creates wave initWave. Each wave
 * instantiates its left and right packs around two center points, with a random x offset and a
 * random size. Every spawned enemy gets a RefLevelEngine that points back here. DeleteEnemy
 * removes an enemy, and when the list empties it creates the next wave, or only logs once none
 * remain.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class LevelEngine : MonoBehaviour {
    public LevelAsset lv;
    public Vector3 waveLeftCenterPos;
    public Vector3 waveRightCenterPos;
    public Vector2 createRangeX;
    public int initWave;

    private List<GameObject> enemyList;
    private int currentWave;
    private float delayWave = 1.0f;

	// Use this for initialization
	void Start () {

        enemyList = new List<GameObject>();
        RunDelay();
	}

    void RunDelay() {
        // Only this first wave goes through the delay; later waves start from DeleteEnemy.
        currentWave = this.initWave;
        StartCoroutine(DelayRun(delayWave, () => {
            if (lv != null && currentWave < lv.waves.Length) {
                CreateWave(lv.waves[currentWave]);
                currentWave++;
            }
        }));
    }

    IEnumerator DelayRun(float second, Action action) {
        yield return new WaitForSeconds(second);
        if (action != null)
            action();
    }

    void CreateWave(Wave w)
    {
        foreach(EnemyPack p in w.leftPackList)
        {
            CreateEnemyPack(p, waveLeftCenterPos);
        }

        foreach (EnemyPack p in w.rightPackList)
        {
            CreateEnemyPack(p, waveRightCenterPos);
        }

    }

    void CreateEnemyPack(EnemyPack pack, Vector3 centerPos)
    {
        for (int i = 0; i < pack.num; i++)
        {
            Vector3 pos = centerPos;
            // The x offset is picked between createRangeX.x and createRangeX.y. Packs whose enemy
            // has no prefab produce nothing.
            pos.x += UnityEngine.Random.Range(createRangeX.x, createRangeX.y);

            if (pack.enemy.prefab != null)
            {
                GameObject go = (GameObject)Instantiate(pack.enemy.prefab, pos, Quaternion.identity);
                enemyList.Add(go);
                go.AddComponent<RefLevelEngine>().levelEngine = this;
                RandSize(go, 1.0f, 3.0f);
            }
        }
    }

    void RandSize(GameObject go, float min, float max) {
        Vector3 v = go.transform.localScale;
        ValueRange r = new ValueRange();
        r.min = min;
        r.max = max;

        // x and y get the same value from a ValueRange with the given min and max; z is left
        // unchanged.
        v.x = v.y = r.GetRange();

        go.transform.localScale = v;
    }

    /// <summary>
    /// Example: with 3 waves and an initWave of 0, emptying wave 0 starts wave 1, emptying wave 1
    /// starts wave 2, and emptying wave 2 logs "Game End : 3".
    /// </summary>
    public void DeleteEnemy(GameObject go) {
        enemyList.Remove(go);
        if (enemyList.Count <= 0 && lv != null) {
            if (currentWave < lv.waves.Length)
            {
                CreateWave(lv.waves[currentWave]);
                currentWave++;
            }
            else {
                Debuger.Log("Game End : " + currentWave);
            }
        }
    }

    public GameObject[] GetEnemyList()
    {
        if (enemyList != null)
        {
            return enemyList.ToArray();
        }
        return null;
    }
	
}
