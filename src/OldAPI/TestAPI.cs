/*
 * Sends test requests to the server. Each request that expects a reply takes a fresh signal from
 * MainDispatcher.dynamicSig, writes it into the caller's JSON as sig and registers the callback
 * under the same text before the call. That order lets APIDispatcher route the reply back once.
 */
using Server.Net;
using Server.API;
using LitJson;
using Server.Tools;
using System;

namespace OldAPI
{
    public class TestAPI
    {
        public TestAPI()
        {
        }

        static public void CurVisitors(JsonData json, Action<JsonData> callback)
        {
            string uid = MainDispatcher.dynamicSig.GetSig().ToString();
            json["sig"] = uid;
            MainDispatcher.callbacks.Set(uid, callback);
            ServerAPI.Call(NetChannels.link, "TestAPI.CurVisitors", json);
        }

        static public void EnterNode(JsonData json)
        {
            // Uses the fixed SIG_ENTER_ROOM instead, so APIDispatcher only logs the reply and no
            // callback is stored.
            json["sig"] = MainDispatcher.SIG_ENTER_ROOM;
            ServerAPI.Call(NetChannels.link, "TestAPI.EnterNode", json);
        }

        static public void PrintGameNum(JsonData json, Action<JsonData> callback)
        {
            string uid = MainDispatcher.dynamicSig.GetSig().ToString();
            json["sig"] = uid;
            MainDispatcher.callbacks.Set(uid, callback);
            ServerAPI.Call(NetChannels.link, "MapAPI.PrintGameNum", json);
        }
        
        static public void NodeUserNum(JsonData json, Action<JsonData> callback)
        {
            int uid = MainDispatcher.dynamicSig.GetSig();
            json["sig"] = uid.ToString();
            MainDispatcher.callbacks.Set(uid.ToString(), callback);
            // Goes through ServerCmd.GameAPI rather than ServerAPI.Call, with the same signal
            // registration.
            ServerCmd.GameAPI(NetChannels.link, "Common.NodeUserNum", json, "1002");
        }
    }
}
