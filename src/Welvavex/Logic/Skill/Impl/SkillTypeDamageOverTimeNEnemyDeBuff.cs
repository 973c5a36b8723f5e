/*
 * Handles a skill that does damage over time and applies a negative state. It plays the execute
 * and hit effects at each effect anchor and also passes them to CloseUpTeam. It then arms the
 * effect timer, sends a combo event, creates the damage calculation at once, and plays the sound
 * effect. Finished effects are removed from the tracked list by its own ClearNCAnimation.
 * EndUseSkill records the damage calculation through CloseTimer.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.Skill.Impl
{
    /// <summary>
    /// 持续性伤害和持续性负面（被动）状态效果
    /// </summary>
    public class SkillTypeDamageOverTimeNEnemyDeBuff : SkillBase
    {
        public SkillTypeDamageOverTimeNEnemyDeBuff()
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
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_flyeffect_single);
                    AttachBuffToHero(go_flyeffect_single, go);
                    // Each spawned effect is also passed to CloseUpTeam, which
                    // SkillTypeDamageOverTime does not do.
                    CloseUpTeam(go_flyeffect_single);
                    NcAutoDestruct nc = go_flyeffect_single.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    // The last effect spawned sets the lifetime handed to EffectTimer.
                    nctime = nc.m_PerformLifeTime;
                }
                if (skillData.eff_res_hit != null && skillData.eff_res_hit.Length != 0 && !skillData.eff_res_hit.Equals("NULL"))
                {
                    GameObject go_effect_hurt = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_hit, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_effect_hurt);
                    AttachBuffToHero(go_effect_hurt, go);
                    CloseUpTeam(go_effect_hurt);
                    NcAutoDestruct nc = go_effect_hurt.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                }
            }
            //关闭技能施放
            EffectTimer(nctime);

            //场景上各种combo数字现实
            Util.Event_Combo data = new Util.Event_Combo();
            // The combo number equals the target count.
            data.comboNum = targetActorList.Count;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);

            // Damage is created right away with Vector3.zero and -1, and no attack timer is
            // started in this type.
            damageCal = new SkillDamageCal();
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, Vector3.zero, -1);

            // Sound is played only after the damage calculation exists.
            PlaySoundEffect();
        }
        void CloseTimer()
        {
            RecordDamageCal(damageCal);
        }
        /// <summary>
        /// Removes the finished effect from ncs when the list has entries; the branch for a list
        /// that has become empty takes no action.
        /// </summary>
        public override void ClearNCAnimation(NcAutoDestruct nc)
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
