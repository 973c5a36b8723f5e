/*
 * Holds the eight integers used as parameters for a property calculation, set by the constructor
 * in argument order. ToString joins them for logging.
 */
namespace Welvavex.Logic.Role.CoDef
{
    public class CalPropertyParam
    {
        public int level;
        public int grade;
        public int quality;
        public int star;
        public int card_id;
        public int roleType;
        public int legionId;
        public int teamId;
        public CalPropertyParam(int aLevel, int aGrade, int aQuality, int aStar, int aCardId, int aRoleType, int aLegionId, int aTeamId)
        {
            level = aLevel;
            grade = aGrade;
            quality = aQuality;
            star = aStar;
			card_id = aCardId;
            roleType = aRoleType;
            legionId = aLegionId;
            teamId = aTeamId;
        }
        public override string ToString()
        {
            // The parts have no separators between them. For teamId 3 and legionId 1 the text
            // starts "TeamId:3legionId:1". The labels card_id and level have no colon.
            return "TeamId:" + teamId + "legionId:" + legionId + "roleType:" + roleType + "card_id"
                + card_id + "star:" + star + "quality:" + quality + "grade:" + grade + "level" + level;
        }
    }
}
