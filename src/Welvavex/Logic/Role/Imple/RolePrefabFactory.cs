/*
 * Builds battle-scene GameObjects from prefabs loaded by path through IResFact. Role and building
 * loaders choose a prefab path from the flag type, set the spawn height and append an "_enemy"
 * suffix and the ".prefab" extension. They then load the asset synchronously, instantiate it at
 * the adjusted position and, for soldiers, scale it from the table's percentage factor. Helpers
 * also attach the boss marker effect under a role and load weapon or effect prefabs by name.
 */
using UnityEngine;

using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Base.Db;
using Welvavex.Logic;
using Welvavex.Logic.Role;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Base.Res;

namespace Welvavex.Logic.Role.Imple
{
    /// <summary>
    /// 角色预置工厂
    /// </summary>
    public class RolePrefabFactory
    {
        public const string LOC_ROLE_PREFAB = "Role/Prefab/";
        public const string LOC_BUILDINGS_PREFAB = "Buildings/Prefab/";

        /// <summary>
        /// Used both as part of the load path under "Effect/" and as the name given to the spawned
        /// marker.
        /// </summary>
        public const string BOSS_SIGN_PREFAB = "FX_BOSS_001";//该boss的标识名

        /// <summary>
        /// 获取角色预置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static GameObject GetRolePrefab(int id, int level, Vector3 pos, EFlagType eFlagType = EFlagType.eSoldier,bool enemy = false)
        {
            // The path is built up in steps: base folder and name, then "_enemy" for enemy units,
            // then ".prefab". For example, a soldier whose avatar_name is N spawned as an enemy
            // loads "Role/Prefab/N_enemy.prefab".
            string str = string.Empty;
            role_info.role_info_data rolePreData = Formula_cs.GetRoleInfo(id);
           
            switch (eFlagType)
            {
                case EFlagType.eSoldier:                    
                    // Soldiers stand at the common role height, while team and legion flags share
                    // the "NoneCenterFlag" prefab at the flag height. Any incoming y value is
                    // discarded.
                    pos.y = BattleTeamCommonDef.CommonBattleSceneRoleY;
                    str = LOC_ROLE_PREFAB + rolePreData.avatar_name;
                   
                    break;
                case EFlagType.eTeam:
                    pos.y = BattleTeamCommonDef.CommonBattleSceneFlagY;
                    str = LOC_ROLE_PREFAB + "NoneCenterFlag";
                    break;
                case EFlagType.eLegion:
                    pos.y = BattleTeamCommonDef.CommonBattleSceneFlagY;
                    str = LOC_ROLE_PREFAB + "NoneCenterFlag";
                    break;
            }

            // The position is clamped into the area between RoleUtil.leftTop and
            // RoleUtil.rightBottom, so a role never spawns outside it. The building loader does
            // not do this step.
            pos = RoleUtil.ClampRolePos(pos,RoleUtil.leftTop,RoleUtil.rightBottom);

            if (enemy)
            {
                str += "_enemy";
            }
            str += ".prefab";
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(str, true);
            // The assert reports which path failed before assetRef is used on the next line.
            Logger.Assert(null != assetRef, "error! Resources.Load( " + str + " ) failed!");
            GameObject go = GameObject.Instantiate(assetRef.Asset, pos, Quaternion.identity) as GameObject;
            
            if (eFlagType == EFlagType.eSoldier)
            {
                // scale_factor_battle is a percentage. A value of 120 gives a uniform localScale
                // of 1.2.
                float scale = rolePreData.scale_factor_battle * 0.01f;
                go.transform.localScale = new Vector3(scale, scale, scale);
            }
            return go;
        }

        /// <summary>
        /// 获取建筑预置
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static GameObject GetBuildingPrefab(int id, int level,Vector3 pos, EFlagType eFlagType = EFlagType.eSoldier, bool enemy = false)
        {
            string str = string.Empty;
            building_info.building_info_data buildPreData = Formula_cs.GetBuildingInfo(id);
            

            switch (eFlagType)
            {
                case EFlagType.eSoldier:
                    // Every building soldier uses the same "TS" prefab. The building row is read
                    // only for its scale factor.
                    str = LOC_BUILDINGS_PREFAB + "TS";
                    pos.y = BattleTeamCommonDef.CommonBattleSceneRoleY;
                    break;
                case EFlagType.eTeam:
                    pos.y = BattleTeamCommonDef.CommonBattleSceneFlagY;       
                    str = LOC_ROLE_PREFAB + "NoneCenterFlag";
                    break;
                case EFlagType.eLegion:
                    pos.y = BattleTeamCommonDef.CommonBattleSceneFlagY;
                    str = LOC_ROLE_PREFAB + "NoneCenterFlag";
                    break;
            }

            if (enemy)
            {
                str += "_enemy";
            }
            str += ".prefab";
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(str, true);
            Logger.Assert(null != assetRef, "error! Resources.Load( " + str + " ) failed!");
            GameObject go = GameObject.Instantiate(assetRef.Asset,pos, Quaternion.identity) as GameObject;

            if (eFlagType == EFlagType.eSoldier)
            {
                float scale = buildPreData.scale_factor_battle * 0.01f;
                // Buildings are tilted -90 degrees about X, and this rotation replaces the
                // identity rotation they were instantiated with.
                Quaternion tempQua = Quaternion.Euler(-90f, 0f, 0f);
                go.transform.rotation = tempQua;
                go.transform.localScale = new Vector3(scale, scale, scale);
            }

            return go;
        }

        /// <summary>
        /// Spawns the boss marker effect and attaches it to the role. If the asset does not load,
        /// it returns without adding anything.
        /// </summary>
        public static void GetBossSign(GameObject root,float localScale)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("Effect/" + BOSS_SIGN_PREFAB + ".prefab", true);
            if(null==assetRef)
            {
                return;
            }
            GameObject go = GameObject.Instantiate(assetRef.Asset) as GameObject;
           
            // When the role has a child named "Root", the marker attaches there instead of on the
            // top object. It then sits at that parent's local origin with the given uniform scale.
            if (null != root.transform.FindChild("Root"))
            {
                root = root.transform.FindChild("Root").gameObject;
            }
           
            go.name = BOSS_SIGN_PREFAB;
            go.transform.parent = root.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(localScale, localScale, localScale);              
        }

        /// <summary>
        /// 获取武器预置
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Object GetWeaponPrefab(string name,bool suffix = true)
        {
            // With suffix false, the name is used as given, so a caller can pass a name that
            // already carries its extension.
            string str = LOC_ROLE_PREFAB + name + (suffix?".prefab":string.Empty);
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(str, true);
            return assetRef.Asset;
        }


        public static Object GetWeaponPrefab_effect(string name, bool suffix = true)
        {
            // Same as GetWeaponPrefab, but the path is under "Effect/" instead of the role prefab
            // folder.
            string str = "Effect/" + name + (suffix ? ".prefab" : string.Empty);
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(str, true);
            return assetRef.Asset;
        }

    }
}
