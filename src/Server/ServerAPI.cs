/*
 * Forwards a named API call and its arguments on a given channel through ServerCmd.CommonAPI.
 */
using Server.Net;
using Server.API;
using LitJson;

namespace Server {
    namespace API {
        public class ServerAPI {
            public static void Call(NetChannel channel, string api, JsonData args) {
                ServerCmd.CommonAPI(channel, api, args);
            }
        }
    }
}
