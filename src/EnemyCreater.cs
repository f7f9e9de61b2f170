/*
 * Spawns enemies on a timer, either as a fixed count or one at a time as loop enemies. AddCreater
 * builds a Count creator at runtime from a base_enemy record and arms it. Update then spawns one
 * enemy every createTime seconds; when the count runs out, DestroyCreater removes the creator and
 * fires createrDestroy. Create instantiates the prefab and fills its EnemyController from the
 * database row and F_EnemyData. It then registers the enemy with the level manager, rolls its
 * chests, and hands it to createAction last.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using f4m = FluorineFx.AMF3.AsObject;
using FluorineFx;
using FluorineFx.Net;
using FluorineFx.IO;

public class EnemyCreater : MonoBehaviour
{
    /// <summary>
    /// While isTeachDeathWave is set, each spawned enemy gets changeDeathTime as its winTime
    /// instead of the computed value.
    /// </summary>
    public static float changeDeathTime = 0;
    public static bool isTeachDeathWave = false;

    public GameObject enemyPrefab;
    public float createTime;  //關卡內寫死
    public float delay;
    public int createCount;   //關卡內寫死
    /// <summary>
    /// Collects frame time; what exceeds createTime carries over, so spawns keep a steady rhythm.
    /// </summary>
    private float curCreateTime = 0;
    public Vector2 initSpeed = new Vector2(0f, -15f);
    public CreaterType type;
    public bool isInit = false;
    public LevelCreater lc;

    public F_EnemyData data;

    /// <summary>
    /// Called at the end of Create, so it can override any value set there.
    /// </summary>
    public System.Action<GameObject> createAction;
    /// <summary>
    /// Called by DestroyCreater after the creator has been removed from lc.
    /// </summary>
    public System.Action<EnemyCreater> createrDestroy;

    #region 動態生成的功能
    //這個function是關鍵,用於產生怪物的時候用到
    public static EnemyCreater AddCreater(GameObject go, string id, int num, float blood, float delay, Vector3 refpos, Vector2 initV)
    {
        // isParent defaults to false, so the creator is not attached to go.
        return AddCreater(go, id, num, blood, delay, refpos, initV, false, null);
    }

    //這個function是關鍵,用於產生怪物的時候用到
    public static EnemyCreater AddCreater(GameObject go, string id, int num, float blood, float delay, Vector3 refpos, Vector2 initV, System.Action<GameObject> action)
    {
        return AddCreater(go, id, num, blood, delay, refpos, initV, false, action);
    }

    //這個function是關鍵,用於產生怪物的時候用到
    public static EnemyCreater AddCreater(GameObject go, string id, int num, float blood, float delay, Vector3 refpos, Vector2 initV, bool isParent, System.Action<GameObject> action)
    {
        //fetch resource
        Base_enemy result = Singleton.Instance.DBH.SelectFirstDB<Base_enemy>("base_enemy", "id=" + id, string.Empty);
        // If the prefab cannot be loaded, no creator is made and null is returned.
        GameObject go2 = Func.getResourcesGameObject(result.url);

        if (go2 == null)
        {
            return null;
        }

        //make F_EnemyData
        F_EnemyData data = new F_EnemyData();
        data.num = num;
        data.id = id;
        data.is_boss = false;
        data.is_stay = false;
        data.loop = 0;
        data.chests = null;
        data.blood_coef = blood;
        //-------------------------

        GameObject goCreater = new GameObject("ec_" + UnityEngine.Random.Range(0, int.MaxValue));
        // The creator sits at go's position plus refpos, under a random name.
        goCreater.transform.position = go.transform.position + refpos;
        if (isParent)
            goCreater.transform.SetParent(go.transform);
        var ec = goCreater.AddComponent<EnemyCreater>();
        ec.data = data;
        ec.createCount = num;
        ec.lc = GameUtils.GetManager();
        // The delay argument becomes the spawn interval; the delay field is used only by Infinite
        // creators.
        ec.createTime = delay;
        ec.enemyPrefab = go2;
        ec.type = CreaterType.Count;
        ec.initSpeed = initV;
        ec.createAction = action;
        // Init arms Count creators at once, so spawning starts on the next Update.
        ec.Init();
        return ec;
    }
    #endregion

    /// <summary>
    /// 從這裡開始生怪物
    /// </summary>
    private void Start()
    {
        // The first spawn comes once createTime seconds have built up from this reset.
        curCreateTime = 0f;
    }

    public void Init()
    {
        if (type == CreaterType.Count)
        {
            isInit = true;
        }
    }

    public void DestroyCreater()
    {
        if (lc != null)
        {
            lc.DelCreater(this.gameObject);
        }

        // Unity destroys objects at the end of the frame, so the callback below still sees a live
        // creator.
        Destroy(this.gameObject);

        if (createrDestroy != null)
        {
            createrDestroy(this);
        }
    }

    private void Update()
    {
        if (!isInit) return;

        curCreateTime += Time.deltaTime;

        // Example: with createTime 0.05 and 0.03 s frames, the second frame reaches 0.06, spawns,
        // and keeps 0.01 toward the next spawn.
        if (curCreateTime >= createTime)
        {
            curCreateTime -= createTime;

            switch (type)
            {
                case CreaterType.Count:
                    // If the count is 0 or less at the first tick, the creator is destroyed
                    // without spawning.
                    if (createCount > 0)
                    {
                        createCount--;
                        Create();

                        if (createCount <= 0)
                        {
                            DestroyCreater();
                        }
                    }
                    else
                    {
                        DestroyCreater();
                    }

                    break;
                // An Infinite creator disarms itself on each tick and spawns one loop enemy, at
                // once or after delay; ResumeInfiniteCreate rearms it.
                case CreaterType.Infinite:
                    isInit = false;
                    if (delay > 0)
                    {
                        GameUtils.DelayRun(this, delay, () =>
                        {
                            GameObject go = Create();
                            if (go != null)
                            {
                                lc.AddLoopEnemy(go);
                            }
                        });
                    }
                    else
                    {
                        GameObject go = Create();
                        if (go != null)
                        {
                            lc.AddLoopEnemy(go);
                        }
                    }
                    break;
            }
        }
    }

    public void ResumeInfiniteCreate()
    {
        isInit = true;
    }

    //這個是方法用於產生怪物的方法
    private GameObject Create()
    {
        Base_enemy obj = GameGlobal.db_base_enemy.GetItem(data.id);

        if (obj == null)
        {
            return null;
        }

        if (enemyPrefab == null)
        {
            // Load Resources
            enemyPrefab = Func.getResourcesGameObject(obj.url);
        }

        if (enemyPrefab == null)
        {
            return null;
        }

        // Spawned at the creator's position and rotation, moving at initSpeed.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(enemyPrefab, transform.position, transform.rotation);
        Rigidbody2D rigidbody = go.GetComponent<Rigidbody2D>();
        rigidbody.velocity = initSpeed;

        // set scale
        Vector3 scale = go.transform.localScale;
        go.transform.localScale = scale;

        // set enemy hp
        EnemyController ec = go.GetComponent<EnemyController>();
        // Every spawned enemy gets a 0.2 s repeat-hit delay.
        ec.continueHitDelay = 0.2f;
        ec.lvc = lc;
        if (isTeachDeathWave)
        {
            ec.winTime = changeDeathTime;
        }
        else
        {
            ec.winTime = LevelDataInit.hope.CalcWinTime(obj.winTimes);
        }
        
        // Full and current HP become the database hp times blood_coef, because hp *= reads fullHP
        // and writes both: 300 × 0.5 gives 150.
        ec.hp = obj.hp;
        ec.hp *= data.blood_coef;

        // Only Count creators give coins; loop enemies drop none.
        if (type == CreaterType.Count)
        {
            ec.coinNum = (int)obj.gold;
        }
        else
        {
            ec.coinNum = 0;
        }
        ec.crash = data.crash;
        ec.tomb = data.tomb;
        ec.isBoss = data.is_boss;
        // Any nonzero littleBoss value marks a loop trigger. Count creators register such enemies
        // as tag enemies instead of normal ones.
        ec.isLoopTrigger = (obj.littleBoss == 0) ? false : true;

        if (data.is_boss)
        {
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                // A boss is drawn one sorting step lower than its prefab sets.
                renderer.sortingOrder = renderer.sortingOrder - 1;
            }
        }

        if (lc != null)
        {
            lc.AddEnemy(go);
            if (type == CreaterType.Count)
            {
                if (ec.isLoopTrigger)
                {
                    lc.AddTagEnemy(go);
                }
                else
                {
                    lc.AddNormalEnemy(go);
                }
            }
        }

        if (data.is_stay)
        {
        }

        // create enemy chest as much as content  //分配掉落的檔案,由這個變數控制
        if (data.chests != null)
        {
            // Each F_Chest is rolled once through SelectItem. A null result drops nothing; other
            // results go into rt_chests, which is created on first use.
            foreach (F_Chest c in data.chests)
            {
                RT_Chest rc = c.SelectItem();
                if (rc != null)
                {
                    string chest_info = "Chest[" + rc.id + "]{";
                    foreach (RT_Item item in rc.items)
                    {
                        chest_info += "(" + item.id + "," + item.num + ")";
                    }
                    if (ec.rt_chests == null)
                    {
                        ec.rt_chests = new List<RT_Chest>();
                    }

                    ec.rt_chests.Add(rc);
                }
            }
        }

        if (createAction != null)
        {
            createAction(go);
        }

        return go;
    }
}
