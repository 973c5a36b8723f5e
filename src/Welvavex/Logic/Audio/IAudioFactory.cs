/*
 * Exposes the AudioMgr singleton as an IAudio through a static GetInstance call.
 */
namespace Welvavex.Logic.Audio
{
    using Welvavex.Logic.Audio.Mgr;
    using Welvavex.Base.Audio;

    public class IAudioFactory
    {
        public IAudioFactory() { }

        static public IAudio GetInstance()
        {
            return AudioMgr.GetInstance();
        }
    }
}
