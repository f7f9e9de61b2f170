/*
 * Plain data record for an enemy: a numeric id, a name and a wall flag.
 */
using UnityEngine;

public class BaseEnemy {

	public int enemyID;

	public string name;
    public bool isWall;

}
