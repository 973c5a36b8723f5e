/*
 * Applies a buff to the skill's own side. It plays only the execute effect at each non-null effect
 * anchor and attaches it to the hero. It then arms the effect timer and builds the buff through
 * StartSkillBuff. Unlike the damage types, ProcessSkill does not call base.ProcessSkill and sends
 * no combo event. EndUseSkill records the calculation through CloseTimer, and OnSkillOver can
 * clear its buffs.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using System.Collections.Generic;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeMyBuff : SkillBase
    {
        public SkillTypeMyBuff()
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
            int debuf_time = skillData.Duration * 1000;
            ClearNCsList();
            float nctime = -1;
            if (targetActorList == null || targetActorList.Count == 0) return;
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    // Null anchors are skipped; only this type checks for them.
                    if (null != go)
                    {
                        GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                        ScaleEffect(go_flyeffect_single);
                        AttachBuffToHero(go_flyeffect_single, go);
                        NcAutoDestruct nc = go_flyeffect_single.GetComponent<NcAutoDestruct>();
                        AddNCAnimation(nc);
                        nc.ncEffectCB = ClearNCAnimation;
                        // The last effect spawned sets the effect timer's lifetime.
                        nctime = nc.m_PerformLifeTime;
                    }
                }
            }
            //关闭技能施放
            EffectTimer(nctime);

            // The buff is created after the effect timer is armed.
            StartSkillBuff();
        }
        /// <summary>
        /// Clears the buffs of the current calculation, if any.
        /// </summary>
        public void OnSkillOver()
        {
            if (damageCal != null)
            {
                damageCal.ClearBuff();
            }
        }
        /// <summary>
        /// Drops the finished effect from ncs when the list has entries; reaching zero triggers no
        /// further action.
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

        /// <summary>
        /// Replaces damageCal with a calculation built at Vector3.zero with -1, covering the whole
        /// target list.
        /// </summary>
        public void StartSkillBuff()
        {
            damageCal = new SkillDamageCal();
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, Vector3.zero, -1);
        }
        void CloseTimer()
        {
            // Passes the latest damageCal to RecordDamageCal when the skill ends.
            RecordDamageCal(damageCal);
        }
    }
}
