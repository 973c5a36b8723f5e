/*
 * Reads the JSON reply to pveStart into the enemy forms and an optional reinforcement card. The
 * code is read first, and the two keys are read only on OK. Exceptions are caught and logged, and
 * the code read so far is returned.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to pveStart: the enemy forms and the reinforcement card.
    /// </summary>
    public class STCpveStart : STCObject
    {
        private List<formInfo> forms = new List<formInfo>();
        /// <summary>
        /// reinforceCard stays null when the reply has no reinforceCard key.
        /// </summary>
        private playerCard reinforceCard;

        public STCpveStart()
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
                    if (jo.ContainsKey("forms"))
                    {
                        // A throw while reading forms ends Parse before reinforceCard is read, so
                        // the card stays null even when the code was OK.
                        List<object> ls = jo["forms"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            forms.Add(formInfo.Parse(j));
                        }
                    }
                    if (jo.ContainsKey("reinforceCard"))
                    {
                        this.reinforceCard = playerCard.Parse(jo["reinforceCard"] as JsonObject);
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

        public List<formInfo> Forms
        {
            get { return this.forms; }
        }

        public playerCard ReinforceCard
        {
            get { return this.reinforceCard; }
        }
    }
}
