/*
 * Reads a shop type and an optional list of shopList entries when the code is OK.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.27 通知客户端更新商店信息
    public class STCupdateShop : STCObject
    {
        private int shopType;
        /// <summary>
        /// Only appended to, so a reused instance accumulates entries.
        /// </summary>
        private List<shopList> list = new List<shopList>();

        public STCupdateShop()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // shopType has no key check and is read before list, so a missing shopType
                    // throws; list is then never read and ShopType stays 0.
                    this.shopType = Convert.ToInt32(jo["shopType"]);
                    if (jo.ContainsKey("list"))
                    {
                        List<object> llist = jo["list"] as List<object>;
                        foreach (JsonObject jlist in llist)
                        {
                            list.Add(shopList.Parse(jlist));
                        }
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (System.Exception ex)
            {
                Logger.LogError("STC Parse exception  " + ex.ToString());

            }
            return this.code;
        }

        public int ShopType
        {
            get { return this.shopType; }
        }
        public List<shopList> List
        {
            get { return this.list; }
        }
    }

}
