/*
 * Handles a skill that does direct damage and applies a debuff to enemies. It plays the execute
 * and hit effects at each effect anchor, passes them to AttachBuffToHero and CloseUpTeam, and
 * averages the anchor positions. It then arms the effect timer and creates the damage at that
 * centre. After that it sends a combo event and plays the attack animation for the skill's effect
 * type, with no attack timer. Finished effects are dropped from the tracked list by this class's
 * own ClearNCAnimation. EndUseSkill records the calculation through CloseTimer.
 */
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using System.Collections.Generic;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeDirectDamageNEnemyDeBuff : SkillBase
    {
        public SkillTypeDirectDamageNEnemyDeBuff()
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
            // Counts the anchors for the average below.
            int idx = 0;
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_flyeffect_single);
                    AttachBuffToHero(go_flyeffect_single, go);
                    CloseUpTeam(go_flyeffect_single);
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
                    CloseUpTeam(go_effect_hurt);
                    NcAutoDestruct nc = go_effect_hurt.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                }
                // Every anchor adds its position, even if no effect was spawned there.
                vGoCenter += go.transform.position;
                idx++;
            }

            //关闭技能施放
            EffectTimer(nctime);

            // Average anchor position, e.g. two anchors at x = 2 and x = 6 give x = 4.
            vGoCenter = vGoCenter / idx;
            damageCal = new SkillDamageCal();
            // The effect centre is passed as the damage position, with -1 as the final argument.
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, vGoCenter, -1);

            //场景上各种combo数字现实
            Util.Event_Combo data = new Util.Event_Combo();
            data.comboNum = targetActorList.Count;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);

            //播放技能攻击动作特效
            ProcessSkillAttackAnim((Base.Db.ESkillEffectType)skillData.skillEffectType);

        }
        /// <summary>
        /// Asks the current damageCal to clear its buffs, and does nothing when no cast has created
        /// one.
        /// </summary>
        private void OnSkillOver()
        {
            if (damageCal == null) return;
            damageCal.ClearBuff();
        }
        /// <summary>
        /// This is declared virtual rather than override, so it hides the base member. The
        /// callbacks set in ProcessSkill bind to this version, while calls made through a SkillBase
        /// reference reach the base one.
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
        void CloseTimer()
        {
            // Passes the latest damageCal to RecordDamageCal when the skill ends.
            RecordDamageCal(damageCal);
        }
    }
}
