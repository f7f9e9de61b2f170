/*
 * A level creator whose Start and Update are empty, adding no behavior of its own.
 */
using UnityEngine;

public class LevelBoss : LevelCreater
{
	void Start () {
	}
	
	void Update () {
	
	}
}
