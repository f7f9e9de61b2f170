/*
 * Test flow for the login chain. Start connects to the world server. A click runs GetServers,
 * which sends World.servers with fixed ids, and OnServers stores the session, picks the first
 * server and calls EnterZone with zone "0". After World.enterZone, onEnterZone saves the uid and
 * the chosen server's address and connects to the game server. That connect handler calls
 * loginGame when the state is "True".
 */
using UnityEngine;
using LitJson;

public class test : MonoBehaviour
{
    private JsonData curServer;

    // Use this for initialization
    void Start()
    {
        SocketController.connectWorld(EndConnect);
    }

    public void EndConnect(JsonData data)
    {
        // The handler is removed from local_connect first, so later connect signals do not reach
        // it again.
        SocketController.RemoveHandle("local_connect", EndConnect);
        if (data["state"].ToString() == "True")
        {
            Debuger.Log("1111");
        }
        else
        {
            Debuger.Log("2222");
        }
    }

    private void GetServers()
    {
        JsonData json = new JsonData();
        UserVO.uid = 1;
        UserVO.openid = "123";
        json["uid"] = "123";
        json["openid"] = "123";
        json["channelid"] = "0";
        json["sessionkey"] = "sessionkey";
        SocketController.api("World.servers", json, this.OnServers, true);
    }

    private void OnServers(JsonData data)
    {
        UserVO.dsessionkey = (string)data["dsessionkey"];
        UserVO.openid = (string)data["openid"];
        UserVO.zoneid = UserVO.lastzone = (string)data["lastzone"];
        GameVO.servers = data["servers"];
        // curServer is the first listed server and supplies the ip and port used in onEnterZone.
        this.curServer = GameVO.servers[0];
        this.EnterZone("0");
    }
    private void EnterZone(string zoneid)
    {
        JsonData json = new JsonData();
        UserVO.openid = "123";
        UserVO.zoneid = zoneid;
        UserVO.channelid = "0";
        SocketController.ensureHost(GameVO.WorldIP, GameVO.WorldPort);
        SocketController.api("World.enterZone", json, this.onEnterZone, true);
    }
    private void onEnterZone(JsonData p)
    {
        GameVO.status = GameVO.GameStatus.OutGame;
        UserVO.uid = int.Parse(p["uid"].ToString());
        GameVO.IP = curServer["ip"].ToString();
        GameVO.Port = int.Parse(this.curServer["port"].ToString());
        SocketController.connectGame(this.OnConnectGameServer);
    }

    private void OnConnectGameServer(JsonData data)
    {
        SocketController.RemoveHandle("local_connect", this.OnConnectGameServer);
        if (data["state"].ToString() == "True")
        {
            this.loginGame();
        }
    }

    private void loginGame()
    {
        Debuger.Log("lllllllllll");
    }

    private void onLogin(JsonData p)
    {
    }

    public void onClick()
    {
        this.GetServers();
    }
    
}
