/*
 * Hands out one lazily created shared factory and builds player skills by constructing a
 * PlayerSkill and calling Init with the skill id.
 */
using static Welvavex.Base.Db.skill_active_info;

namespace Welvavex.Logic.Player
{
    public class PlayerSkillFactory
    {
        public PlayerSkillFactory() { }
        static PlayerSkillFactory instance = null;
        /// <summary>
        /// Creates the shared instance on the first call; later calls return the same object.
        /// </summary>
        static public PlayerSkillFactory GetInstance()
        {
            if (instance == null)
            {
                instance = new PlayerSkillFactory();
            }
            return instance;
        }
        public PlayerSkill CreatePlayerSkill( int skillId)
        {
            PlayerSkill ps = null;
			skill_active_info_data sid= PlayerSkill.GetSkillData(skillId); 
			
				ps = new PlayerSkill();
            ps.Init(skillId);
            return ps;
        }
    }
}
