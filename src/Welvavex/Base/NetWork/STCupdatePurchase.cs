/*
 * Reads two arrays when the code is OK: meta into playerMeta entries and purchase into
 * purchaseInfo entries. Neither key is checked for presence first.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.91--更新充值金额
    public class STCupdatePurchase : STCObject
    {
        /// <summary>
        /// Both lists are only appended to across calls.
        /// </summary>
        private List<playerMeta> meta = new List<playerMeta>();
        private List<purchaseInfo> purchase = new List<purchaseInfo>();

        public STCupdatePurchase()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    // meta is read first, so a missing meta key leaves both lists empty. A bad
                    // element inside meta leaves meta partly filled and purchase empty.
                    List<object> lmeta = jo["meta"] as List<object>;
                    foreach (JsonObject jmeta in lmeta)
                    {
                        meta.Add(playerMeta.Parse(jmeta));
                    }
                    List<object> lpurchase = jo["purchase"] as List<object>;
                    foreach (JsonObject jpurchase in lpurchase)
                    {
                        purchase.Add(purchaseInfo.Parse(jpurchase));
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

        public List<playerMeta> Meta
        {
            get { return this.meta; }
        }
        public List<purchaseInfo> Purchase
        {
            get { return this.purchase; }
        }
    }

}
