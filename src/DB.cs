/*
 * Sends a database request to the server as the "Db.sendDb" call and passes the reply to the
 * callback.
 */
using System;
using LitJson;
using Server;

public class DB
{
	public DB ()	{}

	public static void Execte(JsonData paramlist, Action<JsonData> callback)
	{
		SocketServer.Call ("Db.sendDb", paramlist, callback);
	}
}
