/*
 * JSON key names used in messages: "0" holds the command code, "1" the payload, "2" the mark, plus
 * "id".
 */
namespace Server.Protocal
{
    public class MsgPos
    {
        public const string GO_API = "api";
        public const string GO_ARG = "parms";
        public const string GO_CMD = "0";
        public const string GO_ID = "id";
        public const string GO_MARK = "2";
        public const string GO_PATH = "path";
        public const string GO_POS = "1";

        public MsgPos()
        {
        }
    }
}
