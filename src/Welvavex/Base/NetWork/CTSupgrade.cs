/*
 * Builds the request body for raising a card's level. Both the card id and the level count are
 * sent on the cardHandler upgrade route.
 */
using Welvavex.Base.Util;
using SimpleJson;

namespace Welvavex.Base.NetWork
{
    /// <summary>
    ///  将领升级
    /// Entity CTSupgrade
    /// </summary>
    public class CTSupgrade : CTSObject
    {
        /// <summary>
        /// 将领ID
        /// </summary>
        private int id;
        /// <summary>
        /// 提升等级数
        /// </summary>
        private int level;


        public CTSupgrade() : base("backend.cardHandler.upgrade")
        {
        }

        /// <summary>
        /// Writes id before level. Level is sent as given, so a caller who wants a single step must
        /// set it to 1; otherwise the default 0 is sent.
        /// </summary>
        public override JsonObject SerializeObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("id", id);
            jo.Add("level", level);
            
            return jo;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int Level
        {
            get { return level; }
            set { level = value; }
        }
    } // end CTSupgrade

}
