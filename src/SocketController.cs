using System;
using LitJson;
using Server;
using UnityEngine;

/// <summary>
/// The front of the one game socket (SocketServer): the world and game server connects, API calls
/// with the loading spinner, and the player state of each reply handed to DataPort before the
/// caller's callback runs.
/// </summary>
public static class SocketController
{
	static bool loading;
	static bool quiet;
	static Loader loader;

	/// <summary>
	/// Calls api on the current server. The session values of UserVO go with every call unless the
	/// caller set them; callback null sends the call without waiting for a reply.
	/// </summary>
	public static void api(string api, JsonData args, Action<JsonData> callback = null, bool showLoading = true)
	{
		addSession(args, "uid", UserVO.uid);
		addSession(args, "openid", UserVO.openid);
		addSession(args, "sessionkey", UserVO.sessionkey);
		addSession(args, "dsessionkey", UserVO.dsessionkey);
		addSession(args, "zoneid", UserVO.zoneid);
		addSession(args, "channelid", UserVO.channelid);
		Action<JsonData> cb = null;
		if (callback != null)
		{
			cb = (data) => {
				DataPort.Load(data);
				callback(data);
			};
		}
		// SocketServer.Call shows the spinner itself; without the flag it stays hidden.
		quiet = !showLoading;
		SocketServer.Call(api, args, cb);
		quiet = false;
	}

	static void addSession(JsonData args, string key, JsonData value)
	{
		if (!args.Keys.Contains(key))
		{
			args[key] = value;
		}
	}

	/// <summary>
	/// The spinner (prefab/Loader) turns after 1.5 s and blocks touches meanwhile.
	/// </summary>
	public static void showLoading()
	{
		if (quiet)
		{
			return;
		}
		loading = true;
		if (loader == null)
		{
			GameObject prefab = Resources.Load<GameObject>("prefab/Loader");
			if (prefab && prefab.GetComponent<Loader>() != null)
			{
				loader = GameObject.Instantiate(prefab).GetComponent<Loader>();
				GameObject.DontDestroyOnLoad(loader.gameObject);
			}
		}
		if (loader != null)
		{
			loader.gameObject.SetActive(true);
			loader.setAfterTimeShow();
		}
	}

	public static void hideLoading()
	{
		loading = false;
		if (loader != null)
		{
			loader.setLoaderHide();
		}
	}

	public static bool loadingStatus()
	{
		return loading;
	}

	/// <summary>
	/// callback gets the local_connect result {"state":true/false}; it stays registered until the
	/// caller removes it.
	/// </summary>
	public static void connectWorld(Action<JsonData> callback)
	{
		SocketServer.Init();
		SocketServer.Connect(GameVO.WorldIP, GameVO.WorldPort, callback);
	}

	public static void connectGame(Action<JsonData> callback)
	{
		SocketServer.Init();
		SocketServer.Connect(GameVO.IP, GameVO.Port, callback);
	}

	public static void ensureHost(string ip, int port)
	{
		SocketServer.ensureHost(ip, port);
	}

	public static void RemoveHandle(string sig, Action<JsonData> callback)
	{
		SocketServer.RemoveHandle(sig, callback);
	}

	public static void Reset()
	{
		SocketServer.Reset();
	}

	public static void Close()
	{
		SocketServer.Disconnect();
	}
}
