/*
 * Hands out one shared IResUpdater: Inst builds a ResUpdImp on its first call and returns that
 * same object on every later call.
 */
using UnityEngine;
using Welvavex.Base.Res.Imple;
using Welvavex.Base.Util;

namespace Welvavex.Base.Res
{
    public class ResUpdFact
    {
        private static IResUpdater inst;

        public static IResUpdater Inst()
        {
            if (inst == null)
            {
                inst = new ResUpdImp();
            }

            return inst;
        }
    }
}
