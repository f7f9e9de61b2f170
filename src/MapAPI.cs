/*
 * Builds map-node requests, sends them through the socket layer, and registers handlers for the
 * matching server signals. InitCallback binds the node_enter, node_getuserdata, node_senduserdata
 * and node_leave signals to MapAPIDispatcher once. Each request method clears one shared JsonData,
 * fills it, and passes it to SocketController.api with a method name and an optional reply
 * handler. EnterNode and BroadcastPDU encode a UserVo's position, rotation and velocity as
 * three-number arrays, plus its state. EnterNode and LeaveNode also switch GameVO.status between
 * InTown and InMain.
 */
using UnityEngine;
using LitJson;
using System;
using System.Globalization;

public class MapAPI {
	/// <summary>
	/// Every request method shares this object, so each one clears it first. Otherwise a key left
	/// from an earlier call would be sent again.
	/// </summary>
	static JsonData msg = new JsonData ();

	public static void InitCallback(){
		Debuger.Log("Init Map Callbac");
		Server.SocketServer.AddHandleOnce("node_enter", MapAPIDispatcher.RecvEnterNode);
		Server.SocketServer.AddHandleOnce("node_getuserdata", MapAPIDispatcher.RecvGetAllUserState);
		Server.SocketServer.AddHandleOnce("node_senduserdata", MapAPIDispatcher.RecvBroadcastPDU);
		Server.SocketServer.AddHandleOnce("node_leave", MapAPIDispatcher.RecvUserLeave);
	}

	public static void SyncServerTime(){
		Server.Tools.TimerUtil.gameTime=Server.Tools.TimerUtil.millisecond;
		msg.Clear ();
		SocketController.api ("MapAPI.SyncServerTime", msg, MapAPIDispatcher.RetSyncServerTime, true);
	}

	public static void EnterNode(int uid, UserVo userdata){
		Server.Tools.TimerUtil.gameTime=Server.Tools.TimerUtil.millisecond;
		msg.Clear ();
		msg ["tosig"] = "node_enter";
		// Invariant culture keeps the dot as the decimal separator, so 1.5 is written as 1.5 and
		// not 1,5. The bracketed text then parses as a three-element JSON array.
		msg ["p"] = JsonMapper.ToObject("[" + userdata.position.x.ToString(CultureInfo.InvariantCulture) + "," + userdata.position.y.ToString(CultureInfo.InvariantCulture) + "," + userdata.position.z.ToString(CultureInfo.InvariantCulture) + "]");
		msg ["r"] = JsonMapper.ToObject("[" + userdata.rotation.x.ToString(CultureInfo.InvariantCulture) + "," +userdata.rotation.y.ToString(CultureInfo.InvariantCulture) + "," + userdata.rotation.z.ToString(CultureInfo.InvariantCulture) + "]");
		msg ["v"] = JsonMapper.ToObject("[" + userdata.velocity.x.ToString(CultureInfo.InvariantCulture) + "," + userdata.velocity.y.ToString(CultureInfo.InvariantCulture) + "," + userdata.velocity.z.ToString(CultureInfo.InvariantCulture) + "]");
		msg ["s"] = userdata.state;
		SocketController.api ("MapAPI.EnterNode", msg, MapAPIDispatcher.RetEnterNode, true);
		// The status changes as soon as the request is issued, without waiting for RetEnterNode.
		GameVO.status = GameVO.GameStatus.InTown;
	}

	public static void GetAllUserState(){
		msg.Clear ();
		msg ["tosig"] = "node_getuserdata";
		SocketController.api ("MapAPI.GetAllUserState", msg, MapAPIDispatcher.RetGetAllUserState, true);
	}

	public static void BroadcastPDU(int uid, UserVo userdata){
		msg.Clear ();
		msg ["tosig"] = "node_senduserdata";
		msg ["p"] = JsonMapper.ToObject("[" + userdata.position.x + "," + userdata.position.y + "," + userdata.position.z + "]");
		msg ["r"] = JsonMapper.ToObject("[" + userdata.rotation.x + "," + userdata.rotation.y + "," + userdata.rotation.z + "]");
		msg ["v"] = JsonMapper.ToObject("[" + userdata.velocity.x + "," + userdata.velocity.y + "," + userdata.velocity.z + "]");
		msg ["s"] = userdata.state;
		// No reply handler is passed for this update.
		SocketController.api ("MapAPI.BroadcastPDU", msg, null,true);
	}

	public static void LeaveNode(int uid){
		msg.Clear ();
		msg ["tosig"] = "node_leave";
		SocketController.api ("MapAPI.LeaveNode", msg, null,true);
		GameVO.status = GameVO.GameStatus.InMain;
	}

	public static void UserEnterNode(string uid,string path, Action<JsonData> callback){
	}

	public static void UserLogin(string uid, Action<JsonData> callback){
		msg.Clear ();
		SocketController.api ("MapAPI.UserLogin", msg,null, true);
	}

	public static void PrintNodeUserNum(string path, Action<JsonData> callback){
		msg.Clear ();
		msg ["path"] = path;
		SocketController.api ("MapAPI.PrintNodeUserNum", msg, null, true);
	}
}
