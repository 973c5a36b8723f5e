/*
 * Maps the enemy_list table of the dynamic database onto enemy_list_data objects and keeps them in
 * a static cache, dataMap, keyed by id. Single-row reads (GetDataById through AddData), filtered
 * reads (GetDataByQuery through readData) and full loads (LoadAllData) all build objects from a
 * Mono.Data.Sqlite reader and add them to dataMap. SaveData and SaveAllData write cached objects
 * back with UpdateInto. Every database call goes through the shared dynamicDBA from DataBaseMgr,
 * and most methods finish by calling Close on it. Editing a cached object changes nothing in the
 * table until SaveData runs for its id.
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
    /// <summary>
    /// All members are static, so the whole program shares one cache and one set of table
    /// operations for this table.
    /// </summary>
    public class enemy_list {

        /// <summary>
        /// Table name passed to every dynamicDBA call in this class.
        /// </summary>
        const string tableName = "enemy_list";

        /// <summary>
        /// One row of enemy_list. The constructor takes values in column order, which is the same
        /// order the readers below fetch them in.
        /// </summary>
        public class enemy_list_data
        {
            public int id;            // 玩家ID
            public string player_id;            // 玩家唯一ID
            public string user_name;            // 玩家名字
            public string self_status;            // 玩家签名
            public int level;            // 玩家等级
            public int quality;            // 玩家品阶
            public int grade;            // 玩家军阶
            public int show_card_id;            // 代表展示卡牌ID
            public int show_hero_id;            // 代表展示英雄ID
            public int show_army_id;            // 代表兵种展示ID
            public int show_force;            // 代表卡组战斗力
            public int battle_result;            // 战斗结果
            public int battle_time;            // 战斗时间
            public int battle_lost_type;            // 战胜（战败）资源类型
            public int battle_lost;            // 战胜（战败）获取的资源量

            public enemy_list_data( int id, string player_id, string user_name, string self_status, int level, int quality, int grade, int show_card_id, int show_hero_id, int show_army_id, int show_force, int battle_result, int battle_time, int battle_lost_type, int battle_lost )
            {
                this.id = id;
                this.player_id = player_id;
                this.user_name = user_name;
                this.self_status = self_status;
                this.level = level;
                this.quality = quality;
                this.grade = grade;
                this.show_card_id = show_card_id;
                this.show_hero_id = show_hero_id;
                this.show_army_id = show_army_id;
                this.show_force = show_force;
                this.battle_result = battle_result;
                this.battle_time = battle_time;
                this.battle_lost_type = battle_lost_type;
                this.battle_lost = battle_lost;
                }
            /// <summary>
            /// Leaves every field at its default (0 or null). The readers in this class always use
            /// the full constructor instead.
            /// </summary>
            public enemy_list_data()
            {
            }
        }
        /// <summary>
        /// Shared cache keyed by the id column. GetDataById hands out the cached instances
        /// themselves, so callers edit them in place and then call SaveData to persist the changes.
        /// </summary>
        public static Dictionary<int, enemy_list_data> dataMap = new Dictionary<int, enemy_list_data>();

        /// <summary>
        /// 数据库中数据条数
        /// </summary>
        /// <returns>The data count.</returns>
        public static int GetDataCount()
        {
            // Counts rows in the table itself, not in dataMap, so rows that have not been loaded
            // are included.
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            // Same count filtered by the parallel col/op/value arrays, in the same shape AddData
            // uses, e.g. {"id"}, {"="}, {"5"}.
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName,col, op, value);
        }

        private static bool AddData(int idParm)
        {
            // The database helper takes string arrays, so the id is converted to text; 7 becomes
            // "7".
            string strIdParm = Convert.ToString(idParm);
    	    Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , new string[]{"id"}, new string[]{"="}, new string[]{strIdParm});
            // When no row matches, the method closes the connection and returns false, which makes
            // GetDataById return null. Only the first matching row is read.
            if (!reader.Read())
            {
    		    DataBaseMgr.GetInstance().dynamicDBA.Close();
    		    return false;
            }
    		// Each column is looked up by name through GetOrdinal, so the physical column order in
    		// the table does not matter.
    		int id = reader.GetInt32(reader.GetOrdinal("id"));
    		string player_id = reader.GetString(reader.GetOrdinal("player_id"));
    		string user_name = reader.GetString(reader.GetOrdinal("user_name"));
    		string self_status = reader.GetString(reader.GetOrdinal("self_status"));
    		int level = reader.GetInt32(reader.GetOrdinal("level"));
    		int quality = reader.GetInt32(reader.GetOrdinal("quality"));
    		int grade = reader.GetInt32(reader.GetOrdinal("grade"));
    		int show_card_id = reader.GetInt32(reader.GetOrdinal("show_card_id"));
    		int show_hero_id = reader.GetInt32(reader.GetOrdinal("show_hero_id"));
    		int show_army_id = reader.GetInt32(reader.GetOrdinal("show_army_id"));
    		int show_force = reader.GetInt32(reader.GetOrdinal("show_force"));
    		int battle_result = reader.GetInt32(reader.GetOrdinal("battle_result"));
    		int battle_time = reader.GetInt32(reader.GetOrdinal("battle_time"));
    		int battle_lost_type = reader.GetInt32(reader.GetOrdinal("battle_lost_type"));
    		int battle_lost = reader.GetInt32(reader.GetOrdinal("battle_lost"));
    		enemy_list_data tmpData = new enemy_list_data(id, player_id, user_name, self_status, level, quality, grade, show_card_id, show_hero_id, show_army_id, show_force, battle_result, battle_time, battle_lost_type, battle_lost);
            // Add throws if the id is already cached. GetDataById and InsertData call this method
            // only after checking dataMap.
            dataMap.Add(id, tmpData);

            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        // 获取数据，会自动读取数据库
        public static enemy_list_data GetDataById(int id)
        {
            // Short-circuit: AddData runs only on a cache miss. For example, a first call with 7
            // reads the row and caches it, and a second call with 7 returns the cached object
            // without touching the database. An id with no row reaches the database on every call
            // and returns null.
            if (!dataMap.ContainsKey(id) && !AddData(id))   
                return null;
            return dataMap[id];
        }

        /// <summary>
        /// Shared by all four GetDataByQuery overloads. It turns every row of the reader into a new
        /// object and closes the database once the reader is exhausted.
        /// </summary>
        private static List<enemy_list_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            List<enemy_list_data> arrayData = new List<enemy_list_data>();
            while (reader.Read())
            {
    		    int id = reader.GetInt32(reader.GetOrdinal("id"));
    		    string player_id = reader.GetString(reader.GetOrdinal("player_id"));
    		    string user_name = reader.GetString(reader.GetOrdinal("user_name"));
    		    string self_status = reader.GetString(reader.GetOrdinal("self_status"));
    		    int level = reader.GetInt32(reader.GetOrdinal("level"));
    		    int quality = reader.GetInt32(reader.GetOrdinal("quality"));
    		    int grade = reader.GetInt32(reader.GetOrdinal("grade"));
    		    int show_card_id = reader.GetInt32(reader.GetOrdinal("show_card_id"));
    		    int show_hero_id = reader.GetInt32(reader.GetOrdinal("show_hero_id"));
    		    int show_army_id = reader.GetInt32(reader.GetOrdinal("show_army_id"));
    		    int show_force = reader.GetInt32(reader.GetOrdinal("show_force"));
    		    int battle_result = reader.GetInt32(reader.GetOrdinal("battle_result"));
    		    int battle_time = reader.GetInt32(reader.GetOrdinal("battle_time"));
    		    int battle_lost_type = reader.GetInt32(reader.GetOrdinal("battle_lost_type"));
    		    int battle_lost = reader.GetInt32(reader.GetOrdinal("battle_lost"));
    		    enemy_list_data tmpData = new enemy_list_data(id, player_id, user_name, self_status, level, quality, grade, show_card_id, show_hero_id, show_army_id, show_force, battle_result, battle_time, battle_lost_type, battle_lost);
                // An id that is already cached keeps its old object in dataMap, while the list
                // receives the newly read one. Edits to such a list item are therefore not seen by
                // SaveData, which reads from dataMap.
                if (!dataMap.ContainsKey(id))
                    dataMap.Add(id, tmpData);

                arrayData.Add(tmpData);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return arrayData;
        }
        // 根据col和value可以获取一张表的切片
        // col数组的大小和value数据的大小必须相等
        public static List<enemy_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value);
            return readData(reader);
        }
        /// <summary>
        /// orderItem and orderOp are passed to SelectWhere so that the rows come back sorted.
        /// </summary>
        public static List<enemy_list_data> GetDataByQuery( string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
    	    Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value, orderItem, orderOp);
            return readData(reader);
        }
        
        /// <summary>
        /// start and count are passed to SelectWhere together with the filter, to limit which rows
        /// come back.
        /// </summary>
        public static List<enemy_list_data> GetDataByQuery( string[] col, string[] op, string[] value, int start, int count)
        {
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"} , col, op, value, start, count);
            return readData(reader);
        }
        /// <summary>
        /// Combines the filter, sort and start/count arguments in one SelectWhere call.
        /// </summary>
        public static List<enemy_list_data> GetDataByQuery( string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*"}, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        // 读取整表数据到内存
        public static void LoadAllData()
        {
            // Clearing first prevents the Add below from failing on entries cached earlier. Any
            // unsaved edits in those entries are lost.
            UnLoadAllData();
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while(reader.Read())
            {
    		    int id = reader.GetInt32(reader.GetOrdinal("id"));
    		    string player_id = reader.GetString(reader.GetOrdinal("player_id"));
    		    string user_name = reader.GetString(reader.GetOrdinal("user_name"));
    		    string self_status = reader.GetString(reader.GetOrdinal("self_status"));
    		    int level = reader.GetInt32(reader.GetOrdinal("level"));
    		    int quality = reader.GetInt32(reader.GetOrdinal("quality"));
    		    int grade = reader.GetInt32(reader.GetOrdinal("grade"));
    		    int show_card_id = reader.GetInt32(reader.GetOrdinal("show_card_id"));
    		    int show_hero_id = reader.GetInt32(reader.GetOrdinal("show_hero_id"));
    		    int show_army_id = reader.GetInt32(reader.GetOrdinal("show_army_id"));
    		    int show_force = reader.GetInt32(reader.GetOrdinal("show_force"));
    		    int battle_result = reader.GetInt32(reader.GetOrdinal("battle_result"));
    		    int battle_time = reader.GetInt32(reader.GetOrdinal("battle_time"));
    		    int battle_lost_type = reader.GetInt32(reader.GetOrdinal("battle_lost_type"));
    		    int battle_lost = reader.GetInt32(reader.GetOrdinal("battle_lost"));
    		    enemy_list_data tmpData = new enemy_list_data(id, player_id, user_name, self_status, level, quality, grade, show_card_id, show_hero_id, show_army_id, show_force, battle_result, battle_time, battle_lost_type, battle_lost);
                // Unlike readData, this uses Add without a check, so two rows sharing one id make
                // it throw.
                dataMap.Add(id, tmpData);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        public static void UnLoadAllData()
        {
            // Drops only the cache. Rows stay in the database and are read again on demand through
            // GetDataById.
            dataMap.Clear();
        }

        // 向数据库中插入一条新纪录
        public static enemy_list_data InsertData(int idParm)
        {
            // The insert runs only when the id is not cached, and it supplies only the id column.
            // AddData then reads the new row back into dataMap, so the returned object reflects
            // what the table stored. An id that is already cached is returned as is.
            if (!dataMap.ContainsKey(idParm))
            {
                string strIdParm = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName,new string[]{"id"} , new string[]{strIdParm});
                AddData(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return dataMap[idParm];
        }

        // 从数据库中删除一条记录
        public static void DeleteData(int idParm)
        {
            // Only cached ids are deleted. An id that exists in the table but was never loaded is
            // left in place.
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
            // The id must exist in dataMap or in the table. Otherwise data is null and reading its
            // fields throws.
            enemy_list_data data = GetDataById(id);
            string strIdkey = Convert.ToString( id );
            string id_value = Convert.ToString(data.id);        
            string player_id_value = Convert.ToString(data.player_id);        
            string user_name_value = Convert.ToString(data.user_name);        
            string self_status_value = Convert.ToString(data.self_status);        
            string level_value = Convert.ToString(data.level);        
            string quality_value = Convert.ToString(data.quality);        
            string grade_value = Convert.ToString(data.grade);        
            string show_card_id_value = Convert.ToString(data.show_card_id);        
            string show_hero_id_value = Convert.ToString(data.show_hero_id);        
            string show_army_id_value = Convert.ToString(data.show_army_id);        
            string show_force_value = Convert.ToString(data.show_force);        
            string battle_result_value = Convert.ToString(data.battle_result);        
            string battle_time_value = Convert.ToString(data.battle_time);        
            string battle_lost_type_value = Convert.ToString(data.battle_lost_type);        
            string battle_lost_value = Convert.ToString(data.battle_lost);        
            // Writes every column, including id, to the row whose id column equals the key. Each
            // value is sent as text, e.g. level 12 as "12".
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id","player_id","user_name","self_status","level","quality","grade","show_card_id","show_hero_id","show_army_id","show_force","battle_result","battle_time","battle_lost_type","battle_lost"}, 
        		                                                              new string[]{id_value,player_id_value,user_name_value,self_status_value,level_value,quality_value,grade_value,show_card_id_value,show_hero_id_value,show_army_id_value,show_force_value,battle_result_value,battle_time_value,battle_lost_type_value,battle_lost_value},"id" ,strIdkey);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        //清空数据库
        public static void ClearData()
        {
            // Removes all rows first, then empties the cache so that no objects remain for deleted
            // rows.
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        //保存所有数据到数据库
        public static void SaveAllData()
        {
            // Each key is already cached, so the GetDataById call inside SaveData reads no row and
            // does not change dataMap during the loop; changing it would stop the foreach with an
            // exception. One UpdateInto runs per cached entry.
            foreach (KeyValuePair<int, enemy_list_data> item in dataMap)
            {
                SaveData( item.Key );
            }
        }

    }
 
}
