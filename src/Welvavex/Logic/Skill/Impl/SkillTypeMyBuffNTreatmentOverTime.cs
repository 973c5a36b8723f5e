/*
 * Applies a buff plus healing over time. It plays the execute and hit effects at each effect
 * anchor, attaches them to the hero, and arms the effect timer with the last effect's lifetime. It
 * then creates the calculation through OnSkillHealLoop2. ProcessSkill does not call
 * base.ProcessSkill and sends no combo event. EndUseSkill reaches RecordDamageCal through
 * CloseTimer and then OnSkillOver.
 */
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using System.Collections.Generic;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeMyBuffNTreatmentOverTime : SkillBase
    {
        public SkillTypeMyBuffNTreatmentOverTime()
        {

        }
        public override bool CanUseSkill(ITargetActor skillUser)
        {
            if (skillData == null) return false;
            return true;
        }
        public override void EndUseSkill()
        {
            CloseTimer();
        }
        public override void UseSkill(Welvavex.Base.Event.EventDataBase data)
        {
            base.UseSkill(data);
        }
        public override void ProcessSkill()
        {
            // base.ProcessSkill is not called in this type.
            int id = skillData.id;
            ClearNCsList();
            int debuf_time = skillData.Duration * 1000;
            float nctime = -1;
            if (targetActorList == null || targetActorList.Count == 0) return;
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_flyeffect_single);
                    AttachBuffToHero(go_flyeffect_single, go);
                    NcAutoDestruct nc = go_flyeffect_single.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                }
                if (skillData.eff_res_hit != null && skillData.eff_res_hit.Length != 0 && !skillData.eff_res_hit.Equals("NULL"))
                {
                    GameObject go_effect_hurt = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_hit, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_effect_hurt);
                    AttachBuffToHero(go_effect_hurt, go);
                    NcAutoDestruct nc = go_effect_hurt.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    // The last effect spawned decides the lifetime passed to EffectTimer.
                    nctime = nc.m_PerformLifeTime;
                }
            }
            //关闭技能施放
            EffectTimer(nctime);
            // The calculation is created right after the effect timer is armed.
            OnSkillHealLoop2();
        }
        /// <summary>
        /// Here OnSkillOver records the calculation, whereas in the debuff and buff types it clears
        /// buffs.
        /// </summary>
        private void OnSkillOver()
        {
            RecordDamageCal(damageCal);
        }
        public void OnSkillHealLoop2()
        {
            // Replaces damageCal with a calculation at Vector3.zero with -1.
            damageCal = new SkillDamageCal();
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, Vector3.zero, -1);
        }
        void CloseTimer()
        {
            OnSkillOver();
        }

        /// <summary>
        /// This is declared virtual, not override, so it hides the base member. The callbacks
        /// assigned in ProcessSkill use this version, while calls through a SkillBase reference
        /// reach the base one.
        /// </summary>
        public virtual void ClearNCAnimation(NcAutoDestruct nc)
        {
            int id = skillData.id;
            // 技能表现
            if (this.ncs != null && this.ncs.Count != 0)
            {
                this.ncs.Remove(nc);
            }
            if (this.ncs.Count == 0)
            {
                //当NC动画全部播完以后
            }
        }
    }
}
