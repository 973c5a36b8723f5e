/*
 * Reads a server reply that gives the next guide step as an integer. Parse reads the code and
 * converts nextStep only on ErrorCode.OK with that key present. Otherwise NextStep keeps its
 * earlier value, which is 0 on a fresh instance.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCguideEnd : STCObject
    {
        private int nextStep;

        public STCguideEnd() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("nextStep"))
                    {
                        // A value above Int32.MaxValue throws OverflowException, which the general
                        // handler logs.
                        nextStep = Convert.ToInt32(jo["nextStep"]);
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

        public int NextStep
        {
            get { return nextStep; }
        }
    }
}
