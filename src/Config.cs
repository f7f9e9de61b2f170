/*
 * Compile-time constants for the socket server host, port and game id, plus an sdk flag.
 */
using UnityEngine;

/// <summary>
/// 请求服務器的配置參數類
/// </summary>
///
public class Config
{
	public const string socketserver = "203.0.113.10";//连接池服务器
	public const int socketport = 9020;
	public const string socketgameid = "1001";
	
	public const int sdk = 0;
}
