/*
 * Ends as soon as it starts; Enter only runs the base step logic before calling Exit.
 */
using UnityEngine;

using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_GetNewHero : Step
    {
        public override void Enter()
        {
            base.Enter();

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
