namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// State of the socket connection as the socket client sees it.
    /// </summary>
    public enum ConnectState
    {
        eUnConnect = 0,
        eConnecting,
        eConectFailure,
    }
}
