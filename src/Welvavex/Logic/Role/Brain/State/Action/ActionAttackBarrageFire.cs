/*
 * Plays the attack animation with extension value 1 on every running tick until the state is
 * changed from outside, for example to eDone by OnEnable(false). It then plays idle and either
 * reports completion or detaches in replay.
 */
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionAttackBarrageFire : ActionBase
    {
        public ActionAttackBarrageFire()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag == true)
            {
                state = EActionState.eReady;
            }
            else
            {
                state = EActionState.eDone;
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
                case EActionState.eReady:
                    // The first tick only switches to running, so the first attack message is sent
                    // on the tick after that.
                    state = EActionState.eRunning;
                    break;
                case EActionState.eRunning:
                    SendMessage(EPlayAnimType.eStartAttack, 1);
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    SendMessage(EPlayAnimType.eIdle);
                    if (is_replay == true)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    break;
            }
        }
    }
}
