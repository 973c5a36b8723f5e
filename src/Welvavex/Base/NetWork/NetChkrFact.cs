/*
 * Lazily creates and holds one NetChkr, backed by NetChkrImp. ShutDown shuts it down and drops it,
 * so the next Inst call builds a fresh one.
 */
using Welvavex.Base.NetWork.Impl;

namespace Welvavex.Base.NetWork
{
    public class NetChkrFact
    {
        private static NetChkr inst = null;

        public static NetChkr Inst()
        {
            if (inst == null)
            {
                inst = new NetChkrImp();
            }
            return inst;
        }

        public static void ShutDown()
        {
            if (inst != null)
            {
                inst.ShutDown();
            }
            inst = null;
        }

        public NetChkrFact() { }
    }
}
