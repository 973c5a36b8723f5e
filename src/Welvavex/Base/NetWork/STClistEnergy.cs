/*
 * Turns the JSON reply to listEnergy into counts of energy received and sent, plus a list of
 * friends. Parse reads the code first and fills the fields only when it is OK, with each key
 * optional. Errors are logged, not thrown, and the code read so far is returned. Read-only
 * properties then expose the results.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to listEnergy: today's energy gifts received and sent, and the friends to gift.
    /// </summary>
    public class STClistEnergy : STCObject
    {
        /// <summary>
        /// Both counts stay 0 when their key is absent or the code is not OK.
        /// </summary>
        private int recieve_count;
        private int send_count;
        /// <summary>
        /// Parse appends to this list without clearing it, so a second Parse on the same instance
        /// adds its entries after the first ones.
        /// </summary>
        private List<playerFriend> friends = new List<playerFriend>();

        public STClistEnergy()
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
                    if (jo.ContainsKey("recieve_count"))
                    {
                        this.recieve_count = Convert.ToInt32(jo["recieve_count"]);
                    }
                    if (jo.ContainsKey("send_count"))
                    {
                        this.send_count = Convert.ToInt32(jo["send_count"]);
                    }
                    if (jo.ContainsKey("friends"))
                    {
                        // A value that is not a JSON array gives a null ls, and the foreach then
                        // throws into the general catch. An element that is not a JSON object
                        // throws there too, and the friends parsed before it are kept.
                        List<object> ls = jo["friends"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            friends.Add(playerFriend.Parse(j));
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

        public int Recieve_count
        {
            get { return this.recieve_count; }
        }

        public int Send_count
        {
            get { return this.send_count; }
        }

        public List<playerFriend> Friends
        {
            get { return this.friends; }
        }
    }
}
