namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// What a remind check looks at (a role, a hero position, an equipment position); each check
    /// casts it to the param class it expects.
    /// </summary>
    public interface IRemindParam
    {
    }
}
