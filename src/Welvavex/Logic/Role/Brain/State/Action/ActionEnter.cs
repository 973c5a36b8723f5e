/*
 * Walks a soldier from where it stands to its formation slot, which is the centre flag position
 * plus relaPosInForm, through a queue of waypoints. The first waypoint sits on the centre flag's
 * radius on the soldier's side, with random jitter along x. RoundAndRound then adds corner points
 * around the centre so the path curves around it, and the slot comes last. Each time the agent
 * arrives, Update drops the head waypoint and navigates to the next one. At the end it stops the
 * agent, plays idle, and either detaches (replay) or completes. isMoving makes sure the move-start
 * and idle animations are each sent only once.
 */
using System;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using System.Collections.Generic;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionEnter : ActionBase
    {
        /// <summary>
        /// true between the first SetTargetPos and the terminal state; gates the move-start and
        /// idle animations.
        /// </summary>
        bool isMoving;
        bool isRounding;
        /// <summary>
        /// The destination currently given to the agent; used to skip re-issuing an identical
        /// waypoint.
        /// </summary>
        Vector3 lastTargetPos = MathUtil.Vector3zero;
        Vector3 finalTargetPos = MathUtil.Vector3zero;
        /// <summary>
        /// Multiplies the centre flag radius to place the corner waypoints.
        /// </summary>
        const float ROOT_TWO_RECIPROCAL = 0.7072136f;
        int Forward = 1;

        //standBytargetPos move turn
        int dx;
        int dz;

        /// <summary>
        /// Waypoint queue whose head is the point currently being walked to; it holds firstPos,
        /// then any corners, then the final slot.
        /// </summary>
        List<Vector3> movePath = new List<Vector3>();
        Vector3 firstPos = Vector3.zero;
        Vector3 lastPos = Vector3.zero;

        public int[,] turnLevel = new int[4, 5] { { 0, 1, 2, 3, 4 }, { 0, 2, 3, 4, 1 }, { 0, 3, 4, 1, 2 }, { 0, 4, 1, 2, 3 } };
        public ActionEnter()
        {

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
                Logger.LogMsg("#-ActionUnite.Update() state: " + state.ToString() + " / remainingDistance: " + roleCommonObj.navAgent.remainingDistance.ToString());
            }

            switch (state)
            {
                case EActionState.eReady:                    
                    //1、为什么要用center的Position?因为如果用flag，可能会现在目标被打死，body不见了，position为0点
                    Vector3 finalTargetPosition = roleCommonObj.centerFlag.GetPosition() + roleCommonParam.relaPosInForm;
                    isMoving = false;
                    finalTargetPos = finalTargetPosition;

                    //basePos点在靠攻击者一方，并且距离中心有一定距离

                    firstPos = (roleCommonObj.thisActor.GetPosition() - roleCommonObj.centerFlag.GetPosition()).normalized * roleCommonObj.centerFlag.GetRadius() + roleCommonObj.centerFlag.GetPosition();
                    // Integer Random.Range excludes its upper bound, so the offset is -3.0 to 3.0
                    // in steps of 0.1.
                    float off = UnityEngine.Random.Range(-30, 31) * 0.1f;
                    Vector3 dir = new Vector3(off, 0, 0);
                    firstPos += dir;
                    lastTargetPos = firstPos;
                    movePath.Clear();
                    movePath.Add(firstPos);
                    // Navigation to firstPos starts right away; firstPos is also the queue head,
                    // so it is popped on arrival.
                    SetTargetPos(firstPos);
                    // Must run after firstPos is queued and before the final slot is added, so the
                    // corners fall between them.
                    RoundAndRound(finalTargetPos);
                    movePath.Add(finalTargetPos);
                    state = EActionState.eRunning;
                    SetUpdateFreq(5);
                    break;
                case EActionState.eRunning:
                    // Arrival means a complete path within 0.1 of the point. stoppingDistance is 0,
                    // but the agent may stop with a small float remainder.
                    if (roleCommonObj.navAgent.pathStatus == NavMeshPathStatus.PathComplete && roleCommonObj.navAgent.remainingDistance <= 0.1f)
                    {
                        // Remove on movePath[0] takes out the first equal element, which is the
                        // head itself.
                        if (movePath.Count > 0)
                        {
                            movePath.Remove(movePath[0]);
                        }
                        if (movePath.Count <= 0)
                        {
                            state = EActionState.eDone;
                        }
                        // The check on eDone comes first so an empty queue is never indexed.
                        if (state != EActionState.eDone && lastTargetPos != movePath[0])
                        {
                            lastTargetPos = movePath[0];
                            SetTargetPos(lastTargetPos);
                        }
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    if (isMoving)
                    {
                        isMoving = false;
                        SendMessage(EPlayAnimType.eIdle);
                    }
                    // Runs in every terminal state, whether or not the path was finished.
                    roleCommonObj.navAgent.Stop();

                    if (is_replay)
                    {
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    // LookAt with a Vector3 turns the object towards the world point (0,0,1).
                    roleCommonObj.thisActor.GetGameObject().transform.LookAt(Vector3.forward);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 每个小兵到达自己的目标点，为了避免走直线，先预留点围绕主将走一段
        /// </summary>
        /// <param name="pos">原定的目的地</param>
        void RoundAndRound(Vector3 pos)
        {
            // The corner points are at plus or minus radius times the constant on x and z, in
            // coordinates relative to the centre.
            float radius = roleCommonObj.centerFlag.GetRadius();
            float aRadius = radius * ROOT_TWO_RECIPROCAL;

            Vector3 center = roleCommonObj.centerFlag.GetPosition();
            Vector3 posFrom = firstPos;
            //预留点位置(正方形四个角)
            Vector3 pointA = new Vector3(0 - aRadius, 0, 0 + aRadius);
            Vector3 pointB = new Vector3(0 + aRadius, 0, 0 - aRadius);
            Vector3 pointC = new Vector3(0 - aRadius, 0, 0 - aRadius);
            Vector3 pointD = new Vector3(0 + aRadius, 0, 0 + aRadius);
            // Each holds what Intersect2 returns for the from-to segment and one diagonal of the
            // corner square (A-B or C-D). The segment ends are passed in increasing x order.
            int lineAB = -1; //posFrom + and pos -
            int lineCD = -1; //posFrom - and pos +

            float dx = pos.x - posFrom.x;
            if (dx >= 0)
            {
                lineAB = MathUtil.Intersect2(pointA, pointB, posFrom - center, pos - center);//
                lineCD = MathUtil.Intersect2(pointC, pointD, posFrom - center, pos - center);
            }
            else
            {
                lineAB = MathUtil.Intersect2(pointA, pointB, pos - center, posFrom - center);//
                lineCD = MathUtil.Intersect2(pointC, pointD, pos - center, posFrom - center);
            }
            //分别得到起始点和目的点的象限坐标
            //起点
            int fromDirection_index = 0;
            // Both ends get a direction index from GetNearRotate relative to the centre. The cases
            // below use only the difference between the two indices.
            MathUtil.GetNearRotate(posFrom - center, out fromDirection_index);
            //终点
            int toDirection_index = 0;
            MathUtil.GetNearRotate(pos - center, out toDirection_index);

            {
                // Neighbouring indices add one corner, numbered by the larger index.
                if (toDirection_index - fromDirection_index == 1)
                {
                    AddPoint(toDirection_index, center, radius);
                }
                else if (fromDirection_index - toDirection_index == 1)
                {
                    AddPoint(fromDirection_index, center, radius);
                }
                else if (fromDirection_index - toDirection_index == 2)
                {
                    //情况特殊处理
                    //如果起点是从1直接到3，z1z3之间差为0的时候，取顺逆时针？
                    if (fromDirection_index == 4 && lineCD == 1)
                    {
                        lineCD = 6;
                    }
                    // When from is higher than to, the higher corner is added first; if the two
                    // are equal it falls back to corners 3 then 2.
                    if (lineAB > lineCD)
                    {
                        AddPoint(lineAB, center, radius);
                        AddPoint(lineCD, center, radius);
                    }
                    else if (lineAB < lineCD)
                    {
                        AddPoint(lineCD, center, radius);
                        AddPoint(lineAB, center, radius);
                    }
                    else
                    {
                        AddPoint(3, center, radius);
                        AddPoint(2, center, radius);
                    }
                }
                else if (toDirection_index - fromDirection_index == 2)
                {
                    //情况特殊处理
                    //如果起点是从1直接到3，z1z3之间差为0的时候，取顺逆时针？
                    if (fromDirection_index == 2 && lineCD == 1)
                    {
                        lineCD = 6;
                    }
                    // When to is higher than from, the lower corner is added first; if the two are
                    // equal it falls back to corners 4 then 1.
                    if (lineAB > lineCD)
                    {
                        AddPoint(lineCD, center, radius);
                        AddPoint(lineAB, center, radius);
                    }
                    else if (lineAB < lineCD)
                    {
                        AddPoint(lineAB, center, radius);
                        AddPoint(lineCD, center, radius);
                    }
                    else
                    {
                        AddPoint(4, center, radius);
                        AddPoint(1, center, radius);
                    }
                }
                else if (fromDirection_index - toDirection_index == 3)
                {
                    // An index gap of 3 adds a single corner, taken from the intersection results;
                    // equal indices add nothing.
                    AddPoint(lineCD, center, radius);
                }
                else if (toDirection_index - fromDirection_index == 3)
                {
                    AddPoint(lineAB, center, radius);
                }
            }

        }
        /// <summary>
        /// -1,代表不添加其他点
        /// 1代表PointA
        /// 2代表PointB
        /// 3代表PointC
        /// 4代表PointD
        /// 下同
        /// </summary>
        /// <param name="x"></param>
        /// <param name="center"></param>
        /// <param name="aRadius"></param>
        void AddPoint(int x, Vector3 center, float aRadius)
        {
            // 6 becomes 1. In C#, -1 % 5 stays -1, which returns early, and 0 or 5 add nothing.
            x = x % 5;
            //设置顺序方向
            float aOffRadius = aRadius * ROOT_TWO_RECIPROCAL;
            if (x == -1) { return; }
            // Corners by number: 1 is (+,+), 2 is (-,+), 3 is (-,-) and 4 is (+,-) on x and z
            // around the centre.
            if (x == 1)
            {
                movePath.Add(center + new Vector3(aOffRadius, 0, aOffRadius));
            }
            else if (x == 2)
            {
                movePath.Add(center + new Vector3(0 - aOffRadius, 0, aOffRadius));
            }
            else if (x == 3)
            {
                movePath.Add(center + new Vector3(0 - aOffRadius, 0, 0 - aOffRadius));
            }
            else if (x == 4)
            {
                movePath.Add(center + new Vector3(aOffRadius, 0, 0 - aOffRadius));
            }
        }

        /// <summary>
        /// Sets speed and destination on each call, but the move-start animation is sent only on
        /// the first call after isMoving was false.
        /// </summary>
        void SetTargetPos(Vector3 targetPos)
        {
            //设定导航目标
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            roleCommonObj.SetNavDestination(targetPos);
            roleCommonObj.navAgent.stoppingDistance = 0;

            if (!isMoving)
            {
                isMoving = true;
                SendMessage(EPlayAnimType.eMoveStart);
            }
        }
    }
}
