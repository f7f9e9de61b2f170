/*
 * Row type for SimpleSQL. DBHandle.GetBaseData reads it from table game_version, with id as the
 * primary key.
 */
using SimpleSQL;
using UnityEngine;

public class Game_version
{
	[PrimaryKey]
	public int id {get;set;}
	public string version {get;set;}
	public string resources {get;set;}
	public string un {get;set;}
	public string up {get;set;}
	public string showPlayer {get;set;}
	public int sound {get;set;}
	public string notice {get;set;}
	public string tanmu {get;set;}
}
