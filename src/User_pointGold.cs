/*
 * Plain record of a user's gold-point level, counts and login time, filled property by property.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_pointGold
{
    public User_pointGold() { }

    public string uid { get; set; }

    public int goldlv { get; set; }

    public int count { get; set; }

    public int getgoldtimeLogin { get; set; }

    public int movespar { get; set; }

    public int totalcount { get; set; }
}
