/*
 * Builds a fresh action object for each ERoleAction value and wires it to its owner. Every call
 * creates a new instance, tags it with its action type and replay flag, then attaches common
 * parameters and the completion callback. An unknown type logs an error and leaves the result
 * null. Outside replay a callback is asserted. In replay the common parameters are set whether or
 * not there is a callback, and set again when one is present.
 */
using System;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionFactory
    {
        #region interface
        /// <summary>
        /// compBase supplies the common parameters and cb is the owner's completion callback.
        /// </summary>
        public static ActionBase GetInstance(ERoleAction actType,
            RoleComponentBase compBase, ActionCompleteDelegate cb, bool is_replay = false)
        {
            ActionBase retAction = null;
            switch (actType)
            {
                case ERoleAction.eAttack:
                    retAction = new ActionAttack();
                    break;
                case ERoleAction.eAttackWithSkill:
                    retAction = new ActionAttackWithSkill();
                    break;
                case ERoleAction.eEnter:
                    retAction = new ActionEnter();
                    break;
                case ERoleAction.eFixedPos:
                    // Some enum names differ from their class names, for example eFixedPos,
                    // eTraceMove and eFlagMove2Barrage, so search by the case label rather than by
                    // the name.
                    retAction = new ActionFlagMoveFixedPos();
                    break;
                case ERoleAction.eFlagFixedPosSelf:
                    retAction = new ActionFlagFixedPosSelf();
                    break;
                case ERoleAction.eHeal:
                    retAction = new ActionHeal();
                    break;
                case ERoleAction.eIdle:
                    retAction = new ActionIdle();
                    break;
                case ERoleAction.eMove:
                    retAction = new ActionMove();
                    break;
                case ERoleAction.eAroundTraceMove:
                    retAction = new ActionAroundTraceMove();
                    break;
                case ERoleAction.eFlagMove:
                    retAction = new ActionFlagMove();
                    break;
                case ERoleAction.eFlagAttack:
                    retAction = new ActionFlagAttack();
                    break;
                case ERoleAction.eFlagDefense:
                    retAction = new ActionFlagDefense();
                    break;
                case ERoleAction.eUnite:
                    retAction = new ActionUnite();
                    break;
                case ERoleAction.eDead:
                    retAction = new ActionDead();
                    break;
                case ERoleAction.eVictory:
                    retAction = new ActionVictory();
                    break;
                case ERoleAction.eDefense:
                    retAction = new ActionDefense();
                    break;
                case ERoleAction.eVolunteerDefense:
                    retAction = new ActionVolunteerDefense();
                    break;

                case ERoleAction.eCheckTargetTeamDown:
                    retAction = new ActionCheckTargetTeamDown();
                    break;
                case ERoleAction.eJumpLabel:
                    retAction = new ActionJumpLabel();
                    break;
                case ERoleAction.eWaitTeamUnite:
                    retAction = new ActionWaitTeamUnite();
                    break;
                case ERoleAction.eWaitRandomTime:
                    retAction = new ActionWaitRandomTime();
                    break;
                case ERoleAction.eSearchTarget:
                    retAction = new ActionSearchTarget();
                    break;
                case ERoleAction.eTraceMove:
                    retAction = new ActionTraceMoveNew();
                    break;                
                case ERoleAction.eTeamMove:
                    retAction = new ActionTeamMove();
                    break;
                //SLG中添加
                case ERoleAction.eFlagSearchAssist:
                    retAction = new ActionFlagSearchAssist();
                    break;
                case ERoleAction.eFlagAssistMove:
                    retAction = new ActionFlagAssistMove();
                    break;
                case ERoleAction.eFlagMoveOnlyPos:
                    retAction = new ActionFlagMoveOnlyPos();
                    break;
                case ERoleAction.eFlagMoveTurnAround:
                    retAction = new ActionFlagMoveTurnAround();
                    break;
                case ERoleAction.eFlagMove2Barrage:
                    retAction = new ActionFlagMoveToBarrage();
                    break;
                case ERoleAction.eFlagAttackBarrage:
                    retAction = new ActionFlagAttackBarrage();
                    break;
                case ERoleAction.eAttackBarrageBegin:
                    retAction = new ActionAttackBarrageBegin();
                    break;
                case ERoleAction.eAttackBarrageFire:
                    retAction = new ActionAttackBarrageFire();
                    break;
                case ERoleAction.eExpandFormation:
                    retAction = new ActionExpandFormation();
                    break;
                case ERoleAction.eFlagSearchAssistTarget:
                    retAction = new ActionFlagSearchAssistTarget();
                    break;
                case ERoleAction.eCheckTargetIsOk:
                    retAction = new ActionCheckTargetIsOk();
                    break;
                case ERoleAction.eFlagLookForward:
                    retAction = new ActionFlagLookForward();
                    break;
                case ERoleAction.eBuildingSearch:
                    retAction = new ActionBuildingSearch();
                    break;

                case ERoleAction.eLegionMove:
                    retAction = new ActionLegionMove();
                    break;
                case ERoleAction.eCheckTargetLegionDown:
                    retAction = new ActionCheckTargetLegionDown();
                    break;
                case ERoleAction.eFlagMoveAndSearch:
                    retAction = new ActionFlagMoveAndSearch();
                    break;
                case ERoleAction.eStop:
                    retAction = new ActionStop();
                    break;
                default:
                    // The switch falls through with retAction still null, and the caller gets null
                    // back.
                    Logger.LogError(actType.ToString() + " failed in ActionBase:GetInstance!");
                    break;
            }

            //设置ActionType
            if (retAction != null)
            {
                // The type and replay flag are set before any parameters, so the action knows its
                // mode when configured.
                retAction.SetActionType(actType);
                retAction.SetReplay(is_replay);
            }

            //回调函数不能为空
            if (!is_replay)
            {
                // Outside replay every action must report completion through cb; replay actions
                // may instead end by detaching their own Update.
                Logger.Assert(null != cb, string.Empty);
            }
            else
            {
                //为robotAI中用的行为设置其他参数
                retAction.SetCommonParameters(compBase);
            }

            // Parameters and callback are attached only when both the action and cb exist. In
            // replay with a callback, SetCommonParameters therefore runs twice.
            if (retAction != null && cb != null)
            {
                retAction.SetCommonParameters(compBase);
                // The method group cb.Invoke is registered, so completing the action calls the
                // owner's delegate.
                retAction.AttachActionCompleteCallBack(cb.Invoke);
            }

            // Null for unknown action types.
            return retAction;
        }
        #endregion
    }
}
