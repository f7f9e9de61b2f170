using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the fight table: one wave. data lists the wave's enemy rows, comma separated, each
/// "id|num|positions|chests|blood|loop|boss|stay|crash|tomb" (read by GameDataPraser).
/// </summary>
public class Base_fight {
    public Base_fight() {

    }

    [PrimaryKey]
    public int id { get; set; }
    public string data { get; set; }

}
