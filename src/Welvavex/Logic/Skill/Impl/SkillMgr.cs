/*
 * Holds one shared skill manager that builds skill objects from skill data, tracks the single
 * skill currently in use, and blocks an actor from using skills while it is overheated. UseSkill
 * ends the previous skill, checks the actor against overHeatList, runs the new skill and then
 * starts its overheat period. A timer keyed by the actor's entry calls the skill's CoolDownOk, and
 * CoolDownTimeOk (given to the skill as its cool-down callback) stops that timer and frees the
 * actor. The enhance getters read from whichever skill is current and give 0 when there is none.
 */
using System.Collections.Generic;

using Welvavex.Base.Event;
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Base.Util;

using Welvavex.Logic.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.Skill.Impl
{
    public class SkillMgr : ISkillMgr
    {
        /// <summary>
        /// Runs GetInstance during static initialisation; instance is still null then, so one
        /// manager is created here.
        /// </summary>
        private static SkillMgr instance = GetInstance();
        private SkillBase currentUseSkill = null;

        /// <summary>
        /// An actor's presence as a key marks it as overheated; the value is the timer id from
        /// TimerFactory, kept so CoolDownTimeOk can stop that timer.
        /// </summary>
        public Dictionary<ITargetActor, int> overHeatList = new Dictionary<ITargetActor, int>(); 
        private SkillMgr(){}

        public void Init()
        {
            if (overHeatList!= null)
            {
                overHeatList = new Dictionary<ITargetActor,int>();
            }

            // The skill state is static on SkillBase, so this resets it for every skill at once.
            SkillBase.state = ESkillState.eNone;
            this.currentUseSkill = null;
        }

        public static SkillMgr GetInstance()
        {            
            if (instance == null)
            {
                instance = new SkillMgr();
            }
            return instance;
        }

        public SkillBase CreatePlayerSkill(int skillId, int heroStar)
        {
            SkillBase skill = null;
            skill_active_info_data_Extend skillData = SkillBase.GetSkillData(skillId, heroStar);
            // The skill_type code picks the class: 0 to 9 each map to one of the combined damage,
            // heal, buff and debuff types below.
            switch (skillData.skill_type)
            {
                case 0:
                    skill = new SkillTypeDirectDamage();
                    break;
                case 1:
                    skill = new SkillTypeDamageOverTime();
                    break;
                case 2:
                    skill = new SkillTypeMyBuff();
                    break;
                case 3:
                    skill = new SkillTypeEnemyDeBuff();
                    break;
                case 4:
                    skill = new SkillTypeDirectTreatment();
                    break;
                case 5:
                    skill = new SkillTypeTreatmentOverTime();
                    break;
                case 6:
                    skill = new SkillTypeMyBuffNTreatmentOverTime();
                    break;
                case 7:
                    skill = new SkillTypeDamageOverTimeNEnemyDeBuff();
                    break;
                case 8:
                    skill = new SkillTypeDirectDamageNEnemyDeBuff();
                    break;
                case 9:
                    skill = new SkillTypeDirectDamageNDamageOverTime();
                    break;
            }
            skill.Init(skillData);
            return skill;
        }

        public void UseSkill(SkillBase prepareSkill, IBattleTeam bt, EffectParas ep=null)
        {

        }

        public void JudgeUseSkillEnable(SkillBase skill, EventDataBase data)
        {
            // While a current skill is running, a new request is ignored and the running skill
            // stays current.
            if (currentUseSkill != null && SkillBase.state == ESkillState.eRunning)
            {                
                return;
            }
            // Set before the event and cool-down checks, so a request that fails them still
            // replaces the current skill.
            currentUseSkill = skill;
            Event_HeroSkill eHeroSkill = (Event_HeroSkill)data;
            if (eHeroSkill == null || eHeroSkill.actor == null)
            {
                return;
            }
            if (!IsSkillCoolDownOk(eHeroSkill.actor))
            {
                return;
            }
            currentUseSkill.UseSkillEnable(data);
        }

        public void UseSkill(SkillBase skill, EventDataBase data)
        {
            if (currentUseSkill != null)//判断技能状态，以防止一个技能没用完，第二个技能又释放
            {
                currentUseSkill.EndUseSkill();
            }
            currentUseSkill = skill;
            Event_HeroSkill eHeroSkill = (Event_HeroSkill)data;
            if (eHeroSkill == null || eHeroSkill.actor == null)
            {
                return;
            }
            if (!IsSkillCoolDownOk(eHeroSkill.actor))
            {
                Logger.LogMsg(" skill overheat! ");
                // An overheated actor leaves the new skill current but in the overheating state
                // instead of running it.
                SkillBase.ChangeSkillState(currentUseSkill, ESkillState.eOverHeating);
                return;
            }
            currentUseSkill.UseSkill(data);
            // The overheat period starts only after the skill has been used.
            SkillOverHeat(skill, data);
        }

        public float GetCurrentUseSkillSpeedEnhance()
        {
            if (currentUseSkill != null)
            {
                return currentUseSkill.GetSpeedEnhance();
            }
            return 0F;
        }

        public float GetCurrentUseSkillDefEnhance()
        {
            if (currentUseSkill != null)
            {
                return currentUseSkill.GetDefEnhance();
            }
            return 0F;
        }

        public float GetCurrentUseSkillAtkEnhance()
        {
            if (currentUseSkill != null)
            {
                return currentUseSkill.GetAtkEnhance();
            }
            return 0F;
        }

        public void DeleteCurrentUseSkill()
        {
            if (currentUseSkill != null)
            {
                currentUseSkill = null;
            }
        }

        /// <summary>
        /// Only key membership matters; the stored timer id is not checked.
        /// </summary>
        public bool IsSkillCoolDownOk(ITargetActor actor)
        {
            if (overHeatList.ContainsKey(actor))
            {
                return false;
            }
            return true;
        }

        private void SkillOverHeat(SkillBase skill, EventDataBase data)
        {
            // A skill with no data or with Duration of zero or less adds no overheat entry, so its
            // actor can use skills again at once.
            if (skill == null || skill.SkillData == null || 0 >= skill.SkillData.Duration)
            {
                return;
            }
            Event_HeroSkill eHeroSkill = (Event_HeroSkill)data;
            // Clears any older entry for this actor first, so the Add below does not meet a key
            // that is already present.
            CoolDownTimeOk(eHeroSkill.actor);
            int time = -1;
            // Duration is multiplied by 1000, so a Duration of 5 gives an interval of 5000; the
            // new timer's id comes back through time.
            TimerFactory.GetInstance().CreateAndStart(skill.SkillData.Duration * 1000, new Void_Void(skill.CoolDownOk), out time, false, false, true);
            overHeatList.Add(eHeroSkill.actor, time);

            skill.StartCoolDown(new SkillBase.Void_ITargetActor(CoolDownTimeOk));
        }

        /// <summary>
        /// Stops the actor's timer before removing its entry, so a cleared actor leaves no timer
        /// still running.
        /// </summary>
        private void CoolDownTimeOk(ITargetActor actor)
        {            
            if (actor == null)
            {
                return;
            }
            if (overHeatList.ContainsKey(actor))
            {
                TimerFactory.GetInstance().Stop(overHeatList[actor]);
                overHeatList.Remove(actor);
            }
        }
    }
}
