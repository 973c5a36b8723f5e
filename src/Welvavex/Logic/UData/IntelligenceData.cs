/*
 * Wraps a PVP history record from the network types.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class IntelligenceData
    {
        public pvpHistory Intelligence_data;
    }
}
