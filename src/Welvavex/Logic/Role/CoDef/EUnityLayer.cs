namespace Welvavex.Logic.Role.CoDef
{
    /// <summary>
    /// Engine layers by number; role models shown in menus are drawn on layer 9.
    /// </summary>
    public enum EUnityLayer
    {
        MenuUI = 9,
    }
}
