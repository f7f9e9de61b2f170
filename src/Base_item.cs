using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the item table; the currencies (gold, spar, ...) are items with fixed ids.
/// </summary>
public class Base_item : styleCell {
    public Base_item() {

    }

    [PrimaryKey]
    public int id { get; set; }
    public string name { get; set; }
    public int quality { get; set; }
    public string info { get; set; }
    public string urlPic { get; set; }

}
