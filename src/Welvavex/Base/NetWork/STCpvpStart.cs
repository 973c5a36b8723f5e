namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to pvpStart: the defender's forms, cards and building, or npc forms; the same fields
    /// and parse as the reply to robTreasureChipStart.
    /// </summary>
    public class STCpvpStart : STCrobTreasureChipStart
    {
    }
}
