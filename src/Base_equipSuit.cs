using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the equip suit table; eids lists the base equip ids of the suit, comma separated.
/// </summary>
public class Base_equipSuit {
    public Base_equipSuit() {

    }

    [PrimaryKey]
    public int id { get; set; }
    public string name { get; set; }
    public string eids { get; set; }
    public string property { get; set; }  // JSON

}
