using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.Res;
using Xunit;

// The engine's data paths and the game's managers are process-wide, as in the engine: the tests that run them in this
// process share one collection ("InProcess"), one test at a time; the runs of the program (GameRun), each its own
// processes, go side by side with them.
[assembly: CollectionBehavior(MaxParallelThreads = 4)]

namespace Welvavex.Tests
{
    [Collection("InProcess")]
    public class DbTests
    {
        static bool started;

        // The install step: the database file from the shipped SQL, where DataBaseMgr looks for it.
        internal static void StartDb()
        {
            if (started) return;
            Application.SetDataRoot(Path.Combine(Path.GetTempPath(), "welvavex-dbtest-" + System.Guid.NewGuid().ToString("N")));
            string dir = IResFact.Inst().GetResPath(EResPathType.kResPath_DataProj);
            Directory.CreateDirectory(dir);
            StaticDbBuilder.Build(StaticDbBuilder.ShippedSqlPath(), dir + "/static_client.bytes");
            DataBaseMgr.GetInstance().Start();
            started = true;
        }

        [Fact]
        public void ReadersReadTheBuiltDatabaseByIdAndMissAnUnknownId()
        {
            StartDb();
            Assert.True(DataBaseMgr.GetInstance().IsMgrInited());

            Assert.Equal(2, feature_unlock_info.GetDataById(11).unlock_level);
            Assert.Equal(30, mine_config_info.GetDataById(1).gold_get_ratio);
            skill_active_info.skill_active_info_data skill = skill_active_info.GetDataById(2);
            Assert.Equal(new[] { "skill_fx_2" }, skill.effect_act);
            Assert.Empty(skill.ab_list);

            Assert.Null(card_info.GetDataById(9999));
            Assert.False(card_info.dataMap.ContainsKey(9999));
            Assert.Equal(1, card_info.GetDataById(1).name);
        }

        [Fact]
        public void QueryPartsJoinWithAndAndOrderAndPage()
        {
            StartDb();
            List<building_level_info.building_level_info_data> below3 = building_level_info.GetDataByQuery(
                new[] { "kind", "level" }, new[] { "=", "<" }, new[] { "1", "3" });
            Assert.Equal(new[] { 1, 2 }, below3.ConvertAll(d => d.level));

            // LIMIT start,count: skip one row of the descending order, take two.
            List<stage_info.stage_info_data> page = stage_info.GetDataByQuery(
                new[] { "map_id" }, new[] { "=" }, new[] { "1" }, new[] { "id" }, new[] { "DESC" }, 1, 2);
            Assert.Equal(new[] { 1203, 1103 }, page.ConvertAll(d => d.id));
        }

        [Fact]
        public void PlayerTablesReadThroughTheDynamicConnection()
        {
            StartDb();
            card_list.LoadAllData();
            Assert.Equal(new[] { 1, 2 }, new List<int>(card_list.dataMap.Keys).ToArray());
            Assert.Equal("Player 1", user_list.GetDataById(1).user_name);
        }

        [Fact]
        public void AnEditToAQueriedFormRowIsWhatSaveWrites()
        {
            StartDb();
            pve_form_list.InsertData(9903);
            try
            {
                // The row is cached by the insert; the query hands back that cached row.
                pve_form_list.GetDataByQuery(new[] { "id" }, new[] { "=" }, new[] { "9903" })[0].level = 7;
                pve_form_list.SaveData(9903);
                pve_form_list.UnLoadAllData();
                Assert.Equal(7, pve_form_list.GetDataById(9903).level);
            }
            finally
            {
                pve_form_list.DeleteData(9903);
            }
        }

        [Fact]
        public void AnEditToAQueriedPvpStageRowIsWhatSaveWrites()
        {
            StartDb();
            pvp_stage_list.InsertData(9902);
            try
            {
                pvp_stage_list.GetDataByQuery(new[] { "stage_id" }, new[] { "=" }, new[] { "9902" })[0].level = 7;
                pvp_stage_list.SaveAllData();
                pvp_stage_list.UnLoadAllData();
                Assert.Equal(7, pvp_stage_list.GetDataById(9902).level);
            }
            finally
            {
                pvp_stage_list.DeleteData(9902);
            }
        }

        [Fact]
        public void StageAndMapTablesMatchRowsOnTheirKeyColumns()
        {
            StartDb();
            // These player tables have no id column: their rows go by stage_id and map_id.
            pve_stage_list.UnLoadAllData();
            Assert.Equal(1, pve_stage_list.GetDataById(1101).map_id);
            map_list.UnLoadAllData();
            Assert.Equal(0, map_list.GetDataById(1).star_num);
            Assert.Equal(9901, pvp_stage_list.InsertData(9901).stage_id);
            pvp_stage_list.DeleteData(9901);
            Assert.Equal(0, pvp_stage_list.GetDataCount());
        }
    }
}
