/*
 * Reads a server reply listing shop entries. On ErrorCode.OK with a list key present, Parse
 * converts each JSON object with shopList.Parse and appends it to list. The List property exposes
 * that list unchanged.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetShopList : STCObject
    {
        private List<shopList> list = new List<shopList>();

        public STCgetShopList() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("list"))
                    {
                        List<object> json_list = jo["list"] as List<object>;
                        // A non-object element throws InvalidCastException. Entries parsed before
                        // it stay in list, and the returned code is still the OK value read above.
                        foreach (JsonObject joObj in json_list)
                        {
                            list.Add(shopList.Parse(joObj));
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

        public List<shopList> List
        {
            get { return list; }
        }
    }
}
