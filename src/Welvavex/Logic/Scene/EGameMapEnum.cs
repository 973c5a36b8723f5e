namespace Welvavex.Logic.Scene
{
    /// <summary>
    /// The map position indices GameMapMgr sorts maps by: the home town is index 0, the PVE maps
    /// follow it, and the PVP map starts where SceneCommonDef puts it.
    /// </summary>
    public enum EGameMapEnum
    {
        eHomeMap = SceneCommonDef.HOME_MAP_STARTIDX,
        ePvpMap = SceneCommonDef.PVP_MAP_STARTIDX,
    }
}
