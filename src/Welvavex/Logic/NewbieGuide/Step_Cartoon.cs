/*
 * Does nothing of its own: Enter runs the base step logic and then ends the step straight away.
 */
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_Cartoon : Step
    {
        public Step_Cartoon()
        {

        }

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
