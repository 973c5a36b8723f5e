/*
 * Turns the role to face world forward (+Z) on eReady and moves to eDone. The completion handler
 * fires on the next Update.
 */
using System;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 向特定目标点移动,
    /// </summary>
    public class ActionFlagMoveTurnAround : ActionBase
    {
        ActionFlagTypeParam param;

        public ActionFlagMoveTurnAround()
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
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
            }

            switch (state)
            {
                case EActionState.eReady:
                    // SetTurnAround takes a direction vector, here the fixed world forward, not a
                    // target position.
                    roleCommonObj.thisActor.SetTurnAround(UnityEngine.Vector3.forward);
                    // Each branch casts the brain to the type matching the flag type, so a
                    // mismatched brain throws InvalidCastException.
                    if (param.flagType == ActionFlagTypeParam.EType.eLegion)
                    {
                        BrainLegionBase brain = (BrainLegionBase)roleCommonObj.brain;
                    }
                    else
                    {
                        BrainFlagBase brain = (BrainFlagBase)roleCommonObj.brain;
                    }
                    state = EActionState.eDone;
                    break;
                case EActionState.eRunning:
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }
    }
}
