/*
 * Pairs a player mission record with its table row for main quests, daily rewards and activity
 * quests. Only the first two carry a done flag.
 */
using Welvavex.Base.NetWork;
using static Welvavex.Base.Db.quest_info;
using static Welvavex.Base.Db.daily_reward_info;
using static Welvavex.Base.Db.quest_activity_info;

namespace Welvavex.Logic.UData
{
    public class MissionData
    {
        public playerMission mission;
        public quest_info_data data;
        public bool done;
    }

    public class DailyMissionData
    {
        public playerMission mission;
        public daily_reward_info_data data;
        public bool done;
    }

    public class ActivityQuestData
    {
        public playerMission mission;
        public quest_activity_info_data data;
    }
}
