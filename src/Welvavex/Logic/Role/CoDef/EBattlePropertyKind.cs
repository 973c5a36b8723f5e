namespace Welvavex.Logic.Role.CoDef
{
    /// <summary>
    /// Columns of a role's battle property arrays, in the order Formula_cs builds them
    /// (health, physical attack and defence, magic attack and defence).
    /// </summary>
    public enum EBattlePropertyKind
    {
        eMaxHp = 0,
        ePhyAtk,
        ePhyDef,
        eMagAtk,
        eMagDef,
        eNum,
    }
}
