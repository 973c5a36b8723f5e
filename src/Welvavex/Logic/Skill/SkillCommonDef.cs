/*
 * Holds static skill settings: an effect scale ratio and a flag for showing the EP display.
 */
using UnityEngine;

namespace Welvavex.Logic.Skill
{
    public class SkillCommonDef
    {
	    public static float SKILL_EFFECT_SCALE_RATIO;

        ///< 主动技能用，显示一段时间的ep
        public static bool B_SHOW_EP = true;
    }
}
