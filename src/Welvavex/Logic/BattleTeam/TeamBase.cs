/*
 * Abstract base for battle teams. It stores the player side, an alive flag, skill and drag
 * switches, a total property and a center Flag that carries the team's position, game object and
 * collision. A team counts as not alive until SetCenterFlag creates and configures its Flag. After
 * that, the position, game object and zone queries read from the Flag. Subclasses supply movement,
 * win and lose handling, destruction, collision toggling and property totals.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.CoDef;
using UnityEngine;
using Welvavex.Logic.BattleTeam.Imple;
using Logger = Welvavex.Base.Util.Logger;
namespace Welvavex.Logic.BattleTeam
{
    public abstract class TeamBase
    {
        /// <summary>
        /// 队伍属性相关
        /// </summary>
        protected EPlayerSide mPlayerSide = EPlayerSide.ePlayerCount;
        private Property totalProperty;

        protected Vector3 formCenterPos = Vector3.zero;

        protected int coolDownTime = 4000;
        protected int wave = -1;

        protected Vector3 FlagInitPos = Vector3.zero;
        protected Vector3 battleCenter = Vector3.zero;

        /// <summary>
        /// 默认情况下：可以使用技能
        /// </summary>
        protected bool enableUseSkill = true;

        private bool enableDrag = true;

        /// <summary>
        /// 包含团队精英帧等碰撞盒
        /// </summary>
        protected Flag centerFlag = null;

        /// <summary>
        /// 兵团相关
        /// </summary>
        protected bool isAlive;


        public Property ToTalProperty
        {
            get { return totalProperty; }
            set { totalProperty = value; }
        }

        public abstract Property GetMyTotalPro();

        #region 

        public EPlayerSide GetPlayerSide()
        {
            return mPlayerSide;
        }

        public virtual bool IsAlive()
        {
            return isAlive;
        }

        public virtual bool GetReportResult()
        {
            return false;
        }

        /// <summary>
        /// Returns the zero vector when no center flag exists, so callers cannot tell a missing
        /// flag from a team at the origin.
        /// </summary>
        public Vector3 GetPosition()
        {
            Vector3 pos = Vector3.zero;

            if (centerFlag != null)
                pos = centerFlag.GetPosition();

            return pos;
        }

        public GameObject GetGameObject()
        {
            if (centerFlag != null)
                return centerFlag.GetGameObject();
            return null;
        }

        public Flag GetCenterFlag()
        {
            return centerFlag;
        }

        public bool IsInMyZone(Vector3 pos)
        {
            // A team that is not alive or has no flag never contains a point.
            if (IsAlive() == false || centerFlag == null)
                return false;

            // The range is the flag radius plus the largest attack scope, compared squared to
            // avoid a square root. Radius 3 and scope 5 cover points up to 8 units away (squared
            // distance 64), boundary included.
            float range = centerFlag.GetRadius() + centerFlag.GetProperty().max_attack_scope;
            Vector3 mypos = centerFlag.GetPosition();
            if ((mypos - pos).sqrMagnitude > range * range)
                return false;

            return true;
        }

        /// <summary>
        /// 所有 显示层对象 空间坐标改变 方法
        /// </summary>
        /// <param name="targetPos"> 目标位置</param>
        public abstract void Move2Pos(ref Vector3 targetPos,bool imme = false);
        public abstract void Move2Direction(ref Vector3 targetDirection);

        /// <summary>
        /// Subclasses may override this; the base returns the flag set by SetEnableUseSkill, which
        /// is true by default.
        /// </summary>
        public virtual bool EnableUseSkill()
        {
            return enableUseSkill;
        }

        public void SetEnableUseSkill(bool b)
        {
            enableUseSkill = b;
        }

        public bool EnableDrag()
        {
            return enableDrag;
        }

        #endregion 

        /// <summary>
        /// Teams start not alive; SetCenterFlag is what marks them alive.
        /// </summary>
        protected TeamBase(EPlayerSide side)
        {
            mPlayerSide = side;
            isAlive = false;
        }
        public void SetEnableDrag(bool b)
        {
            enableDrag = b;
        }
        /// <summary>
        /// 团队相关
        /// </summary>
        public abstract void Win();
        public abstract void Lose();
        public abstract void Destroy();
        public abstract void EnableCollisionDetection(bool flag);
        public virtual void FreshProperty(float[] proPro)
        {
        }

        /// <summary>
        /// 战斗场景放置centerFlag
        /// </summary>
        /// <param name="aOurTeam"> 由谁（teamId）控制</param>
        /// <param name="aRoleType"> 作为什么 类型 使用prefab</param>
        /// <param name="posInForm"> centerFlag相对阵型中的中心 对齐 参考点</param>
        /// <param name="centerPos"> centerFlag的位置</param>
        /// <param name="birthPos">  centerFlag的初始位置</param>
        /// <param name="bNeedActivate"> centerFlag是否需要激活 -true</param>
        public virtual void SetCenterFlag(Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 centerPos, Vector3 birthPos, bool bNeedActivate)
        {
            // Each call creates a new flag and replaces the reference to any previous one.
            centerFlag =  Flag.CreateInstance(aOurTeam, aRoleType,  EFlagType.eTeam);
            // The assert carries no message and execution continues, so a null flag fails at the
            // next call on it.
            Logger.Assert(null != centerFlag , string.Empty);
            // formCenterPos keeps centerPos, while the flag itself is placed at birthPos.
            formCenterPos = centerPos;
            centerFlag.SetInfo(aOurTeam, aRoleType, posInForm, birthPos, 0);
            centerFlag.SetInitPos(birthPos);
            centerFlag.SetPlayerSide(mPlayerSide);
            centerFlag.SetOurTeam(aOurTeam);
            // Collision detection starts off; turning it on is left to EnableCollisionDetection.
            centerFlag.EnableCollisionDetection(false);
            if (bNeedActivate)
                centerFlag.Activate(true);
            
            // Set last, so IsAlive only turns true once the flag is fully configured.
            isAlive = true;
        }

        ~TeamBase()
        {
        }
    }
}
