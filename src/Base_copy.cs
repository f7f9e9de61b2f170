/*
 * Serializable SimpleSQL row class whose properties map to table columns, keyed by id. The two
 * static int constants are plain shared values that are not stored as columns.
 */
using UnityEngine;
using SimpleSQL;

[System.Serializable]
public class Base_copy {
    public Base_copy() {

    }
    public static int TYPE_NORMAL = 1;
    public static int TYPE_ENDLESS = 2;

    [PrimaryKey]
    public int id { get; set; }   // int 数据类型
    public string name { get; set; }
    public string Wave { get; set; }
    public float goldNum { get; set; }
    public string SceneId { get; set; }
    public float GoldOut { get; set; }
    public float hope { get; set; }
    public string Buff { get; set; }
    public int EndLess { get; set; }  // int 数据类型
}
