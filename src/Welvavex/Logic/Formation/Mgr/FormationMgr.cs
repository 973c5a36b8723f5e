/*
 * Keeps the formation data for both sides of a battle in a two-slot GroupData array indexed by the
 * EPlayerSide value, reached through a lazily created singleton. Loaders fill a slot: the player
 * side is built from the buildings and then the roles of a formation id, while an enemy slot is
 * replaced outright by freshly loaded enemy info. UpdatePlayerBattleStatus then rebuilds a slot's
 * per-legion battle status from the shared game state, and GetCardBattleStatus reads it back, with
 * legion 0 mapping to the tower status. Destroy empties both slots and drops the singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.Formation.Mgr
{
    /// <summary>
    /// 编队管理 : 敌我双方编队数据整理管理类
    /// 
    /// 被调用点： 1）实例化战场前，
    /// 2）创建npc实体前
    /// 
    /// 
    /// 
    /// </summary>
    public class FormationMgr : IFormation
    {
        static FormationMgr instance;
        /// <summary>
        /// The slot index is (int)side; a slot stays null until a loader, GetGroupData or
        /// RecordGroupStatus sets it.
        /// </summary>
        public GroupData[] gData = new GroupData[2];//此两条dic，只记录(存到数据库)我方的数据

        private string pathHead = "readdata";//读配表头名称
        private string pathSuffix = ".lua";//读配表路径后缀
        public FormationMgr()
        {

        }

        public static FormationMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new FormationMgr();
            }
            return instance;
        }


       

        /// <summary>
        /// Creates an empty GroupData when the slot is null, so the result is never null.
        /// </summary>
        public GroupData GetGroupData(EPlayerSide side)
        {

            if (gData[(int)side] == null)
            {
                gData[(int)side] = new GroupData();
            }
            return gData[(int)side];
        }


        /// <summary>
        /// 加载敌方数据
        /// </summary>
        /// <param name="stageType">关卡类型</param>
        /// <param name="side">阵营</param>
        /// <param name="id">编号role_companion</param>
        public GroupData LoadEnemyBattleTeamData(ELevelType stageType,EPlayerSide side, int id)
        {
            // A new GroupData replaces any earlier one, so nothing from a previous formation on
            // this side survives; the final argument 1 is passed through unchanged.
            gData[(int)side] = new GroupData();
            gData[(int)side].LoadEnemyInfo(stageType,id, 1);
            return gData[(int)side];
        }

        /// <summary>
        /// 加载建筑team数据
        /// </summary>
        /// <param name="side"></param>
        ///<param name="formId"></param>
        /// <returns></returns>
        public GroupData LoadBattleBuildingTeamData(EPlayerSide side,int formId)
        {
            if (gData[(int)side] == null)
            {
                gData[(int)side] = new GroupData();
            }
            // The existing group is kept, so a role list already loaded for this side stays in
            // place; only BuildingTeamList is replaced before ReFreshTeamList runs on the group.
            List<TeamData> btmList =  gData[(int)side].LoadPlayerBuilding(formId);
            gData[(int)side].BuildingTeamList = btmList;
            gData[(int)side].ReFreshTeamList();
            return gData[(int)side];
        }

        /// <summary>
        /// 加载角色team数据
        /// </summary>
        /// <param name="side"></param>
         /// <param name="formId"></param>
        /// <returns></returns>
        public GroupData LoadBattleRoleTeamData(EPlayerSide side, int formId)
        {
            if (gData[(int)side] == null)
            {
                gData[(int)side] = new GroupData();
            }
            // Mirrors the building loader: only RoleTeamList is replaced, and the building list
            // already in the group is left as it was.
            List<TeamData> rtmlist = gData[(int)side].LoadPlayerRole(formId);
            gData[(int)side].RoleTeamList = rtmlist;
            gData[(int)side].ReFreshTeamList();
            return gData[(int)side];
        }

     

        /// <summary>
        /// 加载编队数据
        /// </summary>
        /// <param name="formType"></param>
        /// <param name="side"></param>
        /// <param name="id">编号换动态formId</param>
        /// <param name="stageType">关卡类型</param>
        /// <returns></returns>
        public GroupData LoadFormInfo(EFormInfoType formType,EPlayerSide side, int id, ELevelType stageType)
        {
            GroupData gd = null;
            // For ePlayer, the building list is loaded before the role list, and both use id as
            // the formation id. A formType not listed here leaves the slot untouched, so the
            // result is whatever the slot held before, possibly null.
            switch (formType)
            {
                case EFormInfoType.ePlayer:
                    LoadBattleBuildingTeamData(side, id);
                    LoadBattleRoleTeamData(side, id);
                    break;
                case EFormInfoType.ePveForm://Pve
                case EFormInfoType.ePvpForm://PvpForm
                    LoadEnemyBattleTeamData(stageType, side, id );                 
                    break;
            }
            gd = gData[(int)side];
            return gd;


        }

        public void SaveASideFormationInfo2DB(GroupData group)
        {

        }

        public void SaveASideFormationInfo2DB_Simple(GroupData group) 
        {
           // Saving is handed to the static GroupData.SaveFormListInfo; this manager keeps no
           // state of its own for it.
           GroupData.SaveFormListInfo(group);
        }



        #region   编队战战报数据记录接口
        /// <summary>
        /// 记录编队信息【编队类型不同，数据源默认两个groupdata对象】
        /// </summary>
        /// <param name="side">阵营[我方和敌方数据对象分开记录]</param>
        /// <param name="gd">阵营编队数据对象</param>
        public void RecordGroupStatus(GroupData gd, EPlayerSide side)
        {
             // Replaces the slot with the given object, so later reads return gd itself.
             gData[(int)side] = gd;            
        }

        /// <summary>
        /// 更新Player方兵团队血量
        /// </summary>
        /// <param name="side"></param>
        public void UpdatePlayerBattleStatus(EPlayerSide side,int playerFormId=-1)
        {
            // Makes sure the slot exists before the direct gData accesses below.
            GroupData mgd = GetGroupData(side);
           
            // Status is rebuilt from scratch on every call; an existing dictionary is cleared
            // rather than replaced, so code that holds a reference to it sees the new contents.
            if (gData[(int)side].BattleStatus == null)
            {
                gData[(int)side].BattleStatus = new Dictionary<int, GroupBattleStatus>();
            }
            else
            {
                gData[(int)side].BattleStatus.Clear();
            }
            if (side == EPlayerSide.ePlayer)
            {
                // Player entries are keyed by each form entry's idx and visited in the sorted
                // list's order.
                SortedList formList= BattleData.GetInstance().GetBattleFormDic(playerFormId);
                if (formList == null)
                {
                    // With no form list the method returns early, leaving BattleStatus empty and
                    // TowerStatus unchanged.
                    Logger.LogError(" UpdatePlayerBattleStatus playerForm is Null!");
                    return;
                }
				FormListData flData=null;			 
				foreach (var item in formList.Values)
				{
					flData=(FormListData)item;
					
					CardBattleStatus cbStatus = LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(flData.formListData.card_id);
					if (cbStatus == null || cbStatus.gForm == null)
					{
						cbStatus = new CardBattleStatus(100, 100, 100);
					}
					gData[(int)side].UpdateBattleStatus(flData.formListData.idx,
						new GroupBattleStatus(flData.formListData.idx,(float)cbStatus.gForm.hero_hp,
							(float)cbStatus.gForm.am_hp,(float)cbStatus.gForm.am_num));
				}
            }
            else
            {

                List<CardBattleStatus> enemyCBSList = LocalUserData.GetInstance().GameActInstance.GetEnemyFormStatus();
                if (enemyCBSList == null || 0 >= enemyCBSList.Count)
                {
                    return;
                }
				for (int i=0,j=enemyCBSList.Count; i < j; i++)
				{
					CardBattleStatus cbStatus = enemyCBSList[i];
					
					if (cbStatus == null || cbStatus.gForm == null )
					{
						cbStatus = new CardBattleStatus(100, 100, 100);
					}
					// Enemy entries are keyed from 1 by list position, so three enemies give keys
					// 1, 2 and 3; key 0 would never be read, because GetCardBattleStatus answers 0
					// with the tower status.
					gData[(int)side].UpdateBattleStatus(i+1,
					                                    new GroupBattleStatus(i+1,(float)cbStatus.gForm.hero_hp,
					                                                          (float)cbStatus.gForm.am_hp,(float)cbStatus.gForm.am_num));
				}
            }
            // Tower status is refreshed only for the player side, from the hp, attack and defence
            // of the current tower info.
            if (side == EPlayerSide.ePlayer)
            {
                gData[0].TowerStatus = new GroupBattleStatus((float)LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo().gTower.hp,
                                                             (float)LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo().gTower.attack,
                                                             (float)LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo().gTower.defence);
            }
        }

  


        #endregion


        public GroupBattleStatus GetCardBattleStatus(int legionId,EPlayerSide side )
        {
            // Returns null with a warning when the side slot, its BattleStatus or the legion key
            // is missing, so callers have to check the result.
            if (gData[(int)side] == null)
            {
                Logger.LogWarning(" gData is Null for EPlayerSide:" + side.ToString());
                return null;
            }
            //单独处理建筑登场状态下，玩家编队信息的记录
            if (legionId == 0) 
            {
                // Legion 0 bypasses BattleStatus entirely and returns the group's tower status.
                return gData[(int)side].TowerStatus;
            }
            if (gData[(int)side].BattleStatus == null || !gData[(int)side].BattleStatus.ContainsKey( legionId))
            {
                Logger.LogWarning(" BattleStatus is null for legionId:" + legionId.ToString());
                return null;
            }

            return gData[(int)side].BattleStatus[legionId];
        }

        /// <summary>
        /// 顶级销毁
        /// </summary>
        public void Destroy()
        {
            // After this call, GetInstance builds a new manager with empty slots; references
            // already handed out still point to the old GroupData objects.
            gData[0] = null;
            gData[1] = null;
            instance = null;
        }
    }


}
