/*
 * Generates request signatures. An instance cycles through the integers from its minimum to its
 * maximum and then starts over. The static SigTime makes "t_" strings from the clock plus a
 * counter, and IsSigTime recognises them.
 */
using System;
using Server.Tools;

namespace Server {
    namespace API {
        public class SigMaker {
            private static int _increase = 0;
            private int _min;
            private int _len;
            private int _sig = -1;

            public SigMaker() {
                _len = 1;
                _min = 0;
            }

            public SigMaker(int value) {
                _len = 1;
                _min = value;
            }

            public SigMaker(int min, int max) {
                // The range is inclusive. For example, SigMaker(5, 7) gives _len 3, and GetSig
                // returns 5, 6, 7, 5 and so on.
                _len = max - min + 1;
                _min = min;
            }

            public int GetSig() {
                // _sig starts at -1, so the first call returns _min.
                _sig++;
                _sig %= _len;
                return _sig + _min;
            }

            public bool HasSig(int value) {
                return value >= _min && value <= _len - 1 + _min;
            }

            /// <summary>
            /// The counter wraps at 10000 and is added to the current milliseconds, so two calls in
            /// the same millisecond still differ. For example, ms 5000 with counter 1 gives
            /// "t_5001".
            /// </summary>
            public static string SigTime() {
                _increase++;
                _increase %= 10000;
                return "t_" + (TimerUtil.millisecond + _increase).ToString();
            }

            /// <summary>
            /// True when the text before the first '_' is exactly "t". The argument must not be
            /// null.
            /// </summary>
            public static bool IsSigTime (string sig) {
                if(sig.Split('_')[0] == "t") {
                    return true;
                }
                return false;
            }
        }
    }
}
