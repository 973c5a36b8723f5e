/*
 * Watches a team's target flag. In eWait mode it keeps running while the flag is alive, and for
 * team-flag brains it moves and turns the centre flag object every tick to the position the brain
 * computes. Other modes only check once: a missing or dead flag ends with eBreak, a live one with
 * eDone. When finishing, an eAvenge break sends AvengeOver and suppresses completion, and every
 * other case invokes the completion handler.
 */
using System;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionCheckTargetTeamDown : ActionBase
    {
        ActionCheckFlagDownParam param;
        BrainBase brain;
        Vector3 lastTargetPos = MathUtil.Vector3zero;

        public ActionCheckTargetTeamDown()
        {

        }

        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionCheckFlagDownParam)param;
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                brain = roleCommonObj.brain;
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
            ITargetFlag targetFlag = roleCommonObj.targetFlag;

            switch (state)
            {
                // eWait only needs a non-null flag to start running; whether it is alive is
                // checked from the next tick.
                case EActionState.eReady:					
                    if (param.needWait == ActionCheckFlagDownParam.EType.eWait)
                    {
                        if (targetFlag != null)
                        {
                            state = EActionState.eRunning;
                        }
                        else
                        {
                            state = EActionState.eDone;
                        }
                    }
                    else if (targetFlag == null || !targetFlag.IsAlive())
                    {
                        // eBreak marks a lost target, which eAvenge mode turns into AvengeOver
                        // below.
                        state = EActionState.eBreak;
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eRunning:
                    if (targetFlag != null)
                    {
                        if (!targetFlag.IsAlive())
                        {
                            state = EActionState.eDone;
                            SetUpdateFreq(1);
                        }
                        else
                        {
                            // Only team-flag brains steer a centre flag; for other brains the
                            // state stays eRunning until the target dies or disappears.
                            if (brain.IsFlag() == EFlagType.eTeam)
                            {
                                Vector3 targetPos = GetTargetPosFromRole();
                                if (roleCommonObj.centerFlag != null)
                                {
                                    GameObject centerFlagObj = roleCommonObj.centerFlag.GetGameObject();
                                    if (null != centerFlagObj)
                                    {
                                        // Repositioned every running tick and turned towards the
                                        // target flag's current position.
                                        centerFlagObj.transform.position = targetPos;
                                        centerFlagObj.transform.LookAt(targetFlag.GetPosition());
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        state = EActionState.eDone;
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                case EActionState.eBreak:
                    // When true, AvengeOver has been sent and the completion handler is skipped.
                    bool inAvenge = false;
                    if (param.needWait == ActionCheckFlagDownParam.EType.eAvenge)
                    {
                        if (state == EActionState.eBreak)//只有被杀死进入的break
                        {
                            if (brain != null)
                            {
                                brain.ExecCmd("AvengeOver");
                                inAvenge = true;
                            }
                        }
                    }
                    if (!inAvenge)
                        InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Delegates to BrainFlagBase when the brain is a team flag. Otherwise it asserts that
        /// brain is non-null and returns the zero vector. Update calls this only under the team
        /// check, so there it always gets the brain's value.
        /// </summary>
        Vector3 GetTargetPosFromRole()
        {
            if (brain != null)
            {
                if (brain.IsFlag() == EFlagType.eTeam)
                {
                    BrainFlagBase brainFlag = (BrainFlagBase)brain;
                    return brainFlag.GetTargetPosFromRole();
                }
            }
            Logger.Assert(null != brain, "ActionFlagMove   brain  is null!!!!!");
            return MathUtil.Vector3zero;
        }
    }
}
