/*
 * Creates one shared LogicMgr on the first GetInstance and returns it on every later call; nothing
 * resets it.
 */
using Welvavex.Logic.Mgr;
using UnityEngine;

namespace Welvavex.Logic
{
    public class ILogicFactory
    {
        public ILogicFactory()
        {
        }
        private static ILogic instance = null;
        public static ILogic GetInstance()
        {
            if (instance == null)
            {
                instance = new LogicMgr();
            }

            return instance;
        }
    }
}
