/*
 * Stores the player's dungeon records in a list, plus a dictionary from copyID to list position so
 * that lookups by copyID need no scan. Load passes one object or each array element to
 * AddUserCopy, which refreshes a known copyID in place or appends the record and stores its index.
 * GetCopyAll hands out the live list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
/// <summary>
/// 副本数据更新
/// </summary>
public class Port_copy {

    public Action<User_copy> onValueChanged;

    private Dictionary<int, int> keys = new Dictionary<int, int>();

    private List<User_copy> queue = new List<User_copy>();

    public Port_copy()
    {
    }

    ~Port_copy()
    {
        onValueChanged = null;
    }

    public void Load(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                AddUserCopy(jsonData[i]);
            }
        }
        else
        {
            AddUserCopy(jsonData);
        }
    }

    private void AddUserCopy(JsonData jsonData)
    {
        int copyID = (int)jsonData["copyID"];
        if (keys.ContainsKey(copyID))
        {
            User_copy uCopy = queue[keys[copyID]];
            uCopy.setData(jsonData);
        }
        else
        {
            // The index is taken before Add, so it equals the new element's position.
            keys.Add(copyID, queue.Count);
            queue.Add(new User_copy(jsonData));
        }
    }

    /// <summary>
    /// 获取所有关卡
    /// </summary>
    public List<User_copy> GetCopyAll()
    {
        return queue;
    }

    /// <summary>
    /// 获取关卡
    /// </summary>
    public User_copy GetSection(int section)
    {
        // Throws KeyNotFoundException for a section that was never loaded, since keys is indexed
        // directly.
        return queue[keys[section]];
    }
}
