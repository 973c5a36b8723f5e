namespace Welvavex.Logic.Role.CoDef
{
    // A team's showType (show_type of the form tables): 2 marks the boss legion.

    public enum EPlayerType
    {
        eStrategyLegion = 2,
    }

    public enum EtemLevel
    {
        Elite = 2,
    }

    /// <summary>
    /// Team kinds as Team.GetKind gives them (the ETeamType numbers).
    /// </summary>
    public enum EeeActorType
    {
        CommonSoldier = 1,
        Hero = 2,
    }
}
