/*
 * Builds the request body that starts a treasure-chip robbery, sent on its own route. It carries
 * the target player id and the chip id but no result field; CTSrobTreasureChipEnd adds that field.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  开始抢夺夺宝碎片
    /// Entity CTSrobTreasureChipStart
    /// </summary>
    public class CTSrobTreasureChipStart : CTSObject
    {
        /// <summary>
        /// 被抢斗玩家ID
        /// </summary>
        private string targetPlayerID;
        /// <summary>
        /// 被抢夺碎片ID
        /// </summary>
        private int treasureChipID;


        public CTSrobTreasureChipStart() : base("backend.equipmentHandler.robTreasureChipStart")
        {
        }

        /// <summary>
        /// Keys are written in a fixed order, targetPlayerID then treasureChipID. An unset
        /// TargetPlayerID is sent as null.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("targetPlayerID", targetPlayerID);
            jo.Add("treasureChipID", treasureChipID);
            
            return jo;
        }

        public string TargetPlayerID
        {
            get { return targetPlayerID; }
            set { targetPlayerID = value; }
        }

        public int TreasureChipID
        {
            get { return treasureChipID; }
            set { treasureChipID = value; }
        }
    } // end CTSrobTreasureChipStart

}
