/*
 * Signal names as string constants. The local_ ones are system signals for connection events,
 * while the node_ and msg_ ones are pass-through signals. test.cs passes local_connect as a
 * literal when removing its connect handlers.
 */
namespace Server
{
    public static class PreDefineSig
    {
        //系统信号
        public const string SIG_CONNECT = "local_connect";

        public const string SIG_DISCONNECT = "local_disconnect";

        public const string SIG_TIMEOUT = "local_timeout";

        public const string SIG_NOTCONNECT = "local_notconnect";

        //透传信号
        public const string TOSIG_NODE_ENTER = "node_enter";

        public const string TOSIG_NODE_GETUSERDATA = "node_getuserdata";

        public const string TOSIG_NODE_SENDUSERDATA = "node_senduserdata";

        public const string TOSIG_NODE_LEAVE = "node_leave";

        public const string SIG_GLOBAL_MESSAGE = "msg_global";

        public const string SIG_USERS_MESSAGE = "msg_user";
    }
}
