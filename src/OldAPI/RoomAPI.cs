/*
 * Keeps the table of pending reply callbacks, keyed by signal text. TestAPI adds an entry before
 * each request, and MainDispatcher.APIDispatcher fetches and removes it when the reply with that
 * signal arrives.
 */
using Server.Net;
using Server.API;
using LitJson;
using Server.Tools;
using System;

namespace OldAPI
{
    public class CallbackList
    {
        private System.Collections.Generic.Dictionary<string, Action<JsonData>> callbackList;

        public CallbackList()
        {
            callbackList = new System.Collections.Generic.Dictionary<string, Action<JsonData>>();
        }
        
        public Action<JsonData> Get(string key)
        {
            // Throws KeyNotFoundException when nothing is stored under the key.
            return callbackList[key];
        }
        
        public void Set(string key, Action<JsonData> value)
        {
            // Adding a key that is already present throws ArgumentException, so pending signals
            // must be unique.
            callbackList.Add(key, value);
        }
        
        public void Del(string key)
        {
            // Removing an absent key does nothing.
            callbackList.Remove(key);
        }
        
        public int Count()
        {
            return callbackList.Count;
        }
    }

    public class RoomAPI
    {
        public RoomAPI()
        {
        }

        static public void Login(string uid)
        {
        }

        static public void EnterNode(string gid, string path)
        {
        }
    }
}
