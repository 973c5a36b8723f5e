/*
 * Editor network check that overrides nothing, so GetNetType always reports Wi-Fi.
 */
namespace Welvavex.Base.NetWork.Impl
{
    public class NetChkrEditor:NetChkrPlatBase
    {
        public NetChkrEditor()
            : base()
        {
        }
    }
}
