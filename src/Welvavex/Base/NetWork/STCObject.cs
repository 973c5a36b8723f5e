/*
 * Base for message types whose Parse reads a JsonObject, sets code and returns it.
 */
using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    public abstract class STCObject
    {
        public ErrorCode code;		//错误码

        public abstract ErrorCode Parse(JsonObject jo);
    }
}
