/*
 * Reads a server reply carrying a list of name strings. On ErrorCode.OK, Parse copies each element
 * of the names array into names, unchanged and in order, and Names hands back that same list.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetNames : STCObject
    {
        private List<string> names = new List<string>();

        public STCgetNames() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("names"))
                    {
                        List<object> json_names = jo["names"] as List<object>;
                        // The foreach casts each element to string. A number or object element
                        // throws InvalidCastException, while a null element passes the cast and is
                        // added as null.
                        foreach (string joObj in json_names)
                        {
                            names.Add(joObj);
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

        public List<string> Names
        {
            get { return names; }
        }
    }
}
