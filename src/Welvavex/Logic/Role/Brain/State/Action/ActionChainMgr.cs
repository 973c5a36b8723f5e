/*
 * Runs one role's chain of actions in list order, one action at a time, with jump labels that form
 * loops and break exits. StartActionChain replaces the list and enables the first action, and each
 * action built by BuildAction reports back through OnActionComplete, which picks the next step
 * from the action's end state. Update drives the enabled action on a timer, and enabling an action
 * outside playback also records it to SaveBattle. The list, current action and loop flag are
 * shared by every step, and the index of currentAction in actionList is how the chain knows where
 * it is.
 */
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.PlayBack;
namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionChainMgr : RoleComponentBase
    {
        /// <summary>
        /// Index order is execution order; jump label actions sit in this same list and are stepped
        /// over or used as jump targets rather than run.
        /// </summary>
        private List<ActionBase> actionList = new List<ActionBase>();	//待执行的actions的列表
        private ActionBase currentAction = null; // 正在执行的动作
        /// <summary>
        /// When true, running past the last entry wraps to index 0 instead of ending the chain.
        /// </summary>
        private bool needLoop = false;  // 一个周期是否执行完毕后是否要重新执行
        private int updateCount = 0;
        /// <summary>
        /// Milliseconds accumulated toward the current action's next Update; it is not reset when
        /// the current action changes.
        /// </summary>
        private float timing = 0.0f;

        public ActionChainMgr(RoleComponentBase compBase)
        {
            SetCommonParameters(compBase);
        }

        public void Init()
        {
        }

        // 给定action列表,并且设定是否需要循环执行，开启一个ActionChain
        public bool StartActionChain(List<ActionBase> aActionList, bool aNeedLoop)
        {
            // Reset disables and clears the previous list in place, so a list handed in earlier is
            // emptied and should not be reused by its caller.
            Reset();

            actionList = aActionList;
            needLoop = aNeedLoop;

            Start();

            return true;
        }

        // 开始执行ActionChain
        public virtual void Start()
        {
            Run();
        }

        // 清理所有ActionChain资源
        public virtual void Reset()
        {
            // 清理掉状态，然后关掉，如果有正在运行就有机会处理
            ResetActions();

            actionList.Clear();
            currentAction = null;
        }

        /// 执行ActionChain中的行为
        private void Run()
        {
            // Clearing currentAction makes OnActionDone start its search from index -1, so the
            // first non-label entry at or after index 0 is enabled; with an empty list and no loop
            // nothing runs.
            currentAction = null;
            OnActionDone();
        }

        // 清理掉ActionChain中已有的action
        private void ResetActions()
        {
            // Disables every action in the list, not only the current one, so each gets
            // OnEnable(false) even if it never ran.
            foreach (ActionBase action in actionList)
            {
                EnableAction(action, false);
            }
            if(this.roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                Logger.LogMsg("#---ResetActions()---");
            }
        }

        public void Update()
        {
            // During playback actions are not ticked here.
            if (SaveBattle.GetInstance().GetIsPlayBack() == false)
            {
                if (currentAction != null && currentAction.IsEnabled())
                {
                    timing += Base.Time.Clock.GetInstance().SysDeltaTimeMiliSec;
                    // Example: with a 100 ms update frequency and 16 ms frames, timing reaches 112
                    // on the seventh frame, the action updates, and the extra 12 ms are dropped by
                    // resetting to zero.
                    if (timing >= currentAction.GetTimeUpdateFreq())
                    {
                        timing = 0.0f;
                        currentAction.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Reports eNone whenever no action is current, for example after a non-looping chain has
        /// finished.
        /// </summary>
        public ERoleAction GetActionType()
        {
            if (currentAction != null)
            {
                return currentAction.GetActionType();
            }
            return ERoleAction.eNone;
        }

        public void SaveAction(ActionBase action)
        {
            // Records the actor id, the action type as an int, the Unity time, the actor position,
            // and the target and flag ids, using -1 when either is absent.
            SaveBattle.GetInstance().SaveAction(roleCommonObj.thisActor.GetID(), (int)action.GetActionType(), UnityEngine.Time.time, roleCommonObj.thisActor.GetPosition(),
                roleCommonObj.targetActor != null ? roleCommonObj.targetActor.GetID() : -1, roleCommonObj.targetFlag != null ? roleCommonObj.targetFlag.GetID() : -1);
        }

        // 由不同类型的Action编号创建不同的Action
        public ActionBase BuildAction(ERoleAction actType, int actParam)
        {
            // The factory receives OnActionComplete as the callback, which is how each built
            // action hands control back to this chain.
            ActionBase action = ActionFactory.GetInstance(actType, this, OnActionComplete);
            ActionParameterBase parameter = null;

            // actParam is cast to the enum of the parameter class chosen for actType; several
            // action types share one parameter class, for example eFlagMove, eFlagMoveAndSearch
            // and eLegionMove all set ActionFlagMoveParam.moveType.
            switch (actType)
            {
                case ERoleAction.eJumpLabel:
                    parameter = new ActionJumpLabelParam();
                    (parameter as ActionJumpLabelParam).jumpType = (ActionJumpLabelParam.EType)actParam;
                    break;

                case ERoleAction.eSearchTarget:
                    parameter = new ActionSearchTargetParam();
                    (parameter as ActionSearchTargetParam).searchType = (ActionSearchTargetParam.EType)actParam;
                    break;

                case ERoleAction.eTraceMove:
                    parameter = new ActionTraceMoveParam();
                    (parameter as ActionTraceMoveParam).traceAttackType = (ActionTraceMoveParam.EType)actParam;
                    break;
                case ERoleAction.eCheckTargetTeamDown:
                    parameter = new ActionCheckFlagDownParam();
                    (parameter as ActionCheckFlagDownParam).needWait = (ActionCheckFlagDownParam.EType)actParam;
                    break;
                case ERoleAction.eFlagMove:
                    parameter = new ActionFlagMoveParam();
                    (parameter as ActionFlagMoveParam).moveType = (ActionFlagMoveParam.EType)actParam;
                    break;
                case ERoleAction.eFlagMoveAndSearch:
                    parameter = new ActionFlagMoveParam();
                    (parameter as ActionFlagMoveParam).moveType = (ActionFlagMoveParam.EType)actParam;
                    break;
                case ERoleAction.eFlagMoveOnlyPos:
                    parameter = new ActionFlagMoveOnlyPosParam();
                    (parameter as ActionFlagMoveOnlyPosParam).posMoveType = (ActionFlagMoveOnlyPosParam.EType)actParam;
                    break;
                case ERoleAction.eWaitTeamUnite:
                    parameter = new ActionWaitParam();
                    (parameter as ActionWaitParam).waitType = (ActionWaitParam.EType)actParam;
                    break;
                case ERoleAction.eMove:
                    parameter = new ActionMoveParam();
                    (parameter as ActionMoveParam).type = (ActionMoveParam.EType)actParam;
                    break;
                case ERoleAction.eAttack:
                    parameter = new ActionAttackParam();
                    (parameter as ActionAttackParam).attackType = (ActionAttackParam.EType)actParam;
                    break;
                case ERoleAction.eFlagAttack:
                    parameter = new ActionFlagTypeParam();
                    (parameter as ActionFlagTypeParam).flagType = (ActionFlagTypeParam.EType)actParam;
                    break;
                case ERoleAction.eFlagFixedPosSelf: //和攻击雷同，原本定义的一样就没有改变什么
                    parameter = new ActionFlagTypeParam();
                    (parameter as ActionFlagTypeParam).flagType = (ActionFlagTypeParam.EType)actParam;
                    break;

                case ERoleAction.eUnite:
                    parameter = new ActionFlagTypeParam();
                    (parameter as ActionFlagTypeParam).flagType = (ActionFlagTypeParam.EType)actParam;
                    break;
                case ERoleAction.eFlagMoveTurnAround:
                    parameter = new ActionFlagTypeParam();
                    (parameter as ActionFlagTypeParam).flagType = (ActionFlagTypeParam.EType)actParam;
                    break;
                case ERoleAction.eFixedPos:
                    parameter = new ActionFlagTypeParam();
                    (parameter as ActionFlagTypeParam).flagType = (ActionFlagTypeParam.EType)actParam;
                    break;
                case ERoleAction.eCheckTargetLegionDown:
                    parameter = new ActionCheckFlagDownParam();
                    (parameter as ActionCheckFlagDownParam).needWait = (ActionCheckFlagDownParam.EType)actParam;
                    break;
                case ERoleAction.eLegionMove:
                    parameter = new ActionFlagMoveParam();
                    (parameter as ActionFlagMoveParam).moveType = (ActionFlagMoveParam.EType)actParam;
                    break;
                case ERoleAction.eFlagLookForward:
                    parameter = new ActionFlagTypeParam();
                    (parameter as ActionFlagTypeParam).flagType = (ActionFlagTypeParam.EType)actParam;
                    break;
                case ERoleAction.eIdle:
                    parameter = new ActionFlagTypeParam();
                    (parameter as ActionFlagTypeParam).flagType = (ActionFlagTypeParam.EType)actParam;
                    break;
                // Unlisted action types get no parameter object, and SetParameter below is still
                // called with null.
                default:
                    break;
            }
           
            if (action != null)
            {
                action.SetParameter(parameter);
            }

            return action;
        }

        private void SetLoop(bool flag)
        {
            needLoop = flag;
        }


        // 当前执行的Action执行完毕的处理
        private void OnActionComplete()
        {
            if (currentAction == null)
            {
                return;
            }

            // Only terminal states are handled; eReady and eRunning mean the action called back
            // before finishing, and the chain is left unchanged.
            switch (currentAction.GetState())
            {
                case EActionState.eReady:
                case EActionState.eRunning:
                    {
                        Logger.Assert(false, "OnActionComplete catches unexpected state!");
                    }
                    break;
                case EActionState.eDone:
                    OnActionDone();
                    break;
                case EActionState.eFail:
                    OnActionFail();
                    break;
                case EActionState.eStop:
                    OnActionStop();
                    break;
                case EActionState.eBreak:
                    OnActionBreak();
                    break;
            }
        }


        // 当前执行的Action执行失败的处理
        private void OnActionFail()
        {
            // A failure disables every action and restarts the chain from its first entry.
            ResetActions();
            Run();
        }

        // 当前执行的Action执行中断的处理
        private void OnActionStop()
        {
            // Hands control to the state named Idle instead of advancing the chain.
            InvokeChangeState("Idle");
        }

        // 当前执行的Action正常结束的处理
        private void OnActionDone()
        {
            int curIdx = 0;
            // Turn off old action chain
            if (currentAction != null)
            {
                curIdx = actionList.IndexOf(currentAction);
                EnableAction(currentAction, false);
            }
            else
            {
                curIdx = -1;
            }

            // Loops past label entries: each pass advances one index, and only a non-label action,
            // or the end of a non-looping chain, stops it.
            while (true)
            {
                //Try to find the action which should be execute.
                curIdx = GetNextAction(curIdx, out currentAction);
                if (currentAction == null)
                {
                    //No action should be execute.
                    break;
                }

                if (currentAction.IsJumpLable())
                {
                    //The action is lable, try to jump to the next enable action accroding the label's setting.
                    ActionJumpLabelParam.EType eType = ((ActionJumpLabel)currentAction).GetJumpLableType();
                    // Example: for the list [L(eLabel), A, B, J(eBackward), C], finishing B
                    // reaches J at index 3, the backward search finds L at 0, and the next pass
                    // enables A at 1, so A and B repeat; eNone labels are simply stepped over.
                    if (eType == ActionJumpLabelParam.EType.eNone)
                    {
                        //go to the next action
                    }
                    else if (eType == ActionJumpLabelParam.EType.eBackward)
                    {
                        //Go to the ealier lable
                        curIdx = FindPrevJumpLable(curIdx, ActionJumpLabelParam.EType.eLabel);
                        if (curIdx < 0)
                        {
                            Logger.Assert(false, "Corresponding JumpLable not found in state " + ToString());
                        }
                    }
                    else
                    {
                        Logger.Assert(false, "Unexpected jumpType!");
                    }
                }
                else
                {
                    //We got it. Turn on the action.
                    break;
                }
            }
            // currentAction stays null when the chain has run out, leaving nothing enabled until a
            // new chain starts.
            if(currentAction!=null)
            {
                EnableAction(currentAction, true);
            }
            else
            {
            }
        }

        // 执行中断动作后的处理
        private void OnActionBreak()
        {
            // A break leaves a loop: the search starts at the breaking action's own index and
            // looks forward for the nearest eBackward label, then the action after that label is
            // enabled. In the list [L, A, B, J(eBackward), C], a break in A at index 1 finds J at
            // 3 and enables C at 4.
            int curIdx = actionList.IndexOf(currentAction);
            EnableAction(currentAction, false);
            if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
            {
                Logger.LogMsg("#-OnActionBreak()");
            }
            //Find the lable we want to break to.
            curIdx = FindNextJumpLable(curIdx, ActionJumpLabelParam.EType.eBackward);
            if (curIdx < 0)
            {
                Logger.Assert(false, "Corresponding JumpLable not found in state " + ToString());
            }
            else
            {
                curIdx = GetNextAction(curIdx, out currentAction);
                if (curIdx < 0)
                {
                    Logger.Assert(false, "Break failed in " + ToString());
                }
                else
                {
                    EnableAction(currentAction, true);
                }
            }
        }

        /// 设定Action是否激活。这个过程的实现是通过调用执行Action的Mono脚本的enable/disable来实现的。
        private void EnableAction(ActionBase action, bool flag)
        {
            if (action != null)
            {
                // Only enabling is recorded, and only outside playback; disabling is never saved.
                if (flag && SaveBattle.GetInstance().GetIsPlayBack() == false)
                {
                    SaveAction(action);
                }
                action.OnEnable(flag);
            }
        }

        // 按先后顺序取得下一个Action
        private int GetNextAction(int curIdx, out ActionBase nextAction)
        {
            nextAction = null;
            // -1 is a valid start meaning before the first entry; an index at or past the last
            // entry wraps to 0 when looping, or ends with -1 and a null action otherwise. Example:
            // with three entries, index 2 gives 0 when looping and -1 otherwise.
            if (curIdx < (actionList.Count - 1) && curIdx >= -1)
            {
                ++curIdx;
                nextAction = actionList[curIdx];
            }
            else if (needLoop == true)
            {
                curIdx = 0;
                nextAction = actionList[0];
            }
            else
            {
                nextAction = null;
                curIdx = -1;
            }
            return curIdx;
        }

        // 按先后顺序取得下一个Label
        private int FindNextJumpLable(int curIdx, ActionJumpLabelParam.EType matchType)
        {
            int jumpLableIdx = -1;

            // The search includes curIdx itself and returns -1 when no label of matchType lies at
            // or after it.
            for (int i = curIdx; i < actionList.Count; i++)
            {
                ActionBase actionTemp = actionList[i];
                if (actionTemp.IsJumpLable())
                {
                    ActionJumpLabelParam.EType jumpLableType = ((ActionJumpLabel)actionTemp).GetJumpLableType();
                    if (matchType == jumpLableType)
                    {
                        jumpLableIdx = i;
                        break;
                    }
                }
            }
            return jumpLableIdx;
        }

        // 按先后顺序取得前一个Label
        private int FindPrevJumpLable(int curIdx, ActionJumpLabelParam.EType matchType)
        {
            int jumpLableIdx = -1;

            // Includes curIdx and walks toward index 0; a negative curIdx skips the loop and
            // returns -1.
            for (int i = curIdx; i >= 0; i--)
            {
                ActionBase actionTemp = actionList[i];
                if (actionTemp.IsJumpLable())
                {
                    ActionJumpLabelParam.EType jumpLableType = ((ActionJumpLabel)actionTemp).GetJumpLableType();
                    if (matchType == jumpLableType)
                    {
                        jumpLableIdx = i;
                        break;
                    }
                }
            }
            return jumpLableIdx;
        }
    }
}
