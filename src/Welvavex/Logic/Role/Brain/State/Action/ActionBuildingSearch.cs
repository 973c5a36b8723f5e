/*
 * Runs a per-frame state machine for a building search, keyed by the search type in its parameter.
 * Enabling puts it in eReady. The first Update clears the actor's on-attack position and moves to
 * eRunning. It stays in eRunning, asserting a real search type each tick, until disabling sets
 * eDone; from then on each Update resets isOnTheWay and fires the completion handler. SetParameter
 * must be called before the first Update, because Update reads param.searchType on every tick. The
 * private helpers ask the brain for a target list or flag, copy any hit into roleCommonObj and
 * clear those fields on a miss.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// Carries the kind of building search to run; eNone means not configured.
    /// </summary>
    public class ActionBuildingSearchParam : ActionParameterBase
    {
        public enum EType
        {
            eNone = 0,
            eAttack,
            eCure,
            eAll,
        }
        /// <summary>
        /// Must be set to something other than eNone before the action reaches eRunning, where it
        /// is asserted every tick.
        /// </summary>
        public EType searchType;
    }

    public class ActionBuildingSearch : ActionBase
    {
        ActionBuildingSearchParam param;
        /// <summary>
        /// Set to true by SetTargetPos; cleared again whenever Update finds a terminal state.
        /// </summary>
        bool isOnTheWay;
        public ActionBuildingSearch()
        {
        }

        public override void SetParameter(ActionParameterBase param)
        {
            // Direct cast, so passing any other ActionParameterBase subtype throws
            // InvalidCastException here rather than later.
            this.param = (ActionBuildingSearchParam)param;
        }

        /// <summary>
        /// true starts the machine at eReady and false forces eDone. The state is set before the
        /// base call, so base sees the new state.
        /// </summary>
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
            // Only the actor whose DebugID equals the shared MatchDebugID logs its search type.
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
                Logger.LogMsg("SearchTarget))" + param.searchType.ToString() + "**");
            }
            // Writes the search type name into the handler's tempStr on every tick, whatever the
            // state.
            roleCommonObj.roleMonoHandler.tempStr = param.searchType.ToString();

            bool bfind = false;

            switch (state)
            {
                case EActionState.eReady:                    
                    state = EActionState.eRunning;
                    //只要发出工作就进入running状态，直到suicide
                     roleCommonObj.thisActor.ClearOnAttackPosition();
                    break;
                case EActionState.eRunning:
                    // An empty assert message, so a failure here only shows that an unconfigured
                    // search type reached eRunning.
                    Logger.Assert(param.searchType != ActionBuildingSearchParam.EType.eNone, string.Empty);
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    isOnTheWay = false;
                    // Each Update that finds eDone, eFail or eStop resets isOnTheWay and notifies
                    // the owner again.
                    InvokeActionCompleteHandler();                   
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The first element of the list becomes targetActor, and the whole list and the flag are
        /// stored as well. The brain must return a non-null TargetList, since Count is read without
        /// a check. An empty list clears all three fields and returns false.
        /// </summary>
        bool RequireTarget()
        {
            bool retValue = false;
            ITargetFlag pTargetFlag = null;
            List<ITargetActor> TargetList = null;

            roleCommonObj.brain.RequireTarget( out TargetList,out pTargetFlag);

            if (TargetList.Count > 0)
            {
                roleCommonObj.targetActor = TargetList[0];
                roleCommonObj.targetActorList= TargetList;
                roleCommonObj.targetFlag = pTargetFlag;
                retValue = true;
            }
            else
            {
                roleCommonObj.targetActor = null;
                roleCommonObj.targetActorList = null;
                roleCommonObj.targetFlag = null;
            }

            return retValue;
        }

        /// <summary>
        /// Same pattern as RequireTargetTeam but uses the brain's no-engage query. Only targetFlag
        /// is written, and targetActor is left untouched.
        /// </summary>
        bool RequireTargetWithoutAddEngage()
        {
            bool retValue = false;
            ITargetFlag pTargetFlag = null;

            roleCommonObj.brain.RequireTargetTeamWithoutAddEngage(out pTargetFlag);

            if (pTargetFlag != null)
            {
                roleCommonObj.targetFlag = pTargetFlag;
                retValue = true;
            }
            else
            {
                roleCommonObj.targetFlag = null;
            }

            return retValue;
        }

        /// <summary>
        /// Stores the brain's team flag in roleCommonObj.targetFlag, or null on a miss, and returns
        /// whether one was found.
        /// </summary>
        bool RequireTargetTeam()
        {
            bool retValue = false;
            ITargetFlag pTargetFlag = null;

            roleCommonObj.brain.RequireTargetTeam(out pTargetFlag);

            if (pTargetFlag != null)
            {
                roleCommonObj.targetFlag = pTargetFlag;
                retValue = true;
            }
            else
            {
                roleCommonObj.targetFlag = null;
            }

            return retValue;
        }
        /// <summary>
        /// Same flow as RequireTargetTeam, using the brain's defense query.
        /// </summary>
        public bool RequireDefenseTargetTeam()
        {
            bool retValue = false;
            ITargetFlag pTargetFlag = null;

            roleCommonObj.brain.RequireDefenseTargetTeam(out pTargetFlag);

            if (pTargetFlag != null)
            {
                roleCommonObj.targetFlag = pTargetFlag;
                retValue = true;
            }
            else
            {
                roleCommonObj.targetFlag = null;
            }

            return retValue;
        }
        /// <summary>
        /// Moves at the property move speed. stoppingDistance 0 makes the agent aim for the exact
        /// point instead of stopping short.
        /// </summary>
        void SetTargetPos(Vector3 targetPos)
        {
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            roleCommonObj.SetNavDestination(targetPos);
            roleCommonObj.navAgent.stoppingDistance = 0;

            if (!isOnTheWay)
            {
                isOnTheWay = true;
            }
        }
    }
}
