/*
 * Builds the request body for ending a treasure-chip robbery. The constructor fixes the route,
 * which CTSObject exposes through route. Callers fill the three properties, and SerializeObject
 * copies them into a fresh JsonObject under keys that match the field names.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  终止抢夺夺宝碎片结果
    /// Entity CTSrobTreasureChipEnd
    /// </summary>
    public class CTSrobTreasureChipEnd : CTSObject
    {
        /// <summary>
        /// 被抢斗玩家ID
        /// </summary>
        private string targetPlayerID;
        /// <summary>
        /// 被抢夺碎片ID
        /// </summary>
        private int treasureChipID;
        /// <summary>
        /// 抢夺结果标识 0抢夺失败 1抢夺成功
        /// </summary>
        private int result;


        public CTSrobTreasureChipEnd() : base("backend.equipmentHandler.robTreasureChipEnd")
        {
        }

        /// <summary>
        /// Each call builds a new object, so the body reflects the properties as they are at call
        /// time. A TargetPlayerID that was never set goes out as a null value, and unset ints go
        /// out as 0.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("targetPlayerID", targetPlayerID);
            jo.Add("treasureChipID", treasureChipID);
            jo.Add("result", result);
            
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

        public int Result
        {
            get { return result; }
            set { result = value; }
        }
    } // end CTSrobTreasureChipEnd

}
