/*
 * Sends a single AttackBarrage command to the role's flag brain. OnEnable(true) caches the brain
 * and sets eReady. The first Update dispatches the command and marks the action done, and the next
 * Update calls the completion handler, so nothing in this class ever sets eRunning.
 */
using System;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;
using UnityEngine;

using Welvavex.Base.Time;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFlagAttackBarrage : ActionBase
    {
        private BrainFlagBase brain;
        public ActionFlagAttackBarrage()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                // A direct cast, so it throws InvalidCastException when the role's brain is not a
                // BrainFlagBase. The ready branch dispatches through this cached reference.
                this.brain = (BrainFlagBase)roleCommonObj.brain;
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady;
            }
            else
            {
                this.state = Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone;
            }

            base.OnEnable(flag);

        }


        public override void Update()
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (state)
            {
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eReady:
                    {
                        brain.DispatchCmd("AttackBarrage", null);
                        state = EActionState.eDone;
                        break;
                    }
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eRunning:
                    {
                        break;
                    }
                // Terminal states call the completion handler, and they do so on every Update
                // while the state stays terminal.
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eDone:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eFail:
                case Welvavex.Logic.Role.Brain.State.Action.EActionState.eStop:
                    {
                        InvokeActionCompleteHandler();
                        break;
                    }
            }
        }
    }
}
