namespace Welvavex.Logic.CoDef
{
    /// <summary>
    /// Team kinds as Team.GetKind gives them (the ETeamType numbers); a structure is a building
    /// team.
    /// </summary>
    public enum ERoleKind
    {
        eBuilding = 3,
        eStructure = eBuilding,
    }
}
