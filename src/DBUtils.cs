/*
 * Static helpers that forward to Singleton.Instance.DBH: one loads a single record by key, the
 * other selects table rows with where and order strings.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DBUtils
{
    public static T SelectOne<T>(string key) where T : new()
    {
        return Singleton.Instance.DBH.GetBaseData<T>(key);
    }

    public static List<T> SelectLocalTable<T>(string table_name, string where, string order) where T : new()
    {
        return Singleton.Instance.DBH.SelectDB<T>(table_name, where, order);
    }
}
