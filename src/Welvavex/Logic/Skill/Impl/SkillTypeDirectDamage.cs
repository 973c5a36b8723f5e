/*
 * Plays only the execute effect at each effect anchor and averages the anchor positions into a
 * centre point. The damage is timed by the camera-shake data of the last effect. If that data is
 * missing or empty, the cast ends without creating any damage. Otherwise the damage is built at
 * the centre with the first shake time, and the attack timer is started from the same list.
 * EndUseSkill is empty, so this type never passes its damageCal to RecordDamageCal.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Time;
using Welvavex.Logic.Role;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Welvavex.Logic.Skill.Impl
{
    public class SkillTypeDirectDamage : SkillBase
    {
        public SkillTypeDirectDamage()
        {

        }
        public override bool CanUseSkill(ITargetActor skillUser)
        {
            if (skillData == null) return false;
            return true;
        }
        /// <summary>
        /// Empty: unlike most skill types, ending the skill records nothing.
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
            GameObject go_flyeffect = null;
            if (targetActorList == null || targetActorList.Count == 0) return;
            Vector3 vGoCenter = Vector3.zero;
            // Counts anchors so their summed position can be averaged.
            int idx = 0;
            //特效范围表现
            float nctime = -1;
            foreach (GameObject go in heroSkill.go_effect_list)
            {
                if (skillData.eff_res_execute != null && skillData.eff_res_execute.Length != 0 && !skillData.eff_res_execute.Equals("NULL"))
                {
                    GameObject go_flyeffect_single = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + skillData.eff_res_execute, go.transform.position, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO);
                    ScaleEffect(go_flyeffect_single);
                    NcAutoDestruct nc = go_flyeffect_single.GetComponent<NcAutoDestruct>();
                    AddNCAnimation(nc);
                    nc.ncEffectCB = ClearNCAnimation;
                    nctime = nc.m_PerformLifeTime;
                    go_flyeffect = go_flyeffect_single;
                }
                // Every anchor adds to the centre, even when no execute effect is configured.
                vGoCenter += go.transform.position;
                idx++;
            }
            EffectTimer(nctime);

            // Mean anchor position, e.g. anchors at (0,0,0) and (2,0,4) give (1,0,2).
            vGoCenter = vGoCenter / idx;

            //场景上各种combo数字现实
            Util.Event_Combo data = new Util.Event_Combo();
            data.comboNum = targetActorList.Count;
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(data);

            SortedList timeList = GetShakeCameraTime(go_flyeffect);
            // Without shake times the cast stops here: the effect timer and the combo event have
            // already fired, but no damage is created.
            if (timeList == null || 0 >= timeList.Count)
            {
                return;
            }

            //创建并发出技能伤害
            damageCal = new SkillDamageCal();
            // The first value of the sorted list is converted through ToString and float.Parse,
            // then truncated to an int, e.g. 350.7 becomes 350.
            damageCal.CreateSkillDamage(heroSkill.actor, skillData, targetActorList, vGoCenter, (int)float.Parse(timeList.GetByIndex(0).ToString()));
            //开启计时器
            StartEffectAttackTimer(timeList);
        }
    }
}
