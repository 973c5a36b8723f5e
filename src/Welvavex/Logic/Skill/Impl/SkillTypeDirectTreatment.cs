/*
 * Plays the execute and hit effects at each effect anchor without scaling them or attaching them
 * to the hero. It then arms the effect timer with the last effect's lifetime and creates one
 * damage calculation over all targets. This type sends no combo event, and its EndUseSkill is
 * empty, so the calculation is never passed to RecordDamageCal here.
 */
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeDirectTreatment : SkillBase
    {
        public SkillTypeDirectTreatment()
        {

        }
        public override bool CanUseSkill(ITargetActor skillUser)
        {
            if (skillData == null) return false;
            return true;
        }
        /// <summary>
        /// Empty: this type records nothing when the skill ends.
        /// </summary>
        public override void EndUseSkill()
        {
        }
        public override void UseSkill(Welvavex.Base.Event.EventDataBase data)
        {
            base.UseSkill(data);
        }
        public override void ProcessSkill()
        {
            base.ProcessSkill();
            int id = skillData.id;
            ClearNCsList();
            float nctime = -1;
            if (targetActorList == null || targetActorList.Count == 0) return;
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    // Unlike the other skill types, these effects are passed to neither
                    // ScaleEffect nor AttachBuffToHero.
                    GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    NcAutoDestruct nc = go_flyeffect_single.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    // The last effect spawned decides the lifetime handed to EffectTimer.
                    nctime = nc.m_PerformLifeTime;
                }
                if (skillData.eff_res_hit != null && skillData.eff_res_hit.Length != 0 && !skillData.eff_res_hit.Equals("NULL"))
                {
                    GameObject go_effect_hurt = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_hit, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    NcAutoDestruct nc = go_effect_hurt.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                }
            }
            EffectTimer(nctime);

            // No combo event is sent here. The calculation is built at Vector3.zero with -1, right
            // after the effect timer is armed.
            damageCal = new SkillDamageCal();
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, Vector3.zero, -1);
        }
    }
}
