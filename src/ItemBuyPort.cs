using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 道具购买
/// The bought items (itemid 101, 102, 103 ... of base_itembuy), in arrival order.
/// </summary>
public class ItemBuyPort
{
    public List<User_itemBuy> queue = new List<User_itemBuy>();

    public event Action<User_itemBuy> onValueChanged;

    public ItemBuyPort()
    {
    }

    ~ItemBuyPort()
    {
        onValueChanged = null;
    }

    public void Load(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserItemBuy(jsonData[i]);
            }
        }
        else
        {
            AddUserItemBuy(jsonData);
        }
    }

    /// <summary>
    /// Listeners hear of new purchases and of updates alike.
    /// </summary>
    private void AddUserItemBuy(JsonData jsonData)
    {
        int id = (int)jsonData["id"];
        User_itemBuy uItem = null;
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].id == id)
            {
                uItem = queue[i];
                uItem.SetData(jsonData);
                break;
            }
        }
        if (uItem == null)
        {
            uItem = new User_itemBuy(jsonData);
            queue.Add(uItem);
        }
        if (onValueChanged != null)
        {
            onValueChanged(uItem);
        }
    }

    /// <summary>
    /// 根据道具ID获取购买记录; null while the item is not bought.
    /// </summary>
    public User_itemBuy getUserITemBuy_BuyID(int itemid)
    {
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].itemid == itemid)
            {
                return queue[i];
            }
        }
        return null;
    }
}
