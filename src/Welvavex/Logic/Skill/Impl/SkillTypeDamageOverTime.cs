/*
 * Plays the skill's execute and hit effects at every effect anchor of the hero skill, then builds
 * one damage calculation covering all targets. ProcessSkill runs in this order: base step, clear
 * the tracked effects, stop if there are no targets, spawn and register the effects, arm the
 * effect timer, send a combo event, create the damage, and start the attack timer from the
 * camera-shake times of the last effect spawned. EndUseSkill goes through CloseTimer to pass the
 * stored damageCal to RecordDamageCal.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using System;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeDamageOverTime : SkillBase
    {
        public SkillTypeDamageOverTime()
        {

        }
        /// <summary>
        /// Only checks that skill data is loaded; the skill user argument is not inspected.
        /// </summary>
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
            // If no effect is spawned, nctime stays -1 and go_flyeffect stays null, and both are
            // passed on as they are.
            float nctime = -1; GameObject go_flyeffect = null;
            // The tracked effect list has already been emptied by this point, so it is cleared
            // even when the cast has no targets.
            if (targetActorList == null || targetActorList.Count == 0) return;
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                // A resource name counts as absent when it is null, empty or the literal text
                // NULL; the hit effect below uses the same test.
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_flyeffect_single);
                    AttachBuffToHero(go_flyeffect_single, go);
                    NcAutoDestruct nc = go_flyeffect_single.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    // The effect's callback is routed to this skill's ClearNCAnimation.
                    nc.ncEffectCB = ClearNCAnimation;
                    // Overwritten by every spawn, so the timer gets the lifetime of the last
                    // effect created: with execute lifetime 1.2 and hit lifetime 0.8 on one
                    // anchor, 0.8 is used.
                    nctime = nc.m_PerformLifeTime;
                    go_flyeffect = go_flyeffect_single;
                }
                if (skillData.eff_res_hit != null && skillData.eff_res_hit.Length != 0 && !skillData.eff_res_hit.Equals("NULL"))
                {
                    GameObject go_effect_hurt = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_hit, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_effect_hurt);
                    AttachBuffToHero(go_effect_hurt, go);
                    NcAutoDestruct nc = go_effect_hurt.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                    go_flyeffect = go_effect_hurt;
                }
            }
            //关闭技能施放
            EffectTimer(nctime);

            //场景上各种combo数字现实
            Util.Event_Combo data = new Util.Event_Combo();
            // The combo number is the target count, e.g. three targets send a combo of 3.
            data.comboNum = targetActorList.Count;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);

            //创建并发出技能伤害
            OnSkillAtkLoopStart();

            // go_flyeffect is the last effect spawned and may still be null when neither resource
            // is configured.
            StartEffectAttackTimer(GetShakeCameraTime(go_flyeffect));
        }
        public void OnSkillAtkLoopStart()
        {
            // Each cast replaces damageCal with a new object; this one is built with Vector3.zero
            // and -1, where SkillTypeDirectDamage passes an effect centre and its first shake
            // time.
            damageCal = new SkillDamageCal();
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, Vector3.zero, -1);
        }
        void CloseTimer()
        {
            // If ProcessSkill returned before creating a new calculation, this records the
            // previous cast's damageCal, or null if none was ever made.
            RecordDamageCal(damageCal);
        }
    }
}
