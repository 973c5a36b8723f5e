/*
 * Holds one lazily created VerChkr; ShutDown calls its ShutDown and drops it, so the next Inst
 * call builds a fresh checker.
 */
using UnityEngine;

namespace Welvavex.GameLib
{
    public class VersChkrFact
    {
        private static IVerChkr inst;
        
        public static IVerChkr Inst()
        {
            if (inst == null)
            {
                inst = new VerChkr();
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
    }
}
