/*
 * Returns the battle camera controller singleton when the current stage is a battle or
 * battle-perform stage, and null for any other stage, so callers must check.
 */
using UnityEngine;
using Welvavex.Logic.Stage;
using Welvavex.Game.CameraControl.Impl;

namespace Welvavex.Game.CameraControl
{
    public class ICameraControlerFactory
    {
        static public ICameraControler GetInstance()
        {
            if (StageMgr.GetInstance().getCurrentType() == EStageType.eStageBattle ||
                StageMgr.GetInstance().getCurrentType() == EStageType.eStageBattle_Perform)
            {
                return CameraControler_Battle.GetInstance();
            }
            return null;
        }
    }
}
