/*
 * Keeps local and server clocks in milliseconds and estimates network delay. serverTime advances a
 * stored server value by the local time elapsed since its last read or write. The API call pair
 * measures a round trip and updates GameVO and TimerGlobal from the reply's serverTime.
 */
using UnityEngine;
using System;

namespace Server.Tools
{
    public class TimerUtil
    {
        static private long _servertime = 0L;
        static private long _lastGetTime = 0L;
        static private long calltime = 0;

        public static long millisecond
        {
            get
            {
                // Ticks count 100-nanosecond units, so dividing by 10000 gives milliseconds.
                return DateTime.Now.Ticks / 10000L;
            }
        }

        public static long gameTime
        {
            get;
            set;
        }
        public static long timeDelay
        {
            get;
            set;
        }

        public static long serverTime
        {
            get
            {
                // Set to 5000 at local time 100000 and read at 100250, it returns 5250 and moves
                // the reference to 100250.
                _servertime = _servertime + (millisecond - _lastGetTime);
                _lastGetTime = millisecond;
                return _servertime;
            }
            set
            {
                _servertime = value;
                _lastGetTime = millisecond;
            }
        }

        public static void APICallTimeBegin()
        {
            calltime = millisecond;
        }

        public static void APICallTimeEnd(LitJson.JsonData content)
        {
            if (content.Keys.Contains("serverTime"))
            {
                long serverTime = (int)(content["serverTime"]);
                // Half the round trip, then divided by 1000 with integer division: a 1800 ms round
                // trip gives 900, then 0.
                long latency = (millisecond - calltime) / 2;
                GameVO.LAST_NETWORK_LATENCY = latency / 1000; //计算延迟
                GameVO.TIME_SERVER_TIMESTAMP = serverTime + GameVO.LAST_NETWORK_LATENCY; //计算服务器时间
                TimerGlobal.SEVER_TIME = GameVO.TIME_SERVER_TIMESTAMP;
            }
        }
    }
}
