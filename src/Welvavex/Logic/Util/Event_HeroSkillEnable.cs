
/*
 * Reuses every Event_HeroSkill field under the eJudgeHeroSkillEnable identifier, with SkillEnable
 * starting false.
 */
namespace Welvavex.Logic.Util
{
	public class Event_HeroSkillEnable : Event_HeroSkill
	{
		public const int EVENT_ID = (int)EEventID.eJudgeHeroSkillEnable;
		public Event_HeroSkillEnable()
			: base(EVENT_ID)
		{
			SkillEnable = false;
		}
	}
}
