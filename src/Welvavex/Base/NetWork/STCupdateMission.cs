/*
 * Reads two optional arrays, mission and act_quest, into separate playerMission lists when the
 * code is OK.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Base.NetWork
{
    //No.33 更新任务
    public class STCupdateMission : STCObject
    {
        /// <summary>
        /// Both lists are only appended to, so a reused instance accumulates entries in each.
        /// </summary>
        private List<playerMission> mission = new List<playerMission>();
        private List<playerMission> act_quest = new List<playerMission>();

        public STCupdateMission()
        {

        }
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (this.code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("mission"))
                    {
                        List<object> lmission = jo["mission"] as List<object>;
                        foreach (JsonObject jmission in lmission)
                        {
                            mission.Add(playerMission.Parse(jmission));
                        }
                    }
                    // act_quest is read after mission, so an exception inside the mission array
                    // skips this block and Act_quest stays empty.
                    if (jo.ContainsKey("act_quest"))
                    {
                        List<object> lact_quest = jo["act_quest"] as List<object>;
                        foreach (JsonObject jact_quest in lact_quest)
                        {
                            // Each element must be a JsonObject; a bad element throws and is
                            // logged, and the entries before it are kept.
                            act_quest.Add(playerMission.Parse(jact_quest));
                        }
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (System.Exception ex)
            {
                Logger.LogError("STC Parse exception  " + ex.ToString());

            }
            return this.code;
        }

        public List<playerMission> Mission
        {
            get { return this.mission; }
        }
        public List<playerMission> Act_quest
        {
            get { return this.act_quest; }
        }
    }

}
