/*
 * Collects the asset paths used by the combat skills of a set of roles and registers them on the
 * inherited ResCacheLoader, so that one shared instance can later preload them all in Start. Inst
 * creates that instance on its first call and returns it on every later call.
 */
using System.Collections.Generic;

using Welvavex.Logic;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;

using Welvavex.Base.Db;


/// <summary>
/// 缓存战斗资源.
/// </summary>
namespace Welvavex.Logic
{
    public class CacheBattScene : ResCacheLoader
    {
        static CacheBattScene inst = null;
        public CacheBattScene() { }
        public static CacheBattScene Inst()
        {
            if (inst == null)
            {
                inst = new CacheBattScene();
            }

            return inst;
        }

        /// <summary>
        /// For each skill it registers the icon, the first entry of effect_act, and every entry of
        /// ab_list and eff_list; RegiRes drops any path that is already registered. For example, an
        /// act_icon of "a1" registers "Content/Ability/a1.unity3d|a1".
        /// </summary>
        public void Register(Dictionary<int, RoleData> roleDatas)
        {

            //缓存装备 头像 
            foreach (KeyValuePair<int, RoleData> p in roleDatas)
            {
                foreach (skill_active_info.skill_active_info_data sp in p.Value.combatSkillData)
                {
                    // Null entries in a role's skill list are skipped instead of ending the loop.
                    if (null == sp) continue;

                    RegiRes("Content/" + "Ability/" + sp.act_icon + ".unity3d|" + sp.act_icon);

                    RegiRes("Content/Effects/" + sp.effect_act[0] + ".unity3d|" +
                        sp.effect_act[0]);
                    foreach (string s in sp.ab_list)
                    {
                        RegiRes("Content/" + "AbilityBuff/" + s + ".unity3d|" + s);
                    }


                    foreach (string s in sp.eff_list)
                    {
                        RegiRes("Content/Effects/" + s + ".unity3d|" + s);


                    }
                }

            }

        }

    }

}
