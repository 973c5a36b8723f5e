/*
 * Creates the AI brain for a role or a building, choosing the concrete class from the flag level
 * (soldier, team or legion) and, for roles, from the brain type in the role table.
 * GetRoleBrainComponent and GetBuildingBrainComponent are the entry points: they pick a brain
 * through a switch or through GetBrain or GetFlagBrain. They then hand it the component with
 * SetCommonParameters before returning it. Any unmatched flag level or brain type gives null, so
 * callers must check the result.
 */
namespace Welvavex.Logic.Role.Brain
{
    public class BrainFactory
    {
        /// <summary>
        /// Looks up the role row for typeId and uses its brain_type to build a soldier brain with
        /// GetBrain or a team brain with GetFlagBrain. Returns null when no case matches.
        /// </summary>
        public static BrainBase GetRoleBrainComponent(int typeId, RoleComponentBase compBase, Welvavex.Logic.BattleTeam.EFlagType isFlag = Welvavex.Logic.BattleTeam.EFlagType.eSoldier)
        {
            BrainBase result = null;
            Welvavex.Base.Db.role_info.role_info_data roleInfo = Welvavex.Logic.UData.Formula_cs.GetRoleInfo(typeId);
            switch (isFlag)
            {
                case Welvavex.Logic.BattleTeam.EFlagType.eSoldier:
                    result = GetBrain((Welvavex.Logic.Role.CoDef.EBrainType) roleInfo.brain_type);
                    break;

                case Welvavex.Logic.BattleTeam.EFlagType.eTeam:
                    result = GetFlagBrain((Welvavex.Logic.Role.CoDef.EBrainType) roleInfo.brain_type);
                    break;

                case Welvavex.Logic.BattleTeam.EFlagType.eLegion:
                    // Legion-level roles always get the plain BrainLegionBase, whatever brain_type
                    // the role row holds.
                    result = new BrainLegionBase();
                    break;

                default:
                    break;
            }
            // SetCommonParameters is skipped on a null brain, so an unmatched case returns null
            // rather than throwing here.
            if (result != null)
            {
                result.SetCommonParameters(compBase);
            }
            return result;
        }

        /// <summary>
        /// Buildings get a tower brain at every flag level. The class depends only on isFlag:
        /// BrainTower, BrainTowerFlag or BrainTowerLegion.
        /// </summary>
        public static BrainBase GetBuildingBrainComponent(int typeId, RoleComponentBase compBase, Welvavex.Logic.BattleTeam.EFlagType isFlag = Welvavex.Logic.BattleTeam.EFlagType.eSoldier)
        {
            BrainBase result = null;
            Welvavex.Base.Db.building_info.building_info_data buildingInfo = Welvavex.Logic.UData.Formula_cs.GetBuildingInfo(typeId);
            switch (isFlag)
            {
                case Welvavex.Logic.BattleTeam.EFlagType.eSoldier:
                    result = new BrainTower();
                    break;

                case Welvavex.Logic.BattleTeam.EFlagType.eTeam:
                    result = new BrainTowerFlag();
                    break;

                case Welvavex.Logic.BattleTeam.EFlagType.eLegion:
                    result = new BrainTowerLegion();
                    break;

                default:
                    break;
            }
            if (result != null)
            {
                result.SetCommonParameters(compBase);
            }
            return result;
        }

        /// <summary>
        /// Maps a brain type to its soldier-level brain class. Several types share one class; for
        /// example eMaster and eDoctor both give BrainDoctor. A type with no case returns null.
        /// </summary>
        public static BrainBase GetBrain(Welvavex.Logic.Role.CoDef.EBrainType type)
        {
            BrainBase brain = null;
            switch (type)
            {
                case Welvavex.Logic.Role.CoDef.EBrainType.eWarrior:
                    brain = new BrainArcher();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eKnight:
                    brain = new BrainKnight();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eArcher:
                    brain = new BrainArcher();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eSniper:
                    brain = new BrainSniper();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eMaster:
                    brain = new BrainDoctor();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eDoctor:
                    brain = new BrainDoctor();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eShield:
                    brain = new BrainShield();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eHeroWarrior:
                    brain = new BrainCH_C7();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eHeroArchor:
                    brain = new BrainHeroArcher();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eHeroMaster:
                    brain = new BrainH4();
                    break;

                // An unlisted brain type leaves brain null, and GetRoleBrainComponent passes that
                // null on to its caller.
                default:
                    break;
            }
            return brain;
        }

        /// <summary>
        /// Team-level counterpart of GetBrain. It has the same ten cases, so a new brain type needs
        /// a case in both switches to work at both levels.
        /// </summary>
        public static BrainBase GetFlagBrain(Welvavex.Logic.Role.CoDef.EBrainType type)
        {
            BrainBase brain = null;
            switch (type)
            {
                case Welvavex.Logic.Role.CoDef.EBrainType.eWarrior:
                    brain = new BrainFlagWarrior();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eKnight:
                    brain = new BrainFlagKnight();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eArcher:
                    brain = new BrainFlagArcher();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eSniper:
                    brain = new BrainFlagSniper();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eMaster:
                    brain = new BrainFlagDoctor();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eDoctor:
                    brain = new BrainFlagDoctor();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eShield:
                    brain = new BrainFlagShield();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eHeroWarrior:
                    brain = new BrainFlagCH_C7();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eHeroArchor:
                    brain = new BrainFlagHeroArcher();
                    break;

                case Welvavex.Logic.Role.CoDef.EBrainType.eHeroMaster:
                    brain = new BrainFlagH4();
                    break;

                default:
                    break;
            }
            return brain;
        }
    }
}
