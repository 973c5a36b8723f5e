/*
 * Models one battle unit (soldier, flag or building): its stats live in roleCommonParam, its scene
 * objects in roleCommonObj, and its behaviour is handed to a brain picked by team kind in the
 * constructor. Construction gives the unit an id from a static counter and registers it with
 * SaveBattle. SetInfo then Activate load the prefab, nav agent and animation manager and set the
 * death state, after which Update ticks the brain while the unit is alive. Incoming damage flows
 * through OnAttack, which notifies the brain, cuts HP, raises subscriber events and routes kills
 * to Die or DirectDie, passing surplus damage to the team. Buffs are kept by id, and stats are
 * rebuilt from defaults plus every stored buff whenever one is added or removed; several helpers
 * also compute ring or fan-shaped attack spots using per-actor cursor state.
 */
using UnityEngine;


using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Util;
using Welvavex.Logic.PlayBack;
using Welvavex.Logic.CoDef;

using System.Collections.Generic;
using System;
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;

using Welvavex.Base.Db;

using Logger = Welvavex.Base.Util.Logger;
using ETeamType = Welvavex.Logic.Role.CoDef.ETeamType;

namespace Welvavex.Logic.Role.Imple
{
    public abstract partial class Actor : RoleComponentBase, IActor, ITargetActor, ITargetFlag, SkillTarget, BuffDictionayData
    {
        /// <summary>
        /// Invoked from DirectDie, or from Destroy once the actor is no longer alive; the
        /// invocation list is set to null right after, so each subscription fires at most once.
        /// </summary>
        public delegate void NotifyDie();

        public delegate void CallBackToTeam( string cmd, Actor actor, int id );

        /// <summary>
        /// Raised by OnAttack with the HP value returned by BloodShed (clamped at 0) and the damage
        /// as received after any building adjustment.
        /// </summary>
        public delegate void NotifyBloodShed( float curHp, float cutHp );

        /// <summary>
        /// Raised by OnHeal with the HP returned by BloodHeal and the requested heal amount.
        /// </summary>
        public delegate void NotifyOnHeal( float curHp, float addHp );

        /// <summary>
        /// Raised by OnAttack with the attacker's team, and only when that team is non-null, so
        /// skill hits from OnSkillAttack do not raise it.
        /// </summary>
        public delegate void NotifyOnAttack(Team newTargetTeam);

        /// <summary>
        /// Raised by StartAttack with this actor's current target team and its centre flag's
        /// curRealDamage, before the damage is delivered.
        /// </summary>
        public delegate void NotifyStartCommonAttack(Team targetTeam, float attackHp);

        public delegate void OnLegionBattleSEBeginCb( );

        public delegate void OnLegionBattleSEEndCb();

        /// <summary>
        /// Lets a building adjust an incoming hit in place: OnAttack passes damage by ref together
        /// with this actor's defense and uses whatever value the handler leaves.
        /// </summary>
        public delegate void CalculateDamageWeak( ref float damage, float defense );

        /// <summary>
        /// Raised by Die after Dieing has hidden the model and before the "Dead" command reaches
        /// the brain.
        /// </summary>
        public event Void_Void onDieingCb;

        /// <summary>
        /// Both legion special-effect callbacks are cleared by Die and DirectDie, so they cannot
        /// outlive the unit.
        /// </summary>
        public OnLegionBattleSEBeginCb onLegionBattleSEBeginCb;

        public OnLegionBattleSEEndCb onLegionBattleSEEndCb;

        private event NotifyDie notifyDieCb;

        private event NotifyBloodShed notifyBloodShed;

        private event NotifyOnAttack notifyOnAttack;

        private event NotifyOnHeal notifyOnHeal;

        /// <summary>
        /// Raised only by OnSkillHeal; it carries the heal amount and changes no HP itself.
        /// </summary>
        private event Void_Int onSkillHealCb;

        private event NotifyStartCommonAttack notifyStartCommonAttack;

        /// <summary>
        /// A public delegate field, so assigning it replaces any handler already set rather than
        /// adding to it.
        /// </summary>
        public CalculateDamageWeak calculateDamageWeak;


        /// <summary>
        /// Plain accessor over the private callBackToTeam field; assigning replaces the stored
        /// delegate.
        /// </summary>
        public Actor.CallBackToTeam callBackToTeamCb
        {
            get
            {
                return callBackToTeam;
            }
            set
            {
                callBackToTeam = value;
            }
        }
        private CallBackToTeam callBackToTeam;

        /// <summary>
        /// Set by SetInfo and read by Activate as the spawn position of the prefab.
        /// </summary>
        protected UnityEngine.Vector3 birthPos;

        /// <summary>
        /// Shared by every actor; each constructor pre-increments it, so the first actor after
        /// ResetCount gets id 1.
        /// </summary>
        private static int count = 0;

        /// <summary>
        /// Lifecycle: starts eDead, MakeAlive sets eLive, Dieing and DirectDie set eDance, Destroy
        /// sets eDead; IsAlive treats both eDead and eDance as not alive.
        /// </summary>
        protected EDeathState isAlive = EDeathState.eDead;

        /// <summary>
        /// Stays -1 only until the constructor assigns the counter value; it is the key used for
        /// SaveBattle's actor dictionary and the debug id on RoleMonoHandler.
        /// </summary>
        private int id=-1;

        private Vector3 turnAround = Vector3.zero;

        /// <summary>
        /// May be null when the brain factory returns nothing; almost every method checks it before
        /// forwarding.
        /// </summary>
        private BrainBase brain;

        /// <summary>
        /// Bound lazily on the first hit or heal from an EffectBlood child of the model, and
        /// dropped in Destroy.
        /// </summary>
        private EffectBlood blood;

        /// <summary>
        /// Holds the nav agent radius saved when collision detection is switched off.
        /// </summary>
        private float collisionDetRadius;

        private int onAttackIndex;

        /// <summary>
        /// Captured once from the team kind; it selects building or role factories for brain,
        /// prefab and animation.
        /// </summary>
        private ETeamType ourTeamType;

        /// <summary>
        /// Builds the common object holder, copies side, offense flag, role type and show type from
        /// the team, assigns the next id, creates and initialises the brain, and registers the
        /// actor.
        /// </summary>
        public Actor(Team aOurTeam, int aRoleType, EFlagType _isFlag = EFlagType.eSoldier)
        {
            roleCommonObj = new RoleCommonObject();
            // Only eOffense counts as offense; any other group state gives false.
            this.roleCommonParam.isOffense = aOurTeam.GroupState == EGroupState.eOffense ? true : false;
            this.roleCommonParam.playerSide = aOurTeam.GetPlayerSide();
            this.roleCommonParam.roleType = aRoleType;
            this.roleCommonParam.showType = aOurTeam.showType;
            count++;
            id = count;
            isFlag = _isFlag;

            ourTeamType = (ETeamType)aOurTeam.GetKind();

            // Building teams get a building brain, every other kind gets a role brain, both keyed
            // by the team's role type and this actor's flag type.
            if ((ETeamType)aOurTeam.GetKind() != ETeamType.eBuilding)
            {
                brain = BrainFactory.GetRoleBrainComponent(aOurTeam.GetTeamRoleType(), this, isFlag);
            }
            else
            {
                brain = BrainFactory.GetBuildingBrainComponent(aOurTeam.GetTeamRoleType(), this, isFlag);
            }
            // With no brain, roleCommonObj.brain and thisActor stay unset here and no brain init
            // happens; MakeAlive later sets thisActor regardless.
            if (brain != null)
            {
                this.roleCommonObj.brain = brain;
                this.roleCommonObj.thisActor = this;

                brain.Init(aOurTeam);
            }

            // Registration uses the fresh id; because ResetCount restarts numbering at 1, ids
            // repeat across resets.
            SaveBattle.GetInstance().GetActorDictionary().Add(id, this);
        }

        /// <summary>
        /// Tears the actor down: fires pending death subscribers only if the actor is already dead
        /// or dying, forces eDead, destroys the brain, unhooks the gizmo callback and calls the
        /// base teardown.
        /// </summary>
        public virtual void Destroy()
        {
            // DirectDie invokes and nulls these handlers before it hands Destroy to AttachOnDead,
            // so when Destroy runs as that callback the handlers do not fire a second time.
            if (IsAlive() == false && this.notifyDieCb != null)
            {
                this.notifyDieCb();
                this.notifyDieCb = null;
            }

            isAlive = EDeathState.eDead;
            this.blood = null;
            if (brain != null)
            {
                brain.Destroy();
            }
            this.brain = null;

            // Undoes the gizmo hook attached in LoadRolePrefab; the handler only exists after a
            // prefab was loaded.
            if (roleCommonObj != null && null != roleCommonObj.roleMonoHandler)
            {
                roleCommonObj.roleMonoHandler.DetachOnDrawGizmos(this.OnDrawGizmos);
            }

            base.Destroy();
        }

        public virtual void OnDrawGizmos()
        {
        }

        public int GetID()
        {
            return id;
        }

        /// <summary>
        /// After this the next constructed actor receives id 1.
        /// </summary>
        public static void ResetCount()
        {
            Actor.count = 0;
        }

        //已战斗为初始状态
        public void initParam()
        {
            // Recomputes move speed from the base values with a multiplier of 1 through RoleUtil.
            this.SpeedUp(1f, true);
        }

        /// <summary>
        /// With baseDefault true the speed is recomputed by RoleUtil from base values; with false
        /// the current speed is scaled, so calls compound, e.g. 4 × 1.5 gives 6 and a second 1.5
        /// gives 9.
        /// </summary>
        public void SpeedUp(float multiple, bool baseDefault)
        {
            if (baseDefault)
            {
                RoleUtil.CalculateSpeed(roleCommonParam, false, multiple);
            }
            else
            {
                roleCommonParam.property.moveSpeed = multiple * roleCommonParam.property.moveSpeed;
            }
        }

        public UnityEngine.Vector3 GetBirthPosition()
        {
            return birthPos;
        }

        /// <summary>
        /// Falls back to an engage limit of 1 when parameters or property are missing.
        /// </summary>
        public int GetMaxEngage()
        {
            if ((roleCommonParam != null) && (roleCommonParam.property != null))
            {
                return roleCommonParam.property.MaxEngage;
            }

            return 1;
        }

        /// <summary>
        /// Must run before Activate, because Activate reads roleLevel and birthPos set here to
        /// choose and place the prefab.
        /// </summary>
        public void SetInfo(Team aOurTeam, int aRoleType, UnityEngine.Vector3 posInForm, UnityEngine.Vector3 birthPos,int teamNumber)
        {
            this.roleCommonParam.roleColor = aOurTeam.GetTeamRoleColor();
            this.roleCommonParam.roleLevel = aOurTeam.GetTeamGrade();
            this.roleCommonParam.relaPosInForm = posInForm;
            this.roleCommonParam.soldierCarceer = aOurTeam.soldierCarceer;
            this.roleCommonParam.teamNumber = teamNumber;

            this.birthPos = birthPos;


        }

        /// <summary>
        /// Forwarded only to a living actor with a brain; dead or dying actors ignore retargeting.
        /// </summary>
        public void ReSetTarget(Team _targetTeam)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.ReSetTarget(_targetTeam);
            }
        }

        public void ReSetTarget(Legion _targetLegion)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.ReSetTarget(_targetLegion);
            }
        }

        /// <summary>
        /// Per-frame tick: the brain is refreshed only while the actor is alive, so nothing runs
        /// during the dying animation.
        /// </summary>
        public void Update()
        {
			if( (roleCommonObj != null) && (IsAlive() == true) )
            {
                if (brain != null)
                {
                    brain.Fresh();
                }
            }
        }

        public void NewTarget(Legion _targetLegion, bool setToTop = false)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.NewTarget(_targetLegion, setToTop);
            }
        }

        #region Param-改变参数 int数字类型的状态

        /// <summary>
        /// Uses exact float equality between current and maximum health; it assumes property is set
        /// once roleCommonParam exists.
        /// </summary>
        public bool IsHpFull()
        {
            if (roleCommonParam != null)
            {
                return roleCommonParam.property.mHealth == roleCommonParam.property.maxHp;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region 获得部队信息

        //测试专用 - 返回是否OnpPosition
        public bool IsOnPosition()
        {
            // Compares the unit with its formation slot: the centre flag position flattened to the
            // unit's height plus relaPosInForm, e.g. flag (10,0,10), offset (1,0,0), unit
            // (12,0,10) gives distance 1, which is on position.
            UnityEngine.Vector3 rolePosition = GetPosition();
            UnityEngine.Vector3 targetPosition = GetCenterFlag().GetPosition();
            targetPosition.y = rolePosition.y;

            float distance = UnityEngine.Vector3.Distance(rolePosition, targetPosition + roleCommonParam.relaPosInForm);
            bool result = false;

            if (distance < 2 && distance > -2)
            {
                result = true;
            }

            return result;
        }
        /// <summary>
        /// Returns null when no parameters exist, so callers that dereference it need an
        /// initialised actor.
        /// </summary>
        public Property GetProperty()
        {
            if (roleCommonParam != null)
            {
                return roleCommonParam.property;
            }
            return null;
        }

        public EPlayerSide GetActorPlayerSide()
        {
            // On missing parameters it reports through Logger.Assert with a false condition and
            // falls back to ePlayerA.
            if ( roleCommonParam == null )
            {
                Logger.Assert( !(null == roleCommonParam) , GetType().ToString() + " roleCommonParam is null!!!" );
                return EPlayerSide.ePlayerA;
            }
            return roleCommonParam.playerSide;
        }

        #endregion

        #region GameObject 控制相关的信息

        public void SetCenterFlag( Flag centerFlag )
        {
            roleCommonObj.centerFlag = centerFlag;
        }

        /// <summary>
        /// Null when roleCommonObj is missing or no centre flag was set through SetCenterFlag.
        /// </summary>
        public ITargetFlag GetCenterFlag()
        {
            if ((roleCommonObj != null))
            {
                return roleCommonObj.centerFlag;
            }
            return null;
        }

        /// <summary>
        /// Goes through GetOurTeam, which returns null for dead or dying actors, so this is null
        /// then as well as when the team has no legion.
        /// </summary>
        public ITargetFlag GetLegionCenterFlag()
        {
			if( GetOurTeam() != null && GetOurTeam().OurLegion != null )
			{
				return GetOurTeam().OurLegion.GetCenterFlag();
			}
			return null;
        }

        /// <summary>
        /// Stores the logical radius and mirrors it as text on the RoleMonoHandler when a model
        /// exists; EnableCollisionDetection(true) later copies this value to the nav agent.
        /// </summary>
        public void SetRadius(float radius)
        {
            roleCommonParam.radius = radius;

            if (null != roleCommonObj.go)
            {
                roleCommonObj.go.GetComponent<RoleMonoHandler>().tempStr = radius.ToString();
            }
        }

        public void SetNavMeshRadius(float r)
        {
            roleCommonObj.navAgent.radius = r;
        }

        /// <summary>
        /// Returns 7 when no roleCommonObj or nav agent is present.
        /// </summary>
        public float GetNavMeshRadius()
        {
            if (roleCommonObj != null && roleCommonObj.navAgent != null)
            {
                return roleCommonObj.navAgent.radius;
            }

            return 7f;
        }

        public float GetRadius()
        {
            return roleCommonParam.radius;
        }

        public void SetIsFlag(EFlagType _isFlag)
        {
            this.isFlag = _isFlag;
        }

        public EFlagType IsFlag()
        {
            return this.isFlag;
        }

        #endregion

        #region 大脑控制相关方法

        /// <summary>
        /// The brain-control setters below forward only while the actor is alive and has a brain;
        /// the two building-list setters skip the alive check.
        /// </summary>
        public void SetTargetLegion( Legion aTargetLegion )
        {
			if (IsAlive() == true && brain != null)
            {
                brain.SetTargetLegion(aTargetLegion);
            }
        }

        public void SetTargetTeamList(List<Team> teamList)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.SetTargetTeamList(teamList);
            }
        }

        public void SetTargetLegionList(List<Legion> targetLegionList)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.TargetLegionlist = targetLegionList;
            }
        }

        public void SetOurLegionList(List<Legion> aOurLegionList)
        {
            if (brain != null && IsAlive() == true)
            {
                brain.OurLegionList = aOurLegionList;
            }
        }

        public List<Team> GetTargetTeamList()
        {
			if (brain != null && IsAlive() == true)
            {
                return brain.GetTargetTeamList();
            }
            return null;
        }

        public List<Team> GetOurTeamList()
        {
			if (brain != null && IsAlive() == true)
            {
                return brain.GetOurTeamList();
            }
            return null;
        }

        public void SetOurTeamList(List<Team> teamList)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.SetOurTeamList(teamList);
            }
        }

        /// <summary>
        /// Works even on dead actors, unlike the other list setters here.
        /// </summary>
        public void SetOurBuildingTeamList(List<Team> teamList)
        {
            if (brain != null)
            {
                brain.BuildingTeamList = teamList;
            }
        }

        public void SetTargetBuildingTeamList(List<Team> teamList)
        {
            if (brain != null)
            {
                brain.TargetBuildingTeamList = teamList;
            }
        }

        public void SetOurTeam(Team team)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.SetOurTeam(team);
            }
        }

        /// <summary>
        /// Null once the actor is dead or dying; code that must reach the team after death uses
        /// GetOurTeamEvenDead.
        /// </summary>
        private Team GetOurTeam()
        {
			if (brain != null && IsAlive() == true)
			{
				return brain.GetOurTeam();
			}
			return null;
        }

        /// <summary>
        /// Used by OnAttack and OnHeal to divert damage and show numbers even when the actor itself
        /// is no longer alive.
        /// </summary>
        private Team GetOurTeamEvenDead()
        {
            if (brain != null)
            {
                return brain.GetOurTeam();
            }
            return null;
        }

        public void SetOurLegion(Legion legion)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.OurLegion = legion;
            }
        }

		/// <summary>
		/// Reads roleCommonObj directly with no alive or null check.
		/// </summary>
		public ITargetFlag GetTargetFlag()
        {
			return roleCommonObj.targetFlag;
        }

        public ITargetActor GetTargetActor()
        {
            return roleCommonObj.targetActor;
        }

        public Team GetTargetTeam()
        {
			if (brain != null && IsAlive() == true)
            {
                return brain.GetTargetTeam();
            }
            return null;
        }

        public GameObject GetGameObject()
        {
            if (roleCommonObj != null)
            {
                return roleCommonObj.go;
            }
            return null;
        }

		/// <summary>
		/// Looks for the number anchor under Cube/FlyNumLoc first and falls back to a top-level
		/// FlyNumLoc; OnAttack searches the legion model in the opposite order.
		/// </summary>
		public GameObject GetFlyNumLoc()
		{
			if(null != GetGameObject())
			{
				Transform tran = GetGameObject().transform.FindChild( "Cube/FlyNumLoc" );

				if (null == tran)
				{
					tran = GetGameObject().transform.FindChild( "FlyNumLoc" );
				}

				return tran.gameObject;
			}
			return null;
		}

		/// <summary>
		/// Only a BrainTowerFlag brain reports a building function; every other brain yields eNone.
		/// </summary>
		public EBuildingFunction GetBuildingFunction()
		{
			BrainTowerFlag brainTowerFlag = brain as BrainTowerFlag;
			if(null != brainTowerFlag)
			{
				return brainTowerFlag.BuildingFunciton;
			}
			return EBuildingFunction.eNone;
		}
        #endregion

        #region 实际规划面包盒在世界中的动作行为

        /// <summary>
        /// Loads the model and then brings the actor to life; with isAlive false no prefab is
        /// loaded, the brain is not started and the state ends as eDead.
        /// </summary>
        public void Activate(bool isAlive=true)
        {
            LoadRolePrefab(roleCommonParam.roleType, roleCommonParam.roleLevel, this.birthPos, isAlive);
            MakeAlive(isAlive);
		}

        /// <summary>
        /// Returns Vector3.zero when there is no object holder or no loaded GameObject.
        /// </summary>
        public UnityEngine.Vector3 GetPosition()
        {
            UnityEngine.Vector3 ret = UnityEngine.Vector3.zero;
            if( roleCommonObj == null )
            {
                return UnityEngine.Vector3.zero;
            }
            if( null != roleCommonObj.go )
            {
                ret = roleCommonObj.go.transform.position;
            }
            else
            {
                Logger.Assert( true , roleCommonParam.roleType.ToString());
            }
            return ret;
        }

        /// <summary>
        /// No-op until a GameObject exists.
        /// </summary>
        public void SetActorPosition(UnityEngine.Vector3 pos)
        {
            if( roleCommonObj != null && roleCommonObj.go != null )
            {
                roleCommonObj.go.transform.position = pos;
            }
        }

        /// <summary>
        /// Pending delayed moves: the list keeps timer ids oldest first and the dictionary maps
        /// each id to its destination; the callback consumes the oldest id, so timers must fire in
        /// creation order for each destination to land on its own timer.
        /// </summary>
        private List<int> setPosDelayTimeIdList = new List<int>();
        private Dictionary<int, Vector3> delayMovePosDic = new Dictionary<int, Vector3>();
        /// <summary>
        /// Creates and starts a timer that runs OnSetActorPositionDelayTimeCb after the delay, then
        /// queues its id and the destination.
        /// </summary>
        public void SetActorPositionDelay(UnityEngine.Vector3 pos, int delay)
		{
			int id = -1;
			TimerFactory.GetInstance().Create(delay, this.OnSetActorPositionDelayTimeCb, out id, false, true, false);

			TimerFactory.GetInstance().Start(id);
			setPosDelayTimeIdList.Add(id);
            delayMovePosDic.Add(id, pos);
		}

        /// <summary>
        /// Centre and reduced radius of the last skill push, stored for the clone that MakeAClone
        /// places when the delayed move fires.
        /// </summary>
        private UnityEngine.Vector3 skillCenterPos = UnityEngine.Vector3.zero;
        private float skillRadius;
        private float inScale = 0.5f;
        /// <summary>
        /// Pushes the unit outward from its centre flag when a skill area is wider than the flag:
        /// it picks a spot just inside 70% of the skill radius on the line from the flag through
        /// the unit and moves there after a delay.
        /// </summary>
        public void SetSkillMove(UnityEngine.Vector3 goEffectCenter, float aSkillRadius)
        {
            if (GetCenterFlag() == null)
            {
                return;
            }
			// Skill areas no wider than the flag's own radius cause no push.
			if(aSkillRadius <= GetCenterFlag().GetRadius())
			{
				return;
			}
			//强行修改被击中位置
			goEffectCenter = GetCenterFlag().GetPosition();
            int delay = 0;
            Vector3 rejectDir = Vector3.zero;
            Vector3 oldPos = this.GetPosition();
            Vector3 newDir = Vector3.zero;
            this.skillCenterPos = goEffectCenter;
            // E.g. a skill radius of 20 gives a push radius of 14.
            this.skillRadius = aSkillRadius * 0.7f;
            float space;
            // The loop runs once, with i = 0, so the delay is 800.
            for (int i = 0; i < 1; ++i)
            {
                // The integer overload of Random.Range excludes the upper bound, so space is 1 to
                // 4.
                space = UnityEngine.Random.Range(1, 5);
                delay = i * 200 + 800;

                rejectDir = oldPos - goEffectCenter;
                newDir = rejectDir.normalized;
                // With push radius 14 and space 2 the unit lands 13 units from the flag, e.g. from
                // (5,0,0) around the origin to (13,0,0); a unit exactly on the centre gets a zero
                // direction and lands on the centre.
                oldPos = goEffectCenter + newDir * (this.skillRadius - 0.5f * space);
                SetActorPositionDelay(oldPos, delay);
            }
        }

        /// <summary>
        /// scaleCoe toggles between 0 and 1; goScaleRec keeps the scale from before the stretch so
        /// it can be restored.
        /// </summary>
        private int scaleCoe;
        private Vector3 goScaleRec = Vector3.zero;
        /// <summary>
        /// Toggles a vertical stretch: the first call stores the scale and sets Y to 1.5 times,
        /// e.g. (1,1,1) to (1,1.5,1), the next call restores it; buildings and dead actors are
        /// skipped.
        /// </summary>
        public void ScaleSelf(WrapMode wrapMode = WrapMode.Once)
        {
            if( roleCommonObj != null && null != roleCommonObj.go && IsAlive() == true )
            {
                if( (ETeamType)brain.GetOurTeam().GetKind() == ETeamType.eBuilding )
                {
                    return;
                }
                if( scaleCoe == 0 )
                {
                    scaleCoe = 1;
                    goScaleRec = roleCommonObj.go.transform.localScale;
                    roleCommonObj.go.transform.localScale = new Vector3( goScaleRec.x , goScaleRec.y * 1.5f , goScaleRec.z );
                }
                else
                {
                    scaleCoe = 0;
                    roleCommonObj.go.transform.localScale = goScaleRec;
                }
            }
        }

        /// <summary>
        /// Cached Animation component; StartScale looks it up on every call, StopScale only when
        /// nothing is cached.
        /// </summary>
        Animation scaleAnim;
        private string scaleAnimName = "TeamScale";
        /// <summary>
        /// Plays the TeamScale clip once on a living actor, logging a warning when the model has no
        /// Animation component.
        /// </summary>
        private void StartScale()
        {
            if( roleCommonObj != null && null != roleCommonObj.go && IsAlive() == true )
            {
                scaleAnim = roleCommonObj.go.GetComponentInChildren( typeof(UnityEngine.Animation) ) as UnityEngine.Animation;
                if( null == scaleAnim )
                {
                    Logger.LogWarning( " ScaleAnim is Null! " );
                    return;
                }
                UnityEngine.AnimationState wrapAniSte = scaleAnim[scaleAnimName];
                if( wrapAniSte != null )
                {
                    wrapAniSte.wrapMode = WrapMode.Once;
                    scaleAnim.Play( scaleAnimName );
                }
            }
        }

        /// <summary>
        /// At most one clone exists at a time; MakeAClone refuses to make another while this is
        /// set.
        /// </summary>
        GameObject cloneGo;

        /// <summary>
        /// Timer callback from MakeAClone that destroys the clone and clears the slot for the next
        /// one.
        /// </summary>
        private void OnMakeACloneTimerCb()
        {
            if (cloneGo != null)
            {
                GameObject.Destroy(cloneGo);
                cloneGo = null;
            }
        }

        /// <summary>
        /// Leaves a copy of this unit on the rim of the skill area, on the line from the centre
        /// through the unit; a one-shot timer destroys it after 500 ms. One copy at a time.
        /// </summary>
        private void MakeAClone(Vector3 center, float radius)
        {
            if (cloneGo != null || roleCommonObj == null || null == roleCommonObj.go)
            {
                return;
            }
            // E.g. centre (0,0,0), unit at (3,0,4) and radius 14 give direction (0.6,0,0.8) and a
            // clone at (8.4,0,11.2), on the rim just beyond the pushed unit.
            Vector3 pos = center + (this.GetPosition() - center).normalized * radius;
            cloneGo = GameObject.Instantiate(roleCommonObj.go, pos, roleCommonObj.go.transform.rotation) as GameObject;
            int id;
            TimerFactory.GetInstance().CreateAndStart(500, this.OnMakeACloneTimerCb, out id);
        }

        /// <summary>
        /// Plays the same TeamScale clip once as StartScale, but also on dead actors and reusing
        /// the cached Animation when there is one.
        /// </summary>
        public void StopScale()
        {
            if( roleCommonObj != null && null != roleCommonObj.go )
            {
                if( null == scaleAnim )
                {
                    scaleAnim = roleCommonObj.go.GetComponentInChildren( typeof(UnityEngine.Animation) ) as UnityEngine.Animation;
                }
                if( null != scaleAnim )
                {
                    var wrapAniSte = scaleAnim[scaleAnimName];
                    if( wrapAniSte != null )
                    {
                        wrapAniSte.wrapMode = WrapMode.Once;
                        scaleAnim.Play( scaleAnimName );
                    }
                }
            }
        }

        public UnityEngine.Vector3 GetTargetPosition()
        {
            return roleCommonParam.targetPos;
        }

        /// <summary>
        /// Ring of surround points built on the first GetSurroundPos call, with a cycling index and
        /// the point count from CalculateOnAttackPos.
        /// </summary>
        List<Vector3> surroundPosList = new List<Vector3>();
        int surroundPosIndex;
        int surroundMaxPos;
        /// <summary>
        /// Hands out surround points in turn: the first call builds the ring around the given
        /// target and returns its first point, later calls ignore their arguments and cycle through
        /// the cached ring, e.g. with 5 points the calls return indices 0,1,2,3,4,0 and so on.
        /// </summary>
        public UnityEngine.Vector3 GetSurroundPos(UnityEngine.Vector3 targetPos, float radius,float roleRadius)
        {
            Vector3 vRole;

            if (0 >= surroundPosList.Count)
            {//处理第一个点
                vRole = (this.GetPosition() - targetPos);
                // The first point lies on the line from the target through this unit, at the given
                // radius plus this unit's own radius.
                Vector3 pos = vRole.normalized * (radius + GetRadius()) + targetPos;
                surroundPosList.Add(pos);
                surroundMaxPos = CalculateOnAttackPos(pos, targetPos, surroundPosList, radius, roleRadius, 1);
                surroundPosIndex += 1;
                return pos;
            }
            else if (surroundPosIndex > surroundMaxPos - 1)
            { //超过最大值，清0
                surroundPosIndex = 0;
            }
            return surroundPosList[surroundPosIndex++];
        }

        /// <summary>
        /// When the enemy is this actor's current target, returns a point toward targetPos at
        /// attack radius plus own radius, shortened to distance when the attack radius is not below
        /// it; otherwise defers to the fan-based overload using the flag position.
        /// </summary>
        public UnityEngine.Vector3 GetOnAttackPosition(ITargetActor enemyActor, ITargetFlag iTargetFlag, UnityEngine.Vector3 targetPos, float attackRadius, float roleRadius, float distance = 0)
        {
            ITargetActor activeTarget = this;
            if (this.roleCommonObj.targetActor == enemyActor)
            {
                // E.g. self at origin, target at (10,0,0), attack radius 2 and own radius 1 give
                // (3,0,0).
                var res = (targetPos - GetPosition()).normalized * (attackRadius + GetRadius()) + GetPosition();
                if (attackRadius < distance)
                {
                    return res;
                }
                // With the default distance 0 a positive attack radius takes this path and the
                // result is the actor's own position.
                return (res - GetPosition()).normalized * distance + GetPosition();
            }
            else
            {
                return GetOnAttackPosition(targetPos, iTargetFlag.GetPosition(), attackRadius, roleRadius, distance);
            }
        }

        /// <summary>
        /// Cursor state for the fan-based GetOnAttackPosition; firstD equal to Vector3.up marks
        /// that no fan has started yet.
        /// </summary>
        Dictionary<float, List<Vector3>> onAttackPosDic = new Dictionary<float, List<Vector3>>();

        int maxOnAttackPos = 1;
        Vector3 firstD = Vector3.up;
        Quaternion perQua = Quaternion.identity;
        float perDeg = 10f;
        int curDegIndex = 0;
        Vector3 curDeg = Vector3.up;

        Dictionary<Actor, Vector3> onFlagAttackPos = new Dictionary<Actor, Vector3>();
        Dictionary<Actor, Quaternion> attackPosDic = new Dictionary<Actor, Quaternion>();
        int onFlagAttackIndex = 9;
        int maxOnFlagAttackPos = 1;
        /// <summary>
        /// Restarts the fan, so the next GetOnAttackPosition call begins again from the direction
        /// to its target.
        /// </summary>
        public void ClearOnAttackPosition()
        {
            onAttackPosDic.Clear();
            maxOnAttackPos = 0;
            firstD = Vector3.up;
            curDegIndex = 0;
        }

        EFlagType isFlag = EFlagType.eSoldier;
        /// <summary>
        /// Hands out attack points on a fan around this actor: the first call after a reset aims
        /// straight at the target at own radius plus attack radius, later calls rotate the previous
        /// offset again about the Y axis. It needs a centre flag to be set.
        /// </summary>
        public UnityEngine.Vector3 GetOnAttackPosition(UnityEngine.Vector3 targetPos, UnityEngine.Vector3 targetFlagPos, float attackRadius, float roleRadius, float distance = 0)
        {
            Vector3 flagAttackDir = (targetFlagPos - GetCenterFlag().GetPosition()).normalized;
            if (Vector3.up == firstD)
            {
                firstD = (targetPos - GetPosition()).normalized * (GetRadius() + attackRadius);
                perQua.eulerAngles = new Vector3(0f, perDeg, 0f);
                curDeg = firstD;
                return firstD + GetPosition();
            }
            else
            {
                curDegIndex += 1;
                // Rotations compound on curDeg; with perDeg 10 the steps are -15, +10, -35, +20,
                // -55 degrees, giving headings -15, -5, -40, -20, -75 relative to the first point.
                if (curDegIndex % 2 == 0)
                {
                    perQua.eulerAngles = new Vector3(0f, perDeg * (curDegIndex * 0.5f), 0f);
                    curDeg = perQua * curDeg;
                }
                else
                {
                    perQua.eulerAngles = new Vector3(0f, perDeg * -1f * (curDegIndex + 0.5f), 0f);
                    curDeg = perQua * curDeg;
                }
                return curDeg + GetPosition();
            }
        }

        /// <summary>
        /// Shared cursor for GetOnAttackPostionFromTeam and GetFlagAttackPosition; Vector3.up means
        /// no first point yet.
        /// </summary>
        Vector3 firstAttackPos = Vector3.up;
        Vector3 curAttackPos = Vector3.up;
        float radiusFactor = 1.0f;
        /// <summary>
        /// The first call returns a point toward the target at roleRadius plus own radius plus
        /// attack radius; each later call turns the previous offset a quarter turn about Y at
        /// roleRadius plus own radius, e.g. radii 1 and 1 with attack radius 2 give 4 units out
        /// first, then 2 units.
        /// </summary>
        public UnityEngine.Vector3 GetOnAttackPostionFromTeam(UnityEngine.Vector3 targetPos, float roleY, float attackRadius, float roleRadius, float round = 1)
        {
            if (Vector3.up == firstAttackPos)
            {
                firstAttackPos = (targetPos - GetPosition()).normalized * (roleRadius + GetRadius() + attackRadius) * (radiusFactor) + GetPosition();
                curAttackPos = firstAttackPos;
                return firstAttackPos;
            }
            else
            {
                curAttackPos = new Quaternion(0f, 0.707f, 0f, 0.707f) * (curAttackPos - GetPosition()).normalized * (roleRadius + GetRadius()) * (radiusFactor) + GetPosition();
                return curAttackPos;
            }
        }

        /// <summary>
        /// Recomputes the point toward the given actor at own radius plus attack radius and
        /// overwrites the shared cursor, so the next GetOnAttackPostionFromTeam call rotates from
        /// here.
        /// </summary>
        public UnityEngine.Vector3 GetFlagAttackPosition(UnityEngine.Vector3 targetPos, float roleY, float attackRadius, Actor targetActor, float round = 1)
        {
            UnityEngine.Vector3 enemyPos = targetActor.GetPosition();
            firstAttackPos = (enemyPos - GetPosition()).normalized * (GetRadius() + attackRadius) * (radiusFactor) + GetPosition();
            curAttackPos = firstAttackPos;
            return firstAttackPos;
        }

        public void SetTurnAround(Vector3 angle)
        {
            this.turnAround = angle;
        }

        public Vector3 GetTurnAround()
        {
            return this.turnAround;
        }

        /// <summary>
        /// Refreshes the formation offset from the team's current slot, scaled by this unit's
        /// spacing, and returns the stored offset; without a team or slot the previous offset is
        /// returned.
        /// </summary>
        public UnityEngine.Vector3 GetRelativePosition()
        {
            if (roleCommonObj != null && roleCommonObj.brain != null && roleCommonObj.brain.GetOurTeam() != null)
            {
                int index = roleCommonObj.brain.GetOurTeam().GetFormationIndex();
                if (index != -1)
                {
                    // E.g. a slot position of (1,0,2) and a spacing of 3 give an offset of
                    // (3,0,6); a spacing of 0 collapses every offset to zero.
                    Vector3 rela = roleCommonObj.brain.GetOurTeam().GetFormationPos(index) * (this.GetSpace());
                    roleCommonParam.relaPosInForm = rela;
                    //当前阵型没有这些点的时候处理掉，防止出现脚底陷进地面的情况
                    if (index >= roleCommonObj.brain.GetOurTeam().GetCurAliveMemQuantity() - 1)
                    {
                        roleCommonObj.brain.GetOurTeam().ResetFormationIndex();
                    }
                }
            }
            if( roleCommonParam != null )
            {
                return roleCommonParam.relaPosInForm;    
            }
            return Vector3.zero;
        }

        public int GetRoleType()
        {
            return roleCommonParam.roleType;
        }

        public float GetSpace()
        {
            if ((roleCommonParam != null) && (roleCommonParam.property != null))
            {
                return roleCommonParam.property.space;
            }

            // Returns 0 when parameters or property are missing, which makes formation offsets
            // zero.
            return 0f;
        }

        public void SetPlayerSide(EPlayerSide side)
        {
            this.roleCommonParam.playerSide = side;
        }

        public EPlayerSide GetPlayerSide()
        {
            return this.roleCommonParam.playerSide;
        }

        #endregion

        public void LookForward(UnityEngine.Vector3 v3)
        {
            if (roleCommonObj == null || null == roleCommonObj.go)
            {
                return;
            }
            roleCommonObj.go.transform.LookAt(v3);
        }

		/// <summary>
		/// Sends the command with an empty parameter object; the message can be overridden to issue
		/// another command through the same path.
		/// </summary>
		public void Fight( string msg = "Fight" )
		{
			if (brain != null)
			{
				var p = new BrainCmdParameter();
                brain.ExecCmd(msg, p);
			}
		}

        public void Defense()
        {
            if (brain != null)
            {
                brain.ExecCmd("Defense");
            }
        }

		/// <summary>
		/// The destination reaches the brain inside the parameter object.
		/// </summary>
		public void Move(UnityEngine.Vector3 targetPos, string msg = "Move")
		{
			if (brain != null)
			{
				var p = new BrainCmdParameter();
				p.targetPos = targetPos;
                brain.ExecCmd(msg, p);
			}
		}

        public void Unite()
        {
            if (brain != null)
            {
                brain.ExecCmd("Unite");
            }
        }

        public void Enter()
        {
            if (brain != null)
            {
                brain.ExecCmd("Enter");
            }
        }


		#region 执行相关动作指令

        /// <summary>
        /// isOver is set only when a brain exists, together with the end-of-battle command.
        /// </summary>
        public void Win()
        {
            if (brain != null)
            {
                roleCommonParam.isOver = true;
                brain.ExecCmd("Victory");
            }
        }

        public void Lose()
		{
            if (brain != null)
            {
                roleCommonParam.isOver = true;
                brain.ExecCmd("OnlyIdle");
            }
		}

        //单一执行传递的-帮上层统一执行表达式。-该步为表现，而非逻辑判定
        public virtual void Die()
        {
            // The "Dead" command is sent with needActorIsAlive false because Dieing has already
            // switched the state to eDance; notifyDieCb is not raised here but later by Destroy,
            // which sees the actor as not alive.
            if (brain != null && IsAlive())
            {
                Dieing();
                if (null != onDieingCb)
                {
                    onDieingCb();
                }
                brain.ExecCmd("Dead", null, false);
                this.onLegionBattleSEBeginCb = null;
                this.onLegionBattleSEEndCb = null;
            }
        }

        /// <summary>
        /// Plays the death animation directly without Dieing, so the model is not hidden,
        /// onDieingCb is not raised and no "Dead" command is sent; Destroy is handed to
        /// AttachOnDead and death subscribers fire immediately.
        /// </summary>
        public virtual void DirectDie()
        {
            if (roleCommonObj != null && roleCommonObj.animMgr != null && IsAlive())
            {
                AttachOnDead(this.Destroy);
                // Setting eDance before the animation makes the actor untargetable at once.
                isAlive =  EDeathState.eDance;

                roleCommonObj.animMgr.Exec_msg(EPlayAnimType.eDead, -1, null);


                if (this.notifyDieCb != null)
                {
                    this.notifyDieCb();
                    this.notifyDieCb = null;
                }
                this.onLegionBattleSEBeginCb = null;
                this.onLegionBattleSEEndCb = null;
            }
        }

        /// <summary>
        /// Hides the Cube child, zeroes nav radius and avoidance so others can pass through, hides
        /// the health bar and flag info, and marks the actor as dying even without a GameObject.
        /// </summary>
        public void Dieing()
        {
            if (null != GetGameObject())
            {
                Transform cube = GetGameObject().transform.FindChild("Cube");
                if (null != cube)
                {
                    cube.gameObject.SetActiveRecursively(false);
                }
                if (roleCommonObj != null && null != roleCommonObj.navAgent)
                {
                    roleCommonObj.navAgent.radius = 0f;
                    roleCommonObj.navAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
                }
                if (null != blood)
                {
                    blood.DisplayBlood(false);
                }
                LegionFlagInfoMono flagInfoMono = GetGameObject().GetComponent(typeof(LegionFlagInfoMono)) as LegionFlagInfoMono;
                if (null != flagInfoMono)
                {
                    flagInfoMono.HiddenAll();
                }
            }
            isAlive = EDeathState.eDance;
        }

        public virtual bool BeTarget()
        {
            return IsAlive();
        }

        /// <summary>
        /// Unlike the other command helpers, this passes needActorIsAlive through to the brain.
        /// </summary>
        public void ExeCmd(string cmd, BrainCmdParameter param = null, bool needActorIsAlive = true)
        {
            if (brain != null)
            {
                brain.ExecCmd(cmd, param, needActorIsAlive);
            }
        }

        public virtual bool IsAlive()
        {
            return isAlive != EDeathState.eDead && EDeathState.eDance != isAlive;
        }

        /// <summary>
        /// Delivers a normal hit to a living target: refreshes this centre flag with the target's
        /// stats, notifies subscribers, then calls the target's OnAttack with the flag's current
        /// damage; it returns the target's remaining HP, or -1 for a null or dead target.
        /// </summary>
        public float StartAttack(ITargetActor atkActor)
        {
            if (atkActor == null || !atkActor.IsAlive())
            {
                return -1f;
            }
            if (roleCommonObj != null && roleCommonObj.centerFlag != null)
            {
                roleCommonObj.centerFlag.FreshTargetProperty(atkActor.GetCenterFlag().GetProperty());
            }
            if (notifyStartCommonAttack != null)
            {
                notifyStartCommonAttack(GetTargetTeam(), roleCommonObj.centerFlag.GetProperty().curRealDamage);
            }
            // Needs roleCommonObj with thisActor, a brain with a team and a centre flag.
            return atkActor.OnAttack(roleCommonObj.thisActor, roleCommonObj.brain.GetOurTeam().GetTeamRoleType(), roleCommonObj.brain.GetOurTeam(), roleCommonObj.centerFlag.GetProperty().curRealDamage, EAttackType.eNormal);
        }

        public void FreshTargetProperty(Property targetPro)
        {
			if (brain != null && IsAlive() == true)
            {
                brain.FreshTargetProperty(targetPro);
            }
        }

        /// <summary>
        /// Pushes the current target flag's property into the brain, only for a living actor that
        /// has a target flag.
        /// </summary>
        public void FreshProperty()
        {
            if (brain != null && IsAlive() && roleCommonObj.targetFlag != null)
            {
                brain.FreshTargetProperty(roleCommonObj.targetFlag.GetProperty());
            }
        }

        /// <summary>
        /// Plays the skill animation on a living actor with an animation manager and returns true
        /// in every case.
        /// </summary>
        public bool StartSkillAction()
        {
            //动作播放
            if (roleCommonObj != null && IsAlive() == true)
            {
				if (roleCommonObj.animMgr != null)
				{
                    roleCommonObj.animMgr.Exec_msg(EPlayAnimType.eSkill, -1, null);
				}
            }
            return true;
        }

        #region 伤害计算

        /// <summary>
        /// Applies a hit: tells the brain who attacked, cuts HP, raises events, handles the kill
        /// and shows hit feedback; it returns the remaining HP (0 on a kill), or -1 when there is
        /// no brain or the actor is already dead.
        /// </summary>
        public virtual float OnAttack(ITargetActor atkActor, int type, Team team, float damage, EAttackType aAttackType = EAttackType.eNormal)
        {
            if (brain != null)
            {
                if (IsAlive() == false)
                {
                    // A dead or dying member hands the whole hit to its team through
                    // OnDivertAttack, so the damage can land on another member.
                    if (GetOurTeamEvenDead() != null)
                    {
                        GetOurTeamEvenDead().OnDivertAttack( atkActor , type , team , damage ,aAttackType  );
                    }
                    return -1;
                }

                // Only building teams let calculateDamageWeak adjust the damage, using this
                // actor's defense.
                if ((ETeamType)brain.GetOurTeam().GetKind() == ETeamType.eBuilding)
                {
                    if (null != calculateDamageWeak)
                    {
                        calculateDamageWeak(ref damage, this.GetProperty().defense);
                    }
                }

                BrainCmdParameter p = new BrainCmdParameter();

                // The attacker is cast to Actor, so an ITargetActor that is not an Actor reaches
                // the brain as null.
                p.targetActor = atkActor as Actor;
                p.targetDamage = damage;

                p.roleType = type;
				p.TargetParamTeam = team;
                p.attackType = aAttackType;
                brain.ExecCmd("Hate", p);

                if (atkActor != null)
                {
                    roleCommonParam.killerPos = atkActor.GetPosition();
                }
                float curHp = GetProperty().mHealth;
                float divertDamage = 0f;
                // Overflow beyond current HP is kept for diverting, e.g. 30 HP hit for 50 leaves
                // 20 to pass on.
                if( damage > curHp )
                {
                    divertDamage = damage - curHp;
                }

                // BloodShed cuts HP and returns the remainder, clamped at 0.
                float hp = BloodShed(damage);

                if (notifyBloodShed != null)
                {
                    notifyBloodShed(hp, damage );
                }
				if(team != null && notifyOnAttack != null)
				{
					notifyOnAttack(team);
				}

                // hp <= 0，则该小兵要死亡
                if (hp <= 0)
                {
                    roleCommonParam.killed_type = aAttackType;
                    roleCommonParam.killed_targetFlag = (team == null) ? null : team.GetCenterFlag();


					//如果被技能杀死，就不会走死亡, 只播放死亡动画
					if(aAttackType == EAttackType.eUserSkill && null != roleCommonObj && null != roleCommonObj.animMgr)
					{
						// This branch returns before the overflow is diverted, so surplus from
						// skill kills is not passed on.
						this.DirectDie();
						return hp;
					}
                    if( divertDamage > 0 )
                    {
                        // Must run before Die, because GetOurTeam returns null once the actor is
                        // dying.
                        this.GetOurTeam().OnDivertAttack( atkActor , type , team , divertDamage ,aAttackType  );
                    }

                    // During playback the kill is recorded but Die is not called here.
                    if (!SaveBattle.GetInstance().GetIsPlayBack())
                    {
                        this.Die();
                    }
                }
				else
				{
                    // A player A building left at or below 30% of maximum HP (e.g. 300 of 1000)
                    // sends the event on every such surviving hit, not just the first.
                    if( (ETeamType)brain.GetOurTeam().GetKind() == ETeamType.eBuilding &&
                        (int)GetPlayerSide() == (int)EPlayerSide.ePlayerA && hp <= roleCommonParam.property.maxHp * 0.3f )
					{
						//发送事件_时间轴控制建筑受击
						Event_BasecampAttacked ev = new Event_BasecampAttacked();
						IEventFactory.GetInstance().SendEvent(ev);
					}
				}

                // Only non-skill hits show team fly numbers and send the be-hit event; the event
                // object is reused across hits.
                if( roleBeHitEnable && aAttackType != EAttackType.eUserSkill )
                {
					if (GetOurTeamEvenDead() != null)
					{
						// The damage is truncated for display, e.g. 12.9 shows as 12.
						GetOurTeamEvenDead().SetBeHitFlyNum((int)damage , team );
					}
                    if (null == eventBeHit)
                    {
                        eventBeHit = new Event_RoleBeHit();
                    }
                    if (GetOurTeamEvenDead() != null && GetOurTeamEvenDead().OurLegion != null)
                    {
                        var g = GetOurTeamEvenDead().OurLegion.GetGameObject();
                        if (null != g)
                        {
                            // Looks for FlyNumLoc on the legion model first, then Cube/FlyNumLoc.
                            Transform tran = g.transform.FindChild("FlyNumLoc");

                            if (null == tran)
                            {
                                tran = g.transform.FindChild("Cube/FlyNumLoc");
                            }

                            eventBeHit.flagGo = tran.gameObject;
                            eventBeHit.fly_num = false;
                            IEventFactory.GetInstance().SendEvent(eventBeHit);
                        }
                    }
                }

                return hp;
            }
            return -1f;
        }
        private Event_RoleBeHit eventBeHit;
        private bool roleBeHitEnable = true;

        /// <summary>
        /// Heals a living actor through BloodHeal, notifies subscribers, and for skill heals shows
        /// the amount through the team even if it is looked up after death.
        /// </summary>
        public void OnHeal(float hp, EAttackType attackType = EAttackType.eNormal)
        {
            if (brain != null && IsAlive() == true)
            {
                float r = BloodHeal(hp);
                if (notifyOnHeal != null)
                {
                    notifyOnHeal(r, hp);
                }


                if (attackType == EAttackType.eUserSkill)
                {
                    GetOurTeamEvenDead().SetHealFlyNum((int) hp);
                }
            }
        }

        public void Stop()
        {
            if (IsAlive() && brain != null)
            {
                brain.Stop();
            }
        }

        /// <summary>
        /// Only forwards the amount to the subscribers; HP changes go through OnHeal.
        /// </summary>
        public void OnSkillHeal(int hp)
        {
            if (this.onSkillHealCb != null)
            {
                onSkillHealCb(hp);
            }
        }

        public float GetHP()
        {
            return roleCommonParam.property.mHealth;

        }

        public float GetMaxHp()
        {
            return roleCommonParam.property.maxHp;
        }


        #endregion

        virtual public List<ITargetActor> GetEngageList()
        {
            if (brain != null)
            {
                return brain.GetEngageList();
            }
            return null;
        }

		/// <summary>
		/// Reports the raw attack property, not the flag's curRealDamage used by StartAttack.
		/// </summary>
		public float GetDamage()
		{
            return roleCommonParam.property.attack;
		}

        virtual public void AddEngageList(ITargetActor actor)
        {
            if (brain != null)
            {
                brain.AddEngageList(actor);
            }
        }


        public void AttachOnSkillHeal(Void_Int cb)
        {
            this.onSkillHealCb += cb;
        }

        public void DetachOnSkillHeal(Void_Int cb)
        {
            this.onSkillHealCb -= cb;
        }

        public void AttachNotifyOnDieing(Void_Void aOnDieingCb)
        {
            onDieingCb += aOnDieingCb;
        }


        public void DetachNotifyOnDieing(Void_Void aOnDieingCb)
        {
            onDieingCb -= aOnDieingCb;
        }

        /// <summary>
        /// Because notifyDieCb is nulled after it fires, a subscriber added here runs at most once.
        /// </summary>
        public void AttachNotifyDie(NotifyDie cb)
        {
            this.notifyDieCb += cb;
        }

        public void AttachNotifyBloodShed(NotifyBloodShed cb)
        {
            this.notifyBloodShed += cb;
        }

        public void DetachNotifyDie(NotifyDie cb)
        {
            this.notifyDieCb -= cb;
        }

        public void DetachNotifyBloodShed(NotifyBloodShed cb)
        {
            this.notifyBloodShed -= cb;
        }

        public void AttachNotifyOnHeal(NotifyOnHeal cb)
        {
            this.notifyOnHeal += cb;
        }

        public void DetachNotifyOnHeal(NotifyOnHeal cb)
        {
            this.notifyOnHeal -= cb;
        }

        public void AttachNotifyOnAttack(NotifyOnAttack cb)
        {
            this.notifyOnAttack += cb;
        }

        public void DetachNotifyOnAttack(NotifyOnAttack cb)
        {
            this.notifyOnAttack -= cb;
        }

        public void AttachNotifyStartCommonAttack(NotifyStartCommonAttack cb)
        {
            this.notifyStartCommonAttack += cb;
        }

        public void DetachNotifyStartCommonAttack(NotifyStartCommonAttack cb)
        {
            this.notifyStartCommonAttack -= cb;
        }

        #endregion

        /// <summary>
        /// Loads the model only for a living spawn, marks enemy bosses, adds the debug and gizmo
        /// handler, binds the nav agent speed and creates and initialises the animation manager;
        /// the order matters because UpdateDebugProperty and InitAnim need the handler and manager
        /// created just before.
        /// </summary>
        private void LoadRolePrefab(int roleType, int level, UnityEngine.Vector3 pos, bool aIsAlive=true)
        {
            if(!aIsAlive)
            {
                return;
            }
            // Any side other than ePlayerA counts as enemy.
            bool enemy = (EPlayerSide.ePlayerA == this.roleCommonParam.playerSide) ? false : true;
            LoadPrefabGo(enemy, this.ourTeamType, roleType, level, pos);
            // An enemy hero of a strategy legion in a kill-boss goal gets a boss sign and is
            // scaled 1.5 times on every axis.
            if (enemy && roleCommonParam.showType == (int)EPlayerType.eStrategyLegion && roleCommonParam.property.isHero == true && BattleData.GetInstance().IsSpGoalType(EGoal.eKillBoss))
            {
                RolePrefabFactory.GetBossSign(roleCommonObj.go, 1f);
                this.ScaleGo(1.5f);
            }
            roleCommonObj.roleMonoHandler = roleCommonObj.go.AddComponent<RoleMonoHandler>();
            roleCommonObj.roleMonoHandler.AttachOnDrawGizmos(this.OnDrawGizmos);

            roleCommonObj.roleMonoHandler.DebugID = this.id;
            roleCommonObj.roleMonoHandler.debugMemNumber = roleCommonParam.teamNumber;
            roleCommonObj.navAgent = roleCommonObj.go.GetComponent<UnityEngine.NavMeshAgent>();
            if (null != roleCommonObj.navAgent)
            {
                roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            }

            this.LoadAnimBase(roleCommonParam.roleType, this, isFlag, ourTeamType, enemy);

            roleCommonObj.animMgr.InitAnim();
            UpdateDebugProperty();
        }

        //帮助第一次创建以及重置角色的任务
        private void MakeAlive(bool aIsAlive=true)
        {
            // Spawned units start with zero radius and collision off; the brain is started and
            // given its idle command before isAlive is set, hence needActorIsAlive false on those
            // commands.
            bool enemy = (EPlayerSide.ePlayerA == this.roleCommonParam.playerSide) ? false : true;
            SetRadius(0);
            EnableCollisionDetection(false);
            this.roleCommonObj.thisActor = this;
			if (brain != null && aIsAlive)
			{
				brain.Run();
				// Player A units get "OnlyIdle" and every other side gets "Idle".
				if ((int)(this.roleCommonObj.thisActor.GetPlayerSide()) == (int)EPlayerSide.ePlayerA)
				{
                    brain.ExecCmd("OnlyIdle", null, false);
				}
				else
				{
                    brain.ExecCmd("Idle", null, false);
				}
			}
            isAlive = aIsAlive?EDeathState.eLive:EDeathState.eDead;
        }

        /// <summary>
        /// Mirrors the current combat stats and HP onto the RoleMonoHandler for inspection; it
        /// needs LoadRolePrefab to have created the handler.
        /// </summary>
        public void UpdateDebugProperty()
        {
            this.roleCommonObj.roleMonoHandler.phAtk = roleCommonParam.property.mPhAtk;
            this.roleCommonObj.roleMonoHandler.phDef = roleCommonParam.property.mPhDef;
            this.roleCommonObj.roleMonoHandler.mgAtk = roleCommonParam.property.mMgAtk;
            this.roleCommonObj.roleMonoHandler.mgDef = roleCommonParam.property.mMgDef;
            this.roleCommonObj.roleMonoHandler.hp = roleCommonParam.property.mHealth;
        }

        private void LoadPrefabGo(bool enemy, ETeamType isBuilding, int roleType, int level, UnityEngine.Vector3 pos)
        {
            if (isBuilding == ETeamType.eBuilding)
            {
                roleCommonObj.go = RolePrefabFactory.GetBuildingPrefab(roleType, level, pos, isFlag, enemy);
            }
            else
            {
                roleCommonObj.go = RolePrefabFactory.GetRolePrefab(roleType, level, pos, isFlag, enemy);
            }
        }

        private void LoadAnimBase(int roleType, RoleComponentBase roleCommon, EFlagType isFlag, ETeamType isBuilding, bool enemy)
        {
            if (isBuilding == ETeamType.eBuilding)
            {
                roleCommonObj.animMgr = AnimFactory.GetBuildingComponent(roleType, this, isFlag);
            }
            else
            {
                roleCommonObj.animMgr = AnimFactory.GetRoleAnimComponent(roleType, this, isFlag, enemy);
            }
        }

        /// <summary>
        /// Switching on restores the agent radius from roleCommonParam.radius with low-quality
        /// avoidance; switching off saves the current agent radius in collisionDetRadius, then
        /// zeroes it and disables avoidance.
        /// </summary>
        public void EnableCollisionDetection(bool flag)
        {
            if (roleCommonObj != null)
            {
                if (null != roleCommonObj.navAgent)
                {
                    if (flag)
                    {
                        roleCommonObj.navAgent.radius = roleCommonParam.radius;
                        roleCommonObj.navAgent.obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
                    }
                    else
                    {
                        collisionDetRadius = roleCommonObj.navAgent.radius;
                        roleCommonObj.navAgent.radius = 0f;
                        roleCommonObj.navAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
                    }
                }
            }
        }

        /// <summary>
        /// Binds and initialises the health bar on the first hit, then cuts HP; a dead or dying
        /// actor gets -1 and no change.
        /// </summary>
        private float BloodShed( float per )
        {
            if (IsAlive() == true)
            {
                if (null == this.blood)
                {
                    this.blood = this.roleCommonObj.go.GetComponentInChildren<EffectBlood>();
                    if (null != this.blood)
                    {
                        this.blood.init( this.roleCommonParam.property.maxHp );
                        blood.DisplayBlood(true);
                    }
                }
                return CutBlood(per);
            }
            return -1;
        }

        /// <summary>
        /// Cuts HP through the property, scales the bar, and clamps negative health to 0 before
        /// returning it.
        /// </summary>
        private float CutBlood(float x)
        {
            roleCommonParam.property.CutHp(x);

            if (blood != null)
            {
                blood.SetScale(roleCommonParam.property.mHealth);
            }

            if (roleCommonParam.property.mHealth <= 0)
            {
                roleCommonParam.property.mHealth = 0f;
            }

            return roleCommonParam.property.mHealth;
        }

        private float PlusBlood(float x)
        {
            roleCommonParam.property.PlusHp(x);

            if (blood != null)
            {
                blood.SetScale(roleCommonParam.property.mHealth);
            }

            return roleCommonParam.property.mHealth;
        }

        /// <summary>
        /// Same lazy bar binding as BloodShed; a dead or dying actor gets 0 rather than -1.
        /// </summary>
        private float BloodHeal(float num)
        {
            if (IsAlive() == true)
            {
                if (null == this.blood)
                {
                    this.blood = this.roleCommonObj.go.GetComponentInChildren<EffectBlood>();
                    if (null != this.blood)
                    {
                        this.blood.init(this.roleCommonParam.property.maxHp);
                        blood.DisplayBlood(true);
                    }
                }
                return PlusBlood( num );
            }
            return 0;
        }

        /// <summary>
        /// Fires for the oldest pending delayed move: removes the timer, moves the unit and drops
        /// the bookkeeping, then non-heroes play the scale clip and leave a clone on the skill rim
        /// beyond the new position.
        /// </summary>
        private void OnSetActorPositionDelayTimeCb()
        {
            int id = setPosDelayTimeIdList[0];
            TimerFactory.GetInstance().Remove(id);
            Vector3 posDelay = delayMovePosDic[id];
            this.SetActorPosition(posDelay);
            this.setPosDelayTimeIdList.RemoveAt(0);
            this.delayMovePosDic.Remove( id );
            if (null != roleCommonParam && roleCommonParam.property.isHero == false)
			{
				this.StartScale();
				this.MakeAClone(this.skillCenterPos, this.skillRadius);
			}
        }

        /// <summary>
        /// Skill damage goes through OnAttack with type 0, no team and eUserSkill, so
        /// notifyOnAttack is not raised, killed_targetFlag becomes null and kills take the
        /// DirectDie path.
        /// </summary>
        public float OnSkillAttack(ITargetActor actor, float curDamage)
        {
            if (brain != null && IsAlive() == true)
            {
                return this.OnAttack(actor, 0, null, curDamage, EAttackType.eUserSkill );
            }
            return -1;
        }

        /// <summary>
        /// On start, damage effects play the be-hit animation and debuffs stop animation; other
        /// effect types do nothing; on end the idle animation plays.
        /// </summary>
        public void PlaySkillBeHitAnim(bool start, ESkillEffectType eType)
        {
			if(start)
			{
				if (eType == ESkillEffectType.eDamage)
				{
					this.BeHitAnim();
				}
				else if(eType == ESkillEffectType.eDeBuff)
				{
					this.OnDeBuff();
				}
			}
			else
			{
				this.IdleAnim();
			}
        }

        public void OnDeBuff()
        {
            // Only a living unit with an animation manager stops its animation.
            if ((IsAlive() == true) && (roleCommonObj != null && roleCommonObj.animMgr != null))
            {
                roleCommonObj.animMgr.Stop();
            }
        }

        public void BeHitAnim()
        {
            if ((IsAlive() == true) && (roleCommonObj != null && roleCommonObj.animMgr != null))
            {
                roleCommonObj.animMgr.Exec_msg(EPlayAnimType.eBeHit, -1, null);
            }
        }

        public void IdleAnim()
        {
            if ((IsAlive() == true) && (roleCommonObj != null && roleCommonObj.animMgr != null))
            {
                roleCommonObj.animMgr.Exec_msg(EPlayAnimType.eIdle, -1, null);
            }
        }
        
        #region 注入BUFF的可能性（生命，攻速，众线，等）
       
        /// <summary>
        /// Active buffs by id; stats are always rebuilt from defaults plus every entry rather than
        /// adjusted in place.
        /// </summary>
        private Dictionary<int, BuffData> buffDic = new Dictionary<int, BuffData>();

        /// <summary>
        /// Last buff id handed out; the first buff gets id 1.
        /// </summary>
        public int buffIndex;

        private BuffData OnSkillBuffAndDeBuff(int id, EAttrProType type, float value, EBuffAddType buffAddType)
        {
            return new BuffData(id, type, value , buffAddType);
        }

        /// <summary>
        /// Stores a new buff for a living actor and rebuilds stats; it returns the id needed by
        /// RemoveBuff, or -1 when the actor is not alive.
        /// </summary>
        public int ChangeActorProperty(EAttrProType type, float value, EBuffAddType buffAddType)
        {
            int id = -1;
            if (IsAlive() == false)
            {
                return id;
            }

            // E.g. buffIndex 4 becomes 5 and the new buff gets id 5.
            id = buffIndex += 1;

            buffDic.Add(id, OnSkillBuffAndDeBuff(id, type, value , buffAddType));
            UpdateProperty();
            return id;
        }

        /// <summary>
        /// The stats are rebuilt only when the id is known and the unit is alive. Unknown or
        /// repeated ids are ignored.
        /// </summary>
        public void RemoveBuff(int buffId)
        {
			if(null != buffDic && 0 < buffDic.Count)
			{
                if (buffDic.ContainsKey(buffId) == false)
                {
                    return;
                }
                buffDic.Remove(buffId);
                if (IsAlive() == true)
                {
                    UpdateProperty();
                }
			}
        }

        /// <summary>
        /// Multiplies every axis, e.g. (1,1,1) by 1.5 gives (1.5,1.5,1.5).
        /// </summary>
        private void ScaleGo(float expand)
        {
            Vector3 scale = this.roleCommonObj.go.transform.localScale;
            scale *= expand;
            this.roleCommonObj.go.transform.localScale = scale;
        }

        /// <summary>
        /// Resets stats to defaults and reapplies every stored buff in enumeration order; with
        /// mixed kinds on one stat the order changes the result, e.g. base 100 plus 10 then +20%
        /// gives 132, the reverse gives 130.
        /// </summary>
        private void UpdateProperty()
        {
            ReSetProperty();

            foreach (var buffData in buffDic.Values)
            {
                SetActorAttr(buffData.type, buffData.value , buffData.addType);//重新判断加上buff或是debuff
            }

            // For a hero on a team flag, the flag's buff display is refreshed and the enable-skill
            // and enable-drag switches are passed on to the team.
            if (IsFlag() == EFlagType.eTeam && GetProperty().isHero)
            {
                Transform tran = brain.GetOurTeam().GetCenterFlag().GetGameObject().transform;
                FreshBuffInfo(tran);
				brain.GetOurTeam().SetEnableUseSkill(GetProperty().enableSkill);
				brain.GetOurTeam().SetEnableDrag(GetProperty().enableDrag);
            }
        }

        private void FreshBuffInfo(Transform aTran)
        {
            if (null == aTran)
            {
                return;
            }

            // Hands this actor to the flag UI as its buff data source before asking it to refresh.
            LegionFlagInfoMono flagInfoMono = aTran.GetComponent(typeof(LegionFlagInfoMono)) as LegionFlagInfoMono;
            if (null != flagInfoMono)
            {
                Logger.Assert(null != flagInfoMono, GetType().ToString() + " flagInfoMono is null!!!");
                flagInfoMono.buffDicData = this;
                flagInfoMono.FreshBuffInfo();
            }
        }

        Dictionary<EBufferType, float> buffDicForShow;

        /// <summary>
        /// Builds the four display entries once, then on each call overwrites them with the current
        /// value minus the default, e.g. mPhAtk 120 over a default of 100 reports 20; the same
        /// dictionary instance is returned every time.
        /// </summary>
        public Dictionary<EBufferType, float> GetBuffDicData()
        {
            if (null == buffDicForShow)
            {
                buffDicForShow = new Dictionary<EBufferType, float>();
                buffDicForShow.Add(EBufferType.ePhAtk, 0f);
                buffDicForShow.Add(EBufferType.ePhDef, 0f);
                buffDicForShow.Add(EBufferType.eMgAtk, 0f);
                buffDicForShow.Add(EBufferType.eMgDef, 0f);
            }
            buffDicForShow[EBufferType.ePhAtk] = roleCommonParam.property.mPhAtk - roleCommonParam.property.ph_atk_default;
            buffDicForShow[EBufferType.ePhDef] = roleCommonParam.property.mPhDef - roleCommonParam.property.ph_def_default;
            buffDicForShow[EBufferType.eMgAtk] = roleCommonParam.property.mMgAtk - roleCommonParam.property.mg_atk_default;
            buffDicForShow[EBufferType.eMgDef] = roleCommonParam.property.mMgDef - roleCommonParam.property.mg_def_default;
            return buffDicForShow;
        }

        /// <summary>
        /// 把属性，全部还原到最初状态
        /// </summary>
        private void ReSetProperty()
        {
            // Move speed is restored from defaultMoveSpeed_default and pushed to the nav agent and
            // the legion centre flag, so this needs a nav agent and a living actor in a legion; HP
            // is not reset.
            roleCommonParam.property.defaultMoveSpeed = roleCommonParam.property.defaultMoveSpeed_default;
            roleCommonParam.property.moveSpeed = roleCommonParam.property.defaultMoveSpeed;
            roleCommonObj.navAgent.speed = roleCommonParam.property.moveSpeed;
            this.GetLegionCenterFlag().GetProperty().defaultMoveSpeed = roleCommonParam.property.defaultMoveSpeed;

            roleCommonParam.property.attackSpeed = roleCommonParam.property.attackSpeed_default;

            roleCommonParam.property.mPhAtk = roleCommonParam.property.ph_atk_default;
            roleCommonParam.property.mPhDef = roleCommonParam.property.ph_def_default;
            roleCommonParam.property.mMgAtk = roleCommonParam.property.mg_atk_default;
            roleCommonParam.property.mMgDef = roleCommonParam.property.mg_def_default;
        }

        // 最终都是改变Actor的所有属性
        private void SetActorAttr(EAttrProType type, float value , EBuffAddType addType)
        {
            
            // Only move speed, attack speed, the four physical and magic stats and the scale case
            // act; the other listed types do nothing and unlisted types reach the assert.
            switch (type)
            {
                case EAttrProType.eStrength:
                    break;
                case EAttrProType.eIntelligence:
                    break;
                case EAttrProType.eAgility:
                    break;
                case EAttrProType.eStamina:
                    break;
                case EAttrProType.eAttack:
                    break;
                case EAttrProType.eHealth:
                    break;
                case EAttrProType.eDefense:
                    break;
                case EAttrProType.eMoveSpeed:
                    // The buff is computed from moveSpeed, which a rebuild has just reset to the
                    // default, and is written to defaultMoveSpeed and the legion flag; moveSpeed
                    // and the nav agent speed keep the reset value.
                    roleCommonParam.property.defaultMoveSpeed= AddBuff(roleCommonParam.property.moveSpeed, value, addType);
                    this.GetLegionCenterFlag().GetProperty().defaultMoveSpeed = roleCommonParam.property.defaultMoveSpeed;
                    break;
                case EAttrProType.eAttackSpeed:
                    roleCommonParam.property.attackSpeed = AddBuff(roleCommonParam.property.attackSpeed, value, addType);
                    break;
                case EAttrProType.eAttackScope:
                    break;
                case EAttrProType.eDamage_Radius:
                    break;
                case EAttrProType.eSearch_Scope:
                    break;
                case EAttrProType.eMagic:
                    break;
                case EAttrProType.eDodge:
                    break;
                case EAttrProType.eCrit:
                    break;
                case EAttrProType.ePh_Atk:
                    roleCommonParam.property.mPhAtk = AddBuff(roleCommonParam.property.mPhAtk, value, addType);
                    break;
                case EAttrProType.ePh_Def:
                    roleCommonParam.property.mPhDef = AddBuff(roleCommonParam.property.mPhDef, value, addType);
                    break;
                case EAttrProType.eMg_Atk:
                    roleCommonParam.property.mMgAtk = AddBuff(roleCommonParam.property.mMgAtk, value, addType);
                    break;
                case EAttrProType.eMg_Def:
                    roleCommonParam.property.mMgDef = AddBuff(roleCommonParam.property.mMgDef, value, addType);
                    break;
                case EAttrProType.eScale_factor_battle:
                    ScaleGo(1);
                    break;
                default:
                    Logger.Assert(false, "  attrProType :)" + type.ToString() + " not exist ! " );
                    break;
            }
            // The debug mirror is refreshed after every applied buff.
            UpdateDebugProperty();
        }

		/// <summary>
		/// eMulti treats addValue as a percentage, e.g. 100 with 20 gives 120 and with -150 is
		/// floored at 0; ePlus adds, e.g. 100 with -30 gives 70; any other add type returns 0.
		/// </summary>
		public float AddBuff(float defaultValue, float addValue, EBuffAddType addType)
        {
			float value = 0;
			
			switch(addType)
			{
				case EBuffAddType.eMulti:
					value = Mathf.Max(defaultValue * (1f + (addValue * 0.01f)), 0f);
					break;
				case EBuffAddType.ePlus:
					value = Mathf.Max(defaultValue + addValue, 0f);
					break;
				default:
					break;
			}
			return value;
        }
        #endregion

        /// <summary>
        /// Spaces attack points around a centre so neighbours are 2 × roleRadius apart on a circle
        /// of radius attack radius plus own radius, adds them to posList after its first point and
        /// returns the point count, or -1 for an empty list.
        /// </summary>
        protected int CalculateOnAttackPos(Vector3 pos, Vector3 centerPos, List<Vector3> posList, float attackRadius, float roleRadius, float round = 1)
        {    
            float distance = attackRadius + this.GetRadius();
            // Law of cosines for a chord of 2r on a circle of radius d: cos = 1 - 2r²/d², e.g. d
            // 10 and r 1 give 0.98, an angle of about 0.2003 radians.
            float cos = (2 * distance * distance - 4 * roleRadius * roleRadius) / (2 * distance * distance);
            float devAngle = MathUtil.ACos(cos);
            // E.g. π / 0.2003 ≈ 15.68, truncated to 15, plus 1 gives 16 points for round 1.
            int maxOnAttackPos = (int)(round * Mathf.PI / devAngle) + 1;
            if (null == posList || posList.Count <= 0)
            {
               return -1;
            }

            Vector3 firstPos = posList[0];
            Vector3 firstDir = firstPos - centerPos;

            float sumM = 0f;
            float sumL = 0f;

            int fanStep = 1;

            for (int i = 1; i < maxOnAttackPos; ++i)
            {
                // fanStep grows by one on every even i, so i=1 gives -1, i=2 gives +2, i=3 gives
                // -2, i=4 gives +3. Points fan out on alternating sides of the first direction.
                if (i % 2 == 0)
                {
                    fanStep += 1;
                }
                Vector3 roleDir = Vector3.zero;
                roleDir.x = firstDir.x;
                roleDir.y = firstDir.y;
                roleDir.z = firstDir.z;
                // The angle step is converted from radians to degrees before rotating, and the
                // sign alternates with i.
                float dev = devAngle * 57.29578f * Mathf.Pow(-1, i) * fanStep;

                MathUtil.RotateAroundLocal(ref roleDir, Vector3.up, dev);

                if (0 >= dev)
                {
				    sumM += dev;
                }
                else
                {
				    sumL += dev;
                }
                // The rotated offset becomes a world point around the centre; the first point in
                // the list is kept as it was.
                roleDir += centerPos;
                posList.Add(roleDir);
            }

            return maxOnAttackPos;
        }
        ~Actor()
		{
		}
    }
}
