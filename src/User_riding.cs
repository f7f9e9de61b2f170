/*
 * Plain record of one riding entry for a user, filled property by property.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_riding
{
    public User_riding() { }

    public int id { get; set; }

    public string uid { get; set; }

    public int iid { get; set; }

    public int slv { get; set; }

    public int card { get; set; }
}
