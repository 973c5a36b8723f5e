/*
 * Turns one JSON object into the player's four bag lists and their four size limits. Parse fills
 * the lists through equipment.Parse and cellMap.Parse, one call per array element, and reads the
 * limits last. An exception while reading any list therefore leaves every limit at 0 as well. The
 * lists start out empty, so a reply without a key still gives an empty list, never null.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// The player's bags: equipment, treasures, equipment chips, props and each bag's size.
    /// </summary>
    public class playerPackage
    {
        public List<equipment> eqpts = new List<equipment>();
        public List<equipment> treasures = new List<equipment>();
        public List<cellMap> eqpt_chips = new List<cellMap>();
        public List<cellMap> props = new List<cellMap>();
        public int eqpt_max;
        public int treasure_max;
        public int eqpt_chip_max;
        public int prop_max;

        public playerPackage()
        {
        }

        /// <summary>
        /// Keys that are absent leave their field at its default. A failure is logged and the
        /// fields read so far are kept.
        /// </summary>
        public static playerPackage Parse(JsonObject jo)
        {
            playerPackage tmpObj = new playerPackage();
            try
            {
                if (jo.ContainsKey("eqpts"))
                {
                    // If the value is not a JSON array, the as cast gives null and the foreach
                    // throws. The catch logs it, and nothing after this point is read.
                    List<object> ls = jo["eqpts"] as List<object>;
                    // The foreach casts each element to JsonObject. Any other element type throws
                    // InvalidCastException, and the entries added before it stay in the list.
                    foreach (JsonObject j in ls)
                    {
                        tmpObj.eqpts.Add(equipment.Parse(j));
                    }
                }
                if (jo.ContainsKey("treasures"))
                {
                    List<object> ls = jo["treasures"] as List<object>;
                    foreach (JsonObject j in ls)
                    {
                        tmpObj.treasures.Add(equipment.Parse(j));
                    }
                }
                if (jo.ContainsKey("eqpt_chips"))
                {
                    List<object> ls = jo["eqpt_chips"] as List<object>;
                    foreach (JsonObject j in ls)
                    {
                        tmpObj.eqpt_chips.Add(cellMap.Parse(j));
                    }
                }
                if (jo.ContainsKey("props"))
                {
                    List<object> ls = jo["props"] as List<object>;
                    foreach (JsonObject j in ls)
                    {
                        tmpObj.props.Add(cellMap.Parse(j));
                    }
                }
                // Convert.ToInt32 rounds a fractional number to the nearest even integer, so 2.5
                // gives 2. It throws on a value past the int range, such as 3000000000.
                if (jo.ContainsKey("eqpt_max"))
                    tmpObj.eqpt_max = Convert.ToInt32(jo["eqpt_max"]);
                if (jo.ContainsKey("treasure_max"))
                    tmpObj.treasure_max = Convert.ToInt32(jo["treasure_max"]);
                if (jo.ContainsKey("eqpt_chip_max"))
                    tmpObj.eqpt_chip_max = Convert.ToInt32(jo["eqpt_chip_max"]);
                if (jo.ContainsKey("prop_max"))
                    tmpObj.prop_max = Convert.ToInt32(jo["prop_max"]);
            }
            catch (Exception ex)
            {
                Logger.LogError("TOC Parse exception  " + ex.ToString());
            }
            return tmpObj;
        }
    }
}
