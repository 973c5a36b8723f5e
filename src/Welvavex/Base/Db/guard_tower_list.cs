/*
 * Caches rows of the guard_tower_list table as guard_tower_list_data objects in the static
 * dataMap, keyed by the id column, and writes them back on request. Reads come in three forms: one
 * id at a time through GetDataById and AddData, filtered through GetDataByQuery and readData, or
 * the whole table through LoadAllData. Each form turns reader rows into objects by column name.
 * InsertData, DeleteData and ClearData change both the table and dataMap, while SaveData copies a
 * cached object into its row. All database work runs on DataBaseMgr's shared dynamicDBA, which
 * most methods close after use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Base.Res;


/// <summary>
/// 该代码自动生成，请勿修改
/// </summary>
namespace Welvavex.Base.Db
{
    public class guard_tower_list {

        /// <summary>
        /// Table name used in every query, insert, update and delete below.
        /// </summary>
        const string tableName = "guard_tower_list";

        /// <summary>
        /// One row of the table, with eight int columns. Readers fill it through the full
        /// constructor in the column order shown.
        /// </summary>
        public class guard_tower_list_data
        {
            public int id;            
            public int BattleNum;            // 每天可挑战次数
            public int GiveNumTime;            // 每天赠送全部次数时间
            public int StageID;
            public int RefGuardShopCost;            // 刷新道具花费
            public int RefGuardShopGrow;            // 刷新道具花费队列上次收益值
            public int RefGuardShopTime;            // 剩余刷新次数刷新时间
            public int GuardRankListNum;            // 排行榜数量

            public guard_tower_list_data( int id, int BattleNum, int GiveNumTime, int StageID, int RefGuardShopCost, int RefGuardShopGrow, int RefGuardShopTime, int GuardRankListNum )
            {
                this.id = id;
                this.BattleNum = BattleNum;
                this.GiveNumTime = GiveNumTime;
                this.StageID = StageID;
                this.RefGuardShopCost = RefGuardShopCost;
                this.RefGuardShopGrow = RefGuardShopGrow;
                this.RefGuardShopTime = RefGuardShopTime;
                this.GuardRankListNum = GuardRankListNum;
                }
            /// <summary>
            /// Leaves all eight fields at 0.
            /// </summary>
            public guard_tower_list_data()
            {
            }
        }
        /// <summary>
        /// Static cache keyed by id and shared across the program. Objects returned by GetDataById
        /// live here, so edits to them are what SaveData writes.
        /// </summary>
        public static Dictionary<int, guard_tower_list_data> dataMap = new Dictionary<int, guard_tower_list_data>();

        /// <summary>
        /// 数据库中数据条数
        /// </summary>
        /// <returns>The data count.</returns>
        public static int GetDataCount()
        {
            // Counts rows in the table, not in the cache.
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            // Filtered row count. col, op and value are parallel arrays, one condition per index.
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName,col, op, value);
        }

        private static bool AddData(int idParm)
        {
            string strIdParm = Convert.ToString(idParm);
    	    // Selects all columns where id equals the given value, which is passed as text because
    	    // the helper takes strings.
    	    Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , new string[]{"id"}, new string[]{"="}, new string[]{strIdParm});
            // An empty result closes the connection and returns false, which GetDataById turns
            // into null.
            if (!reader.Read())
            {
    		    DataBaseMgr.GetInstance().dynamicDBA.Close();
    		    return false;
            }
    		int id = reader.GetInt32(reader.GetOrdinal("id"));
    		int BattleNum = reader.GetInt32(reader.GetOrdinal("BattleNum"));
    		int GiveNumTime = reader.GetInt32(reader.GetOrdinal("GiveNumTime"));
    		int StageID = reader.GetInt32(reader.GetOrdinal("StageID"));
    		int RefGuardShopCost = reader.GetInt32(reader.GetOrdinal("RefGuardShopCost"));
    		int RefGuardShopGrow = reader.GetInt32(reader.GetOrdinal("RefGuardShopGrow"));
    		int RefGuardShopTime = reader.GetInt32(reader.GetOrdinal("RefGuardShopTime"));
    		int GuardRankListNum = reader.GetInt32(reader.GetOrdinal("GuardRankListNum"));
    		guard_tower_list_data tmpData = new guard_tower_list_data(id, BattleNum, GiveNumTime, StageID, RefGuardShopCost, RefGuardShopGrow, RefGuardShopTime, GuardRankListNum);
            // Keyed by the id read from the row, which equals idParm because the query matched on
            // it.
            dataMap.Add(id, tmpData);

            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        // 获取数据，会自动读取数据库
        public static guard_tower_list_data GetDataById(int id)
        {
            // AddData is reached only when the id is missing from dataMap. For example, id 3 is
            // loaded from the table on its first request and served from memory afterwards.
            if (!dataMap.ContainsKey(id) && !AddData(id))   
                return null;
            return dataMap[id];
        }

        private static List<guard_tower_list_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            List<guard_tower_list_data> arrayData = new List<guard_tower_list_data>();
            // Reads every row the query returns. An empty result gives an empty list, and dataMap
            // is left unchanged.
            while (reader.Read())
            {
    		    int id = reader.GetInt32(reader.GetOrdinal("id"));
    		    int BattleNum = reader.GetInt32(reader.GetOrdinal("BattleNum"));
    		    int GiveNumTime = reader.GetInt32(reader.GetOrdinal("GiveNumTime"));
    		    int StageID = reader.GetInt32(reader.GetOrdinal("StageID"));
    		    int RefGuardShopCost = reader.GetInt32(reader.GetOrdinal("RefGuardShopCost"));
    		    int RefGuardShopGrow = reader.GetInt32(reader.GetOrdinal("RefGuardShopGrow"));
    		    int RefGuardShopTime = reader.GetInt32(reader.GetOrdinal("RefGuardShopTime"));
    		    int GuardRankListNum = reader.GetInt32(reader.GetOrdinal("GuardRankListNum"));
    		    guard_tower_list_data tmpData = new guard_tower_list_data(id, BattleNum, GiveNumTime, StageID, RefGuardShopCost, RefGuardShopGrow, RefGuardShopTime, GuardRankListNum);
                // Cached ids keep their existing object in dataMap. The returned list holds a
                // separate copy read from the table for those ids.
                if (!dataMap.ContainsKey(id))
                    dataMap.Add(id, tmpData);

                arrayData.Add(tmpData);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return arrayData;
        }
        // 根据col和value可以获取一张表的切片
        // col数组的大小和value数据的大小必须相等
        public static List<guard_tower_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value);
            return readData(reader);
        }
        public static List<guard_tower_list_data> GetDataByQuery( string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
    	    // Sorting is handed to SelectWhere through orderItem and orderOp.
    	    Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value, orderItem, orderOp);
            return readData(reader);
        }
        
        public static List<guard_tower_list_data> GetDataByQuery( string[] col, string[] op, string[] value, int start, int count)
        {
            // start and count are handed to SelectWhere to narrow the result set.
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value, start, count);
            return readData(reader);
        }
        public static List<guard_tower_list_data> GetDataByQuery( string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*"}, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        // 读取整表数据到内存
        public static void LoadAllData()
        {
            // Emptying the cache first lets each row be added without a duplicate-key check.
            UnLoadAllData();
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while(reader.Read())
            {
    		    int id = reader.GetInt32(reader.GetOrdinal("id"));
    		    int BattleNum = reader.GetInt32(reader.GetOrdinal("BattleNum"));
    		    int GiveNumTime = reader.GetInt32(reader.GetOrdinal("GiveNumTime"));
    		    int StageID = reader.GetInt32(reader.GetOrdinal("StageID"));
    		    int RefGuardShopCost = reader.GetInt32(reader.GetOrdinal("RefGuardShopCost"));
    		    int RefGuardShopGrow = reader.GetInt32(reader.GetOrdinal("RefGuardShopGrow"));
    		    int RefGuardShopTime = reader.GetInt32(reader.GetOrdinal("RefGuardShopTime"));
    		    int GuardRankListNum = reader.GetInt32(reader.GetOrdinal("GuardRankListNum"));
    		    guard_tower_list_data tmpData = new guard_tower_list_data(id, BattleNum, GiveNumTime, StageID, RefGuardShopCost, RefGuardShopGrow, RefGuardShopTime, GuardRankListNum);
                // Add throws if the table holds two rows with the same id.
                dataMap.Add(id, tmpData);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        public static void UnLoadAllData()
        {
            // Clears memory only. The table is untouched.
            dataMap.Clear();
        }

        // 向数据库中插入一条新纪录
        public static guard_tower_list_data InsertData(int idParm)
        {
            // An id already in the cache skips the insert and returns the cached object.
            if (!dataMap.ContainsKey(idParm))
            {
                string strIdParm = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName,new string[]{"id"} , new string[]{strIdParm});
                // Reads the inserted row back so that dataMap, and the return value, hold what the
                // table now contains for this id.
                AddData(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return dataMap[idParm];
        }

        // 从数据库中删除一条记录
        public static void DeleteData(int idParm)
        {
            // Ids that were never cached are not deleted from the table.
            if (dataMap.ContainsKey(idParm))
            {
                string strIdParm = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName,new string[]{"id"} , new string[]{strIdParm});
                dataMap.Remove(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        // 存储数据到数据库中
        public static void SaveData( int id )
        {
            // Requires a cached id or an existing row. Otherwise data is null and the field reads
            // below throw.
            guard_tower_list_data data = GetDataById(id);
            string strIdkey = Convert.ToString( id );
            string id_value = Convert.ToString(data.id);        
            string BattleNum_value = Convert.ToString(data.BattleNum);        
            string GiveNumTime_value = Convert.ToString(data.GiveNumTime);        
            string StageID_value = Convert.ToString(data.StageID);        
            string RefGuardShopCost_value = Convert.ToString(data.RefGuardShopCost);        
            string RefGuardShopGrow_value = Convert.ToString(data.RefGuardShopGrow);        
            string RefGuardShopTime_value = Convert.ToString(data.RefGuardShopTime);        
            string GuardRankListNum_value = Convert.ToString(data.GuardRankListNum);        
            // Overwrites all eight columns of the row whose id matches strIdkey with the cached
            // values, converted to text.
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id","BattleNum","GiveNumTime","StageID","RefGuardShopCost","RefGuardShopGrow","RefGuardShopTime","GuardRankListNum"}, 
        		                                                              new string[]{id_value,BattleNum_value,GiveNumTime_value,StageID_value,RefGuardShopCost_value,RefGuardShopGrow_value,RefGuardShopTime_value,GuardRankListNum_value},"id" ,strIdkey);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        //清空数据库
        public static void ClearData()
        {
            // Deletes every row, then clears the cache to match.
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        //保存所有数据到数据库
        public static void SaveAllData()
        {
            // SaveData finds each key in dataMap without reading the table, so the dictionary is
            // not modified while it is being enumerated.
            foreach (KeyValuePair<int, guard_tower_list_data> item in dataMap)
            {
                SaveData( item.Key );
            }
        }

    }
 
}
