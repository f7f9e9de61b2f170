/*
 * Static event hub for network status: each method raises its event only when there are
 * subscribers, and otherwise does nothing. Connect and Disconnect forward a JSON payload. The
 * Send* methods are signals without arguments that track a request from start to end, failure or
 * timeout.
 */
using LitJson;
using DebugTools;

namespace Server {
    namespace API {
        public class NetDispatcher {
            public static event System.Action<JsonData> EvConnect;
            public static event System.Action<JsonData> EvDisconnect;
            public static event System.Action EvSendNoConnection;
            /// <summary>
            /// Raised by MsgTimer.DoUpdate when a request outlasts its limit.
            /// </summary>
            public static event System.Action EvSendTimeout;
            /// <summary>
            /// Raised by ServerCmd for each request sent without a "no_callback" key.
            /// NetMessageDispatcher starts its timer on it.
            /// </summary>
            public static event System.Action EvSendBegin;
            /// <summary>
            /// Stops the request timer. ServerCmd's CheckConnect also raises it before reporting
            /// that there is no connection.
            /// </summary>
            public static event System.Action EvSendEnd;

            public static void Connect(JsonData jsondata) {
                if( EvConnect != null ) {
                    EvConnect(jsondata);
                }
            }

            public static void Disconnect(JsonData jsondata) {
                if( EvDisconnect != null ) {
                    EvDisconnect(jsondata);
                }
            }

            public static void SendNoConnection() {
                if( EvSendNoConnection != null ) {
                    EvSendNoConnection();
                }
            }

            public static void SendTimeout() {
                if( EvSendTimeout != null ) {
                    EvSendTimeout();
                }
            }

            public static void SendBegin() {
                if( EvSendBegin != null ) {
                    EvSendBegin();
                }
            }

            public static void SendEnd() {
                if( EvSendEnd != null ) {
                    EvSendEnd();
                }
            }
        }
    }
}
