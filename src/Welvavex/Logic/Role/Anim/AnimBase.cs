/*
 * Base role animation controller. Exec_msg stores playback parameters and dispatches an
 * EPlayAnimType to virtual hooks such as move, idle, attack, death, victory and hit, which
 * subclasses override; an IAnimator does the actual playing. InitAnim runs the subclass Enter and,
 * while the shared list is unset, starts asynchronous loads of gravestone and death-effect prefabs
 * into static AssetRef fields shared by every role. Release destroys all spawned gravestones and
 * gives those references back. Death runs through DanceOfDeath, which faces the killer, starts the
 * OnDeadMono show, and after a timer completes through OnDeathReached and InvokeAnimDead.
 */
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using System;
using UnityEngine;
using Welvavex.Logic.Player;
using System.Collections.Generic;
using Welvavex.Base.Res;
using Welvavex.Base.Db;


namespace Welvavex.Logic.Role.Anim
{
    /// <summary>
    /// 角色动画控制基类。操作具体的角色动画控制器MKAnimtor或tk2dSpriteAnimator。
    /// </summary>
    public class AnimBase : RoleComponentBase
    {
        private string mAnimNamePrefix = string.Empty;
        /// <summary>
        /// 根据角色类型获取例如：f000book_attack的前缀f000book
        /// </summary>
        public string animNamePrefix { get { return mAnimNamePrefix; } set { mAnimNamePrefix = value; } }

        /// <summary>
        /// Bullet resource name filled by InitWeapon in subclasses; it is null until then.
        /// </summary>
        protected string weaponStr = null;
        public string mWeaponPrefabName { get { return weaponStr; } set { weaponStr = value; } }

        private IAnimator mAnimator = null;

        /// <summary>
        /// 动作播放器
        /// </summary>
        public IAnimator animator { get { return mAnimator; } set { mAnimator = value; } }

        /// <summary>
        /// 角色战斗速度（攻击速度）
        /// </summary>
        protected float curAttackSpeed = -1;
        
        /// <summary>
        /// 当前的动作播放参数
        /// </summary>
        protected PlayAnimParam playParam = new PlayAnimParam();
        protected float ArrowAttackSpeed = 15f;

        protected StraightLineMove calculate = new StraightLineMove();

        /// <summary>
        /// 记录当前动画
        /// </summary>
        protected string curAnimName;

        /// <summary>
        /// 播放动画时强制 不能中断，无视busy
        /// </summary>
        protected bool MustChange = false;

        /// <summary>
        /// 不能播放其他动画
        /// </summary>
        protected bool isBusy = false;

        /// <summary>
        /// Id of the timer created by HeroDeath, cancelled in Destroy.
        /// </summary>
        protected int tempTimerId = -1;

		/// <summary>
		/// Per-instance cache mapping role type to its bullet_res, filled by GetWeaponStr.
		/// </summary>
		protected Dictionary<int,string> needWeaponDic = new Dictionary<int, string>();
        /// <summary>
        /// 初始化方法，在AnimBase对象相关的角色对象生成之后调用InitAnim方法开启初始化
        /// </summary>
        public void InitAnim()
        {
            Enter();
            // graveGOList also works as a "shared assets requested" flag. Only the first InitAnim
            // after startup or after Release issues the loads; later instances reuse the static
            // references.
            if (null == graveGOList)
            { 
                graveGOList = new List<GameObject>();

                IResFact.Inst().LoadAssetAsync("Role/Prefab/GraveStone.prefab", this, "OnLoadGraveStoneOver");
                IResFact.Inst().LoadAssetAsync("Role/Prefab/GraveStone_enemy.prefab", this, "OnLoadGraveStoneOver_enemy");
                IResFact.Inst().LoadAssetAsync("Role/Prefab/GraveStone_Hero.prefab", this, "OnLoadGraveStone_HeroOver");
                IResFact.Inst().LoadAssetAsync("Role/Prefab/GraveStone_Hero_enemy.prefab", this, "OnLoadGraveStone_Hero_enemyOver");

                // These loads are skipped when HeroDeath or ArmyDeath has already filled the
                // reference with a synchronous load.
                if (null == effectAssetRef_Hero)
                { 
                    IResFact.Inst().LoadAssetAsync("Effect/FX_UI_006.prefab", this, "OnLoadHeroDeadEffect");
                }

                if (null == effectAssetRef)
                {
                    IResFact.Inst().LoadAssetAsync("Effect/baodian.prefab", this, "OnLoadArmyDeadEffect");
                }
            }
        }

        /// <summary>
        /// Shared by every AnimBase instance. Each load callback takes one AddRef, and Release
        /// gives it back and clears the field.
        /// </summary>
        private static AssetRef graveAssetRef = null;
        private static AssetRef graveAssetRef_enemy = null;
        private static AssetRef graveAssetRef_Hero = null;
        private static AssetRef graveAssetRef_Hero_enemy = null;
        private static AssetRef effectAssetRef = null;
        private static AssetRef effectAssetRef_Hero = null;

        /// <summary>
        /// Gravestones spawned by all roles, destroyed together in Release.
        /// </summary>
        private static List<GameObject> graveGOList = null;

        /// <summary>
        /// The load callbacks are named in the LoadAssetAsync calls in InitAnim. Each one keeps its
        /// asset with AddRef before storing it in a static field.
        /// </summary>
        private void OnLoadGraveStoneOver(string name, AssetRef assetRef)
        {
            assetRef.AddRef();
            graveAssetRef = assetRef;
        }

        private void OnLoadGraveStoneOver_enemy(string name, AssetRef assetRef)
        {
            assetRef.AddRef();
            graveAssetRef_enemy = assetRef;
        }

        private void OnLoadGraveStone_HeroOver(string name, AssetRef assetRef)
        {
            assetRef.AddRef();
            graveAssetRef_Hero = assetRef;
        }

        private void OnLoadGraveStone_Hero_enemyOver(string name, AssetRef assetRef)
        {
            assetRef.AddRef();
            graveAssetRef_Hero_enemy = assetRef;
        }

        private void OnLoadHeroDeadEffect(string name, AssetRef assetRef)
        {
            assetRef.AddRef();
            effectAssetRef_Hero = assetRef;
        }

        private void OnLoadArmyDeadEffect(string name, AssetRef assetRef)
        {
            assetRef.AddRef();
            effectAssetRef = assetRef;
        }


        /// <summary>
        /// 通用播放动画接口
        /// </summary>
        /// <param name='msg'>播放的动作类型</param>
        public void Exec_msg(EPlayAnimType msg, int extension_para = -1, PlayAnimParam animParam = null)
        {
            //播放参数设置
            SetAnimParam(animParam);

            //播放动画
            switch (msg)
            {
                case EPlayAnimType.eMoveStart:
                    MoveStart();
                    break;

                case EPlayAnimType.eIdle:
                    Idle();
                    break;

                case EPlayAnimType.eBeStatic:
                    BeStatic();
                    break;
                case EPlayAnimType.eStartAttack:
                    StartAttack(extension_para);
                    break;
                case EPlayAnimType.eDead:
                    Dead();
                    break;
                case EPlayAnimType.eVictory:
                    Victory();
                    break;
                // eSkill is accepted but plays nothing in this class.
                case EPlayAnimType.eSkill:
                    break;
                case EPlayAnimType.eBeHit:
                    BeHit();
                    break;
                case EPlayAnimType.eOnlyIdle:
                    // A request for eOnlyIdle is skipped while it is already playing, so repeated
                    // requests do not restart it.
                    if (IsPlaying(EPlayAnimType.eOnlyIdle)) 
                        return;

                    OnlyIdle();
                    break;
                default:
                    // Any type not listed above goes to SpecialExec_msg for subclasses to handle.
                    SpecialExec_msg(msg);
                    break;
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            if(animator!=null)
            {
                animator.Stop();
            }
        }

        /// <summary>
        /// 是否正在播放
        /// </summary>
        /// <param name="msg">指定动作</param>
        /// <returns>是否正在播放</returns>
        public virtual bool IsPlaying(EPlayAnimType msg)
        {
            // Without an animator the answer comes from PlayingAnim, which returns eNone in this
            // class.
            if (animator == null)
                return (PlayingAnim() == msg);

            // With an animator the check goes by clip name from GetAnimName, which returns an
            // empty string in this class.
            string animName = GetAnimName(msg);
            return animator.IsPlay(animName);
        }

        public virtual string GetAnimName(EPlayAnimType msg)
        {
            return string.Empty;
        }

        /// <summary>
        /// 获取当前播放的动作
        /// </summary>
        /// <returns>播放动作</returns>
        public virtual EPlayAnimType PlayingAnim()
        {
            return EPlayAnimType.eNone;
        }

        /// <summary>
        /// 获取特定动画的时间
        /// </summary>
        /// <returns>动画时间（单位秒）</returns>
        /// <param name="animName">指定的动画</param>
        public virtual float GetAnimTime(EPlayAnimType animName)
        {
            float curTime = -1;//-1表示配置错误
            if (animator != null)
            {
                switch (animName)
                {
                    case EPlayAnimType.eStartAttack:
                        // Clip name is the prefix plus "_attack"; an enemy prefix ending in "em",
                        // such as "abcem", gives "abcem_attack".
                        curTime = animator.GetClipTimeSecondByName(animNamePrefix + "_attack");
                        break;
                    default:
                        break;
                }
            }
            return curTime;
        }

        /// <summary>
        /// 获取默认根据配置编辑器面板制作的动画播放fps（1.1.1版本暂时没有使用）
        /// </summary>
        /// <returns>The anim frame fps.</returns>
        /// <param name="animName">Anim name.</param>
        public virtual float GetAnimFrameFps(EPlayAnimType animName)
        {
            return -1;
        }

        /// <summary>
        /// 移除其他组件
        /// </summary>
        /// <param name="effectGo">Effect go.</param>
        public virtual void RemoveOtherComp(GameObject effectGo)
        {
            // Only the first NcAutoDestruct found in effectGo or its children is removed. It is
            // disabled first so it does nothing before Unity's deferred Destroy takes effect.
            NcAutoDestruct nad = effectGo.GetComponentInChildren(typeof(NcAutoDestruct)) as NcAutoDestruct;
            if (null != nad)
            {
                nad.enabled = false;
                GameObject.Destroy(nad);
            }
        }

        /// <summary>
        /// 销毁动画
        /// </summary>
        public virtual void Destroy()
        {
            if (animator != null)
            {
                animator.Stop();
            }

            // Also cancels the timer HeroDeath started, if any.
            TimerFactory.GetInstance().Remove(tempTimerId);
        }

        /// <summary>
        /// 释放静态资源,释放完静态资源之后此脚本将不会在处理角色动作
        /// 此方法专门处理此脚本中静态资源，如： LoadAssetImmediately，LoadAssetAsync等方法加载的资源。
        /// </summary>
        public static void Release()
        {
            // Everything is inside this check, so a second Release, or a Release before any
            // InitAnim, does nothing.
            if (null != graveGOList)
            {
                foreach (GameObject go in graveGOList)
                {
                    GameObject.Destroy(go);
                }

                graveGOList.Clear();
                graveGOList = null;
                if (null != graveAssetRef) graveAssetRef.Release();
                graveAssetRef=null;
                if (null != graveAssetRef_enemy) graveAssetRef_enemy.Release();
                graveAssetRef_enemy = null;
                if (null != graveAssetRef_Hero) graveAssetRef_Hero.Release();
                graveAssetRef_Hero = null;
                if (null != graveAssetRef_Hero_enemy) graveAssetRef_Hero_enemy.Release();
                graveAssetRef_Hero_enemy = null;
                if (null != effectAssetRef_Hero) effectAssetRef_Hero.Release();
                effectAssetRef_Hero = null;
                if (null != effectAssetRef) effectAssetRef.Release();
                effectAssetRef = null;
            }
        }

		protected Dictionary<int,string> animFpsRunLeader_Effect_dic = new Dictionary<int, string>();

		/// <summary>
		/// The first lookup for a roleType reads bullet_res from the role_info table and caches it;
		/// later lookups for that type use needWeaponDic. This reads roleCommonParam, which
		/// AnimFactory sets through SetCommonParameters before calling InitWeapon.
		/// </summary>
		protected virtual string GetWeaponStr()
		{
			string eftName = string.Empty;
			int roleType = roleCommonParam.roleType;
			if(needWeaponDic.ContainsKey(roleType))
			{
				eftName = needWeaponDic[roleType];
			}
			else
			{
				role_info.role_info_data data = Welvavex.Base.Db.role_info.GetDataById(roleType);
				eftName = data.bullet_res;
				needWeaponDic.Add(roleType, eftName);
			}

			return eftName;
		}

        /// <summary>
        /// 初始化兵器相关的操作
        /// </summary>
        public virtual void InitWeapon()
        {

        }

        #region 动作播放接口

        /// <summary>
        /// 进入静止状态
        /// </summary>
        public virtual void BeStatic()
        {
            if (animator != null)
            {
                // Idle is played and then immediately stopped.
                Idle();
                animator.Stop();
            }
        }
        /// <summary>
        /// 播放移动动画
        /// </summary>
        public virtual void MoveStart()
        {

        }
        /// <summary>
        /// 播放静止动画
        /// </summary>
        public virtual void Idle()
        {

        }
        /// <summary>
        /// 开始攻击
        /// </summary>
        public virtual void StartAttack(int extension_para = -1)
        {
        }

        /// <summary>
        /// 设置每秒播放帧数
        /// </summary>
        /// <param name='clipFps'>需要设置的值</param>
        protected void SetAnimClipFps(float clipFps)
        {
            if (animator != null)
            {
                animator.SetCurrentClipFps(clipFps);
            }
        }

        /// <summary>
        /// 设置播放动画的参数，此方法要调用下去过渡给依赖对象MKAnimtor去播放
        /// </summary>
        /// <param name="param">Parameter.</param>
        protected virtual void SetAnimParam(PlayAnimParam param)
        {
            // A null param resets the stored parameters to play once at normal speed; any other
            // fields of the previous playParam are kept.
            if (param != null)
            {
                playParam = param;
            }
            else
            {
                playParam.mode = EPlayMode.eOnce;
                playParam.animFpsRatio = 1.0f;
            }
        }

        /// <summary>
        /// 发生被攻击时调用动作
        /// </summary>
        protected virtual void BeHit()
        { 
        }

        /// <summary>
        /// 只站立
        /// </summary>
        protected virtual void OnlyIdle()
        { 
        }

        #endregion

        #region 死亡相关

        /// <summary>
        /// 角色死亡。
        /// </summary>
        public virtual void Dead()
        {
           
        }

        /// <summary>
        /// 死亡动画播放完之后调用此方法，角色将会执行真正的消失操作；
        /// 如 body，fps，effect：要么控件隐藏，要么直接删除。部队则是通知角色工厂回收该动画控制器。
        /// </summary>
        /// <param name="aAnimator">提供死亡完成函数指针</param>
        public virtual void InvokeAnimDead(tk2dSpriteAnimator aAnimator = null)
        {
            // With a tk2d animator, completion waits for its AnimationCompleted event; without
            // one, completion happens now.
            if (null != aAnimator)
            {
                aAnimator.AnimationCompleted = InvokeAnimDeadCompele;
            }
            else
            {
                InvokeOnDead();
            }
        }

        public virtual void InvokeAnimDeadCompele(tk2dSpriteAnimator aAnimator, tk2dSpriteAnimationClip clip)
        {
            InvokeOnDead();
        }

        #endregion

        /// <summary>
        /// 胜利动作
        /// </summary>
        public virtual void Victory()
        {
        }

        public virtual void ShowSKillAction()
        {

        }

        /// <summary>
        /// 具体的角色根据实际情况进行方法重写，吊过这个方法去播放自己的动作
        /// </summary>
        /// <param name='msg'>Message.</param>
        public virtual void SpecialExec_msg(EPlayAnimType msg)
        {
        }



        /// <summary>
        /// 获取动画时长
        /// </summary>
        /// <returns>The clip time second by name.</returns>
        /// <param name="animName">Anim name.</param>
        public float GetClipTimeSecondByName(string animName)
        {
            if (animator != null)
            {
                return animator.GetClipTimeSecondByName(animName);
            }

            return -1;
        }

        /// <summary>
        /// 具体角色具体重写的方法
        /// </summary>
        protected virtual void Enter()
        {

        }

        public Vector3 deathPos = Vector3.zero;
        protected float buildingAttackSpeed = 50f;

        private string deathAnimName = "DanceOfDeath";

        /// <summary>
        /// 执行死亡
        /// </summary>
        protected virtual void DanceOfDeath()
        {
            // Default wait of 500 ms before completion, replaced by OnDeadMono.endDelay when that
            // component is present.
            int delayInMilli = 500;
            // A killerPos equal to Vector3.up is treated as "no killer position". In that case, or
            // when the object or animator is missing, death completes at once through
            // OnDeathReached.
            if (null != roleCommonObj && null != roleCommonObj.go && null != animator && Vector3.up != roleCommonParam.killerPos)
            {
                if (null != roleCommonObj.navAgent && roleCommonObj.navAgent.enabled)
                {
                    // Stops path movement so the body stays where it fell.
                    roleCommonObj.navAgent.Stop();
                }
                Transform tanTran = null;
                bool isHero = roleCommonParam.property.isHero;
                roleCommonObj.go.transform.LookAt(roleCommonParam.killerPos);
                EOtherGoType otherGoType = EOtherGoType.ePlayerHero;
                EAnimNameType playType = EAnimNameType.eLeft;
                if (isHero)
                {
                    if (Welvavex.Logic.CoDef.EPlayerSide.ePlayerSideSelf == roleCommonParam.playerSide)
                    {
                        otherGoType = EOtherGoType.ePlayerHero;
                    }
                    else
                    {
                        otherGoType = EOtherGoType.eEnemyHero;
                    }

                    // For heroes the side comes from killed_targetFlag: null gives eRight,
                    // anything else eLeft.
                    playType = (null == roleCommonParam.killed_targetFlag ? EAnimNameType.eRight : EAnimNameType.eLeft);
                }
                else
                {
                    Vector3 crossValue = this.roleCommonObj.thisActor.GetPosition() - roleCommonParam.killerPos;

                    // For army units the side is the sign of the killer-to-role vector along the
                    // camera's right axis. A role 3 units to the killer's right gives a positive
                    // value and eRight; zero or negative keeps eLeft.
                    float direction = Vector3.Dot(crossValue, Camera.mainCamera.transform.right); //X > 0 : right X < 0L:left

                    if (0 < direction)
                    {
                        playType = EAnimNameType.eRight;
                    }

                    if (Welvavex.Logic.CoDef.EPlayerSide.ePlayerSideSelf == roleCommonParam.playerSide)
                    {
                        otherGoType = EOtherGoType.ePlayerArmy;
                    }
                    else
                    {
                        otherGoType = EOtherGoType.eEnemyArmy;
                    }
                }
                // OnDeadMono receives the side and object type before StartShow runs.
                OnDeadMono tanOnDe = roleCommonObj.go.GetComponent(typeof(OnDeadMono)) as OnDeadMono;
                if (null != tanOnDe)
                {
                    tanOnDe.playType = playType;
                    tanOnDe.otherGoType = otherGoType;
                    tanOnDe.StartShow();

                    // The delay is converted from seconds to milliseconds, keeping the fraction.
                    delayInMilli = (int)(tanOnDe.endDelay * 1000);
                }

                int timerId = -1;
                // After delayInMilli the timer calls OnDeathReached; for example, endDelay 1.25
                // waits 1250 ms.
                TimerFactory.GetInstance().CreateAndStart(delayInMilli, OnDeathReached, out timerId);
                return;
            }
            OnDeathReached();
        }

        /// <summary>
        /// Override point for extra death work; here it completes death with no tk2d animator.
        /// </summary>
        protected virtual void OnDeathReached()
        {
            InvokeAnimDead(null);
        }

        /// <summary>
        /// Plays the hero death effect at the role's position at double particle scale and records
        /// deathPos, then lets OnTimeCb place the gravestone 500 ms later. The effect asset is
        /// loaded synchronously if the async load has not finished. A null object goes straight to
        /// OnTimeCb, which uses whatever deathPos already holds.
        /// </summary>
        private void HeroDeath(GameObject roleGo)
        {
            if (null == roleGo)
            { 
                OnTimeCb();
                return;
            }

            if (null == effectAssetRef_Hero)
            { 
                effectAssetRef_Hero = IResFact.Inst().LoadAssetImmediately("Effect/FX_UI_006.prefab");
            }
            Vector3 pos = roleGo.transform.position;

            deathPos = pos;

            GameObject effectGo = GameObject.Instantiate((effectAssetRef_Hero.Asset), pos, Quaternion.identity) as GameObject;
            //粒子缩放
            ParticleScaler tanScaler = effectGo.GetComponent(typeof(ParticleScaler)) as ParticleScaler;
            tanScaler.particleScale = 2;
            TimerFactory.GetInstance().Create(500, OnTimeCb, out tempTimerId);
            // The timer id is kept in tempTimerId so Destroy can cancel the pending gravestone.
            TimerFactory.GetInstance().Start(tempTimerId);
        }

        public void OnTimeCb()
        {
            // Random Y rotation from 0 to 89 degrees, because the integer Range excludes its upper
            // bound.
            int rotation = UnityEngine.Random.Range(0, 90);
            // If the gravestone asset has not finished loading, no gravestone is placed, but
            // death still completes.
            if (roleCommonParam.isOffense)
            {
                if(null==graveAssetRef_Hero)
                {
                    InvokeAnimDead(null);
                    return;
                }
                // isOffense true picks the hero gravestone; false picks the enemy hero gravestone.
                graveGOList.Add(GameObject.Instantiate(graveAssetRef_Hero.Asset, deathPos, Quaternion.Euler(0, rotation, 0)) as GameObject);
            }
            else
            {
                if(null==graveAssetRef_Hero_enemy)
                {
                    InvokeAnimDead(null);
                    return;
                }
                graveGOList.Add(GameObject.Instantiate(graveAssetRef_Hero_enemy.Asset, deathPos, Quaternion.Euler(0, rotation, 0)) as GameObject);
            }

            InvokeAnimDead(null);
        }

        /// <summary>
        /// Plays the army death effect at the role's position, doubling its particle scale only
        /// when it has a ParticleScaler. It drops a side-specific gravestone when that asset is
        /// loaded and completes death at once, without a timer.
        /// </summary>
        private void ArmyDeath(GameObject roleGo)
        {
            if (null == roleGo)
            {
                InvokeAnimDead(null);
                return;
            }

            if (null == effectAssetRef)
            {
                effectAssetRef = IResFact.Inst().LoadAssetImmediately("Effect/baodian.prefab");
            }

            Vector3 pos = roleGo.transform.position;
            
            GameObject effectGo = GameObject.Instantiate((effectAssetRef.Asset), pos, Quaternion.identity) as GameObject;

            
            ParticleScaler tanScaler = effectGo.GetComponent(typeof(ParticleScaler)) as ParticleScaler;
            if (tanScaler)
            {
                tanScaler.particleScale = 2;
            }

            // Gravestones use the role's side, while hero graves use isOffense. If the gravestone
            // asset has not finished loading, no gravestone is placed, but death still completes.
            int rotation = UnityEngine.Random.Range(0, 90);
            if (Welvavex.Logic.CoDef.EPlayerSide.ePlayerSideSelf == roleCommonParam.playerSide)
            {
                if (null != graveAssetRef) graveGOList.Add(GameObject.Instantiate(graveAssetRef.Asset, pos, Quaternion.Euler(0, rotation, 0)) as GameObject);
            }
            else
            {
                if (null != graveAssetRef_enemy) graveGOList.Add(GameObject.Instantiate(graveAssetRef_enemy.Asset, pos, Quaternion.Euler(0, rotation, 0)) as GameObject);
            }

            InvokeAnimDead(null);
            
        }

        /// <summary>
        /// Spawns the projectile at the origin, aims it at the current target, and caps duration at
        /// LongRandAttackTime; it needs aEffect.srcGo and a target to be set.
        /// </summary>
        protected virtual void SetBuildingAttackEffect(ref EffectBuildingArrow aEffect, UnityEngine.Object typeGo, int type = -1)
        {
            aEffect.sprite = GameObject.Instantiate(typeGo, Vector3.zero, new Quaternion(0, 186, 0, 1)) as GameObject;
            RemoveOtherComp(aEffect.sprite);
            aEffect.desGo = roleCommonObj.targetActor.GetGameObject();
            float dis = UnityEngine.Vector3.Distance(aEffect.desGo.transform.position, aEffect.srcGo.transform.position);
            if (aEffect.duration > playParam.LongRandAttackTime)
                aEffect.duration = playParam.LongRandAttackTime;

            float speed = aEffect.duration / dis;
            // Unless duration / dis already equals buildingAttackSpeed, duration is recomputed as
            // dis / buildingAttackSpeed. For example, 100 units at the default 50 gives 2 seconds.
            if (speed != buildingAttackSpeed)
            {
                speed = buildingAttackSpeed;
                aEffect.duration = dis / speed;

            }
            aEffect.BeginFlyArrow();
        }
    }
}
