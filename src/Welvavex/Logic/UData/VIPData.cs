using System.Collections.Generic;
using Welvavex.Base.Db;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The player's VIP rights, read from vip_info: one row per VIP level, each column one right
    /// (a value above 0 grants it, e.g. quick_gem, quick_more, arena_cd).
    /// </summary>
    public class VIPData
    {
        private static VIPData instance = null;

        public static VIPData GetInstance()
        {
            if (null == instance)
            {
                instance = new VIPData();
            }
            return instance;
        }

        private List<vip_info.vip_info_data> GetAllLevels()
        {
            List<vip_info.vip_info_data> list = vip_info.GetDataByQuery(new string[] { "vip" }, new string[] { ">=" }, new string[] { "0" });
            list.Sort((a, b) => a.vip.CompareTo(b.vip));
            return list;
        }

        /// <summary>
        /// The VIP system is open when vip_info has levels.
        /// </summary>
        public bool IsOpenVIP
        {
            get { return vip_info.GetDataCount() > 0; }
        }

        public int MaxVip
        {
            get
            {
                List<vip_info.vip_info_data> list = GetAllLevels();
                return (0 == list.Count) ? 0 : list[list.Count - 1].vip;
            }
        }

        private static int GetRight(vip_info.vip_info_data data, string funColName)
        {
            object value = Formula_cs.GetSpeColValue(data, funColName);
            return (null == value) ? 0 : System.Convert.ToInt32(value);
        }

        /// <summary>
        /// Whether the player's VIP level grants the right named by the vip_info column.
        /// </summary>
        public bool IsOpenFun(string funColName)
        {
            vip_info.vip_info_data data = Formula_cs.GetVIPData(LocalUserData.GetInstance().userListData.vip);
            return null != data && GetRight(data, funColName) > 0;
        }

        /// <summary>
        /// The lowest VIP level that grants the right; false when no level grants it.
        /// </summary>
        public bool VIPLevelLimit(string funColName, ref string needVip)
        {
            foreach (vip_info.vip_info_data data in GetAllLevels())
            {
                if (GetRight(data, funColName) > 0)
                {
                    needVip = data.vip.ToString();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the player is already at the highest VIP level, so a higher level cannot
        /// give more.
        /// </summary>
        public bool UpgradeVIP()
        {
            return LocalUserData.GetInstance().userListData.vip >= MaxVip;
        }

        /// <summary>
        /// False for a feature that opens by VIP level (the level and stage tests do not apply to
        /// it); showMsg logs when the player's VIP level is below it.
        /// </summary>
        public bool JudgeUnlock(feature_unlock_info.feature_unlock_info_data data, bool showMsg)
        {
            if ((int)EUnlockfeatureType.vip != data.unlock_type)
            {
                return true;
            }
            if (showMsg && LocalUserData.GetInstance().userListData.vip < data.unlock_level)
            {
                Logger.LogMsg("feature " + data.id + " needs VIP " + data.unlock_level);
            }
            return false;
        }
    }
}
