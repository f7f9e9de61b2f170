using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the skill table; the values grow by addPerUp and secUp per level, up to addMax and
/// secMax.
/// </summary>
public class Base_skill : styleCell {
    public Base_skill() {

    }

    [PrimaryKey]
    public int id { get; set; }
    public string name { get; set; }
    public int type { get; set; }
    public float addPer { get; set; }
    public float addPerUp { get; set; }
    public float addMax { get; set; }
    public float secKeep { get; set; }
    public float secUp { get; set; }
    public float secMax { get; set; }
    public int openLV { get; set; }
    public int moneyType { get; set; }  // 1 金币, 2 钻石
    public int moneyLvUp { get; set; }
    public int maxLv { get; set; }
    public int quality { get; set; }
    public string info { get; set; }
    public string urlPic { get; set; }

}
