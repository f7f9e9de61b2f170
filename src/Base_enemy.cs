/*
 * Serializable SimpleSQL row class: each property maps to a table column of the same name, and id
 * is marked as the primary key. Numeric columns are a mix of int and float, and flagPA is stored
 * as a bool.
 */
using UnityEngine;
using SimpleSQL;

[System.Serializable]
public class Base_enemy {
    public Base_enemy() {

    }
        //"name","mass", "hp","speed","winTimes","flagPA","gold","multiple","url","littleBoss","Dialogue"

    [PrimaryKey]
    public int id { get; set; }   // int 数据类型
    public string name { get; set; }
    public int mass { get; set; }  // int 数据类型
    public float hp { get; set; }
    public float speed { get; set; }
    public float winTimes { get; set; }
    public bool flagPA { get; set; }
    public float multiple { get; set; }
    public float gold { get; set; }
    public int littleBoss { get; set; }  // int 数据类型
    public string Dialogue { get; set; }
    public string url { get; set; }
}
