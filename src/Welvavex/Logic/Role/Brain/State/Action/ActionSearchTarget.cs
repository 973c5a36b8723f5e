/*
 * Polls for a target for a role on each Update. The search kind is chosen by the parameter's
 * searchType, and the action finishes as soon as one is found. The brain does the searching, and
 * for most kinds the found target is written into roleCommonObj's target fields. While legion
 * searches find nothing, the legion is sent back to its defense position and, at most once a
 * second, cured if at home. Team defense searches track whether the team has left its birth
 * position. isOnTheWay is shared by these paths so that "Idle" is dispatched only when a return
 * trip ends.
 */
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionSearchTargetParam : ActionParameterBase
    {
        public enum EType
        { 
            eNone,
            eLegion,
            eSoldier,
            eTeam,
            eHero,
            eSearchForPos,
            eDefenseEnemyTeam,
            eDefenseEnemyLegion,
            eDefenseHome
        }
        /// <summary>
        /// eNone is the default, and eRunning asserts against it, so a parameter must set a real
        /// search type.
        /// </summary>
        public EType searchType = EType.eNone;
    }

    public class ActionSearchTarget : ActionBase
    {
        public ActionSearchTarget()
            : base()
        {

        }

        public override void SetParameter(ActionParameterBase param)
        {
            // The explicit cast throws on another parameter type. param.searchType is read from
            // the second Update on.
            this.param = (ActionSearchTargetParam) param;
        }

        public override void OnEnable(bool flag)
        {
           
            if (flag)
            {
                state = EActionState.eReady;
                // startTime also acts as the clock for RequireBuildingCure, so the first cure
                // check can pass only a second after enabling.
                startTime = Time.time;
            }
            else
            {
                state = EActionState.eDone;
                startTime = 0;
            }

            base.OnEnable(flag);
        }

        public override void Update()
        {
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;   
            }
            
            bool bFound = false;
            switch (state)
            {
                case EActionState.eReady:
                    state = EActionState.eRunning;
                    SetUpdateFreq(1);

                    break;
                case EActionState.eRunning:
                    // Each branch below leaves the switch with state eDone on success. The
                    // completion handler then fires on the next Update.
                    Logger.Assert(param.searchType != ActionSearchTargetParam.EType.eNone, string.Empty);


                    if (param.searchType == ActionSearchTargetParam.EType.eLegion)
                    {
                        bFound = RequireTargetLegion();
                        if (bFound)
                        {
                            state = EActionState.eDone;
                            break;
                        }
                        else
                        {
                            // Both calls run on every failed tick. Each guards itself: the return
                            // trip starts once, and the cure is throttled to one check per
                            // timeDelta.
                            BackToDefensePos();
                            RequireBuildingCure();
                        }
                    }
                    else if (param.searchType == ActionSearchTargetParam.EType.eDefenseHome)
                    {
                        bFound = RequireTargetByBuilding();
                        if (bFound)
                        {
                            state = EActionState.eDone;
                            break;
                        }
                        else
                        {
                            RequireBuildingCure();
                        }
                    }
                    else if (param.searchType == ActionSearchTargetParam.EType.eSoldier)
                    {

                        bFound = RequireTarget();
                        if (bFound)
                        {
                            state = EActionState.eDone;
                            break;
                        }
                    }
                    else if (param.searchType == ActionSearchTargetParam.EType.eTeam)
                    {
                        bFound = RequireTargetTeam();
                        if (bFound)
                        {
                            state = EActionState.eDone;
                            break;
                        }
                    }
                    else if (param.searchType == ActionSearchTargetParam.EType.eDefenseEnemyTeam)
                    {
                        bFound = RequireDefenseTargetTeam();
                        if (bFound)
                        {
                            state = EActionState.eDone;
                            break;
                        }
                        else
                        {
                            // Only team flag brains track the birth position. For any other brain
                            // a failed search does nothing this tick.
                            if (roleCommonObj.brain.IsFlag() == EFlagType.eTeam)
                            {
                                Vector3 birthPos = roleCommonObj.thisActor.GetBirthPosition();
                                // The height is copied so that only the horizontal position is
                                // compared. Unity's Vector3 equality uses a tiny tolerance, so the
                                // team must be essentially at the birth point to count as back.
                                birthPos.y = roleCommonObj.thisActor.GetPosition().y;
                                if(birthPos != roleCommonObj.thisActor.GetPosition())
                                {
                                    if (!isOnTheWay )
                                    {
                                        isOnTheWay = true;
                                    }
                                }
                                else
                                {
                                    // "Idle" is sent once, on the first tick back at the birth
                                    // position after being away.
                                    if(isOnTheWay)
                                    {
                                        isOnTheWay = false;
                                        BrainFlagBase teamBrain = (BrainFlagBase)roleCommonObj.brain;
                                        teamBrain.DispatchCmd("Idle", null);
                                    }
                                }
                                
                            }
                        }
                    }
                    else if (param.searchType == ActionSearchTargetParam.EType.eSearchForPos)
                    {
                        bFound = RequireTargetWithoutAddEngage();
                        if (bFound)
                        {
                            state = EActionState.eDone;
                            break;
                        }
                    }
                    else if (param.searchType == ActionSearchTargetParam.EType.eDefenseEnemyLegion)
                    {
                        bFound = RequireDefenseEnemyLegion();
                        if (bFound)
                        {
                            state = EActionState.eDone;
                            break;
                        }
                    }

                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // Cleared so that a later run of this action does not start out believing a
                    // return trip is under way.
                    isOnTheWay = false;
                    InvokeActionCompleteHandler();
                    break;
                default:
                    break;
            }
        }

        private bool RequireTarget()
        {
            bool bFound = false;

            ITargetFlag targetFlag = null;
            List<ITargetActor> list = null;
            // The brain fills the list and flag through out parameters. The list is read without a
            // null check, so the brain must return one, even if empty.
            roleCommonObj.brain.RequireTarget(out list, out targetFlag);
            if (list.Count > 0)
            {
                // The first entry becomes the primary target, and the whole list and flag are kept
                // for later actions. An empty list clears all three fields.
                roleCommonObj.targetActor = list[0];
                roleCommonObj.targetActorList = list;
                roleCommonObj.targetFlag = targetFlag;
                bFound = true;
            }
            else
            {
                roleCommonObj.targetActor = null;
                roleCommonObj.targetActorList = null;
                roleCommonObj.targetFlag = null;
            }

            return bFound;
        }

        private bool RequireTargetWithoutAddEngage()
        {
            bool bFound = false;

            ITargetFlag targetFlag = null;
            // Only the target flag is set here; roleCommonObj.targetActor is left as it was.
            roleCommonObj.brain.RequireTargetTeamWithoutAddEngage(out targetFlag);
            if (targetFlag != null )
            {
                roleCommonObj.targetFlag = targetFlag;
                bFound = true;
            }
            else
            {
                roleCommonObj.targetFlag = null;
            }
            return bFound;
        }

        private bool RequireDefenseEnemyLegion()
        {
            bool bFound = false;

            ITargetFlag targetFlag = null;
            // This only reports whether the brain found a flag and leaves roleCommonObj's target
            // fields unchanged.
            roleCommonObj.brain.RequireDefenseTargetLegion(out targetFlag);
            if(targetFlag != null)
            {
                bFound = true;
            }
          
            return bFound;
        }

        private bool RequireTargetTeam()
        {
            bool bFound = false;


            ITargetFlag targetFlag = null;
            roleCommonObj.brain.RequireTargetTeam(out targetFlag);
            if (targetFlag != null)
            {
                roleCommonObj.targetFlag = targetFlag;
                bFound = true;
            }
            else
            {
                roleCommonObj.targetFlag = null;
            }
            return bFound;
        }

        //找防御目标队伍
        public bool RequireDefenseTargetTeam()
        {
            bool bFound = false;

            ITargetFlag targetFlag = null;
            roleCommonObj.brain.RequireDefenseTargetTeam(out targetFlag);
            if (targetFlag != null)
            {
                roleCommonObj.targetFlag = targetFlag;
                bFound = true;
            }
            else
            {
                roleCommonObj.targetFlag = null;
            }
            return bFound;
        }

        public void RequireBuildingCure()
        {
            var curRemainHp = -1.0f;
            // Example: with startTime at 10.0, a call at 10.6 returns at once. A call at 11.0 goes
            // on and sets startTime to 11.0.
            if (Time.time - startTime < timeDelta)
            {
                return;
            }

            startTime = Time.time;
            if (null != roleCommonObj.brain && roleCommonObj.brain.IsFlag() == EFlagType.eLegion)
            {
                BrainLegionBase legionBrain = (BrainLegionBase)roleCommonObj.brain;
                // Any value above zero from IsAtHome is passed straight to CureLegion. Zero or
                // below means no cure.
                curRemainHp = legionBrain.IsAtHome();
                if (0f < curRemainHp)
                {
                    legionBrain.CureLegion(curRemainHp);
                }
            }
        }

        public bool RequireTargetLegion()
        {
            var bFound = false;
           
            // A null brain casts to null and is caught by the check below. A brain of another type
            // makes the explicit cast throw.
            BrainLegionBase legionBrain = (BrainLegionBase)roleCommonObj.brain;
            ITargetFlag targetFlag = null;
            
            
            if (null != legionBrain)
            {
                // The found flag only decides the result and is not stored on roleCommonObj.
                legionBrain.SearchTarget(out targetFlag);
                if (null != targetFlag)
                {
                    bFound = true;
                }
            }
            
            return bFound;
        }

        public bool RequireTargetByBuilding()
        {
            bool bFound = false;
            BrainLegionBase legionBrain = (BrainLegionBase)roleCommonObj.brain;
            ITargetFlag targetFlag = null;

            if (null != legionBrain)
            {
                // The building search comes first. If it finds nothing, the legion either heads
                // for its defense position or falls back to the normal search.
                legionBrain.SearchTargetByBuilding(out targetFlag);
                if (null != targetFlag)
                {
                    bFound = true;
                }
                else
                {
                    bFound = false;
                    Vector3 backHomePos = MathUtil.Vector3zero;
                    // When the brain returns true, the position it wrote becomes the destination,
                    // and the search counts as not found this tick. When it returns false, a
                    // normal search runs and any return trip is closed with "Idle".
                    bool result = legionBrain.BackToDefensePos(ref backHomePos);
                    if (result)
                    {
                        // SetTargetPos already sets isOnTheWay. This path reissues the destination
                        // and command on every tick that the brain returns true.
                        SetTargetPos(backHomePos);
                        legionBrain.DispatchCmd("FollowLegionOnlyPos", null);
                        isOnTheWay = true;
                    }
                    else
                    {
                        legionBrain.SearchTarget(out targetFlag);
                        if (isOnTheWay)
                        {
                            isOnTheWay = false;
                            legionBrain.DispatchCmd("Idle", null);
                        }
                        if (null != targetFlag)
                        {
                            bFound = true;
                        }
                    }
                }
            }

            return bFound;
        }

        public void BackToDefensePos()
        {
            if (null != roleCommonObj.brain)
            {
                legionBrain = (BrainLegionBase)roleCommonObj.brain;
                Vector3 targetPos = MathUtil.Vector3zero;
                bool result = legionBrain.BackToDefensePos(ref targetPos);
                if (result)
                {
                    
                    // While a return trip is under way, or the actor is dead, nothing is reissued.
                    // The destination and "FollowLegionOnlyPos" are therefore sent once per trip
                    // even though eRunning calls this every tick.
                    if (isOnTheWay || !(roleCommonObj.thisActor.IsAlive()))
                    {
                        return;
                    }
                    isOnTheWay = true;
                    SetTargetPos(targetPos);
                    legionBrain.DispatchCmd("FollowLegionOnlyPos", null);
                }
                else
                {
                    // When the brain no longer gives a defense position, an open return trip is
                    // closed with a single "Idle".
                    if (isOnTheWay)
                    {
                        isOnTheWay = false;
                        legionBrain.DispatchCmd("Idle", null);
                    }
                }
               
            }
        }

        private void SetTargetPos(Vector3 targetPos)
        {
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed ;
            roleCommonObj.SetNavDestination(targetPos);
            // A stopping distance of 0.1, rather than zero, lets the return trip end slightly
            // short of the defense position.
            roleCommonObj.navAgent.stoppingDistance = 0.1f;
            isOnTheWay = true;
        }

        private ActionSearchTargetParam param = null;
        private bool isOnTheWay = false;
        private BrainLegionBase legionBrain = null;
        private float startTime = 0;
        /// <summary>
        /// The minimum gap in seconds between cure checks, compared against Time.time.
        /// </summary>
        private float timeDelta = 1.0f;

    }
}
