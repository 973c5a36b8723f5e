/*
 * Runs one active hero skill in battle as a timed sequence. UseSkill checks for targets, spends
 * energy, freezes the battle clock, shows a splash, and then OnSplashCb, ProcessPrepareSkillEffect
 * and CloseUpTarget hand off through short timers to the ProcessSkill hook. Subclasses or effect
 * code later call EffectTimer or CloseUpTargetOver, which move the camera back, restore the clock
 * and re-enable input. The steps share per-skill state: the target list, the hero-skill event, the
 * saved time scale, the latest buffer timer id and the cached follow camera. A static state field
 * and event report the current phase to listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Logic;
using Welvavex.Logic.Role;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Util;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Base;
using Welvavex.Base.Event;
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

using Welvavex.Base.Db;

namespace Welvavex.Logic.Skill
{
    /// <summary>
    /// Base for active skills; virtual members are hooks that concrete skills override, and the
    /// base only handles targets, timing, camera, animations and clock.
    /// </summary>
    public class SkillBase
    {
        /// <summary>
        /// Refilled by the target filter in UseSkillEnable and read by the hit-animation methods;
        /// it can be empty but is not set to null here.
        /// </summary>
        protected List<ITargetActor> targetActorList = new List<ITargetActor>();

        protected int coolDownId = -1;

        public Void_ITargetActor coolDownCb;

        protected GameObject skillCenterGo;

        protected skill_active_info_data_Extend skillData;

        protected int loop_index;

        protected int loop_count;

        //cache
        protected SkillDamageCal damageCal;

        protected Event_HeroSkill heroSkill;

        private const string cameraCloseUpLoc = "CameraRoot/CameraLoc";

        private const string cameraCloseUpAnimName = "SkillCloseUp1";

        protected int skillTimerId1 = -1;

        protected Vector3 recCameraLoc = Vector3.zero;

        protected Quaternion recCameraRot = Quaternion.identity;

        private const string teamDieKey = "PlaySkill";

        private const string showTimeOver = "ShowTimeOVer";

        private FollowTargetCamera ftc;

        /// <summary>
        /// Holds the clock scale saved by Pause so OnCloseBackOver can restore it; -1 means nothing
        /// is saved, and it is reset to -1 after each restore.
        /// </summary>
        private int oldTimeScale = -1;

        /// <summary>
        /// Each damage calculator appears here at most once, because RecordDamageCal checks before
        /// adding.
        /// </summary>
        private List<SkillDamageCal> damageCalRecList = new List<SkillDamageCal>();

        protected List<NcAutoDestruct> ncs = new List<NcAutoDestruct>();

        private int tempTimerId = -1;

        public delegate void Void_ITargetActor(ITargetActor actor);

        public delegate void OnChangeSkillState(SkillBase skill, ESkillState aState);

        /// <summary>
        /// Static, so listeners hear state changes from every skill instance through
        /// ChangeSkillState.
        /// </summary>
        public static event OnChangeSkillState onChangeSkillState;

        /// <summary>
        /// Shared by all skills: eRunning while a skill plays, eNone after the close-back, and
        /// eNoSkillTarget when a cast finds no targets.
        /// </summary>
        public static ESkillState state = ESkillState.eNone;

        /// <summary>
        /// Only the id of the most recent BufferTime call is kept, so each new call replaces it and
        /// OnSkillAnimPlayEnd can cancel only the latest pending step.
        /// </summary>
        private int bufferTimerId = -1;

        public skill_active_info_data_Extend SkillData
        {
            get { return skillData; }
        }

        public Event_HeroSkill HeroSkill
        {
            get { return heroSkill; }
        }

        public static skill_active_info_data_Extend GetSkillData(int skillId, int heroStar)
        {
            return Formula_cs.GetActiveSkillByIDAndStar(skillId, heroStar);
        }

        /// <summary>
        /// Turns the stored percentage into a factor; for example, speed_enhance 150 gives 1.5.
        /// </summary>
        public float GetSpeedEnhance()
        {
            return skillData.speed_enhance / 100.0f;
        }

        public float GetDefEnhance()
        {
            return 0;
        }

        public float GetAtkEnhance()
        {
            return 0;
        }

        public void Init(skill_active_info_data_Extend aData)
        {
            skillData = aData;
            Logger.Assert(null != skillData, " skill_active_info_data_Extend is Null!");
        }

        public virtual bool IsEqual(int skillId)
        {
            if (skillData == null)
            {
                return false;
            }

            if (skillData.id == skillId)
            {
                return true;
            }

            return false;
        }

        public void ScaleEffect(GameObject effect)
        {
            // Multiplies the current scale, so a repeated call compounds it; for example,
            // atk_range 10 doubles a scale of 1 to 2, and a second call makes it 4.
            ParticleScaler ps = effect.GetComponent(typeof(ParticleScaler)) as ParticleScaler;
            if (null != ps)
            {
                if (skillData != null)
                {
                    ps.particleScale = ps.particleScale * (skillData.atk_range / 5.0f);
                }
            }
        }

        /// <summary>
        /// Binds a buff or debuff effect to the target object and, when a skill is set, copies the
        /// particle scale into a uniform scale; effects without BuffDebuffEffect are ignored.
        /// </summary>
        public void AttachBuffToHero(GameObject effect, GameObject targetGo)
        {
            BuffDebuffEffect bde = effect.GetComponent(typeof(BuffDebuffEffect)) as BuffDebuffEffect;
            if (null == bde)
            {
                return;
            }
            bde.codeRoot = targetGo;

            ParticleScaler ps = effect.GetComponent(typeof(ParticleScaler)) as ParticleScaler;
            if (null != ps)
            {
                if (skillData != null)
                {
                    bde.codeScale = new Vector3(ps.particleScale, ps.particleScale, ps.particleScale);
                }
            }
        }

        /// <summary>
        /// The base rule only needs loaded skill data; subclasses can add conditions.
        /// </summary>
        public virtual bool CanUseSkill(ITargetActor skillUser)
        {
            if (skillData == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the new phase in the shared static field before notifying listeners, so handlers
        /// read the state that was just set.
        /// </summary>
        public static void ChangeSkillState(SkillBase aSkill, ESkillState aState)
        {
            state = aState;
            if (onChangeSkillState != null)
            {
                onChangeSkillState(aSkill, state);
            }
        }

        public virtual void EndUseSkill()
        { }

        public virtual void StartCoolDown(Void_ITargetActor aCoolDownOkCb)
        {
            coolDownCb = aCoolDownOkCb;
        }

        /// <summary>
        /// Passes the caster from the last cast, or null if no cast has happened, to the callback
        /// stored by StartCoolDown.
        /// </summary>
        public virtual void CoolDownOk()
        {
            if (coolDownCb != null)
            {
                coolDownCb(heroSkill != null ? heroSkill.actor : null);
            }
        }

        /// <summary>
        /// 各部分，被外部调用的外壳
        /// </summary>
        /// <param name="data"></param>
        public virtual void UseSkillEnable(EventDataBase data)
        {
            // The cast throws if the event is not an Event_HeroSkill, and SkillEnable is cleared
            // first so every early return leaves it false.
            heroSkill = (Event_HeroSkill)data;
            heroSkill.SkillEnable = false;
            if (heroSkill.actor == null || !heroSkill.actor.IsAlive())
            {
                return;
            }

            //targets empty!!
            SkillSearchTargetsFilter.GetInstance().Filter(skillData, ref targetActorList, heroSkill);
            if ((targetActorList == null) || ( 0 >= targetActorList.Count))
            {
                return;
            }

            heroSkill.SkillEnable = true;
        }

        /// <summary>
        /// 各部分，被外部调用的外壳
        /// </summary>
        /// <param name="data"></param>
        public virtual void UseSkill(EventDataBase data)
        {
            UseSkillEnable(data);
            // When no targets exist, the state becomes eNoSkillTarget and nothing is spent or
            // paused.
            if (!heroSkill.SkillEnable)
            {
                Logger.LogMsg(" enable Use Skill False! ");
                ChangeSkillState(this, ESkillState.eNoSkillTarget);
                return;
            }

            loop_count = skillData.Duration / 1;

            StageBattle curBattle = StageBattleFactory.GetCurStageBattle();
            // Input stays off until OnCloseBackOver turns it back on at the end of the sequence.
            curBattle.EnableUserInput(false);

            BattleData.GetInstance().UseEnergy(heroSkill.hero_side, skillData.skill_point);

            heroSkill.radius = skillData.atk_range;

            GameObject epBtnGo = heroSkill.ep.btnGo;
            if (null != epBtnGo)
            {
                //特效
                Vector3 effectPos = heroSkill.ep.btnGo.transform.position;
                GameObject epEffect = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/FX_UI_skill002.prefab", effectPos, 0);
                epEffect.transform.parent = epBtnGo.transform;
                epEffect.transform.position = Vector3.zero;
                epEffect.transform.localScale = Vector3.one;
            }

            //开始仪式了，暂停一会
            Pause();
            
            PlayRoleSkillAnimationClip("idle", true);

            ChangeSkillState(this, ESkillState.eRunning);
            
            SoundMgr.GetInstance().StopBattleSE();

            // GetFollowTargetCamera also stores the camera in the field that ResetTimeScale later
            // uses, even though the result is held in a local here.
            FollowTargetCamera ftc = GetFollowTargetCamera();
            ftc.RecordTempCameraGo();
            
            Event_SkillBegin e = new Event_SkillBegin();
            IEventFactory.GetInstance().SendEvent(e);

            // ShowSplash ends by calling OnSplashCb, which schedules the next step of the
            // sequence.
            ShowSplash();
        }

        public void ShowSplash()
        {
            // The left side gets one splash prefab and any other side gets the second one.
            GameObject splashGo = null;
            if (heroSkill.hero_side == EPlayerSide.eLeft)
            {
                splashGo = EffectPlayCenter.GetInstance().PlayUIEffect("UI/Effect/splash_test.prefab");
            }
            else
            {
                splashGo = EffectPlayCenter.GetInstance().PlayUIEffect("UI/Effect/splash_test02.prefab");
            }
            if (null == splashGo)
            {
                Logger.Assert(false, "load Splash Failed!!! curPlayerSide  : " + heroSkill.hero_side);
            }
            //set pic
            UITextureWrap utex = (UITextureWrap)splashGo.transform.Find("root/PanelMid/Texture").GetComponent("UITextureWrap");
            utex.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(
                heroSkill.roleData.roleHeroInfo.icon_name,
                UtilForFrame.EHeadIconSize.eLarge);

            //set text name
            UILabel name = (UILabel)splashGo.transform.Find("root/PanelFg/skill_txt").GetComponent("UILabel"); 
            // The skill name comes from the hero's own skill_id, while the short description below
            // comes from the loaded skillData.
            name.text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID(heroSkill.roleData.roleHeroInfo.skill_id).skill_name);
            //set text desc
            UILabel desc = (UILabel)splashGo.transform.Find("root/PanelFg/skill_short").GetComponent("UILabel"); 
            desc.text = MLangMgr.Inst().GetText(skillData.skill_desc_short);

            //splash CB
            OnSplashCb(null);
        }

        /// <summary>
        /// The on splash cb
        /// </summary>
        public void OnSplashCb(NcAutoDestruct nc_splash = null)
        {
            StageBattle curBattle = StageBattleFactory.GetCurStageBattle();
            // A close-shot skill plays the caster's camera close-up and hides the other actors and
            // the holder; a simple-move skill only pans the camera to the caster; any other type
            // leaves the camera alone. All types then wait 100 ms before the attack animation.
            ESkillShowType sType = Formula_cs.GetSkillShowType(heroSkill.skill_id);
            if (ESkillShowType.eCloseShot == sType)
            {
                if (heroSkill.actor.GetGameObject() != null)
                {
                    CloseUpTeam_Anim(heroSkill.actor.GetGameObject());
                }

                curBattle.HoldActorNeedHidden(heroSkill.actor.GetGameObject(), heroSkill.actor.GetGameObject().transform.forward);
                curBattle.HiddenHolder();
                curBattle.HiddenAllFlag(true);
            }
            else if(ESkillShowType.eSimpleMove == sType)
            {
                GameObject cameraCentGo = GetFollowTargetCamera().GetMoveCenterGo(heroSkill.actor.GetGameObject(), 1);
                GetFollowTargetCamera().LookAtOtherAndMoveGO(cameraCentGo, null, false, false, true, 0.6f, null, true, true);
                curBattle.HiddenAllFlag(true);
            }

            BufferTime(ProcessPrepareSkillEffect, 100);
        }

        /// <summary>
        /// 设了个时间，方便做技能的同学调整高能点，给大家做了个缓冲时机
        /// </summary>
        public virtual void ProcessPrepareSkillEffect()
        {
            //播放主动技能动作
            PlayRoleSkillAttackAnim(heroSkill.roleData.roleHeroInfo.action_name, OnSkillAnimPlayEnd);
            PlayRoleSkillAnimationClip("role_zoom_in", false, true);

            Vector3 effectPos = heroSkill.actor.GetGameObject().transform.position;
            effectPos += new Vector3(0, 5, 0);
            EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/FX_BATTLE_ting.prefab", effectPos, 0);

            Welvavex.Logic.Audio.Mgr.SoundMgr.GetInstance().Play(
                heroSkill.roleData.roleHeroInfo.line_skill, 
                1.0f, false);
            // Overwrites bufferTimerId, so OnSkillAnimPlayEnd cancels this 2000 ms timer rather
            // than the earlier 100 ms one.
            BufferTime(CloseUpTarget, 2000);
        }
        
        private void OnSkillAnimPlayEnd()
        {
            // If the buffer timer has already stopped, CloseUpTarget has been triggered by it, so
            // returning here avoids a second call; otherwise the timer is removed and the close-up
            // starts early.
            if(!TimerFactory.GetInstance().IsRunning(bufferTimerId))
            {
                return;
            }
            TimerFactory.GetInstance().Remove(bufferTimerId);

            CloseUpTarget();
        }

        public virtual void CloseUpTarget()
        {
            StageBattle curBattle = StageBattleFactory.GetCurStageBattle();
            ESkillShowType sType = Formula_cs.GetSkillShowType(heroSkill.skill_id);
            // The camera centres on the average position of the skill's effect objects; with an
            // empty list that centre is the origin.
            if (ESkillShowType.eCloseShot == sType)
            {
                curBattle.ShowHolder();

                Vector3 effectCenter = SkillTools.GetCenterByGameObjectList(heroSkill.go_effect_list);
                CameraAnimMgr.GetInstance().Play(CameraAnimType.eSkill, "SkillAttack", null, effectCenter);
            }
            else
            {
                Vector3 effectCenter = SkillTools.GetCenterByGameObjectList(heroSkill.go_effect_list);

                GameObject tempEffectCenterGo = new GameObject("tempEffectCenterGo");
                // The temporary centre object destroys itself after 6 seconds.
                NcAutoDestruct non = tempEffectCenterGo.AddComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
                //保险代码，防止一直存在无法销毁
                non.m_fLifeTime = 6.0f;
                tempEffectCenterGo.transform.position = effectCenter;

                GameObject cameraCentGo = GetFollowTargetCamera().GetMoveCenterGo(effectCenter, 1);
                GetFollowTargetCamera().LookAtOtherAndMoveGO(cameraCentGo, null, false, false, true, 0.6f, null, true, true);
            }

            PlayRoleSkillAnimationClip("idle", true);
            PlayRoleSkillAnimationClip("role_zoom_out", false, true);

            // Subclass hook where the actual skill effect runs, once the camera has reached the
            // targets.
            ProcessSkill();
        }

        /// <summary>
        /// 这个函数在技能中间某个点使用，按新的规则应该在target处使用
        /// </summary>
        public virtual void ProcessSkill()
        {}

        /// <summary>
        /// Collects the delays of the effect's eEffectAttack senders as keys of a SortedList, so
        /// they come back in ascending order; equal delays collapse into one entry. Returns null
        /// for a missing effect or one with no senders.
        /// </summary>
        public virtual SortedList GetShakeCameraTime(GameObject effectGo)
        {
            if(null == effectGo)
            {
                Logger.Assert(false, " GetShakeCameraTime EffectGameObject is Null! ");
                return null;
            }

            Component[] cs = effectGo.GetComponents(typeof(EventSender));
            if (cs == null || 0 >= cs.Length)
            {
                return null;
            }

            SortedList shakeList = new SortedList();
            EventSender es = null;
            for(int i = 0, j = cs.Length; i < j; ++i)
            {
                es = cs[i] as EventSender;
                if(null == es)
                {
                    continue;
                }

                if(EEvent.eEffectAttack == es.eventId)
                {
                    if(shakeList.ContainsKey(es.delay))
                    {
                        //same time occur
                        shakeList[es.delay] = es.delay;
                    }
                    else
                    {
                        shakeList.Add(es.delay, es.delay);
                    }
                }
            }

            return shakeList;
        }

        public virtual void StartEffectAttackTimer(SortedList shakeList)
        {
            if ((shakeList == null) ||(0 >= shakeList.Count))
            {
                Logger.Assert(false, " shake EffectAttackTimer None!! ");
                return;
            }
    
            // Delays closer than bufferTime to the last started timer are skipped. For example,
            // delays 0, 300, 800 and 1100 start timers at 0 and 800: 300 is within 500 of 0, 800
            // is not, and 1100 is within 500 of 800.
            float preTime = -1.0f;
            float curTime = 0.0f;

            int tId = -1;
            int bufferTime = 500;
            for (int i = 0, j = shakeList.Count; i < j; ++i)
            {
                // The list values are the delays stored by GetShakeCameraTime; each is read back
                // as a float and truncated to an integer timer length below.
                curTime = float.Parse(shakeList.GetByIndex(i).ToString());
                if((0.0f <= preTime) && ((curTime - preTime) < bufferTime))
                {
                    continue;
                }

                //启动协调定时器
                TimerFactory.GetInstance().CreateAndStart((int)( curTime ), this.ProcessSkillAttackAnim, out tId, false, true, true);

                // Only delays that started a timer move the reference point, so a skipped delay
                // does not push later ones further out.
                preTime = curTime;
            }
        }

        /// <summary>
        /// 定时器调用，只对伤害类技能播放受击动作
        /// </summary>
        public virtual void ProcessSkillAttackAnim()
        {
            if ((targetActorList == null) || (0 >= targetActorList.Count))
            {
                return;
            }

            for (int i = 0, j = targetActorList.Count; i < j; ++i)
            {
                ITargetActor target = targetActorList[i];
                if (target == null)
                {
                    continue;
                }

                bool damageSkill = skillData != null && skillData.IsSpcSkillEffectType(ESkillEffectType.eDamage);
                if (target.IsAlive() && target.GetProperty().isHero && damageSkill)
                {
                    target.PlaySkillBeHitAnim(true, ESkillEffectType.eDamage);
                }
            }
        }

        /// <summary>
        /// 此处定义技能攻击或者预警结束调用函数
        /// 调用 EventSender 载体
        /// </summary>
        public virtual void ProcessSkillAttackAnim(ESkillEffectType eType)
        {
            //targets empty!!
            if ((targetActorList == null) || (0 >= targetActorList.Count))
            {
                return;
            }

            //enemys hurt and other function
            for (int i = 0, j = targetActorList.Count; i < j; ++i)
            {
                if (targetActorList[i] == null)
                {
                    continue;
                }

                if (targetActorList[i].IsAlive() && targetActorList[i].GetProperty().isHero && skillData != null)
                {
                    if (skillData.IsSpcSkillEffectType(ESkillEffectType.eDamage))
                    {
                        targetActorList[i].PlaySkillBeHitAnim(true, eType);
                    }
                    else if (skillData.IsSpcSkillEffectType(ESkillEffectType.eDeBuff))
                    {
                        targetActorList[i].PlaySkillBeHitAnim(true, eType);
                    }
                }
            }
        }

        /// <summary>
        /// Ends the hit animation on every living hero target by passing false with the mixed
        /// effect type.
        /// </summary>
        public virtual void EndProcessSkillAttackAnim()
        {
            //targets empty!!
            if ((targetActorList == null) || (0 >= targetActorList.Count))
            {
                return;
            }

            for (int i = 0, j = targetActorList.Count; i < j; ++i)
            {
                if (targetActorList[i] == null)
                {
                    continue;
                }

                if (targetActorList[i].IsAlive() && targetActorList[i].GetProperty().isHero)
                {
                    targetActorList[i].PlaySkillBeHitAnim(false, ESkillEffectType.eMix);
                }
            }
        }

        /// <summary>
        /// Registers the end-of-animation callback on the caster's AttackPlayer and uses its
        /// skillAnimTime as the clip length; without an AttackPlayer the length stays 0 and no
        /// callback is set.
        /// </summary>
        private void PlayRoleSkillAttackAnim(string name, Void_Void onSkillAnimEnd, bool loop = false, bool blend = false)
        {
            if (heroSkill.actor == null || !heroSkill.actor.IsAlive())
            {
                return;
            }

            GameObject skillUserGo = heroSkill.actor.GetGameObject();
            if (null == skillUserGo)
            {
                return;
            }

            AttackPlayer ap = skillUserGo.GetComponent(typeof(AttackPlayer)) as AttackPlayer;
            float animTime = 0;
            if (null != ap)
            {
                animTime = ap.skillAnimTime;
                ap.onAnimEventCb = onSkillAnimEnd;
            }

            PlayRoleSkillAnimationClip(name, loop, blend, animTime);
        }

        /// <summary>
        /// Does nothing when the caster is missing, dead or has no game object.
        /// </summary>
        private void PlayRoleSkillAnimationClip(string name, bool loop = false, bool blend = false, float animTime = 0)
        {
            if (heroSkill.actor == null || !heroSkill.actor.IsAlive())
            {
                return;
            }

            GameObject skillUserGo = heroSkill.actor.GetGameObject();
            if (null == skillUserGo)
            {
                return;
            }

            EffectPlayCenter.GetInstance().Play3DRoleAnim(skillUserGo, name, loop, blend, animTime);
        }

        #region 播放技能特效扩展功能 播放音效和摇晃屏幕
        /// <summary>
        /// 此 public 函数只是方便外部调用
        /// </summary>
        public virtual void CameraAndSound()
        {
            PlaySoundEffect();
        }

        public void ShakeCamera()
        {
            EffectPlayCenter.GetInstance().CameraShake(string.Empty);
        }
        #endregion

        /// <summary>
        /// Sends a fly-number event for listeners to display, whereas DamageOverTimeFlyNum below
        /// plays the text directly.
        /// </summary>
        public static void DamageFlyNum(int num, GameObject go, EPlayerSide aPlayerSide, EFlyType eFlyType = EFlyType.eSC3)
        {
            Event_FlyNum e = new Event_FlyNum();
            e.heroPlayerSide = aPlayerSide;
            e.num = num;
            e.locGo = go;
            e.flyType = eFlyType;

            IEventFactory.GetInstance().SendEvent(e);
        }

        public static void DamageOverTimeFlyNum(int num, GameObject go, EPlayerSide aPlayerSide)
        {
            // Zero ticks are skipped, so no "0" appears.
            if(num == 0)
            {
                return;
            }

            FlyNumParam fp = new FlyNumParam();
            fp.flyType = EFlyType.eSC3;
            fp.locGo = go;
            fp.numStr = num.ToString();
            fp.imme = true;
            EffectPlayCenter.GetInstance().PlayFlyText(fp);
        }
        #region 技能开场仪式的封装

        /// <summary>
        /// The play sound effect.
        /// </summary>
        public void PlaySoundEffect()
        {
            SoundMgr.GetInstance().Play(skillData.se_res_name, 1.0f, false);
        }

        /// <summary>
        /// Resets the time scale.
        /// </summary>
        public void ResetTimeScale()
        {
            if (null != ftc)
            {
                ftc.CloseUpBack(0.5f, OnCloseBackOver, string.Empty, true);
            }
            else
            {
                OnCloseBackOver(string.Empty);
            }
        }

        /// <summary>
        /// Raises the close back over event.
        /// </summary>
        /// <param name="key">Key.</param>
        private void OnCloseBackOver(string key)
        {
            // Restores the scale saved by Pause and reapplies soldier speeds, then clears the
            // saved value, resets the skill state, announces the skill end and gives input back to
            // the player.
            Clock.GetInstance().SetCShapeTimeScale(oldTimeScale);
            StageBattle curStageBattle = StageBattleFactory.GetCurStageBattle();
            curStageBattle.ChangeAllSoldierSpeed();

            oldTimeScale = -1;

            ChangeSkillState(this, ESkillState.eNone);

            Event_SkillEnd e = new Event_SkillEnd();
            IEventFactory.GetInstance().SendEvent(e);
            curStageBattle.EnableUserInput(true);
        }
        #endregion

        /// <summary>
        /// Each call starts a new timer and replaces bufferTimerId; earlier timers keep running but
        /// can no longer be cancelled through this field.
        /// </summary>
        public void BufferTime(Void_Void cb, int bufferTime = 500)
        {
            TimerFactory.GetInstance().Create(bufferTime, cb, out bufferTimerId, false, true, true);
            TimerFactory.GetInstance().Start(bufferTimerId);
        }

        public void Pause()
        {
            oldTimeScale = Clock.GetInstance().GetCShapeTimeScale();
            Clock.GetInstance().SetCShapeTimeScale(0);
            StageBattle curStageBattle = StageBattleFactory.GetCurStageBattle();
            curStageBattle.ChangeAllSoldierSpeed();
        }

        /// <summary>
        /// 为了做动态的技能表现而做，在特效结束后收尾
        /// </summary>
        public void EffectTimer(float lifeTime)
        {
            int tId = -1;
            TimerFactory.GetInstance().Create((int)(lifeTime * 1000), this.CloseUpTargetOver, out tId, false, true, true);
            TimerFactory.GetInstance().Start(tId);
        }

        public void RecordDamageCal(SkillDamageCal aDamageCal)
        {
            if (!damageCalRecList.Contains(aDamageCal))
            {
                damageCalRecList.Add(aDamageCal);
            }
        }

        public void ClearNCsList()
        {
            ncs.Clear();
        }

        public void AddNCAnimation(NcAutoDestruct nc)
        {
            ncs.Add(nc);
        }

        /// <summary>
        /// Empty lists are left unchanged; otherwise the given entry is removed if present.
        /// </summary>
        public virtual void ClearNCAnimation(NcAutoDestruct nc)
        {
            if ((ncs == null) || (ncs.Count == 0))
            {
                return;
            }

            ncs.Remove(nc);
        }

        /// <summary>
        /// Ends the sequence: starts the camera return and clock restore, shows the flags hidden
        /// during the intro, and stops the target hit animations.
        /// </summary>
        public virtual void CloseUpTargetOver()
        {
            ResetTimeScale();

            StageBattle curStageBattle = StageBattleFactory.GetCurStageBattle();
            curStageBattle.HiddenAllFlag(false);

            EndProcessSkillAttackAnim();
        }

        /// <summary>
        /// Looks up the camera on each call and caches it in the field that ResetTimeScale reads.
        /// </summary>
        public FollowTargetCamera GetFollowTargetCamera()
        {
            StageBattle curStageBattle = StageBattleFactory.GetCurStageBattle();
            ftc = curStageBattle.GetCameraParentComp(typeof(FollowTargetCamera)) as FollowTargetCamera;

            return ftc;
        }

        public int CloseUpTeam_Anim(GameObject flagGo)
        {
            // Expects the caster to have a CameraRoot/CameraLoc child and plays the close-up
            // animation on it, returning whatever the camera animation manager returns.
            GameObject camloc = (flagGo.transform.FindChild(cameraCloseUpLoc)).gameObject;
            Logger.Assert(null != camloc, "Hero's CameraRoot is Missed!");
            return CameraAnimMgr.GetInstance().Play(camloc, cameraCloseUpAnimName);
        }

        /// <summary>
        /// Camera the closeup team.
        /// </summary>
        /// <param name="flagGo">Flag go.</param>
        public void CloseUpTeam(GameObject flagGo, bool newCloseUp = false, float duration = 2f, bool aFaceToFace = false, float hScale = 1.0f)
        {
            ftc = GetFollowTargetCamera();
            if (null != ftc)
            {
                // Passes teamDieKey, so the close-up ending reaches OnCloseUpEnd with that key.
                ftc.CloseUp(flagGo, OnCloseUpEnd, teamDieKey, duration, hScale, newCloseUp, aFaceToFace);
            }
        }

        /// <summary>
        /// Raises the close up end event.
        /// </summary>
        /// <param name="endKey">End key.</param>
        public void OnCloseUpEnd(string endKey)
        {
            // The teamDieKey end needs no further action; the showTimeOver key starts the splash,
            // and any other key is ignored.
            switch (endKey)
            {
                //全部都用全局技能表现
                case teamDieKey:
                    break;
                case showTimeOver:
                    ShowSplash();
                    break;

                default:
                    break;
            }
        }
    }
}
