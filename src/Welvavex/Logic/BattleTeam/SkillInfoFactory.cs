/*
 * Builds a SkillInfo from its order, priority, point cost, legion id and side by passing each
 * argument straight to the constructor.
 */
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.BattleTeam
{
    public class SkillInfoFactory
    {
        public static SkillInfo CreateSkillInfo(int aSkill_order, int aSkill_priority, int aSkill_point, int aLegionId, EPlayerSide aSide)
        {
            return new SkillInfo(aSkill_order, aSkill_priority, aSkill_point, aLegionId, aSide);
        }
    }
}
