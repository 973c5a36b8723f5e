/*
 * Wraps a skill-table row. For passive skills, it holds a card list, a formula value, a force_plus
 * list and a total_plus value.
 */
using static Welvavex.Base.Db.skill_list;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
    public class SkillListData
    {
        public skill_list_data skillData;
    }

    public class PassiveSkill
    {
        public List<int> card = new List<int>();
        public int formula;
        public List<int> force_plus = new List<int>();
        public int total_plus;
    }
}
