/*
 * Reads a server reply into three integers exposed through read-only properties. Parse takes the
 * result code first and reads rate, type and newStageID only when that code equals ErrorCode.OK.
 * Each key is optional, and an absent one leaves its field unchanged, so it stays 0 on a fresh
 * instance.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgainSupply : STCObject
    {
        private int rate;
        private int type;
        private int newStageID;

        public STCgainSupply() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("rate"))
                    {
                        // Convert.ToInt32 rounds a fractional value to the nearest even integer,
                        // so 2.5 gives 2 and 3.5 gives 4. A value beyond the Int32 range throws,
                        // and the general handler catches it.
                        rate = Convert.ToInt32(jo["rate"]);
                    }
                    if (jo.ContainsKey("type"))
                    {
                        type = Convert.ToInt32(jo["type"]);
                    }
                    if (jo.ContainsKey("newStageID"))
                    {
                        newStageID = Convert.ToInt32(jo["newStageID"]);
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

        public int Rate
        {
            get { return rate; }
        }

        public int Type
        {
            get { return type; }
        }

        public int NewStageID
        {
            get { return newStageID; }
        }
    }
}
