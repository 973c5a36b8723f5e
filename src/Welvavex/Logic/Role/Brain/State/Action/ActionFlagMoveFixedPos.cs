/*
 * Places a role with its formation in one pass. On eReady, a legion brain is sent "TeamUnite";
 * otherwise the role's transform is set directly to its legion's position plus its formation
 * offset, and the flag brain is sent "Unite". The state then moves to eDone, and the completion
 * handler fires on the next Update, not on the same tick.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.BattleTeam;


namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 向特定目标点移动,
    /// </summary>
    public class ActionFlagMoveFixedPos : ActionBase
    {
        BrainFlagBase brain;
        ActionFlagTypeParam param;



        public ActionFlagMoveFixedPos()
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
                    // eLegion casts the brain to BrainLegionBase and every other flag type casts
                    // it to BrainFlagBase. A mismatched brain throws InvalidCastException.
                    if (param.flagType== ActionFlagTypeParam.EType.eLegion)
                    {
                        BrainLegionBase brain = (BrainLegionBase)roleCommonObj.brain;
                        brain.DispatchCmd("TeamUnite");

                    }
                    else
                    {
                        BrainFlagBase brain = (BrainFlagBase)roleCommonObj.brain;

                        {
                            //移动
                            ITargetActor targetActor = roleCommonObj.thisActor;
                            if (targetActor != null)
                            {
                                var selfGameObject = targetActor.GetGameObject();
                                if (null != selfGameObject)
                                {
                                    Legion myLegion = brain.OurLegion;
                                    // The role is repositioned only when the legion exists and is
                                    // alive. Otherwise it stays where it is, but "Unite" is still
                                    // dispatched.
                                    if (myLegion != null && myLegion.IsAlive())
                                    {
                                        var temPos = myLegion.GetPosition();


                                        if (null != roleCommonObj.navAgent)
                                        {
                                            // The nav agent is stopped before the transform is
                                            // written directly.
                                            roleCommonObj.navAgent.Stop();
                                        }

                                        // Example: a legion at (10,0,5) with relaPosInForm
                                        // (1,0,-2) places the role at (11,0,3).
                                        targetActor.GetGameObject().transform.position = temPos + roleCommonParam.relaPosInForm;
                                    }
                                }
                            }
                        }
                        brain.DispatchCmd("Unite");
                        
                    }
                    // Completion is left to the next Update, which runs the eDone branch.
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
