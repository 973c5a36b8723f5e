/*
 * Returns the GameNetBaseImp singleton as the IGameNet service.
 */
using Welvavex.Base.NetWork;
using Welvavex.Logic.NetWork.Impl;

namespace Welvavex.Logic.NetWork
{
    public class IGameNetFactory
    {
        public static IGameNet GetInstance()
        {
            return GameNetBaseImp.GetInstance();
        }
    }
}
