/*
 * Puts a role and its group into idle over two updates. eReady just moves to eRunning. eRunning
 * sends "Idle" to a legion or team brain according to the parameter, plays the idle animation and
 * moves to eDone. The next Update then fires the completion handler, or detaches Update in replay.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 向特定目标点移动,
    /// </summary>
    public class ActionIdle : ActionBase
    {
        ActionFlagTypeParam param;



        public ActionIdle()
            :
            base()
        { }


        public override void SetParameter(ActionParameterBase param)
        {
            // The cast throws if the parameter is not an ActionFlagTypeParam.
            this.param = (ActionFlagTypeParam)param;
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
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
            switch (state)
            {
                case EActionState.eReady:
                    // The idle commands are sent one Update after enabling, not on the first tick.
                    state = EActionState.eRunning;
                    break;
                case EActionState.eRunning:
                    // eLegion and eTeam each cast the brain to their own type, and a mismatch
                    // throws. Other flag types dispatch nothing to the brain.
                    if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                    {
                        BrainLegionBase brain = (BrainLegionBase)roleCommonObj.brain;
                        brain.DispatchCmd("Idle");

                    }
                    else if(param.flagType==ActionFlagTypeParam.EType.eTeam)
                    {
                        BrainFlagBase brain = (BrainFlagBase)roleCommonObj.brain;
                        brain.DispatchCmd("Idle");
                    }
                    // The idle animation plays whatever the flag type.
                    SendMessage(EPlayAnimType.eIdle);

                    state = EActionState.eDone;
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // In replay Update is detached from the mono handler. Otherwise the completion
                    // handler reports that the action finished.
                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
