namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Reply to peekGachaStart: the items the player may peek at; the same fields and parse as the
    /// reply to pveGacha.
    /// </summary>
    public class STCpeekGachaStart : STCpveGacha
    {
    }
}
