/*
 * Builds and refreshes the item-purchase list. It reads every base item from the local
 * "base_itembuy" table and the player's purchase records from DataPort.itembuy, then keeps one
 * ITEM_BUY_BAR per base item under this transform. Each bar is initialised with the base data
 * alone, or with both base data and record when a record with the same item id exists. upDataUI
 * runs once in Start and again whenever the user data or the purchase queue raises onValueChanged;
 * OnDestroy removes both handlers.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 道具购买系统
/// </summary>
public class ItemSprite : MonoBehaviour
{
    private GameObject resourceItemBuy;
    private List<Base_itemBuy> baseItemList;
    private List<User_itemBuy> userItemList;
    private List<GameObject> itemBuyList;
    public static ItemSprite single;

    void Start()
    {
        upDataUI();
        DataPort.user.onValueChanged += updataEvent;
        DataPort.itembuy.onValueChanged += updataEvent;
        single = this;
    }

    /// <summary>
    /// The two overloads share one name, so each += in Start binds to the overload whose parameter
    /// matches that event's handler type; both just rebuild the list.
    /// </summary>
    private void updataEvent(User_itemBuy obj = null)
    {
        upDataUI();
    }

    private void updataEvent(User obj = null)
    {
        upDataUI();
    }

    /// <summary>
    /// 获取道具数据
    /// </summary>
    private void getItemBuyDAta()
    {
        baseItemList = Singleton.Instance.DBH.SelectDB<Base_itemBuy>("base_itembuy", string.Empty, string.Empty);
        userItemList = DataPort.itembuy.queue;
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void upDataUI()
    {
        getItemBuyDAta();
        addItemBuy();
    }

    private void addItemBuy()
    {
        // The prefab is loaded on the first refresh and cached for later ones.
        if (!resourceItemBuy)
        {
            resourceItemBuy = (GameObject)Resources.Load("prefab/firstPanel/ITEMBUY_BAR");
        }
        bool isUser = false;
        if (itemBuyList == null)
        {
            itemBuyList = new List<GameObject>();
        }

        //添加显示
        for (int i = 0; i < baseItemList.Count; i++)
        {
            isUser = false;
            if (userItemList != null)
            {
                for (int j = 0; j < userItemList.Count; j++)
                {
                    // A base item matches a purchase record when its id equals the record's
                    // itemid; setting j to the count stops the search at the first match.
                    if (baseItemList[i].id == userItemList[j].itemid)
                    {
                        isUser = true;
                        Vo_ItemBuyBar itemBuyVo = new Vo_ItemBuyBar();
                        itemBuyVo.setUserItemBuy(baseItemList[i], userItemList[j]);

                        ITEM_BUY_BAR itembuy = null;
                        // Bars are looked up by vo.id, so repeated refreshes re-init existing bars
                        // instead of creating duplicates. New bars are parented without keeping
                        // their world position, so they keep their prefab-local position.
                        for (int k = 0; k < itemBuyList.Count; k++)
                        {
                            if (itemBuyList[k].gameObject.GetComponent<ITEM_BUY_BAR>().vo.id == baseItemList[i].id)
                            {
                                itembuy = itemBuyList[k].gameObject.GetComponent<ITEM_BUY_BAR>();
                                k = itemBuyList.Count;
                            }
                        }
                        if (itembuy == null)
                        {
                            GameObject obj = GameObject.Instantiate(resourceItemBuy);
                            itembuy = obj.gameObject.GetComponent<ITEM_BUY_BAR>();
                            itemBuyList.Add(obj);
                            obj.transform.SetParent(transform, false);
                        }
                        itembuy.init(itemBuyVo, this);

                        j = userItemList.Count;
                    }
                }
            }
            if (!isUser)
            {
                Vo_ItemBuyBar itemBuyVo = new Vo_ItemBuyBar();
                itemBuyVo.setbaseItemBuy(baseItemList[i]);
                ITEM_BUY_BAR itembuy = null;
                for (int k = 0; k < itemBuyList.Count; k++)
                {
                    if (itemBuyList[k].gameObject.GetComponent<ITEM_BUY_BAR>().vo.id == baseItemList[i].id)
                    {
                        itembuy = itemBuyList[k].gameObject.GetComponent<ITEM_BUY_BAR>();
                        k = itemBuyList.Count;
                    }
                }
                if (itembuy == null)
                {
                    GameObject obj = GameObject.Instantiate(resourceItemBuy);
                    itembuy = obj.gameObject.GetComponent<ITEM_BUY_BAR>();
                    itemBuyList.Add(obj);
                    obj.transform.SetParent(transform, false);
                }
                itembuy.init(itemBuyVo, this);
            }
        }
    }

    /// <summary>
    /// Unsubscribing keeps the data events from calling into this destroyed list.
    /// </summary>
    void OnDestroy()
    {
        single = null;
        DataPort.user.onValueChanged -= updataEvent;
        DataPort.itembuy.onValueChanged -= updataEvent;
    }
}
