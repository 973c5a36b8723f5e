namespace Welvavex.Logic.CoDef
{
    /// <summary>
    /// The two lanes of a legion; the values index LegionBase.TeamIds.
    /// </summary>
    public enum Lane
    {
        LEFT = 0,
        RIGHT = 1,
    }
}
