/*
 * Reads the JSON reply to peekGacha into the items granted, a soul count and two integer flags for
 * whether the card was new or turned into souls. The code is read first, and each optional key is
 * read only on OK. Exceptions are logged, not thrown, and the code read so far is returned.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to peekGacha: the card drawn, whether it is new or turned into souls, and the items.
    /// </summary>
    public class STCpeekGacha : STCObject
    {
        private List<itemInfo> items = new List<itemInfo>();
        private int soulNumber;
        /// <summary>
        /// isCard2Soul and isNewCard are kept as the raw integers from the reply, with 0 when
        /// absent. The code here gives them no other meaning.
        /// </summary>
        private int isCard2Soul;
        private int isNewCard;

        public STCpeekGacha()
        {
        }

        /// <summary>
        /// The fields are read only on an OK code, and each is optional.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("items"))
                    {
                        List<object> ls = jo["items"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            items.Add(itemInfo.Parse(j));
                        }
                    }
                    if (jo.ContainsKey("soulNumber"))
                    {
                        // Order matters on failure: items is parsed first, so a bad items value
                        // leaves soulNumber and both flags at 0 while an OK code is still
                        // returned.
                        this.soulNumber = Convert.ToInt32(jo["soulNumber"]);
                    }
                    if (jo.ContainsKey("isCard2Soul"))
                    {
                        this.isCard2Soul = Convert.ToInt32(jo["isCard2Soul"]);
                    }
                    if (jo.ContainsKey("isNewCard"))
                    {
                        this.isNewCard = Convert.ToInt32(jo["isNewCard"]);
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

        public List<itemInfo> Items
        {
            get { return this.items; }
        }

        public int SoulNumber
        {
            get { return this.soulNumber; }
        }

        public int IsCard2Soul
        {
            get { return this.isCard2Soul; }
        }

        public int IsNewCard
        {
            get { return this.isNewCard; }
        }
    }
}
