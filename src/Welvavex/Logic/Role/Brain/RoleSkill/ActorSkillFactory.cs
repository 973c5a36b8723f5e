/*
 * Lazily creates one shared factory on the first GetInstance call and builds base ActorSkill
 * objects, each initialised with the given id and owner so that it starts in eStart.
 */
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Brain.RoleSkill
{
    public class ActorSkillFactory
    {
        private static ActorSkillFactory instance = null;

        public ActorSkillFactory()
        {

        }

        public static ActorSkillFactory GetInstance()
        {
            if (instance == null) {
                instance = new ActorSkillFactory();
            }
            return instance;
        }

        public ActorSkill CreateActorSkill(int skillId, ITargetActor owner)
        {
            ActorSkill skillObj = null;
            skillObj = new ActorSkill();
            skillObj.Init(skillId, owner);
            return skillObj;
        }
    }
}
