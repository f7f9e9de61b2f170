/*
 * Times one outstanding request against a limit in milliseconds read from TimerUtil.millisecond.
 * Begin records the start and arms the timer, and DoUpdate is polled and, once the limit has
 * passed, disarms the timer and raises NetDispatcher.SendTimeout, so each Begin yields at most one
 * timeout. End disarms without a timeout.
 */
using Server.Tools;

namespace Server {
    namespace API {
        public class MsgTimer {
            long beginTime;
            long checkTime;
            long limitTime;
            bool isRun;
            bool isTimeout;

            public MsgTimer(long ms) {
                isRun = false;
                limitTime = ms;
            }

            /// <summary>
            /// Also resets the start time and disarms, so it cancels any wait in progress. The new
            /// limit applies from the next Begin.
            /// </summary>
            public void SetLimit(long ms) {
                limitTime = ms;
                beginTime = TimerUtil.millisecond;
                isRun = false;
            }

            public void DoUpdate() {
                if( !isRun ) {
                    return;
                }
                checkTime = TimerUtil.millisecond;
                // For example, a start at 1000 with a limit of 5000 fires on the first poll at or
                // after 6000.
                if( checkTime >= beginTime + limitTime ) {
                    this.End();
                    NetDispatcher.SendTimeout();
                }
            }

            public void Begin() {
                beginTime = TimerUtil.millisecond;
                isRun = true;
            }

            public void End() {
                isRun = false;
            }
        }
    }
}
