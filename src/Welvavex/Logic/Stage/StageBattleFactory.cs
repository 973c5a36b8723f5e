/*
 * Keeps one StageBattle in a static field: SetStageBattle stores it and GetCurStageBattle returns
 * it, which is null until the first set.
 */
using UnityEngine;
using Welvavex.GameLib;

namespace Welvavex.Logic.Stage
{
    public class StageBattleFactory
    {
        static StageBattle curInstance;

        public StageBattleFactory()
        {

        }

        static public void SetStageBattle(StageBattle instance)
        {
            curInstance = instance;
        }

        static public StageBattle GetCurStageBattle()
        {
            return curInstance;
        }
    }
}
