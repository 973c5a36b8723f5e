/*
 * Builds the request body for upgrading a treasure chip: the chip's own id plus a list of other
 * chip ids, both serialized on the upgradeTreasure route.
 */
using System.Collections.Generic;
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  升级夺宝碎片
    /// Entity CTSupgradeTreasure
    /// </summary>
    public class CTSupgradeTreasure : CTSObject
    {
        /// <summary>
        /// 夺宝装备碎片的ID
        /// </summary>
        private int id;
        /// <summary>
        /// 用于升级的其他夺宝装备碎片ID列表
        /// </summary>
        private List<int> treasureList = new List<int>();


        public CTSupgradeTreasure() : base("backend.equipmentHandler.upgradeTreasure")
        {
        }

        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            // id is written first and is always present, even when it is 0.
            jo.Add("id", id);
            // A null TreasureList omits the treasureList key, while an empty list sends []. Ids
            // {3, 7} become [3, 7] in a new boxed list, so later edits to TreasureList leave the
            // body unchanged.
            if (treasureList != null)
            {
                List<object> lists_treasureList = new List<object>();
                foreach (int o in treasureList)
                {
                    lists_treasureList.Add(o);
                }
                jo.Add("treasureList", lists_treasureList);
            }	
            
            return jo;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public List<int> TreasureList
        {
            get { return treasureList; }
            set { treasureList = value; }
        }
    } // end CTSupgradeTreasure

}
