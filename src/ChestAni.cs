/*
 * Plays out an opened chest. ChestScript adds this component and immediately calls BeginCreate,
 * which turns each item of the chest's data into a CoinCreater on this object. The chest sound
 * plays 0.1 seconds later, and the chest object is destroyed once the slowest stack should have
 * finished spawning.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChestAni : MonoBehaviour
{

    public ChestScript cs;

    void Start()
    {

    }

    public void BeginCreate()
    {
        CreateItem();

        GameUtils.DelayRun(this, 0.1f, delegate
        {
            GameUtils.PlayAudioClip((AudioClip)GameGlobal.res_manager.Load("sndfx/chest"), gameObject, 0.2f);
        });
    }

    void CreateItem()
    {
        string s = string.Empty;

        List<RT_Item> items = cs.data.items;

        float ftime = 0.0f;

        foreach (RT_Item item in items)
        {
            s += "(" + item.id + ", " + item.num + ")";

            CoinCreater cc = gameObject.AddComponent<CoinCreater>();
            cc.delayTime = 0.05f;

            if (item.id == "gold")
            {
                cc.coinPrefab = null;
                cc.num = (uint)item.num;
                cc.type = ItemType.Coin;
                cc.delayTime = 0.02f;
            }
            else if (item.id == "spar")
            {
                cc.coinPrefab = null;
                cc.type = ItemType.Diamond;
                cc.num = (uint)item.num;
            }
            else if (item.id == "Hallows")
            {
                if (LevelDataInit.relicsList != null)
                {
                    // Example: with three relics and a roll of 742, 742 % 3 = 1 picks
                    // relicsList[1]. When relicsList is null the creator keeps num 0 and spawns
                    // nothing.
                    int rand = UnityEngine.Random.Range(0, 1000) % LevelDataInit.relicsList.Count;
                    int id = LevelDataInit.relicsList[rand].id;
                    cc.coinPrefab = null;
                    cc.type = ItemType.Treasure;
                    cc.num = (uint)item.num;
                    cc.item_id = id;
                    Debuger.Log(">>> * item : Hallows[" + id + "] icon/relics/" + id.ToString());
                }
            }

            cc.Run();

            // A stack's duration is its interval times its count, e.g. 50 gold at 0.02 s gives 1
            // s. ftime keeps the longest so the chest is destroyed after every stack.
            float time = cc.delayTime * cc.num;

            if (time > ftime)
            {
                ftime = time;
            }
        }

        GameUtils.DelayRun(this, ftime, delegate
        {
            Destroy(cs.gameObject);
        });
    }
}
