/*
 * Builds the animation controller for a role or a building. GetRoleAnimComponent reads the role's
 * data row; soldiers get a brain-type-specific controller from GetRoleAnim, while teams and
 * legions get a plain AnimBase. The controller then gets its common parameters, InitWeapon, and a
 * lowercase base_name prefix, with "em" appended for enemies, in that order. Because of this
 * order, InitWeapon sees the common parameters but not yet animNamePrefix.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Player;
using Welvavex.Logic.BattleTeam;
using Welvavex.Base.Db;
namespace Welvavex.Logic.Role.Anim
{
    public class AnimFactory 
    {
        /// <summary>
        /// Appended to an enemy role's clip name prefix, so base_name "Abc" becomes "abcem".
        /// </summary>
        public const string enemyAnimSurfix="em";

        public static AnimBase GetRoleAnimComponent(int typeId, RoleComponentBase compBase, EFlagType isFlag = EFlagType.eSoldier, bool enemy = false)
        {
            AnimBase tanAnimBase = null;
            // Read before the flag switch, so team and legion controllers also get a prefix from
            // it.
            role_info.role_info_data data = UData.Formula_cs.GetRoleInfo(typeId);

            switch (isFlag)
            {
                case EFlagType.eSoldier:
                    tanAnimBase = GetRoleAnim(((EBrainType)(data.brain_type)), (ERoleType)(data.role_type));
                    break;
                case EFlagType.eTeam:
                case EFlagType.eLegion:
                default:
                    tanAnimBase = new AnimBase();
                    break;
            }

            if (tanAnimBase != null)
            {
                tanAnimBase.SetCommonParameters(compBase);
                // Must follow SetCommonParameters because GetWeaponStr reads
                // roleCommonParam.roleType.
                tanAnimBase.InitWeapon();
                tanAnimBase.animNamePrefix = data.base_name.ToLower();
                if (enemy)
                {
                    tanAnimBase.animNamePrefix += enemyAnimSurfix;
                }
            }

            return tanAnimBase;
        }

        /// <summary>
        /// Buildings get AnimTower for the soldier flag and AnimBase otherwise, with no InitWeapon
        /// call and no prefix.
        /// </summary>
        public static AnimBase GetBuildingComponent(int typeId, RoleComponentBase compBase, EFlagType isFlag = EFlagType.eSoldier)
        {
            AnimBase tanAnimBase = null;
            switch (isFlag)
            {
                case EFlagType.eSoldier:
                    tanAnimBase = new AnimTower();
                    break;
                case EFlagType.eTeam:
                case EFlagType.eLegion:
                default:
                    tanAnimBase = new AnimBase();
                    break;
            }

            if (tanAnimBase != null)
            {
                tanAnimBase.SetCommonParameters(compBase);
            }

            return tanAnimBase;
        }

        /// <summary>
        /// Warrior, knight and doctor share Anim2D_Warrior, the hero brain types get 3D
        /// controllers, and unlisted types get a plain AnimBase; roleType is not read.
        /// </summary>
        public static AnimBase GetRoleAnim(EBrainType brainType, ERoleType roleType)
        {
            AnimBase tanAnim = null;
            switch (brainType)
            {
                case EBrainType.eWarrior:
                    tanAnim = new Anim2D_Warrior();
                    break;
                case EBrainType.eKnight:
                    tanAnim = new Anim2D_Warrior();     //骑士和战士的动作是一样的
                    break;
                case EBrainType.eArcher:
                    tanAnim = new Anim2D_Archer();
                    break;
                case EBrainType.eSniper:
                    tanAnim = new Anim2D_Sniper();
                    break;
                case EBrainType.eMaster:
                    tanAnim = new Anim2D_Master();
                    break;
                case EBrainType.eDoctor:
                    tanAnim = new Anim2D_Warrior();     //医生和战士的动作是一样的
                    break;
                case EBrainType.eShield:
                    tanAnim = new Anim2D_Shield();
                    break;
                case EBrainType.eHeroWarrior:
                    tanAnim = new Anim3D_Warrior();
                    break;
                case EBrainType.eHeroArchor:
                    tanAnim = new Anim3D_Archer();
                    break;
                case EBrainType.eHeroMaster:
                    tanAnim = new Anim3D_Master();
                    break;
                default:
                    tanAnim = new AnimBase();
                    break;
            }
            return tanAnim;
        }
    }
}
