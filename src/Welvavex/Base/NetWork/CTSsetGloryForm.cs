/*
 * Builds the request body for swapping a card into a glory lineup slot. Callers set ChangePos and
 * CardIndex, and SerializeObject sends both on the setGloryForm route.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  调换阵型
    /// Entity CTSsetGloryForm
    /// </summary>
    public class CTSsetGloryForm : CTSObject
    {
        /// <summary>
        /// 阵容第change_pos替换为第index张牌的将领
        /// </summary>
        private int changePos;
        /// <summary>
        /// 阵容第change_pos替换为第index张牌的将领,从1开始。
        /// </summary>
        private int cardIndex;


        public CTSsetGloryForm() : base("backend.gloryHandler.setGloryForm")
        {
        }

        /// <summary>
        /// The two values are sent without checks. Because cardIndex counts from 1, leaving it at
        /// its default of 0 sends an index below that range.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("changePos", changePos);
            jo.Add("cardIndex", cardIndex);
            
            return jo;
        }

        public int ChangePos
        {
            get { return changePos; }
            set { changePos = value; }
        }

        public int CardIndex
        {
            get { return cardIndex; }
            set { cardIndex = value; }
        }
    } // end CTSsetGloryForm

}
