using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the cost/get table; the names in the header note must match the columns.
/// </summary>
[System.Serializable]
public class Base_cost_get {
    public Base_cost_get() {

    }
        //标签名,对应excel表头
        //		"type","num","cost","get","isVideo","urlPic","status"

    [PrimaryKey]
    public int id { get; set; }   // int 数据类型
    public int type { get; set; }  // int 数据类型
    public int num { get; set; }  // int 数据类型
    public int cost { get; set; } // int 数据类型
    public string get { get; set; }
    public int isVideo { get; set; }  // int 数据类型
    public string urlPic { get; set; }
    public int status { get; set; }  // int 数据类型
    public string name { get; set; }
    public string info { get; set; }
    public int chargeId { get; set; }  // int 数据类型
}
