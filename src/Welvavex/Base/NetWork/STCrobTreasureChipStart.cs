/*
 * Parses the reply that opens a treasure chip robbery. On an OK code it fills the target's forms,
 * cards, building and npc forms from the JSON, reading them in that fixed order. Every part is
 * optional, and each list element goes through the Parse method of its type. One try block covers
 * all four reads, so a failure partway stops the later ones but keeps what was already read.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to robTreasureChipStart: the target's forms, cards, building and npc forms.
    /// </summary>
    public class STCrobTreasureChipStart : STCObject
    {
        /// <summary>
        /// The three lists exist from construction, so callers get an empty list, never null, when
        /// a key is absent or the code is not OK. Only building can stay null.
        /// </summary>
        private List<playerForm> form = new List<playerForm>();
        private List<playerCard> card = new List<playerCard>();
        private playerBuilding building;
        private List<formInfo> npcForm = new List<formInfo>();

        public STCrobTreasureChipStart()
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
                    if (jo.ContainsKey("form"))
                    {
                        List<object> ls = jo["form"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            form.Add(playerForm.Parse(j));
                        }
                    }
                    // Reached only if form parsed without error. For example, a form array holding
                    // a number throws at the cast, so card, building and npcForm stay empty or
                    // null.
                    if (jo.ContainsKey("card"))
                    {
                        List<object> ls = jo["card"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            card.Add(playerCard.Parse(j));
                        }
                    }
                    if (jo.ContainsKey("building"))
                    {
                        this.building = playerBuilding.Parse(jo["building"] as JsonObject);
                    }
                    if (jo.ContainsKey("npcForm"))
                    {
                        List<object> ls = jo["npcForm"] as List<object>;
                        foreach (JsonObject j in ls)
                        {
                            npcForm.Add(formInfo.Parse(j));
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

        public List<playerForm> Form
        {
            get { return this.form; }
        }

        public List<playerCard> Card
        {
            get { return this.card; }
        }

        public playerBuilding Building
        {
            get { return this.building; }
        }

        public List<formInfo> NpcForm
        {
            get { return this.npcForm; }
        }
    }
}
