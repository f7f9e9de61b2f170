using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the charge table; property names must match the column names.
/// </summary>
public class Base_charge {
    public Base_charge() {

    }

    [PrimaryKey]
    public int id { get; set; }   // int 数据类型
    public string picid { get; set; }  // string 数据类型
    public int zoneid { get; set; }  // int 数据类型
    public int channelid { get; set; }  // int 数据类型
    public int fpid { get; set; }  // int 数据类型
    public int type { get; set; } // int 数据类型
    public string name { get; set; }  // string 数据类型
    public int price { get; set; }
    public int spar { get; set; }  // int 数据类型
    public int prize { get; set; }  // int 数据类型
    public string firtPrize { get; set; }
    public string info { get; set; }  // string 数据类型
    public int isShow { get; set; }  // int 数据类型
    public int vip { get; set; }
    public int status { get; set; }  // int 数据类型
    public int showPos { get; set; }  // int 数据类型

}
