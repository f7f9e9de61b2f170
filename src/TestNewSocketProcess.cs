/*
 * Unity test harness for SocketServer. Start registers handlers for "tsc_call" and for the local
 * not-connected and timeout events. OnGUI draws one button per step: Init, Connect, the world
 * server list, zone entry, register, login, disconnect and UnInit. Steps depend on each other
 * through fields. The server list reply sets openid, dsessionkey and zoneID, and the zone entry
 * reply sets uid. Until those replies arrive, the later steps send null or empty values.
 */
using LitJson;
using Server;
using System;
using UnityEngine;

public class TestNewSocketProcess : MonoBehaviour
{
    public const string HOST = "127.0.0.1";
    public const int PORT = 0x1f41;
    private string openid;
    private string uid;
    private string zoneID;
    private string _name;
    private string dsessionkey = string.Empty;

    private void CallbackConnect(JsonData jsondata)
    {
        Debuger.Log(jsondata.ToJson());
        SocketServer.Call("TestAPI.TestServerCall", new JsonData(), this.CallbackHandler);
    }

    private void CallbackHandler(JsonData jsondata)
    {
    }

    private void onEnterZone(JsonData data)
    {
        // ToString stores uid as text whether the JSON value is a string or a number.
        Debuger.Log(data["uid"]);
        this.uid = data["uid"].ToString();
    }

    private void onServers(JsonData data)
    {
        // These casts require dsessionkey and openid to be JSON strings. Only the first listed
        // server is used for zoneID, and an empty servers array throws here.
        this.dsessionkey = (string) data["dsessionkey"];
        this.openid = (string) data["openid"];
        Debuger.Log(data["servers"][0]["id"]);
        this.zoneID = data["servers"][0]["id"].ToString();
    }

    /// <summary>
    /// GUILayout.Button returns true only when its button is clicked, so each call below runs once
    /// per click.
    /// </summary>
    private void OnGUI()
    {
        if (GUILayout.Button("加載網絡組件", new GUILayoutOption[0]))
        {
            SocketServer.Init();
            Debuger.Log("SocketServer.Init ");
        }
        if (GUILayout.Button("連接服務器", new GUILayoutOption[0]))
        {
            // The log prints GameVO's world address, but the connection uses the literal host and
            // port, which equal HOST and PORT.
            Debuger.Log("SocketServer.Connect " + GameVO.WorldIP + GameVO.WorldPort);
            SocketServer.Connect("127.0.0.1", 0x1f41, this.CallbackHandler);
        }
        if (GUILayout.Button("Hello World", new GUILayoutOption[0]))
        {
            SocketServer.Call("World.hello", new JsonData(), this.CallbackHandler);
        }
        if (GUILayout.Button("世界選服", new GUILayoutOption[0]))
        {
            JsonData key = new JsonData();
            key["uid"] = "0";
            key["openid"] = "1";
            key["channelid"] = "0";
            key["channelid"] = "0";
            key["sessionkey"] = "sessionkey";
            SocketServer.Call("World.servers", key, this.onServers);
        }
        if (GUILayout.Button("世界入區", new GUILayoutOption[0]))
        {
            JsonData data2 = new JsonData();
            data2["uid"] = "0";
            data2["openid"] = this.openid;
            data2["dsessionkey"] = this.dsessionkey;
            data2["zoneid"] = this.zoneID;
            SocketServer.Call("World.enterZone", data2, this.onEnterZone);
        }
        if (GUILayout.Button("用戶註冊", new GUILayoutOption[0]))
        {
            JsonData data3 = new JsonData();
            data3["uid"] = this.uid;
            data3["openid"] = this.openid;
            data3["dsessionkey"] = this.dsessionkey;
            data3["name"] = "SamplePlayer";
            SocketServer.Call("Main.register", data3, this.CallbackHandler);
        }
        if (GUILayout.Button("用戶登錄", new GUILayoutOption[0]))
        {
            JsonData data4 = new JsonData();
            data4["uid"] = this.uid;
            data4["openid"] = this.openid;
            data4["dsessionkey"] = this.dsessionkey;
            SocketServer.Call("Main.login", data4, this.CallbackHandler);
        }
        if (GUILayout.Button("退出服務器", new GUILayoutOption[0]))
        {
            SocketServer.Disconnect(this.CallbackHandler);
        }
        if (GUILayout.Button("刪除網絡組件", new GUILayoutOption[0]))
        {
            SocketServer.UnInit();
        }
    }

    private void SendNoConnect(JsonData jsondata)
    {
        Debuger.Log("Send No Connect : " + jsondata.ToJson());
    }

    private void SendTimeout(JsonData jsondata)
    {
        Debuger.Log("Send Timeout : " + jsondata.ToJson());
    }

    private void Start()
    {
        Debuger.Log("SocketServer.Start ");
        // Registering "local_notconnect" and "local_timeout" creates the keys that SocketServer's
        // give-up logic checks with Contains. Once retries run out, the failure is logged here.
        SocketServer.AddHandle("tsc_call", this.CallbackHandler);
        SocketServer.AddHandle("local_notconnect", this.SendNoConnect);
        SocketServer.AddHandle("local_timeout", this.SendTimeout);
        new GameObject("Container");
        Debuger.Log("SocketServer.Start ");
    }
}
