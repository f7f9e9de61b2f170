/*
 * Plain record of a user's seven-day login progress, filled property by property.
 */
using UnityEngine;
using LitJson;
using SimpleSQL;

public class User_sevenDay
{
	public User_sevenDay()
	{}

	public string uid { get; set; }
	
	public int numLogin { get; set; }

	public int day { get; set; }

	public string[] state { get; set; }

	public int seventimeLogin { get; set; }
}
