/*
 * Collects the playerCard entries of the card array into the Card list, but only when the
 * message's code is OK; the key is optional.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.16 更新玩家卡牌
    public class STCupdateCard : STCObject
    {
        /// <summary>
        /// Created once and only ever appended to, so a second Parse on the same instance adds to
        /// the earlier cards.
        /// </summary>
        private List<playerCard> card = new List<playerCard>();

        public STCupdateCard()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("card"))
                    {
                        List<object> lcard = jo["card"] as List<object>;
                        // Each element must be a JsonObject; a bad element throws, the catches
                        // below log it, and the cards added before it are kept.
                        foreach (JsonObject jcard in lcard)
                        {
                            card.Add(playerCard.Parse(jcard));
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

        public List<playerCard> Card
        {
            get { return this.card; }
        }
    }

}
