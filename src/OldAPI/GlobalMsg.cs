/*
 * Builds global and user-list messages for DB.Execte. The caller's key and data are wrapped in an
 * inner object serialized to a JSON string, which goes into an outer message with the sender uid,
 * the signal code and the server function name. MainDispatcher.APIDispatcher unwraps this same
 * nesting when the signal comes back.
 */
using LitJson;
using System;

namespace OldAPI
{
    public class GlobalMsg
    {
        /// <summary>
        /// Both objects are shared by the two methods and cleared and refilled on every call.
        /// </summary>
        static private JsonData msg = new JsonData();
        static private JsonData _data = new JsonData();

        static public void SendGlobalMessage(string uid, int key, JsonData data, Action<JsonData> callback)
        {
            _data.Clear();
            _data["key"] = key;
            _data["data"] = data;

            msg.Clear();
            msg["uid"] = uid;
            msg["data"] = _data.ToJson();
            msg["key"] = MainDispatcher.SIG_GLOBAL_MSG.ToString();
            msg["func"] = "Game.boGlobal";

            DB.Execte(msg, callback);
        }

        static public void SendUsersMessage(string uid, int key, JsonData data, string uids, Action<JsonData> callback)
        {
            _data.Clear();
            _data["key"] = key;
            _data["data"] = data;

            msg.Clear();
            msg["uid"] = uid;
            msg["uids"] = uids;
            msg["data"] = _data.ToJson();
            msg["key"] = MainDispatcher.SIG_USERS_MSG.ToString();
            msg["func"] = "Game.boUsers";

            DB.Execte(msg, callback);
        }
    }
}
