/*
 * A class with no members beyond a public parameterless constructor.
 */
namespace Welvavex.Logic.PlayerPackage
{
    public class PlayerPackageCommonDef
    {
        public PlayerPackageCommonDef() { }
    }
}
