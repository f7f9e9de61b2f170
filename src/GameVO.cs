using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Server and session values shared statically across the client, beside UserVO.
/// The world server address comes from the settings GAME_SOCKET_HOST and GAME_SOCKET_PORT, by
/// default Config.socketserver and Config.socketport.
/// </summary>
public class GameVO
{
	public enum GameStatus
	{
		OutGame,
		InTown,
		InMain
	}

	public static GameStatus status = GameStatus.OutGame;

	/// <summary>
	/// 世界服务器; WorldPortT is the test world, taken when the server version is older than the app.
	/// </summary>
	public static string WorldIP = setting("GAME_SOCKET_HOST", Config.socketserver);
	public static int WorldPort = int.Parse(setting("GAME_SOCKET_PORT", Config.socketport.ToString()));
	public static int WorldPortT = WorldPort;

	/// <summary>
	/// 游戏服务器, set from the chosen entry of servers on entering a zone.
	/// </summary>
	public static string IP;
	public static int Port;

	/// <summary>
	/// The server list of World.servers; zoneManuaid (zoneManuaidT on the test world) picks its entry.
	/// </summary>
	public static JsonData servers;
	public static int zoneManuaid = 0;
	public static int zoneManuaidT = 0;
	public static int zoneid = 0;

	public static string version = string.Empty;
	public static string updateHost = string.Empty;
	/// <summary>
	/// False on the test world; the gift-code area shows only when true.
	/// </summary>
	public static bool curStatus = true;
	public static string paysecret = string.Empty;
	public static string shareChannel = string.Empty;

	/// <summary>
	/// Server time in seconds and the last one-way latency, set from each reply's serverTime.
	/// </summary>
	public static long TIME_SERVER_TIMESTAMP;
	public static long LAST_NETWORK_LATENCY;

	/// <summary>
	/// The channel SDK of the platform.
	/// </summary>
	public static sdk.ISDK isdk = Application.platform == RuntimePlatform.Android ? (sdk.ISDK)new sdk.StarAndroidSDK() : new sdk.StarSDK();

	static string setting(string name, string value)
	{
		string v = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(v) ? value : v;
	}
}
