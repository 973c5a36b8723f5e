/*
 * Reads up to three optional parts when the code is OK: one equipment from eqpt, one playerCard
 * from card, and a list of integers from levelUp.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.4019--进阶成功，返回当前装备等级
    public class STCupgradeEqpt1Key : STCObject
    {
        private equipment eqpt;
        private playerCard card;
        /// <summary>
        /// Only appended to, so a reused instance accumulates values.
        /// </summary>
        private List<int> levelUp = new List<int>();

        public STCupgradeEqpt1Key()
        {

        }
        /// <summary>
        /// Parts are read in the order eqpt, card, levelUp, and an exception stops the rest. For
        /// example, a failure inside card leaves Eqpt set, Card null and LevelUp empty. Errors are
        /// logged rather than thrown, and the code read before the failure is returned.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("eqpt"))
                    {
                        JsonObject jeqpt = jo["eqpt"] as JsonObject;
                    	this.eqpt = equipment.Parse(jeqpt);
                    }
                    if (jo.ContainsKey("card"))
                    {
                        JsonObject jcard = jo["card"] as JsonObject;
                    	this.card = playerCard.Parse(jcard);
                    }
                    if (jo.ContainsKey("levelUp"))
                    {
                        List<object> llevelUp = jo["levelUp"] as List<object>;
                        // Each element is converted to int. An element that cannot be converted
                        // throws, and only the items before it are kept.
                        foreach (object jlevelUp in llevelUp)
                        {
                            levelUp.Add(Convert.ToInt32(jlevelUp));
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

        public equipment Eqpt
        {
            get { return this.eqpt; }
        }
        public playerCard Card
        {
            get { return this.card; }
        }
        public List<int> LevelUp
        {
            get { return this.levelUp; }
        }
    }

}
