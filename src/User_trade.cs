/*
 * Plain record of a user's trade cooldown, time, count and player list, filled property by
 * property.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_trade
{
    public User_trade() { }

    public string uid { get; set; }

    public int cd { get; set; }

    public int time { get; set; }

    public int num { get; set; }

    public string players { get; set; }
}
