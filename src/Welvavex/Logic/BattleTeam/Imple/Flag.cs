/********************************************************************
	purpose:	玩家指挥的一个部队的具体表现
*********************************************************************/
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using UnityEngine;

namespace Welvavex.Logic.BattleTeam.Imple
{
    /// <summary>
    /// Flag is a TeamMember that stands for one unit the player commands and keeps its own stage
    /// bookkeeping on top of the base actor. Stages (EFlagState) and action states each live as a
    /// current/last pair, and Move2Pos, Fight and Defense move the stage between eMoving and
    /// eRunning. While the flag is eMoving, a new Move2Pos only retargets instead of restarting the
    /// move. Formation positions for members come from a TeamFormMono script that is looked up
    /// lazily on the flag's game object. SetFlagInfo hands the team, building and legion lists of
    /// both groups to the base setters that combat relies on.
    /// </summary>
    public class Flag : TeamMember
    {
        /// <summary>
        /// Only written and read through SetCurTargetRoleType and GetCurTargetRoleType.
        /// </summary>
        int curTargetRoleType;


        Vector3 initPos = Vector3.zero;
        bool b_stopMove = false;

        /// <summary>
        /// lastState changes only when SetCurStage receives a different stage, so it holds the
        /// previous distinct stage, not the stage before the latest call.
        /// </summary>
        EFlagState lastState = EFlagState.eRunnable;
        EFlagState curState = EFlagState.eRunnable;

        /// <summary>
        /// Unlike the stage pair, the ActionState setter copies the current value into
        /// mLastActionState on every set, even when the new value is the same.
        /// </summary>
        EFlagActionState mActionState = EFlagActionState.stand;
        EFlagActionState mLastActionState = EFlagActionState.stand;

        /// <summary>
        /// 阵型脚本控制部分
        /// </summary>
        private TeamFormMono mFormMono;

        #region Propertys

        public TeamFormMono formMono
        {
            get
            {
                // When there is no game object, null is returned without caching, so a later
                // access retries. If GetComponent finds nothing, the lookup is repeated on each
                // access.
                if (mFormMono == null)
                {
                    if (GetGameObject() == null)
                    {
                        return null;
                    }
                    mFormMono = GetGameObject().GetComponent(typeof(TeamFormMono)) as TeamFormMono;
                }

                return mFormMono;
            }
        }

        public EFlagActionState ActionState
        {
            set
            {
                mLastActionState = mActionState;
                mActionState = value;
            }
            get { return mActionState; }
        }
        #endregion

        public Flag(Team aOurTeam, int type, EFlagType isFlag) : base(aOurTeam, type, isFlag)
        {

            // curState already starts as eRunnable, so this call changes nothing and lastState
            // also stays eRunnable.
            SetCurStage(EFlagState.eRunnable);
        }
        public void SetBStopMove(bool b)
        {
            b_stopMove = b;
        }
        public bool GetBStopMove()
        {
            return b_stopMove;
        }
        ~Flag() { }

        public override void OnDrawGizmos()
        {
            if (roleCommonParam != null)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawWireSphere(GetPosition(), roleCommonParam.radius);

                if (roleCommonParam.isOffense)
                    Gizmos.color = Color.blue;
                else
                    Gizmos.color = Color.red;
                // The outer sphere marks attack reach: with radius 2 and max_attack_scope 10 it is
                // drawn at 12. It is blue for offense and red otherwise.
                Gizmos.DrawWireSphere(GetPosition(), roleCommonParam.radius + roleCommonParam.property.max_attack_scope);

                Gizmos.color = Color.yellow;
                // Marks a point 5 units ahead along the facing direction, so the cube and line
                // show where the flag points.
                Vector3 target = GetGameObject().transform.forward.normalized * 5 + GetPosition();
                Gizmos.DrawCube(target, new Vector3(2, 2, 2));
                Gizmos.DrawLine(target, GetPosition());
            }
        }
        public override void Die()
        {
            // The actor's scene object is destroyed before base cleanup, then isAlive is set to
            // eDead, which is the only thing the IsAlive override checks.
            if (roleCommonObj != null && null != roleCommonObj.go)
            {
                GameObject.Destroy(roleCommonObj.thisActor.GetGameObject());
            }
            base.Die();
            isAlive = EDeathState.eDead;
        }
        public override bool IsAlive()
        {
            return isAlive != EDeathState.eDead;
        }

        public override bool BeTarget()
        {
            // Calls the Actor implementation directly rather than the override above, so being
            // targetable follows the base rule.
            return base.IsAlive();
        }

        static public Flag CreateInstance(Team aOurTeam, int type, EFlagType isFlag)
        {
            return new Flag(aOurTeam, type, isFlag);
        }

        public void SetCurTargetRoleType(int e)
        {
            curTargetRoleType = e;
        }

        /*拆成两步
         * 1、停止移动
         * 2、move相关的缓存数据清掉
         *
     	 */
        public new void Stop()
        {
            // Because this hides the base method with new, a call through a TeamMember or Actor
            // reference runs only base.Stop and leaves onLegionBattleSEBeginCb set.
            base.Stop();
            //清掉缓存数据，防止动作播放错误
            onLegionBattleSEBeginCb = null;
        }

        public int GetCurTargetRoleType()
        {
            return curTargetRoleType;
        }

        public EFlagState GetLastStage()
        {
            return lastState;
        }
        public EFlagState GetCurStage()
        {
            return curState;
        }
        // Flag raw code begin---------------------------------------------------------------------
        public override void Move2Pos(Vector3 targetPos)
        {

            //先判断 Flag 是否正在移动，是的话，就直接设定目标点
            if (GetCurStage() != EFlagState.eMoving)
            {
                // The first call from any other stage sets eMoving and starts the base move. Later
                // calls while still eMoving only overwrite roleCommonParam.targetPos and issue no
                // new Move. The stage leaves eMoving only through SetCurStage, for example from
                // Fight or Defense.
                SetCurStage(EFlagState.eMoving);
                base.Move2Pos(targetPos);
            }
            else
            {
                //正在移动的话
                roleCommonParam.targetPos = targetPos;
            }
        }

        public void SetCurStage(EFlagState _stage)
        {
            // Setting the stage it already has is ignored, so lastState is not overwritten with
            // the same value.
            if (_stage != curState)
            {
                lastState = curState;
                curState = _stage;
            }
        }

        public void SetInitPos(Vector3 v3)
        {
            initPos = v3;
        }
        public Vector3 GetInitPos()
        {
            return initPos;
        }

        // 战斗的时候需要必要的信息
        public void SetFlagInfo(Group ourGroup, Group targetGroup)
        {
            if (ourGroup != null)
            {
                // A null group is skipped, and whatever lists were set before for that side are
                // kept.
                SetOurFlagInfo(ourGroup.TeamList, ourGroup.BuildingTeamList, ourGroup.LegionList);
            }

            if (targetGroup != null)
            {
                SetEnemyFlagInfo(targetGroup.TeamList, targetGroup.BuildingTeamList, targetGroup.LegionList);
            }
        }

        public void SetOurFlagInfo(List<Team> teamList, List<Team> buildingTeamList, List<Legion> legionList)
        {
            SetOurTeamList(teamList);
            SetOurBuildingTeamList(buildingTeamList);
            SetOurLegionList(legionList);
        }
        public void SetEnemyFlagInfo(List<Team> teamList, List<Team> buildingTeamList, List<Legion> legionList)
        {
            SetTargetBuildingTeamList(buildingTeamList);
            SetTargetTeamList(teamList);
            SetTargetLegionList(legionList);
        }

        public EBuildingFunction GetBuildingFunction(int kind)
        {
            // Only kind 3 reports the building function. Any other kind gives eNone.
            if (kind == 3)
            {
                return GetBuildingFunction();
            }
            return EBuildingFunction.eNone;
        }
        /// <summary>
        /// 根据传入的表格类型、teamFormation的类型获得
        /// 当前Flag下标为index的每个机甲在阵型中的具体位置
        /// </summary>
        public Vector3 GetMemCurTargetPos(int index, ETeamFormType teamFormType)
        {
            if (null == formMono)
            {
                // Without a formation script, callers get (0,1,0), which looks like an ordinary
                // position.
                return Vector3.up; //dummy
            }
            //获得正式的
            return formMono.GetPosInForm(index, GetRoleType(), teamFormType);
        }
        /// <summary>
        /// 使用传进来的属性重置一下自己的属性
        /// </summary>
        public void FreshProperty(float[] proPro)
        {
            // Exactly five values are required. A null array or any other length logs a warning
            // and leaves the properties unchanged.
            if (proPro == null || proPro.Length != 5)
            {
                Welvavex.Base.Util.Logger.LogWarning(" FreshProperty param is null or not fit the length of BattleTeamCommonDef.BasePropertyCount! ");
                return;
            }
            if (GetProperty() == null)
            {
                Welvavex.Base.Util.Logger.LogError("Flag property is Null!");
                return;
            }

            GetProperty().FreshBasePro(proPro);
        }

        // 战斗动作会有专门的阵型处理
        public void Fight(Team targetTeam, string msg = "Fight")
        {
            // flag.Fight(team) resolves to this overload, which forwards msg and then marks the
            // stage eRunning. Through a TeamMember reference, the base Fight(Team) runs instead,
            // and the stage is not changed.
            Fight(msg);
            SetCurStage(EFlagState.eRunning);
        }
        public new void Defense()
        {
            // Like Stop, this hides the base method, so the change to eRunning happens only when
            // Defense is called on a Flag reference.
            base.Defense();
            SetCurStage(EFlagState.eRunning);
        }
        // Flag raw code end-----------------------------------------------------------------------

    }
}
