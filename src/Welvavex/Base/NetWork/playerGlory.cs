/*
 * Builds the glory road state from a JSON object: two lists filled element by element through
 * gloryFormUpdate.Parse and playerForm.Parse, four integers, and a nested gloryTower. Reads run in
 * field order inside one try block. A failure keeps the earlier fields and leaves the later ones
 * at their defaults.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// The glory road: enemy stage cards, current stage, own forms, energy, tries and the tower.
    /// </summary>
    public class playerGlory
    {
        /// <summary>
        /// Both lists are created with the object, so they are empty, not null, when their key is
        /// missing or parsing stops before them.
        /// </summary>
        public List<gloryFormUpdate> stageCard = new List<gloryFormUpdate>();
        public int curStage;
        public List<playerForm> forms = new List<playerForm>();
        public int energy;
        public int cnt;
        public int maxCnt;
        /// <summary>
        /// Stays null unless towerInfo is present and every read before it succeeded.
        /// </summary>
        public gloryTower towerInfo;

        public playerGlory()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerGlory Parse(JsonObject jo)
        {
            playerGlory tmpObj = new playerGlory();
            try
            {
                if (jo.ContainsKey("stageCard"))
                {
                    List<object> ls = jo["stageCard"] as List<object>;
                    // A non-object element ends parsing here. For example, stageCard [ {...}, 5 ]
                    // keeps one entry and leaves curStage, forms, energy, cnt, maxCnt and
                    // towerInfo unset.
                    foreach (JsonObject j in ls)
                    {
                        tmpObj.stageCard.Add(gloryFormUpdate.Parse(j));
                    }
                }
                if (jo.ContainsKey("curStage"))
                    tmpObj.curStage = Convert.ToInt32(jo["curStage"]);
                if (jo.ContainsKey("forms"))
                {
                    List<object> ls = jo["forms"] as List<object>;
                    foreach (JsonObject j in ls)
                    {
                        tmpObj.forms.Add(playerForm.Parse(j));
                    }
                }
                if (jo.ContainsKey("energy"))
                    tmpObj.energy = Convert.ToInt32(jo["energy"]);
                if (jo.ContainsKey("cnt"))
                    tmpObj.cnt = Convert.ToInt32(jo["cnt"]);
                if (jo.ContainsKey("maxCnt"))
                    tmpObj.maxCnt = Convert.ToInt32(jo["maxCnt"]);
                if (jo.ContainsKey("towerInfo"))
                    tmpObj.towerInfo = gloryTower.Parse(jo["towerInfo"] as JsonObject);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}
