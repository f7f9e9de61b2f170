/*
 * Plain record of a user's love counters and send list, filled property by property.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_loveInfo {
    public User_loveInfo() { }

    public int uid { get; set;}

    public int getCount { get; set;}

    public int sendCount { get; set;}

    public string sendList { get; set;}
}
