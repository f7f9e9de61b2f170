/*
 * Holds one relics row built from JSON, with the relic list split from a comma-separated string.
 */
using UnityEngine;
using LitJson;

public class User_relics
{
    public User_relics(JsonData data)
    {
        SetData(data);
    }
    public int id { get; set; }
    public int uid { get; set; }
    public string[] relics { get; set; }
    public int copy { get; set; }


    public void SetData(JsonData data)
    {
        this.id = (int)data["id"];
        this.uid = (int)data["uid"];
        // For example, "3,5" gives {"3", "5"}. An empty string gives one empty element.
        this.relics = ((string)data["relics"]).Split(',');
        this.copy = (int)data["copy"];
    }
}
