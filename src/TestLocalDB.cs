/*
 * On start, queries the assigned database manager for every base_copy row, logs their count, then
 * logs one enemy record's fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TestLocalDB : MonoBehaviour {
	
	public SimpleSQL.SimpleSQLManager dbm;

	// Use this for initialization
	void Start () {

		// Without an assigned manager, nothing is queried or logged.
		if (dbm != null) {

			List<Base_copy> data = dbm.Query<Base_copy> ("Select * from base_copy");
			Debuger.Log(string.Format("recode num : {0}", data.Count));

			Base_enemy enemy = DBUtils.SelectOne<Base_enemy>("1001");
			Debuger.Log(string.Format("[{0}] hp : {1}, {2}, {3}, {4}, {5}", enemy.id, enemy.hp, enemy.name, enemy.winTimes, enemy.multiple, enemy.gold));

		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
