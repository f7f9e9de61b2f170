/*
 * Holds one mission record for a user: ids, progress and status.
 */
using UnityEngine;
using FluorineFx;

public class User_mission   {
	public int id{ get; set; }
	public int uid{ get; set; }
	public int mid{ get; set; }
	public int progress{ get; set; }
	public int status{ get; set; }
}
