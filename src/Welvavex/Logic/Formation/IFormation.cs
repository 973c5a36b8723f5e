/*
 * Declares formation loading and saving. Each load method returns a GroupData for a side, chosen
 * by stage type, form id or EFormInfoType. The two save methods each take a GroupData, one of them
 * in a simple form. Destroy releases the formation object.
 */
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation.Mgr;

namespace Welvavex.Logic.Formation
{
    public enum ESimpleFormationType
    {
        eNone = 0,
        /// <summary>
        /// eTrig, eLine and eTest1 take 1001 to 1003, while eNone stays at 0.
        /// </summary>
        eTrig = 1001,
        eLine = 1002,
        eTest1 = 1003,
    }

    public interface IFormation
    {
        GroupData LoadEnemyBattleTeamData(ELevelType stageType, EPlayerSide side, int id);
        GroupData LoadBattleBuildingTeamData(EPlayerSide side, int formId);
        GroupData LoadBattleRoleTeamData(EPlayerSide side, int formId);	
		void SaveASideFormationInfo2DB(GroupData groupData);
        void SaveASideFormationInfo2DB_Simple(GroupData groupData);
		GroupData LoadFormInfo(EFormInfoType formType, EPlayerSide side, int id, ELevelType stageType);

        void Destroy();

        void UpdatePlayerBattleStatus(EPlayerSide side, int playerFormId);
        GroupBattleStatus GetCardBattleStatus(int legionId, EPlayerSide side);
    }
}
