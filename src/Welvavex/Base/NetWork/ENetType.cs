namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// The kind of network the device is on, as the platform net checkers report it.
    /// </summary>
    public enum ENetType
    {
        eNoUsableNet = 0,
        eWifi = 1,
        eMobileNet = 2,
    }
}
