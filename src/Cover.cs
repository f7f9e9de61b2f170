/*
 * Drives the login screen from startup to the main scene as a chain of callbacks. Start prepares
 * sound, frame rate and the SDK; initCover, once LogoScript.isOk holds, connects to the world
 * server, whose World.version reply either stops at an update prompt or starts the SDK login. The
 * SDK login leads to verification, the server list, zone entry, a game-server connection and
 * Main.test, whose reply may show a notice before Scene_MainCopy loads. State passes between steps
 * through the static GameVO and UserVO fields and through status, canLogin and curServer, each set
 * by one step and read by a later one.
 */
using com.telterex.modui;
using DebugTools;
using FluorineFx;
using LitJson;
using Server;
using Server.API;
using Server.Net;
using Server.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using UI.Common2;
using UI.Mail;
using UnityEngine;
using UnityEngine.UI;

public class Cover : MonoBehaviour
{
    /// <summary>
    /// Start object: initCover returns early while it is inactive, and onVersion hides its
    /// MeshRenderer once login begins.
    /// </summary>
    public GameObject starGame;
    public GameObject logoMovie;
    public GameObject bgObj;
    public Text versionTxt;
    /// <summary>
    /// Entry of GameVO.servers picked in OnServers; onEnterZone reads its ip and port from it, so
    /// OnServers must run first.
    /// </summary>
    JsonData curServer;
    /// <summary>
    /// startLogin only tells EndConnect apart from every other value; in this class only NotConnect
    /// and EndConnect are ever assigned.
    /// </summary>
    private CoverStatus status;
    /// <summary>
    /// Set by onVersion; after that, a repeated startLogin calls the SDK Init again instead of
    /// reconnecting.
    /// </summary>
    private bool canLogin;
	
	void Start ()
	{
        Debuger.EnableLog=false;
        // The background-sound prefab is instantiated before the SoundManage.single checks below;
        // a missing prefab is skipped.
        GameObject sbg = (GameObject)Resources.Load("prefab/GloableSoundBG");
        if (sbg)
        {
            GameObject.Instantiate(sbg);
        }
		if(SoundManage.single)
        {
			SoundManage.single.loadLogonBG();
		}
		if(SoundManage.single)
        {
			SoundManage.single.LoadSound(SoundManage.NAME_BG_OS1);
		}
        Application.targetFrameRate = 40;
        Application.runInBackground = true;
        VelvaRaSDK.Instance.initSDK(null);
    }
	
   public void logoPlayComplete()
    {
		if(SoundManage.single)
        {
		  SoundManage.single.PlayLogonBGSound();
		}
        logoMovie.SetActive(true);
        bgObj.SetActive(true);
    }

    public void playLogoSound()
    {
        Debug.Log("SoundManage.singleSoundManage.singleSoundManage.single:" + SoundManage.single);
        if (SoundManage.single)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_BG_LOGO);
    }

   public void initCover()
    {
		LogoScript.isInit = true;
		SocketController.Reset();
        // Clicks are ignored while the start object is inactive, but the socket reset above has
        // already run.
        if (!starGame.GetComponent<MeshRenderer>().gameObject.activeSelf)
        {
            return;
        }
		if(SoundManage.single)
        {
		SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
        Debug.Log("initCover");
        if (!LogoScript.isOk)
        {
            StartCoroutine("checkUpdate");
        }
        else
        {
            startLogin();
        }
    }

    /// <summary>
    /// Shows the loading indicator and polls LogoScript.isOk once per frame, so login starts on the
    /// first frame after it becomes true.
    /// </summary>
    IEnumerator checkUpdate()
    {
		SocketController.showLoading();
        while (!LogoScript.isOk)
        {
            yield return null;
        }
        startLogin();
    }

    private void startLogin()
    {
        Debug.Log("startLogin:" + status);
        // Any status other than EndConnect, including a failed earlier attempt, opens a new world
        // connection; once connected, login goes on only after onVersion has set canLogin.
        if (status != CoverStatus.EndConnect)
        {
            SocketController.connectWorld(OnConnectWorldServer);
        }
        else if (canLogin)
        {
            GameVO.isdk.Init();
        }
    }

    public void OnConnectWorldServer(JsonData data)
    {
        versionTxt.text = "v." + Application.version;
        Debug.Log("OnConnectWorldServer");
        Debug.Log("###########OnConnectWorldServer#############" + SocketServer.getCurIP() + ":" + SocketServer.getCurPort() + " state:" + data["state"].ToString());
        // Removing the handler keeps this callback from running again on a later local_connect
        // event.
        SocketController.RemoveHandle("local_connect", OnConnectWorldServer);
        // LitJson renders a boolean true as the string True, which is what this comparison
        // expects.
        if (data["state"].ToString() == "True")
        {
            Debug.Log("connect success");
            status = CoverStatus.EndConnect;
            JsonData da = new JsonData();
            SocketController.api("World.version", da, onVersion,false);
        }
        else
        {
            Debug.Log("connect failed");
            // NotConnect lets the next initCover try to connect again.
            status = CoverStatus.NotConnect;
        }
    }

    #region 网络块  
    public void onVersion(JsonData data)
    {
        Language.Init();
        // A missing or non-string version or updateHost lands in the catch and leaves version
        // empty, which skips both version comparisons below.
        try
        {
            GameVO.version = (string)data["version"];
            GameVO.updateHost = (string)data["updateHost"];
        }
        catch (Exception)
        {
            Debug.Log("Version Exception:" + GameVO.updateHost);
            GameVO.version = string.Empty;
        }

        Debug.Log("登录成功:" + GameVO.updateHost);
        Debug.Log(GameVO.version.ToString().Equals(Application.version) + ",Application.version:" + Application.version + ",version:" + GameVO.version);
        if (GameVO.version.ToString() != string.Empty && !GameVO.version.ToString().Equals(Application.version))
        {
            // Versions compare as floats: server 1.3 against app 1.2 shows the update prompt, and
            // returning here leaves onSDKLogin unregistered, so login stops at the prompt.
            if (float.Parse(GameVO.version.ToString()) > float.Parse(Application.version))
            {
                Debug.Log("请更新版本");
                TipPanel.showTip(Language.Get("Cover.1"), updateVersion, true);
                return;
            }
			else if(GameVO.zoneid != 3 && float.Parse(GameVO.version.ToString()) < float.Parse(Application.version)){
				    GameVO.WorldPort = GameVO.WorldPortT;
				GameVO.zoneManuaid = GameVO.zoneManuaidT;
				GameVO.curStatus = false;
			}
        }
        // Forum settings are optional; when forumicon is present, forumurl and forumversion are
        // read too.
        if (((IDictionary)data).Contains("forumicon"))
        {
            ForumIco.URL_ICO_LOAD = (string)data["forumicon"];
            ForumIco.URL_BTN_CLICK = (string)data["forumurl"];
            ForumIco.VERSION = (string)data["forumversion"];
        }
        GameCenterManager.localUserAuthenticate(null);
        starGame.GetComponent<MeshRenderer>().enabled = false;
        // The login handler is registered before Init so the SDK result reaches onSDKLogin.
        GameVO.isdk.addOnLogin(onSDKLogin);
        GameVO.isdk.Init();
        canLogin = true;

        // These localized texts replace the defaults in PushMessage: one action message and nine
        // messages from keys PushMessage.2 to PushMessage.10.
        PushMessage.messageInfoAction = Language.Get("PushMessage.1");
        PushMessage.messageInfoThreeDay = new string[] { 
         Language.Get("PushMessage.2"), Language.Get("PushMessage.3"), Language.Get("PushMessage.4"), 
         Language.Get("PushMessage.5"), Language.Get("PushMessage.6"), Language.Get("PushMessage.7"), 
         Language.Get("PushMessage.8"), Language.Get("PushMessage.9"), Language.Get("PushMessage.10")
        };

        Func.propertyNameStr = new string[]
		{
			Language.Get("Func.1"), Language.Get("Func.2"), Language.Get("Func.3"), Language.Get("Func.4"), Language.Get("Func.5"), 
            Language.Get("Func.6"), Language.Get("Func.7"), Language.Get("Func.8")
		};
    }

    public void onSDKLogin(JsonData data)
    {
        try
        {
            Debug.Log("onSDKLogin:" + data.ToJson());
            // Any exception here, such as one from a missing key, is logged and shown in a tip,
            // and verification is not started.
            UserVO.openid = data["uid"].ToString();
            UserVO.sessionkey = data["sessionkey"].ToString();
            GameVO.isdk.Verify(GetServers);

        }
        catch (Exception e)
        {
            Debug.Log("onSDKLogin-Exception:" + e.ToString());
            TipPanel.showTip(e.ToString());
        }
    }

    public enum CoverStatus
    {
        NotConnect,
        Connecting,
        EndConnect,
        Logining,
        LoginEnd
    }

    public void useIMEILogin()
    {

    }

    private void GetServers(JsonData data)
    {
        Debug.Log("GetServers:" + data.ToJson());
        // The verified openid and sessionkey overwrite the ones stored by onSDKLogin before the
        // server list is requested.
        UserVO.openid = data["openid"].ToString();
        UserVO.sessionkey = data["sessionkey"].ToString();
        JsonData da = new JsonData();
        SocketController.ensureHost(GameVO.WorldIP, GameVO.WorldPort);
        SocketController.api("World.servers", da, OnServers, true);
    }

    private void OnServers(JsonData data)
    {
        UserVO.dsessionkey = (string)data["dsessionkey"];
        UserVO.openid = (string)data["openid"];
        // Both zoneid and lastzone take the server's last zone, but the server used below is
        // chosen by GameVO.zoneManuaid, and EnterZone then overwrites zoneid with that server's
        // id.
        UserVO.zoneid = UserVO.lastzone = (string)data["lastzone"];
        GameVO.servers = data["servers"];
        curServer = GameVO.servers[GameVO.zoneManuaid];
        EnterZone(curServer["id"].ToString());
    }

    private void EnterZone(string zoneid)
    {
        JsonData da = new JsonData();
        // The request body is empty; the zone and the SDK channel are stored in UserVO before the
        // call.
        UserVO.zoneid = zoneid;
		UserVO.channelid = GameVO.isdk.getChannelID();
        SocketController.ensureHost(GameVO.WorldIP, GameVO.WorldPort);
        SocketController.api("World.enterZone", da, onEnterZone);
    }

    private void onEnterZone(JsonData p)
    {
        GameVO.status = GameVO.GameStatus.OutGame;
        UserVO.uid = int.Parse(p["uid"].ToString());
        // The game server address comes from curServer, chosen in OnServers, so zone entry must
        // follow the server list.
        GameVO.IP = curServer["ip"].ToString();
        GameVO.Port = int.Parse(curServer["port"].ToString());
        SocketController.connectGame(OnConnectGameServer);
    }

    private void OnConnectGameServer(JsonData data)
    {
        Debug.Log("OnConnectGameServer");
        SocketController.RemoveHandle("local_connect", OnConnectGameServer);
        loginGame();
    }

    private void loginGame()
    {
        Debug.Log("登录游戏:" + Application.version);
        // Device details form the payload of Main.test, whose reply goes to onLogin.
        DeviceInfo hardware = new DeviceInfo();
        JsonData da = new JsonData();
        da["deviceid"] = hardware.deviceid;
        da["SystemHardward"] = hardware.SystemHardward;
        da["SystemSoftware"] = hardware.SystemSoftware;
        da["resolution"] = hardware.resolution;
        da["network"] = hardware.network;
        da["TelcomOper"] = hardware.TelcomOper;
        SocketController.api("Main.test", da, onLogin);
    }

    private void onLogin(JsonData p)
    {
        Debug.Log("onLogin*************************"+((IDictionary)p).Contains("fisrtEveryTime"));
        // The presence of fisrtEveryTime alone stores on in PlayerPrefs; its value is not read.
        if (((IDictionary)p).Contains("fisrtEveryTime"))
        {
            PlayerPrefs.SetString("fisrtEveryTime", "on");
        }
		// A notice is shown only when noticeIsShow is 1 and noticeInfo is non-empty; the SDK
		// display is then turned off and startLoad is handed to NoticeTip as the next step.
		// Otherwise loading starts at once.
		if (p["noticeIsShow"] != null && (int)p["noticeIsShow"] == 1 && (string)p["noticeInfo"] != null && (string)p["noticeInfo"] != string.Empty)
		{
            GameVO.isdk.setShow(false);
            string notice = (string)p["noticeInfo"];
            NoticeTip.showTip(notice,GameObject.Find("CanvasLogin"),startLoad);
		}
		else
		{
			startLoad();
		}
    }

    void updateVersion()
    {
        // Reached from the update prompt: the socket is closed, the update host URL is opened and
        // the app quits.
        SocketController.Close();
        Application.OpenURL(GameVO.updateHost);
        Application.Quit();
    }

    void startLoad()
    {
        // A TimerGlobal instance is created if the prefab exists, then Scene_MainCopy loads
        // asynchronously with playMovie as its completion callback.
        GameObject global = (GameObject)Resources.Load("prefab/TimerGlobal");
        if (global)
        {
            GameObject o = GameObject.Instantiate(global);
        }
        LoadManager.LoadLevelAsync("Scene_MainCopy",playMovie);
    }

    void playMovie()
    {
        GameVO.isdk.cleanObj();        
        // The intro movie plays only when teachID is zero or less; input can cancel it, and
        // Edge.Instance.startDelay is called afterwards.
        if (DataPort.user.data.teachID <= 0)
        {
            Handheld.PlayFullScreenMovie("movie.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
            Edge.Instance.startDelay();
        }
    }

    #endregion
	
	void OnDestroy()
    {
    }
}
