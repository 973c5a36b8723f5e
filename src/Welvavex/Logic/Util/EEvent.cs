namespace Welvavex.Logic.Util
{
    /// <summary>
    /// eEffectAttack is the effect event that marks a hit (the camera shake of an EventSender);
    /// SOCKET_CONNECTED_START_HANDSHAKE is the socket's handshake event id.
    /// </summary>
    public class EEvent
    {
        public const EEffectEventID eEffectAttack = EEffectEventID.eShakeCamera;
        public const int SOCKET_CONNECTED_START_HANDSHAKE = (int)EEventID.eStartHandShake;
    }
}
