/*
 * Each CreateInstance call returns a new StepMgrImpl typed as IStepMgr; nothing is cached.
 */
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Logic.NewbieGuide;


namespace Welvavex.Logic.NewbieGuide
{
    public class IStepMgrFactory
    {

        public IStepMgrFactory()
        {
            
        }

        public static IStepMgr CreateInstance()
        {
            return new StepMgrImpl();
        }

    }

}
