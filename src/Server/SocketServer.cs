/*
 * Static facade over the single NetChannel. Init creates a persistent "<Net>" GameObject with
 * NetMessageDispatcher and subscribes the message, timeout and no-connection handlers. Call stamps
 * each request with a sig, stores its callback under that sig and sends it; replies with command 8
 * go through CmdDispatcher to APIDispatcher. Timeouts and connection errors reconnect and replay
 * the last stored call until the retry budget runs out, then raise "local_timeout" or
 * "local_notconnect".
 */
using LitJson;
using Server.API;
using Server.Components;
using Server.Net;
using Server.Protocal;
using Server.Tools;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Server
{
    /// <summary>
    /// Remembers the latest replayable call so ReCallAPI can resend it after a reconnect. isClean
    /// is true when nothing is waiting to be replayed.
    /// </summary>
    internal class APICMD
    {
        public System.Action<LitJson.JsonData> callback;
        public bool isClean = true;
        public string api;
        public LitJson.JsonData args;
        public string sig;

        public void clear()
        {
            this.api = null;
            this.callback = null;
            this.args = null;
            this.isClean = true;
        }

        public void put(string _api, LitJson.JsonData _args, System.Action<LitJson.JsonData> _callback, string _sig)
        {
            this.api = _api;
            this.callback = _callback;
            this.args = _args;
            this.isClean = false;
            this.sig = _sig;
        }
    }

    /// <summary>
    /// Handler list for one signal name in SocketServer.handlers. Duplicates are allowed, so adding
    /// the same delegate twice makes it run twice per Invoke.
    /// </summary>
    internal class EventHandlerObject
    {
        public event System.Action<LitJson.JsonData> EvActionHandler;

        public EventHandlerObject(System.Action<LitJson.JsonData> callback)
        {
            this.EvActionHandler += callback;
        }

        public void Add(System.Action<LitJson.JsonData> callback)
        {
            this.EvActionHandler += callback;
        }

        /// <summary>
        /// A null payload is dropped without calling anyone. Connect's direct callback(null) does
        /// not go through this method.
        /// </summary>
        public void Invoke(LitJson.JsonData jsondata)
        {
            if ((this.EvActionHandler != null) && (jsondata != null))
            {
                this.EvActionHandler(jsondata);
            }
        }

        public int Length
        {
            get
            {
                if (this.EvActionHandler == null)
                {
                    return 0;
                }
                return this.EvActionHandler.GetInvocationList().Length;
            }
        }

        public void Remove(System.Action<LitJson.JsonData> callback)
        {
            this.EvActionHandler -= callback;
        }

        /// <summary>
        /// Removes each delegate through the event's remove accessor, found by reflection, which
        /// leaves EvActionHandler null.
        /// </summary>
        public void RemoveAll()
        {
            if (this.EvActionHandler == null)
            {
                return;
            }
            System.Delegate[] invocationList = this.EvActionHandler.GetInvocationList();
            foreach (System.Delegate delegate2 in invocationList)
            {
                typeof(Server.EventHandlerObject).GetEvent("EvActionHandler").RemoveEventHandler(this, delegate2);
            }
        }
    }

    public static class SocketServer
    {
        /// <summary>
        /// Reconnect attempts since the last reply or ensureHost. ReConnect increments it, and the
        /// give-up checks compare it with tryingTimes - 1.
        /// </summary>
        private static int curTryingTimes = 0;
        /// <summary>
        /// Name of the last API passed to Call. The timeout and not-connected handlers read it to
        /// exempt certain APIs.
        /// </summary>
        private static string currentCallingAPI = string.Empty;
        private static bool isCalling = false;
        private static bool isInit = false;
        private static APICMD currentAPI = new APICMD();
        private static bool changed = false;
        /// <summary>
        /// One-shot reply callbacks keyed by request sig. APIDispatcher removes each entry after
        /// running it.
        /// </summary>
        private static Dictionary<string, System.Action<LitJson.JsonData>> callbacks = new Dictionary<string, System.Action<LitJson.JsonData>>();
        /// <summary>
        /// Endpoint the facade wants to be on. Call compares it with the socket's endpoint to
        /// decide whether to reconnect first.
        /// </summary>
        private static string curIP;
        private static int curPort;
        private static IAPIFlow apiFlow = null;
        private static NetMessageDispatcher messageloop = null;
        /// <summary>
        /// Named handler lists, such as "local_connect" and "local_timeout", plus sigs of
        /// server-pushed messages.
        /// </summary>
        private static Dictionary<string, Server.EventHandlerObject> handlers = new Dictionary<string, Server.EventHandlerObject>();
        /// <summary>
        /// With a value of 3, the give-up branch starts once curTryingTimes reaches 2, that is,
        /// after two reconnect attempts.
        /// </summary>
        private static int tryingTimes = 3;
        private const string NET_OBJ_NAME = "<Net>";

        /// <summary>
        /// Appends to an existing list, so calling this twice with one delegate registers it twice.
        /// </summary>
        public static void AddHandle(string sig, System.Action<LitJson.JsonData> callback)
        {
            if (handlers.ContainsKey(sig))
            {
                handlers[sig].Add(callback);
            }
            else
            {
                handlers.Add(sig, new Server.EventHandlerObject(callback));
            }
        }

        /// <summary>
        /// Removing first means a delegate already present once ends up present exactly once.
        /// </summary>
        public static void AddHandleOnce(string sig, System.Action<LitJson.JsonData> callback)
        {
            if (handlers.ContainsKey(sig))
            {
                handlers[sig].Remove(callback);
                handlers[sig].Add(callback);
            }
            else
            {
                handlers.Add(sig, new Server.EventHandlerObject(callback));
            }
        }

        /// <summary>
        /// Any reply counts as success: the loading indicator is hidden and the retry counter is
        /// reset before the sig is examined.
        /// </summary>
        private static void APIDispatcher(LitJson.JsonData asobj)
        {
            SocketController.hideLoading();
            isCalling = false;
            curTryingTimes = 0;
            LitJson.JsonData data = asobj["1"];
            TimerUtil.APICallTimeEnd(data);
            // The reply's sig is read from key "SIG", while Call writes the request's sig under
            // lowercase "sig".
            string sig = (string) asobj["SIG"];
            Debuger.Log("API Return:" + data.ToJson());
            // An installed apiFlow can veto a reply by returning false from before; then no
            // callback or handler runs.
            if ((apiFlow == null) || apiFlow.before(data))
            {
                // Sigs minted by SigMaker.SigTime identify a pending request. Its callback runs
                // once and is discarded, and currentAPI is cleared so a later reconnect does not
                // resend a call that was already answered. Any other sig is used as a handler
                // name.
                if (SigMaker.IsSigTime(sig))
                {
                    if (callbacks.ContainsKey(sig))
                    {
                        callbacks[sig](data);
                        callbacks.Remove(sig);
                        if (currentAPI.sig == sig)
                        {
                            currentAPI.clear();
                        }
                    }
                }
                else
                {
                    Invoke(sig, data);
                }
            }
        }

        /// <summary>
        /// The callback and the replay entry are recorded before the endpoint check. A call
        /// deferred by a reconnect is therefore resent by onReconnect with the same args and sig.
        /// </summary>
        public static void Call(string api, LitJson.JsonData args, System.Action<LitJson.JsonData> callback)
        {
            // These two APIs never show the loading indicator and are never stored for replay. The
            // retry handlers also exempt them from the give-up events.
            if ((!api.Equals("Main.socket_hold_link") && !api.Equals("ItemBuy.actionAddAuto")) && (callback != null))
            {
                SocketController.showLoading();
            }
            currentCallingAPI = api;
            string item = SigMaker.SigTime();
            // A non-empty sig supplied by the caller is kept; otherwise a fresh time sig is
            // written into args. A replayed args object therefore reuses its first sig.
            if (!((System.Collections.IDictionary) args).Contains("sig") || ((string) args["sig"]).Equals(string.Empty))
            {
                args["sig"] = item;
            }
            item = (string) args["sig"];
            if (callback == null)
            {
                // Calls without a callback are flagged in args, and no callbacks entry is made for
                // their sig.
                args["no_callback"] = 1;
            }
            if (callback != null)
            {
                callbacks[item] = callback;
            }
            if (!api.Equals("Main.socket_hold_link") && !api.Equals("ItemBuy.actionAddAuto"))
            {
                currentAPI.put(api, args, callback, item);
            }
            // If the socket is on a different endpoint than curIP:curPort, nothing is sent now;
            // ReConnect connects and onReconnect replays currentAPI. For the two exempt APIs,
            // whatever currentAPI already held is replayed instead of this call.
            if ((NetChannels.link.connect.curIP != curIP) || (NetChannels.link.connect.curPort != curPort))
            {
                Debuger.Log(string.Concat(new object[] { "####20151024####SocketServer.api 重新连接", NetChannels.link.connect.curIP, curIP, api }));
                ReConnect(SocketServer.onReconnect);
                return;
            }
            isCalling = true;
            ServerAPI.Call(NetChannels.link, api, args);
            TimerUtil.APICallTimeBegin();
            if (NetChannels.link.connect.connected)
            {
                Debuger.Log("API CALL:" + api + ":" + args.ToJson());
            }
        }

        /// <summary>
        /// Sets the target endpoint without connecting, so the next Call sees the mismatch and
        /// reconnects. Clearing currentAPI also drops any pending replay.
        /// </summary>
        public static void ensureHost(string ip, int port)
        {
            curTryingTimes = 0;
            curIP = ip;
            curPort = port;
            currentAPI.clear();
        }

        public static string getCurIP()
        {
            return curIP;
        }

        /// <summary>
        /// Returns api followed directly by sig, or an empty string when nothing is stored.
        /// </summary>
        public static string getCurrentAPI()
        {
            if (currentAPI.api == null)
            {
                return string.Empty;
            }
            return (currentAPI.api + currentAPI.sig);
        }

        public static int getCurPort()
        {
            return curPort;
        }

        public static int GetLength(string sig)
        {
            if (handlers.ContainsKey(sig))
            {
                return handlers[sig].Length;
            }
            return 0;
        }

        /// <summary>
        /// Guarded by isInit, so repeated calls do nothing. UnInit reverses each subscription.
        /// </summary>
        public static void Init()
        {
            if (!isInit)
            {
                GameObject target = new GameObject("<Net>");
                messageloop = target.AddComponent<NetMessageDispatcher>();
                messageloop.Init();
                UnityEngine.Object.DontDestroyOnLoad(target);
                NetChannels.link.EvDispatchMsg += SocketServer.CmdDispatcher;
                NetDispatcher.EvSendTimeout += SocketServer.TimeOutHandler;
                NetDispatcher.EvSendNoConnection += SocketServer.SendNotConnectHandler;
                isInit = true;
            }
        }

        /// <summary>
        /// The callback is removed and then re-added under "local_connect", so it stays as a single
        /// copy for later connect events. When already connected to host:port, it is called at once
        /// with null instead.
        /// </summary>
        public static void Connect(string host, int port, System.Action<LitJson.JsonData> callback)
        {
            if (callback != null)
            {
                RemoveHandle("local_connect", callback);
                AddHandle("local_connect", callback);
            }
            curIP = host;
            curPort = port;
            if (((NetChannels.link.connect.curIP == host) && (NetChannels.link.connect.curPort == port)) && connected)
            {
                if (callback != null)
                {
                    callback(null);
                }
            }
            else
            {
                // Added with AddHandle, so the loading indicator is hidden when the connect event
                // arrives.
                AddHandle("local_connect", SocketServer.OnConnect);
                SocketController.showLoading();
                NetChannels.link.connect.SocketReConnect(host, port);
                Debuger.Log((string) (">> Connect to :" + host + ":" + port));
            }
        }

        public static bool Contains(string key)
        {
            return handlers.ContainsKey(key);
        }

        public static void Disconnect()
        {
            Debuger.Log("<< client disconnected!");
            Disconnect(null);
        }

        /// <summary>
        /// The callback runs on the "local_disconnect" event and receives a {"state": ...} payload.
        /// </summary>
        public static void Disconnect(System.Action<LitJson.JsonData> callback)
        {
            Debuger.Log("<< client disconnected!");
            if (callback != null)
            {
                RemoveHandle("local_disconnect", callback);
                AddHandle("local_disconnect", callback);
            }
            NetChannels.link.connect.SocketDisconnect();
        }

        public static void Invoke(string sig, LitJson.JsonData jsondata)
        {
            if (handlers.ContainsKey(sig))
            {
                handlers[sig].Invoke(jsondata);
            }
        }

        /// <summary>
        /// Routes by the command code in key "0" and ignores every code other than these four.
        /// Local connect and disconnect events carry their payload in "1" as a JSON string, so it
        /// is parsed into an object before handlers see it.
        /// </summary>
        private static void CmdDispatcher(LitJson.JsonData asobj)
        {
            int num2 = (int) asobj["0"];
            switch (num2)
            {
                case 8:
                    NetDispatcher.SendEnd();
                    APIDispatcher(asobj);
                    return;

                case 0x3e9:
                    Invoke("local_connect", JsonMapper.ToObject(asobj["1"].ToString()));
                    return;

                case 0x3ea:
                    Invoke("local_disconnect", JsonMapper.ToObject(asobj["1"].ToString()));
                    return;

                case 0x3eb:
                    SendNotConnectHandler();
                    return;
            }
        }

        public static void OnConnect(LitJson.JsonData data)
        {
            SocketController.hideLoading();
        }

        /// <summary>
        /// Serves as the "local_connect" callback during retries. It removes itself so it runs once
        /// per reconnect, then replays the stored call.
        /// </summary>
        public static void onReconnect(LitJson.JsonData data)
        {
            Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@####20151024####SocketServer.onReconnect@@@@@@@@@@@@@@@@@@@@@@@@@" + data.ToJson());
            RemoveHandle("local_connect", SocketServer.onReconnect);
            ReCallAPI();
        }

        /// <summary>
        /// Replays through Call, so the stored args, which already contain their sig, and the
        /// callback are registered again and the endpoint check runs again.
        /// </summary>
        public static void ReCallAPI()
        {
            Debuger.Log("####20151024####SocketServer.ReCall API:" + currentAPI.api + isCalling);
            if (!currentAPI.isClean)
            {
                Debuger.Log("####11111111####SocketServer.ReCall API:" + currentAPI.api);
                Call(currentAPI.api, currentAPI.args, currentAPI.callback);
            }
        }

        /// <summary>
        /// If the socket is already connected to the target, or is still connecting, the stored
        /// call is replayed at once. Otherwise the attempt counter rises and Connect starts a new
        /// connection with the callback.
        /// </summary>
        public static void ReConnect(System.Action<LitJson.JsonData> callback)
        {
            Debuger.Log("####20151024####连接失败，第" + curTryingTimes + "次尝试重连" + curTryingTimes + "/" + tryingTimes + connected + connecting + curIP + curPort);
            if ((((NetChannels.link.connect.curIP == curIP) && (NetChannels.link.connect.curPort == curPort)) && connected) || connecting)
            {
                Debuger.Log("####20151024####SocketServer.ReConnect 连接不再连接,重新请求API");
                ReCallAPI();
            }
            else
            {
                curTryingTimes++;
                Connect(curIP, curPort, callback);
            }
        }

        /// <summary>
        /// Unlike RemoveHandle, this deletes the key, so Contains(sig) becomes false and the
        /// give-up checks stop raising that event.
        /// </summary>
        public static void RemoveAll(string sig)
        {
            if (handlers.ContainsKey(sig))
            {
                handlers[sig].RemoveAll();
                handlers.Remove(sig);
            }
        }

        public static void RemoveHandle(string sig, System.Action<LitJson.JsonData> callback)
        {
            if (handlers.ContainsKey(sig))
            {
                handlers[sig].Remove(callback);
            }
        }

        public static void Reset()
        {
            curTryingTimes = 0;
        }

        /// <summary>
        /// Retry policy shared with TimeOutHandler. While curTryingTimes &lt; tryingTimes - 1 it
        /// reconnects and replays. With a limit of 3, failures at counts 0 and 1 reconnect, and the
        /// next failure gives up. Copy.endFight never gives up. Giving up does nothing if the
        /// socket is connected or connecting, or if no "local_notconnect" key exists.
        /// </summary>
        private static void SendNotConnectHandler()
        {
            if ((curTryingTimes >= (tryingTimes - 1)) && !currentCallingAPI.Equals("Copy.endFight"))
            {
                if (!connected && !connecting)
                {
                    if (Contains("local_notconnect"))
                    {
                        SocketController.hideLoading();
                        LitJson.JsonData jsondata = new LitJson.JsonData();
                        jsondata["msg"] = "not connect";
                        // For the two background APIs, the counter is reset instead of reporting,
                        // so their next failure starts a new retry cycle.
                        if (currentCallingAPI.Equals("Main.socket_hold_link") || currentCallingAPI.Equals("ItemBuy.actionAddAuto"))
                        {
                            curTryingTimes = 0;
                        }
                        else
                        {
                            Debuger.Log("JJJJJJJJJJJJJJJJ:" + currentCallingAPI + "****" + curTryingTimes);
                            Invoke("local_notconnect", jsondata);
                        }
                    }
                }
            }
            else
            {
                ReConnect(SocketServer.onReconnect);
            }
        }

        public static void setAPIFlow(IAPIFlow fl)
        {
            apiFlow = fl;
        }

        /// <summary>
        /// Write-only, and ignored before Init because messageloop is still null.
        /// </summary>
        public static int sendLimitTime
        {
            set
            {
                if (messageloop != null)
                {
                    messageloop.timelimit = value;
                }
            }
        }

        public static bool connected
        {
            get
            {
                return NetChannels.link.connect.connected;
            }
        }

        public static bool connecting
        {
            get
            {
                return NetChannels.link.connect.connecting;
            }
        }

        /// <summary>
        /// These forward to MsgCoder's static fields, so changes affect every MsgCoder caller.
        /// </summary>
        public static bool isSecret
        {
            get
            {
                return MsgCoder.isSecret;
            }
            set
            {
                MsgCoder.isSecret = value;
            }
        }

        public static string secretKey
        {
            get
            {
                return MsgCoder.sectionKey;
            }
            set
            {
                MsgCoder.sectionKey = value;
            }
        }

        /// <summary>
        /// Follows the same retry and give-up rules as SendNotConnectHandler. It first hides
        /// loading and clears isCalling, and it reports through "local_timeout".
        /// </summary>
        private static void TimeOutHandler()
        {
            SocketController.hideLoading();
            Debuger.Log(string.Concat(new object[] { "####20151024####SocketServer.TimeOutHandler try times:", curTryingTimes, tryingTimes, " socket on:", connected }));
            isCalling = false;
            if ((curTryingTimes >= (tryingTimes - 1)) && !currentCallingAPI.Equals("Copy.endFight"))
            {
                if (!connected && !connecting)
                {
                    if (!Contains("local_timeout"))
                    {
                        return;
                    }
                    SocketController.hideLoading();
                    LitJson.JsonData jsondata = new LitJson.JsonData();
                    jsondata["msg"] = "time out";
                    if (currentCallingAPI.Equals("Main.socket_hold_link") || currentCallingAPI.Equals("ItemBuy.actionAddAuto"))
                    {
                        curTryingTimes = 0;
                    }
                    else
                    {
                        Debuger.Log("JJJJJJJJJJJJJJJJ:" + currentCallingAPI + "****" + curTryingTimes);
                        Invoke("local_timeout", jsondata);
                    }
                }
            }
            else
            {
                ReConnect(SocketServer.onReconnect);
            }
        }

        /// <summary>
        /// Finds the "&lt;Net&gt;" object by name to destroy it. Handlers, pending callbacks,
        /// currentAPI and the NetChannel are kept, so a later Init resumes with them.
        /// </summary>
        public static void UnInit()
        {
            if (isInit)
            {
                UnityEngine.Object.Destroy(GameObject.Find("<Net>"));
                NetChannels.link.EvDispatchMsg -= SocketServer.CmdDispatcher;
                NetDispatcher.EvSendTimeout -= SocketServer.TimeOutHandler;
                NetDispatcher.EvSendNoConnection -= SocketServer.SendNotConnectHandler;
                messageloop = null;
                isInit = false;
            }
        }
    }
}
