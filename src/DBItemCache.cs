/*
 * Memoizes DBUtils.SelectOne results per key for the life of the cache. A miss queries the
 * database and stores only non-null results, so a null lookup is queried again on the next call.
 * Clear empties the cache, and Length counts the stored keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class DBItemCache<T> where T : new()
{
    Dictionary<string, T> items;

    public DBItemCache()
    {
        items = new Dictionary<string, T>();
    }

    public T GetItem(string key)
    {
        if (items.ContainsKey(key))
        {
            return items[key];
        }

        T temp = default(T);

        temp = DBUtils.SelectOne<T>(key);

        if (temp != null)
        {
            items.Add(key, temp);
        }
        else
        {
            return default(T);
        }

        return items[key];
    }

    public void Clear()
    {
        items.Clear();
    }

    public int Length
    {
        get
        {
            return items.Count;
        }
    }
}
