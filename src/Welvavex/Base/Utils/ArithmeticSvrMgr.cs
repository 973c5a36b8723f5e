using Welvavex.Base.Util;
using Welvavex.Logic.Role;

namespace Welvavex.Base.Utils
{
}
