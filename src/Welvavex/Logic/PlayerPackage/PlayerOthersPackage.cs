/*
 * Package for the treasure type with no behaviour of its own beyond construction. GetInstance
 * returns one shared package whose type is fixed by the first call, and GetNewInstance builds a
 * separate one on each call.
 */
using Welvavex.Logic.PlayerPackage.Implement;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.PlayerPackage
{
    public class PlayerOthersPackage : PlayerPackageDefaultImpl
    {
        static PlayerOthersPackage instance;
        private PlayerOthersPackage(EPlayerPackageType pType) : base(pType) { }
        static public PlayerOthersPackage GetInstance(EPlayerPackageType pType)
        {
            if (instance == null)
            {
                instance = new PlayerOthersPackage(pType);
            }
            return instance;
        }
        static public PlayerOthersPackage GetNewInstance(EPlayerPackageType pType)
        {
            return new PlayerOthersPackage(pType);
        }
    }
}
