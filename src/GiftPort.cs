using System.Collections.Generic;
using LitJson;

/// <summary>
/// 礼包
/// First-purchase records, one per bought base_charge row (User_gift.iid is the charge id).
/// </summary>
public class GiftPort
{
    private List<User_gift> queue = new List<User_gift>();

    public GiftPort()
    {
    }

    public void Load(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserGift(jsonData[i]);
            }
        }
        else
        {
            AddUserGift(jsonData);
        }
    }

    private void AddUserGift(JsonData jsonData)
    {
        int id = (int)jsonData["id"];
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].id == id)
            {
                queue[i].SetData(jsonData);
                return;
            }
        }
        queue.Add(new User_gift(jsonData));
    }

    /// <summary>
    /// 根据充值ID获取礼包记录 (named like the achieve port's lookup); null while not bought.
    /// </summary>
    public User_gift GetUserAchieve(int chargeId)
    {
        for (int i = 0; i < queue.Count; i++)
        {
            if (queue[i].iid == chargeId)
            {
                return queue[i];
            }
        }
        return null;
    }
}
