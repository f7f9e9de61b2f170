using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the pet table: one row per pet (iid, the same as p_id) and level.
/// </summary>
public class Base_pet : styleCell {
    public Base_pet() {

    }

    public int iid { get; set; }
    public int p_id { get; set; }
    public int lv { get; set; }
    public int star { get; set; }
    public string name { get; set; }
    public float atkW { get; set; }
    public float spd { get; set; }
    public float critChance { get; set; }
    public float critValue { get; set; }
    public int quality { get; set; }
    public string info { get; set; }
    public string urlPic { get; set; }

}
