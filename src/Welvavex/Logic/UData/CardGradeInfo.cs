/*
 * Holds six integer grade scores, all starting at 0, for cards and for roles. The two classes have
 * identical fields but are separate types.
 */
namespace Welvavex.Logic.UData
{
    public class CardGradeInfo
    {
        public int value_grade = 0;
        public int lv_grade = 0;
        public int gold_grade = 0;
        public int hpup_grade = 0;
        public int atkup_grade = 0;
        public int defup_grade = 0;
    }

    public class RoleGradeInfo
    {
        public int value_grade = 0;
        public int lv_grade = 0;
        public int gold_grade = 0;
        public int hpup_grade = 0;
        public int atkup_grade = 0;
        public int defup_grade = 0;
    }
}
