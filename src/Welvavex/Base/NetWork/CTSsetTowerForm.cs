/*
 * Builds the request body that moves one card to a new position in the tower formation, sent on
 * the setTowerForm route with cardID and formPosition.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  更改阵型
    /// Entity CTSsetTowerForm
    /// </summary>
    public class CTSsetTowerForm : CTSObject
    {
        /// <summary>
        /// 卡牌ID
        /// </summary>
        private int cardID;
        /// <summary>
        /// 变换后的位置
        /// </summary>
        private int formPosition;


        public CTSsetTowerForm() : base("backend.towerHandler.setTowerForm")
        {
        }

        /// <summary>
        /// Serializes only the one card and its target position, not the whole formation. Unset
        /// values go out as 0.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("cardID", cardID);
            jo.Add("formPosition", formPosition);
            
            return jo;
        }

        public int CardID
        {
            get { return cardID; }
            set { cardID = value; }
        }

        public int FormPosition
        {
            get { return formPosition; }
            set { formPosition = value; }
        }
    } // end CTSsetTowerForm

}
