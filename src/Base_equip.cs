using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the equip table. type is one of the TYPE_* slots; showType names the folder under
/// player_part/ that holds the hero sprites for this equipment.
/// </summary>
public class Base_equip : styleCell {
    public Base_equip() {

    }
    /// <summary>
    /// Static fields are not columns; type 1..3 is also the hero's equip slot index plus one.
    /// </summary>
    public static int TYPE_SHIELD = 1;
    public static int TYPE_WEAPON = 2;
    public static int TYPE_CLOTHES = 3;

    [PrimaryKey]
    public int id { get; set; }
    public string name { get; set; }
    public int type { get; set; }
    public int quality { get; set; }  // 1 普通, 2 黄金
    public int star { get; set; }
    public string showType { get; set; }
    public string urlPic { get; set; }
    public string info { get; set; }

}
