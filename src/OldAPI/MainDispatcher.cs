/*
 * Routes incoming AMF messages. CmdDispatcher reads the command number in field 0: server API
 * messages go to APIDispatcher, and the others are logged to OutputString or passed to
 * NetDispatcher or MapAPIDispatcher. APIDispatcher decodes the payload into a signal name and JSON
 * content. Signals reported by dynamicSig are replies matched to callbacks that TestAPI
 * registered, while fixed signals go to MapAPIDispatcher handlers, the two message events or log
 * lines.
 */
using DebugTools;
using FluorineFx;
using FluorineFx.AMF3;
using LitJson;
using Server.API;
using Server.Protocal;
using System;

namespace OldAPI
{
    public class MainDispatcher
    {
        /// <summary>
        /// Fixed signal codes matched against the decoded name in APIDispatcher; GlobalMsg sends
        /// SIG_GLOBAL_MSG and SIG_USERS_MSG, and TestAPI.EnterNode sends SIG_ENTER_ROOM.
        /// </summary>
        public const int SIG_NULL = 0;
        public const int SIG_ENTER_ROOM = 1;
        public const int SIG_LEAVE_ROOM = 2;
        public const int SIG_GLOBAL_MSG = 3;
        public const int SIG_USERS_MSG = 4;
        public const int SIG_NODE_SYNCTIME = 5;
        public const int SIG_NODE_ENTER = 6;
        public const int SIG_NODE_GETUSERDATA = 7;
        public const int SIG_NODE_SENDUSERDATA = 8;
        public const int TOSIG_NODE_ENTER = 9;
        public const int TOSIG_NODE_GETUSERDATA = 10;
        public const int TOSIG_NODE_SENDUSERDATA = 11;
        public const int SIG_LOGIN = 12;
        public const int SIG_LOGOUT = 13;
        
        static public MainDispatcher instance = null;
        
        public delegate void MessageHandler(int key, JsonData data);
        /// <summary>
        /// Subscribers receive the inner key and data unpacked from a message built by
        /// GlobalMsg.SendGlobalMessage; EvUsersMessage does the same for SendUsersMessage.
        /// </summary>
        static public event MessageHandler EvGlobalMessage;
        static public event MessageHandler EvUsersMessage;
        
        /// <summary>
        /// Issues request signals for TestAPI; APIDispatcher treats any name for which HasSig is
        /// true as a reply.
        /// </summary>
        static public SigMaker dynamicSig = new SigMaker(100, 200);
        
        /// <summary>
        /// Pending reply callbacks keyed by the signal as text.
        /// </summary>
        static public CallbackList callbacks = new CallbackList();
        
        private MainDispatcher()
        {
        }
        
        /// <summary>
        /// Creates the single instance on first read and returns its CmdDispatcher as the message
        /// handler.
        /// </summary>
        static public Action<ASObject> Dispatcher
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainDispatcher();
                }
                return instance.CmdDispatcher;
            }
        }

        public void CmdDispatcher(ASObject asobj)
        {
            // Field 0 must hold a boxed int; the cast throws for any other type.
            int msg_cmd = (int)asobj["0"];
            switch(msg_cmd)
            {
                // Commands 8, 1, 26 and 11 first call NetDispatcher.SendEnd; the socket commands
                // 1001 and 1002, SIG_NULL and unknown commands do not.
                case 8://server发来的命令
                    NetDispatcher.SendEnd();
                    APIDispatcher(asobj);
                    break;

                case 1:
                    NetDispatcher.SendEnd();
                    OutputString.Print("Login server\n");
                    break;

                case 26:
                    NetDispatcher.SendEnd();
                    OutputString.Print("User[" + asobj["1"] + "] Enter Node\n");
                    break;

                case 11:
                    NetDispatcher.SendEnd();
                    OutputString.Print("User[" + asobj["1"] + "] Leave Room\n");
                    // Field 1 holds the leaving user's id, converted to int.
                    MapAPIDispatcher.RecvUserLeave(Convert.ToInt32(asobj["1"]));
                    break;

                case 1001://连接socket
                    OutputString.Print("connect : " + (string)asobj["1"] + "\n");
                    // Field 1 holds a JSON string, which is parsed before it is passed on.
                    NetDispatcher.Connect(JsonMapper.ToObject((string)asobj["1"]));
                    break;

                case 1002://断开socket
                    OutputString.Print("disconnect : " + (string)asobj["1"] + "\n");
                    NetDispatcher.Disconnect(JsonMapper.ToObject((string)asobj["1"]));
                    break;

                case MainDispatcher.SIG_NULL:
                    OutputString.Print("Recv Null CMD\n");
                    break;

                default:
                    OutputString.Print("unknow msg\n");
                    break;
            }
        }

        private void APIDispatcher(ASObject asobj)
        {
            //service dispatcher
            ASObject content_asobj = MsgCoder.FromByteArray((ByteArray)asobj["1"]);
            // The decoded payload has a name holding the signal as decimal text and a content
            // field holding JSON; a non-numeric name makes Convert.ToInt32 throw.
            string sig = (string)content_asobj["name"];
            int sig_code = Convert.ToInt32(sig);

            JsonData content = JsonMapper.ToObject((string)content_asobj["content"]);

            if (dynamicSig.HasSig(sig_code))
            {
                // The callback is removed before it runs, so a registered signal fires at most
                // once; the name must equal exactly the text TestAPI stored.
                Action<JsonData> callback = callbacks.Get(sig);
                callbacks.Del(sig);
                if (callback != null)
                {
                    callback(content);
                }
            }
            else
            {
                switch(sig_code)
                {
                    case MainDispatcher.TOSIG_NODE_GETUSERDATA:
                        MapAPIDispatcher.RecvGetAllUserState((JsonData)content);
                        break;
                        
                    case MainDispatcher.TOSIG_NODE_SENDUSERDATA:
                        MapAPIDispatcher.RecvBroadcastPDU((JsonData)content);
                        break;

                    case MainDispatcher.TOSIG_NODE_ENTER:
                        MapAPIDispatcher.RecvEnterNode((JsonData)content);
                        break;

                    case MainDispatcher.SIG_NODE_GETUSERDATA:
                        MapAPIDispatcher.RetGetAllUserState((JsonData)content);
                        break;

                    case MainDispatcher.SIG_NODE_SENDUSERDATA:
                        MapAPIDispatcher.RetBroadcastPDU((JsonData)content);
                        break;

                    case MainDispatcher.SIG_NODE_ENTER:
                        MapAPIDispatcher.RetEnterNode((JsonData)content);
                        break;

                    case MainDispatcher.SIG_NODE_SYNCTIME:
                        MapAPIDispatcher.RetSyncServerTime((JsonData)content);
                        break;

                    case MainDispatcher.SIG_GLOBAL_MSG:
                        // Content is parsed again, and its data field is itself a JSON string
                        // holding key and data, the nesting GlobalMsg builds.
                        JsonData oContent = JsonMapper.ToObject((string)content_asobj["content"]);
                        JsonData data = JsonMapper.ToObject((string)oContent["data"]);
                        if (EvGlobalMessage != null)
                            EvGlobalMessage((int)data["key"], data["data"]);
                        break;

                    case MainDispatcher.SIG_USERS_MSG:
                        JsonData oContentA = JsonMapper.ToObject((string)content_asobj["content"]);
                        JsonData dataA = JsonMapper.ToObject((string)oContentA["data"]);
                        if (EvUsersMessage != null)
                            EvUsersMessage((int)dataA["key"], dataA["data"]);
                        break;

                    case MainDispatcher.SIG_ENTER_ROOM:
                        OutputString.Print("enter room : " + content_asobj["content"] + "\n");
                        break;

                    case MainDispatcher.SIG_LEAVE_ROOM:
                        OutputString.Print("leave room : " + content_asobj["content"] + "\n");
                        break;

                    case MainDispatcher.SIG_LOGIN:
                        OutputString.Print("login  : " + content_asobj["content"] + "\n");
                        break;

                    case MainDispatcher.SIG_LOGOUT:
                        OutputString.Print("Logout : " + content_asobj["content"] + "\n");
                        break;

                    default:
                        // Any other signal, including a number that dynamicSig does not report, is
                        // only logged.
                        OutputString.Print("Not handled API[" + sig_code + "] called!\n");
                        break;
                }
            }
        }
    }
}
