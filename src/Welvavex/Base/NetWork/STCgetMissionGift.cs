/*
 * Reads a server reply holding two mission lists. On ErrorCode.OK, Parse fills mission from the
 * mission array and then act_quest from the act_quest array, running every element through
 * playerMission.Parse. Both lists share one try block, so a failure in the first loop skips the
 * second entirely.
 */
using System;
using SimpleJson;
using System.Collections.Generic;

namespace Welvavex.Base.NetWork
{
    public class STCgetMissionGift : STCObject
    {
        private List<playerMission> mission = new List<playerMission>();
        private List<playerMission> act_quest = new List<playerMission>();

        public STCgetMissionGift() : base()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)(Convert.ToInt32(jo["code"]));
                if ((code == ErrorCode.OK))
                {
                    if (jo.ContainsKey("mission"))
                    {
                        // Each key is checked on its own, so either list may come back empty while
                        // the other is filled.
                        List<object> json_mission = jo["mission"] as List<object>;
                        foreach (JsonObject joObj in json_mission)
                        {
                            mission.Add(playerMission.Parse(joObj));
                        }
                    }
                    if (jo.ContainsKey("act_quest"))
                    {
                        List<object> json_act_quest = jo["act_quest"] as List<object>;
                        // Entries already added to mission stay, even if this loop throws partway
                        // through.
                        foreach (JsonObject joObj in json_act_quest)
                        {
                            act_quest.Add(playerMission.Parse(joObj));
                        }
                    }
                }
            } catch (KeyNotFoundException e)
            {
                Util.Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            } catch (Exception e)
            {
                Util.Logger.LogError("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public List<playerMission> Mission
        {
            get { return mission; }
        }

        public List<playerMission> Act_quest
        {
            get { return act_quest; }
        }
    }
}
