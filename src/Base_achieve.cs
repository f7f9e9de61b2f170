/*
 * Row class for a SimpleSQL table: each public property maps to a column, and id is marked as the
 * primary key.
 */
using UnityEngine;
using SimpleSQL;

public class Base_achieve {
    public Base_achieve() {

    }

    [PrimaryKey]
    public int id { get; set; }
    public int lv { get; set; }
    public int type { get; set; }
    public string name { get; set; }
    public string prizes { get; set; }
    public int goal { get; set; }
    public string url_pic { get; set; }

}
