/*
 * Unity component that drives the network side each frame. Update pumps the channel from
 * NetChannels.link, and FixedUpdate polls a request timer whose default limit is 5000 ms. Awake
 * ties the timer to NetDispatcher's begin and end events, so each request sent with a callback
 * starts the countdown and each end stops it.
 */
using UnityEngine;
using Server.API;
using Server.Net;

namespace Server {
    namespace Components {
        public class NetMessageDispatcher : MonoBehaviour {
            NetChannel net;
            MsgTimer msgTimer = new MsgTimer(5000);

            /// <summary>
            /// Setting this also disarms the timer, as MsgTimer.SetLimit does.
            /// </summary>
            public long timelimit {
                set {
                    msgTimer.SetLimit(value);
                }
            }

            void Awake() {
                NetDispatcher.EvSendBegin += msgTimer.Begin;
                NetDispatcher.EvSendEnd += msgTimer.End;
            }

            void FixedUpdate() {
                msgTimer.DoUpdate();
            }

            /// <summary>
            /// Reads NetChannels.link again at a point of the caller's choosing, as Start does
            /// once.
            /// </summary>
            public void Init() {
                Debuger.Log("############NetMessage.init#########");
                net = NetChannels.link;
            }

            // Use this for initialization
            void Start() {
                net = NetChannels.link;
            }

            // Update is called once per frame
            void Update() {
                if( net != null ) {
                    net.update();
                }
            }
        }
    }
}
