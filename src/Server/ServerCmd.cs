/*
 * Builds and queues request packets. Each call first checks the connection and otherwise returns.
 * It then clears and refills the static msg with fixed header fields, encrypts the API name and
 * the JSON arguments with MsgCoder.sectionKey, and signals the start of a request unless the
 * arguments contain "no_callback". Last it frames the JSON and enqueues the bytes on
 * channel.outMessages. The bytes are taken before the call returns, so msg holds nothing between
 * calls.
 */
using DebugTools;
using LitJson;
using Server.Net;
using Server.Protocal;
using System.Text;
namespace Server
{
    namespace API
    {
        public class ServerCmd
        {
            public delegate void SendNoConnect();
            static JsonData msg = new JsonData();

            /// <summary>
            /// When the channel is not connected, SendEnd stops any running timer and
            /// SendNoConnection is raised, and then false is returned.
            /// </summary>
            static private bool CheckConnect(NetChannel channel)
            {

                if (!channel.connect.connected)
                {
                    NetDispatcher.SendEnd();
                    NetDispatcher.SendNoConnection();
                }
                return channel.connect.connected;
            }

            /// <summary>
            /// The frame is an int 10, then the body length, then the UTF-8 JSON body, and len + 8
            /// leaves room for the two ints. The length counts bytes, not characters, so "é" counts
            /// as 2.
            /// </summary>
            public static byte[] GetByteArray(JsonData data)
            {
                int len = Encoding.UTF8.GetBytes(data.ToJson()).Length;
                ByteBuffer buffer = ByteBuffer.Allocate(len + 8);
                buffer.WriteInt(10);
                buffer.WriteInt(len);
                buffer.WriteBytes(Encoding.UTF8.GetBytes(data.ToJson()));
                return buffer.ToArray();
            }

            public static void CommonAPI(NetChannel channel, string api, JsonData args)
            {
                if (!CheckConnect(channel))
                {
                    return;
                }
                msg.Clear();
                msg["0"] = 53;
                msg["1"] = 0;
                msg["2"] = 0;
                msg["api"] = MsgCoder.encrypt(api, MsgCoder.sectionKey);
                msg["parms"] = MsgCoder.encrypt(args.ToJson(), MsgCoder.sectionKey);;
                // Without this key a timeout is armed. The key is still sent inside the encrypted
                // parms.
                if (!args.Keys.Contains("no_callback"))
                {
                    NetDispatcher.SendBegin();
                }
                channel.outMessages.Enqueue(GetByteArray(msg));
            }

            /// <summary>
            /// Same as CommonAPI but adds an unencrypted "gameid" field.
            /// </summary>
            public static void GameAPI(NetChannel channel, string api, JsonData args, string gid)
            {
                if (!CheckConnect(channel))
                {
                    return;
                }
                msg.Clear();
                msg["0"] = 53;
                msg["1"] = 0;
                msg["2"] = 0;
                msg["gameid"] = gid;
                msg["api"] = MsgCoder.encrypt(api, MsgCoder.sectionKey);
                msg["parms"] = MsgCoder.encrypt(args.ToJson(), MsgCoder.sectionKey);
                if (!args.Keys.Contains("no_callback"))
                {
                    NetDispatcher.SendBegin();
                }
                channel.outMessages.Enqueue(GetByteArray(msg));
            }
        }
    }
}
