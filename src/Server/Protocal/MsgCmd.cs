/*
 * Integer command codes carried under message key "0". SocketServer.CmdDispatcher handles only
 * four of them. CMD_SEND (8) marks an API reply. CMD_NET_CONNECT, CMD_NET_DISCONNECT and
 * CMD_NET_ERROR are the codes NetChannel also builds locally from socket state events. Values are
 * written in a mix of decimal and hex.
 */
namespace Server.Protocal
{
    public class MsgCmd
    {
        public const int CMD_AUTO_ENTER_ROOM = 2;
        public const int CMD_BO_GLOBAL = 4;
        public const int CMD_BO_NODE = 5;
        public const int CMD_CHANGE_LINE = 0x12;
        public const int CMD_CHANGE_ROOM = 3;
        public const int CMD_COMMONAPI = 0x35;
        public const int CMD_ENTER_NODE = 0x1a;
        public const int CMD_GET_CUSTOM_DATA = 0x15;
        public const int CMD_GET_CUSTOM_DATAS = 0x18;
        public const int CMD_GET_GAME = 12;
        public const int CMD_GET_NODE = 14;
        public const int CMD_GET_NODE_USERS = 0x7c;
        public const int CMD_GET_SERVER = 13;
        public const int CMD_GET_USERINFO = 6;
        public const int CMD_GET_USERSINFO = 7;
        public const int CMD_INFORM = 9;
        public const int CMD_LOGIN = 1;
        /// <summary>
        /// These three codes sit apart from the rest, which run from 0 to 0x35 plus 0x7c, so
        /// locally built events cannot collide with them.
        /// </summary>
        public const int CMD_NET_CONNECT = 0x3e9;
        public const int CMD_NET_DISCONNECT = 0x3ea;
        public const int CMD_NET_ERROR = 0x3eb;
        public const int CMD_NOTICE_CHANGEROOM_SUC = 0x19;
        public const int CMD_NULL = 0;
        public const int CMD_RESPONSE_USERESINFO = 20;
        public const int CMD_RESPONSE_USERINFO = 0x13;
        public const int CMD_SEND = 8;
        public const int CMD_SEND_MULTI = 0x11;
        public const int CMD_SET_CUSTOM_DATA = 0x16;
        public const int CMD_SET_CUSTOM_DATAS = 0x17;
        public const int CMD_SET_NODE = 15;
        public const int CMD_SET_PSEUDO_NODE = 0x10;
        public const int CMD_USER_ENRER = 10;
        public const int CMD_USER_LEAVE = 11;
    }
}
