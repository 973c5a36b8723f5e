/*
 * Handles a skill that does instant damage plus damage over time. It plays the execute and hit
 * effects at each effect anchor, passes them to CloseUpTeam and AttachBuffToHero, and averages the
 * anchor positions. The damage calculation is created at that average point before the effect
 * timer and the combo event. The attack timer is then started from the camera-shake times of the
 * last effect spawned. EndUseSkill records the calculation through CloseTimer.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeDirectDamageNDamageOverTime : SkillBase
    {
        public SkillTypeDirectDamageNDamageOverTime()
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
            base.ProcessSkill();
            int id = skillData.id;
            ClearNCsList();
            float nctime = -1;
            if (targetActorList == null || targetActorList.Count == 0) return;
            Vector3 vGoEffectPoint = Vector3.zero;
            GameObject go_flyeffect = null;
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_flyeffect_single);
                    // Here CloseUpTeam runs before AttachBuffToHero, the reverse of the order used
                    // in the debuff variants.
                    CloseUpTeam(go_flyeffect_single);
                    AttachBuffToHero(go_flyeffect_single, go);
                    NcAutoDestruct nc = go_flyeffect_single.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                    go_flyeffect = go_flyeffect_single;
                }
                if (skillData.eff_res_hit != null && skillData.eff_res_hit.Length != 0 && !skillData.eff_res_hit.Equals("NULL"))
                {
                    GameObject go_effect_hurt = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_hit, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_effect_hurt);
                    CloseUpTeam(go_effect_hurt);
                    AttachBuffToHero(go_effect_hurt, go);
                    NcAutoDestruct nc = go_effect_hurt.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                    // The hit effect, when present, replaces the execute effect as the source of
                    // shake times.
                    go_flyeffect = go_effect_hurt;
                }
                // Every anchor contributes to the centre, whether or not an effect was spawned
                // there.
                vGoEffectPoint += go.transform.position;
            }
            // Divides by the anchor list's Count rather than by a counter, e.g. anchors at x = 0,
            // 3 and 6 give x = 3.
            vGoEffectPoint /= heroSkill.go_effect_list.Count;
            //播放即刻伤害部分
            OnSkillDamageStart(vGoEffectPoint);

            EffectTimer(nctime);

            //场景上各种combo数字现实
            Util.Event_Combo data = new Util.Event_Combo();
            data.comboNum = targetActorList.Count;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);

            // The shake times drive only the attack timer here; CreateSkillDamage already received
            // -1.
            StartEffectAttackTimer(GetShakeCameraTime(go_flyeffect));
        }
        /// <summary>
        /// Replaces damageCal with a new calculation at the given point. A later call would
        /// overwrite the object that CloseTimer records.
        /// </summary>
        public void OnSkillDamageStart(Vector3 goEffectCenter)
        {
            damageCal = new SkillDamageCal();
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, goEffectCenter, -1);
        }
        void CloseTimer()
        {
            RecordDamageCal(damageCal);
        }
    }
}
