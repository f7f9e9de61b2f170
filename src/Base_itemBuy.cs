using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the itembuy table: a battle item bought once, opened at hero level openLV.
/// </summary>
public class Base_itemBuy {
    public Base_itemBuy() {

    }

    [PrimaryKey]
    public int id { get; set; }
    public string name { get; set; }
    public int type { get; set; }
    public float addPer { get; set; }
    public int openLV { get; set; }
    public int moneyType { get; set; }  // 1 金币, 2 钻石
    public int moneyLvUp { get; set; }
    public string info { get; set; }
    public string urlPic { get; set; }

}
