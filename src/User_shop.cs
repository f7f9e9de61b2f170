/*
 * Holds one shop row, built either empty or from JSON, and stored through SimpleSQL with id as
 * key.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_shop
{
    public User_shop()
    {
    }

    public User_shop(JsonData data)
    {
        SetData(data);
    }

    /// <summary>
    /// SimpleSQL's PrimaryKey attribute makes id the table key, so each row needs a distinct id.
    /// </summary>
    [PrimaryKey]
    public int id { get; set; }
    public string uid { get; set; }
    public int serverTime{ get; set; }
	
    public void SetData(JsonData data)
    {
        this.id = (int)data["id"];
        this.uid = (string)data["uid"];
        this.serverTime = (int)data["serverTime"];
    }
}
