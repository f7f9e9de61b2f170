/*
 * Builds SQL text for SimpleSQL. Each select method starts from SELECT * FROM the table with alias
 * db, appends WHERE and ORDER BY only when those strings are non-empty, and passes the text to the
 * manager given in init. UpdateDB binds its values as parameters instead of pasting them in. init
 * must run before any query, and remove closes and then disposes the manager.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

public class DBManager
{
    private SimpleSQLManager dbManager;

    public DBManager(){
    }

    public void init(SimpleSQLManager _dbManager){
        dbManager = _dbManager;
        dbManager.debugTrace = false;
    }

	public List<T> SelectDB<T>(string dbName,string where="",string orderBy="") where T : new()
	{
		string sql = "SELECT * FROM " + dbName +" db";
		// An empty where or orderBy adds nothing. For example, SelectDB("item", "id = 2", "lv")
		// yields SELECT * FROM item db WHERE id = 2 ORDER BY lv.
		sql = where != string.Empty ?sql + " WHERE "+ where : sql;
		sql = orderBy != string.Empty ?sql + " ORDER BY "+ orderBy : sql;
		List<T> list = dbManager.Query<T>(sql);
		
		return list;
	}

    public SimpleDataTable SelectDB2(string dbName,string where="",string orderBy=""){
        string sql = "SELECT * FROM " + dbName +" db";
        sql = where != string.Empty ?sql + " WHERE "+ where : sql;
        sql = orderBy != string.Empty ?sql + " ORDER BY "+ orderBy : sql;
		var data =dbManager.QueryGeneric(sql);
		
        return data;
    }
	public List<T> SelectFirstDB2<T>(string dbName,string where="",string orderBy="") where T : new()
	{
		string sql = "SELECT * FROM " + dbName +" db";
		sql = where != string.Empty ?sql + " WHERE "+ where : sql;
		sql = orderBy != string.Empty ?sql + " ORDER BY "+ orderBy : sql;
        bool isNull;
        // isNull is discarded, so the list always holds exactly one entry, whatever
        // QueryFirstRecord returns.
        return new List<T>{dbManager.QueryFirstRecord<T>(out isNull, sql)};
	}
	public T SelectFirstDB<T>(string dbName,string where="",string orderBy="") where T : new()
	{
		string sql = "SELECT * FROM " + dbName +" db";
		sql = where != string.Empty ?sql + " WHERE "+ where : sql;
		sql = orderBy != string.Empty ?sql + " ORDER BY "+ orderBy : sql;
        bool isNull;
        return dbManager.QueryFirstRecord<T>(out isNull, sql);
	}

	public void UpdateDB(string dbName,Hashtable datas,string where)
	{
		string sql = "UPDATE "+dbName+" SET ";
		string gap = string.Empty;
		List<object> args = new List<object>();
        // Each key adds a column=? placeholder and its value goes into args in the same pass, so
        // placeholder order matches argument order. For example, keys lv and exp give UPDATE t SET
        // lv=?, exp=? WHERE followed by the condition.
        foreach (object temp in datas.Keys)
		{       
            sql += gap + temp + "=?";
            args.Add(datas[temp]);
            gap = ", ";
		}
        sql = sql + " WHERE " + where;
        dbManager.Execute(sql, args.ToArray());
	}

    public void remove(){
        dbManager.Close();
		dbManager.Dispose ();
    }
}
