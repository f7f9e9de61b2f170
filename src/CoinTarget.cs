/*
 * Sits on the UI copy that CoinMove flies to the HUD; iTween calls one of its OnComplete methods
 * by name when the flight ends. Each one updates the FightUI if present and the GameGlobal totals,
 * then returns the copy to the pool. OnComplete_TreasureTips differs: it first shows a relic
 * description and later flies the copy on to its slot.
 */
using UnityEngine;
using System.Collections;

public class CoinTarget : MonoBehaviour
{
    [HideInInspector]
    public int item_id;

    void OnComplete()
    {
        GameGlobal.pool_item.Despawn(transform);
    }

    void OnComplete_Coin()
    {
        FightUI fu = GameUtils.GetUIScript();

        if (fu != null)
        {
            fu.SetCoinAndDiamonds(LevelDataInit.coin_value, 0);
        }

        // Totals change even when no FightUI is found.
        GameGlobal.coinScore += LevelDataInit.coin_value;

        GameGlobal.pool_item.Despawn(transform);
    }

    void OnComplete_Diamond()
    {
        FightUI fu = GameUtils.GetUIScript();

        if (fu != null)
        {
            fu.SetCoinAndDiamonds(0, 1);
        }

        GameGlobal.diamondCount++;

        GameGlobal.pool_item.Despawn(transform);
    }

    void OnComplete_Treasure()
    {
        FightUI fu = GameUtils.GetUIScript();

        GameGlobal.pool_item.Despawn(transform);

        if (fu != null)
        {
            fu.setRelicsColor(item_id);
        }
    }

    void OnComplete_TreasureTips()
    {
        //获取新道具
        Debug.Log("Get New Item");

        iTween.Stop(gameObject);
        GameObject go = Resources.Load<GameObject>("uiitem/itemTips");

        GameObject tips = null;

        if (go)
        {
            tips = (GameObject)Instantiate(go, transform.position, Quaternion.identity);
            // Parented under the tips target, with the scale reset to one after reparenting.
            tips.transform.parent = GameGlobal.itemTipsTarget;
            
            tips.transform.localScale = Vector3.one;
            tips.GetComponent<ItemTips>().SetItemText(DataPort.relics.getRelicsProperty(item_id));
        }

        //tips生成时可能被某些元件遮挡，在3秒钟后将元件处于显眼位置。
        GameUtils.DelayRun(this, 3, delegate
        {
            if (tips != null)
            {
                Destroy(tips);
            }

            // The slot x comes from the same GameParamter.ItemPosX call CoinMove uses for known
            // relics, and the flight ends in OnComplete_Treasure.
            Vector3 target = GameGlobal.itemTarget.position;
            target.x = GameParamter.ItemPosX(item_id);

            Hashtable ht = GameGlobal.htpool.Create();

            ht.Clear();

            ht.Add("position", target);
            ht.Add("easetype", iTween.EaseType.easeInExpo);
            ht.Add("time", 0.8f);
            ht.Add("oncomplete", "OnComplete_Treasure");

            iTween.MoveTo(gameObject, ht);

            GameGlobal.htpool.Delete(ht);
        });
    }
}
