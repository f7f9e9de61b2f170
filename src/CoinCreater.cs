/*
 * Releases one stack of pooled pickups (coins, diamonds or a relic) one at a time from this
 * object's position. Nothing spawns until Run sets isPlay; Game_Pause and Game_Resume clear and
 * set it again through IPlayController. Several creators may sit on one chest object, and each
 * spawned pickup is told to start flashing after four seconds.
 */
using System;
using UnityEngine;

public enum ItemType
{
    Coin, Diamond, Treasure
};

public class CoinCreater : MonoBehaviour, IPlayController
{
    public GameObject coinPrefab;

    public uint num = 0;

    public ItemType type = ItemType.Coin;

    public int item_id = 0;

    float curTime;

    public float delayTime = 0.1f;

    bool isPlay;

    void Start()
    {
        curTime = 0;
        // A chest's stacks share one object, which is registered once.
        if (!GameGlobal.om_cc_manager.GetObjects().ContainsKey(gameObject.GetInstanceID()))
            GameGlobal.om_cc_manager.AddObject(gameObject);
    }

    public void Run()
    {
        isPlay = true;
    }

    void Update()
    {
        if (!isPlay)
            return;

        if (num > 0)
        {

            curTime += Time.deltaTime;

            // Subtracting delayTime keeps the remainder, so at most one pickup comes per frame.
            // With delayTime 0.02 and a 0.05 s frame, one spawns and 0.03 carries over, so the
            // next frame spawns too.
            if (curTime >= delayTime)
            {
                curTime -= delayTime;

                num--;

                Create2();
            }
        }
        else
        {
            Delete2();
        }
    }

    void Create2()
    {
        Transform temp = null;

        switch (type)
        {
            case ItemType.Coin:
                temp = GameGlobal.pool_item.Spawn("coin");
                break;
            case ItemType.Diamond:
                temp = GameGlobal.pool_item.Spawn("diamond");
                break;
            case ItemType.Treasure:
                temp = GameGlobal.pool_item.Spawn("treasure");
                // The relic id travels on CoinMove.value so the collected pickup knows which relic
                // it was.
                temp.gameObject.GetComponent<CoinMove>().value = item_id;

                Sprite target = Func.getResourcesImage("icon/relics/" + item_id.ToString());
                temp.gameObject.GetComponent<SpriteRenderer>().sprite = target;
               
                break;
        }

        if (temp == null)
        {
            return;
        }

        temp.position = transform.position + new Vector3(0, 1, 0);

        // Pooled pickups keep their DelayRun between uses, so the existing one is reused rather
        // than adding a second.
        DelayRun dr = temp.gameObject.GetComponent<DelayRun>();

        if (dr == null)
        {
            dr = temp.gameObject.AddComponent<DelayRun>();
        }

        dr.Run(4, () =>
        {
            temp.GetComponent<CoinMove>().Flash();
        });
    }

    void Delete2()
    {
        // A chest's stacks share one object, which goes only once every stack has spawned.
        foreach (CoinCreater cc in GetComponents<CoinCreater>())
        {
            if (cc.num > 0)
                return;
        }
        Destroy(gameObject, 1);
    }

    void Delete()
    {
        Destroy(gameObject, 1);
    }

    public void Game_Pause()
    {
        isPlay = false;
    }

    public void Game_Resume()
    {
        isPlay = true;
    }

    public void Game_Over()
    {
    }
}
