/*
 * Reads a server reply listing activity type numbers. When the code equals ErrorCode.OK and types
 * is present, Parse converts each array element with Convert.ToInt32 and appends it. Duplicates
 * and order are kept exactly as sent.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetValidActivityType : STCObject
    {
        private List<int> types = new List<int>();

        public STCgetValidActivityType() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("types"))
                    {
                        List<object> json_types = jo["types"] as List<object>;
                        foreach (object joObj in json_types)
                        {
                            // A null element converts to 0 rather than throwing. A value outside
                            // the Int32 range throws OverflowException, which lands in the general
                            // handler.
                            types.Add(Convert.ToInt32(joObj));
                        }
                    }
                }
            } catch (KeyNotFoundException e)
            {
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public List<int> Types
        {
            get { return types; }
        }
    }
}
