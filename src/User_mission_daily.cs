/*
 * Plain record of one user's daily mission progress and status, filled property by property.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_mission_daily
{
	public User_mission_daily() {}

	public int id { get; set;}

    public int uid { get; set;}

    public int mid { get; set;}

    public int progress { get; set;}

    public int status { get; set;}
}
