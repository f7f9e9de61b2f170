/*
 * Wraps a DBManager so callers work through one object. Init must run first to hand over the
 * SimpleSQLManager. After that, queries and updates pass straight through, and Remove closes and
 * disposes the connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

public class DBHandle
{
    private DBManager dbManager = new DBManager();

    public DBHandle(){
    }

    public void Init(SimpleSQLManager sqlM){
        dbManager.init(sqlM);
    }

	public T GetBaseData<T>(int id) where T : new()
	{
        // The table name is the type name lowercased, so GetBaseData<Game_version>(3) queries
        // table game_version with the condition id = 3.
        return SelectFirstDB<T>(typeof(T).Name.ToLower(), "id = " + id);
	}
	public T GetBaseData<T>(string id) where T : new()
	{
        return SelectFirstDB<T>(typeof(T).Name.ToLower(), "id = " + id);
	}

	public List<T> SelectDB<T>(string dbName,string where="",string orderBy="") where T : new()
	{
        return dbManager.SelectDB<T>( dbName,  where,  orderBy);
	}

	public void UpdateDB(string dbName,Hashtable datas,string where)
	{
        dbManager.UpdateDB(dbName, datas, where);
	}

	public T SelectFirstDB<T>(string dbName,string where="",string orderBy="") where T : new()
	{
        return dbManager.SelectFirstDB<T>( dbName,  where,  orderBy);
	}
    public void Remove()
	{
        dbManager.remove();
	}
}
