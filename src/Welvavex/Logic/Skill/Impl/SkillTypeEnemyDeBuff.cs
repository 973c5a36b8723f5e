/*
 * Applies a debuff to enemies. It plays an execute effect at each effect anchor that is tracked
 * like the other skill effects, plus a hit effect that is kept aside and destroyed by a timer
 * after the skill's duration. After the loop it arms the effect timer, averages the anchor
 * positions, sends a combo event, and plays the attack animation. Finally it creates the damage
 * calculation at the centre. EndUseSkill records that calculation through CloseTimer.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using System.Collections.Generic;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeEnemyDeBuff : SkillBase
    {
        /// <summary>
        /// Hit effects from the current cast, kept so ClearHitEffect can destroy them when the
        /// duration timer fires.
        /// </summary>
        List<GameObject> go_hit_list = new List<GameObject>();
        public SkillTypeEnemyDeBuff()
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
            int debuf_time = skillData.Duration * 1000;
            ClearNCsList();
            float nctime = -1;
            if (targetActorList == null || targetActorList.Count == 0) return;
            Vector3 vGoCenter = Vector3.zero;
            int idx = 0;
            // Emptied before the loop so the list holds only this cast's hit effects.
            go_hit_list.Clear();
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                // Anchors are counted before the effect checks, so every anchor counts toward the
                // centre.
                vGoCenter += go.transform.position;
                idx++;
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
                    // Hit effects are not registered with AddNCAnimation and do not set nctime;
                    // they are only kept for timed removal.
                    go_hit_list.Add(go_effect_hurt);
                }

                int id_clearhitfx;
                // One timer is created per anchor, each with Duration * 1000. With three anchors,
                // the first timer to fire destroys every hit effect and empties the list, and the
                // two later timers find nothing to remove.
                TimerFactory.GetInstance().Create(skillData.Duration * 1000, ClearHitEffect, out id_clearhitfx,false,false,true);
                TimerFactory.GetInstance().Start(id_clearhitfx);
            }
            //关闭技能施放
            EffectTimer(nctime);
            // The guard leaves the centre at zero when there are no anchors.
            if (idx > 0) vGoCenter = vGoCenter / idx;

            //场景上各种combo数字现实
            Util.Event_Combo data = new Util.Event_Combo();
            data.comboNum = targetActorList.Count;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);

            //播放技能攻击动作特效
            ProcessSkillAttackAnim((ESkillEffectType)skillData.skillEffectType);
            // Damage is created after the combo event and the attack animation, using the anchor
            // centre.
            damageCal = new SkillDamageCal();
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, vGoCenter, -1);
        }
        void ClearHitEffect()
        {
            foreach(GameObject go in go_hit_list)
            {
                // Unity objects that were already destroyed compare equal to null, so they are
                // skipped.
                if (go != null)
                {
                    GameObject.Destroy(go);
                }
            }
            go_hit_list.Clear();
        }
        /// <summary>
        /// Clears the buffs of the current calculation, if one exists.
        /// </summary>
        private void OnSkillOver()
        {
            if (damageCal == null) return;
            damageCal.ClearBuff();
        }
        void CloseTimer()
        {
            // Passes the latest damageCal to RecordDamageCal when the skill ends.
            RecordDamageCal(damageCal);
        }
    }
}
