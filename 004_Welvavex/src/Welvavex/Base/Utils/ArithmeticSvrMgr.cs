using Welvavex.Base.MemPool;
using Welvavex.Base.Util;
using Welvavex.Base.Math;
using Welvavex.Logic.Role;

namespace Welvavex.Base.Utils
{
}
