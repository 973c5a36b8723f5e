/*
 * Holds two lists of cellMap entries, one for stage clears and one for challenge counts. Parse
 * fills each list from a JSON array by handing every element to cellMap.Parse.
 */
using System.Collections.Generic;

using Welvavex.Base.Util;
using SimpleJson;


namespace Welvavex.Base.NetWork
{
    /// <summary>
    /// Entity activityStage
    /// </summary>
    public class activityStage
    {
        /// <summary>
        /// 活动副本通关信息
        /// </summary>
        public List<cellMap> activity_stage = new List<cellMap>();
        /// <summary>
        /// 活动副本挑战次数
        /// </summary>
        public List<cellMap> activityCnt = new List<cellMap>();

        public activityStage()
        {
        }

        public JsonObject toJsonObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("activity_stage", activity_stage);
            jo.Add("activityCnt", activityCnt);

            return jo;
        }

        public static activityStage Parse(JsonObject jo)
        {
            activityStage rec = new activityStage();
            try
            {

				if(jo.ContainsKey("activity_stage"))
				{
                	// If the value is not an array, grid is null and the foreach throws. The catch
                	// below then logs the exception, and activityCnt is never read.
                	List<object> grid = jo["activity_stage"] as List<object>;
                	// Each element is cast to JsonObject, and a non-object element throws, though
                	// entries already added are kept. A malformed object only yields a zeroed
                	// cellMap, because cellMap.Parse catches its own errors.
                	foreach (JsonObject e in grid)
                	{
                    rec.activity_stage.Add(cellMap.Parse(e));
                	}
				}

				if(jo.ContainsKey("activityCnt"))
				{
                	List<object> grid = jo["activityCnt"] as List<object>;
                	foreach (JsonObject e in grid)
                	{
                    rec.activityCnt.Add(cellMap.Parse(e));
					}
                }

            }
            catch (System.Exception e)
            {
                Logger.LogError("TOC Parse exception  " + e.ToString());
            }
            return rec;
        }
    } // end activityStage
}
