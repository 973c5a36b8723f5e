/*
 * Enums for a Pomelo client: connection and reader states, dispose modes, and the package and
 * message type numbers, which follow the Pomelo wire protocol and so must keep their values.
 */
namespace Pomelo.DotNetClient
{
    /// <summary>
    /// Starts at 1, so the default 0 of an unset field matches no member.
    /// </summary>
    public enum ProtocolState
    {
        start = 1,
        handshaking = 2,
        working = 3,
        closed = 4
    }

    public enum EDisposeType
    {
        eNone = 0,                              // 不对底层连接进行释放

        eHeartBeatTimeOut = 1,                  // 心跳超时，不对上次的数据感兴趣了，立刻释放底层连接

        eReceiveNothing = 2,                    // 连续5次没有来自服务器数据，断开网络连接，不管不收
    }

    public enum TransportState
    {
        readHead = 1,
        readBody = 2,
        closed = 3
    }

    public enum PackageType
    {
        PKG_HANDSHAKE = 1,
        PKG_HANDSHAKE_ACK = 2,
        PKG_HEARTBEAT = 3,
        PKG_DATA = 4,
        PKG_KICK = 5
    }

    public enum MessageType
    {
        MSG_REQUEST = 0,
        MSG_NOTIFY = 1,
        MSG_RESPONSE = 2,
        MSG_PUSH = 3
    }


}
