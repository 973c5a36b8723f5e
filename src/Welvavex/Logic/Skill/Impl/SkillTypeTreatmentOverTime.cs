/*
 * Applies healing over time. It plays the execute and hit effects at each effect anchor, attaches
 * them to the hero, and averages the anchor positions into a centre point. It then arms the effect
 * timer and creates the calculation at that centre. ProcessSkill does not call base.ProcessSkill
 * and sends no combo event. EndUseSkill records the calculation through CloseTimer.
 */
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeTreatmentOverTime : SkillBase
    {
        public SkillTypeTreatmentOverTime()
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
            if (targetActorList == null || targetActorList.Count == 0) return;
            Vector3 vGoEffectPoint = Vector3.zero;
            float nctime = -1;
            int idx = 0;
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute,go.transform.position,SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_flyeffect_single);
                    AttachBuffToHero(go_flyeffect_single, go);
                    NcAutoDestruct nc = go_flyeffect_single.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                }
                if (skillData.eff_res_hit != null && skillData.eff_res_hit.Length != 0 && !skillData.eff_res_hit.Equals("NULL"))
                {
                    GameObject go_effect_hurt = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_hit,go.transform.position,SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_effect_hurt);
                    AttachBuffToHero(go_effect_hurt, go);
                    NcAutoDestruct nc = go_effect_hurt.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    // The last effect spawned sets the lifetime handed to EffectTimer.
                    nctime = nc.m_PerformLifeTime;
                }
                // Every anchor adds to the centre, even when no effect is configured.
                vGoEffectPoint += go.transform.position;
                idx++;
            }
            //关闭技能施放
            EffectTimer(nctime);
            // Average anchor position, e.g. anchors at z = 1 and z = 5 give z = 3.
            vGoEffectPoint = vGoEffectPoint / idx;

            damageCal = new SkillDamageCal();
            // The centre is passed as the position, with -1 as the final argument.
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, vGoEffectPoint, -1);

        }
        /// <summary>
        /// Called from EndUseSkill; if ProcessSkill returned early, it records whatever damageCal
        /// an earlier cast left.
        /// </summary>
        void CloseTimer()
        {
            //使用技能结球结果,包括扣血,加buf
            RecordDamageCal(damageCal);
        }
    }
}
