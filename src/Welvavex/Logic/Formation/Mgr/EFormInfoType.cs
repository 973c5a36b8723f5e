/*
 * The form source for LoadFormInfo: PvE is 0, PvP 1 and player 2.
 */
namespace Welvavex.Logic.Formation.Mgr
{
    public enum EFormInfoType
    {
        ePveForm = 0,
        ePvpForm = 1,
        ePlayer = 2,
    }
}
