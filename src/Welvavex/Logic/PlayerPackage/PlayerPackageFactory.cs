/*
 * Maps a package type to its package class: eEquipment to PlayerEquipmentPackage, eEquipFragment
 * to PlayerEquipFragmentPackage and eTreasure to PlayerOthersPackage. GetANewPlayerPackage builds
 * a fresh package each time. GetPlayerPackage returns each class's single shared instance, so
 * repeated calls see the same items.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.PlayerPackage
{
    public class PlayerPackageFactory
    {
        public PlayerPackageFactory() { }
        public static IPlayerPackage GetANewPlayerPackage(EPlayerPackageType pType)
        {
            switch (pType)
            {
                case EPlayerPackageType.eEquipment:
                    return PlayerEquipmentPackage.GetNewInstance(pType);
                case EPlayerPackageType.eEquipFragment:
                    return PlayerEquipFragmentPackage.GetNewInstance(pType);
                case EPlayerPackageType.eTreasure:
                    return PlayerOthersPackage.GetNewInstance(pType);
                default:
                    // Unknown types are asserted and fall through to the final return, so the
                    // caller gets null back.
                    Logger.Assert(false, "EPlayerPackageType : " + pType.ToString() + "Not Found!");
                    break;
            }
            return null;
        }

        /// <summary>
        /// Every call with the same type returns the same object, so items added through one caller
        /// are visible to all others.
        /// </summary>
        public static IPlayerPackage GetPlayerPackage(EPlayerPackageType pType)
        {
            switch (pType)
            {
                case EPlayerPackageType.eEquipment:
                    return PlayerEquipmentPackage.GetInstance(pType);
                case EPlayerPackageType.eEquipFragment:
                    return PlayerEquipFragmentPackage.GetInstance(pType);
                case EPlayerPackageType.eTreasure:
                    return PlayerOthersPackage.GetInstance(pType);
                default:
                    Logger.Assert(false, "EPlayerPackageType : " + pType.ToString() + "Not Found!");
                    break;
            }
            return null;
        }

    }
}
