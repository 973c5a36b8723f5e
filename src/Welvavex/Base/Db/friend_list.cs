/*
 * Keeps an in-memory cache of friend_list table rows in the shared static dataMap, keyed by row
 * id, and moves rows between that cache and the database through DataBaseMgr's dynamicDBA. Reads
 * happen in three ways: one row at a time (GetDataById falls back to AddData on a cache miss), by
 * filtered query (the GetDataByQuery overloads feeding readData), or for the whole table
 * (LoadAllData, which empties the cache first). Writes go the other way: InsertData creates a row
 * holding only its id and then caches it, SaveData pushes every field of a cached object back by
 * id, and DeleteData and ClearData remove rows from both places. Methods that open a reader or
 * change rows call dynamicDBA.Close() when their work is done; the two GetDataCount methods do
 * not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using Welvavex.Base.Db;

namespace Welvavex.Base.Db
{
        /// <summary>
        /// Every member is static, so the whole program shares one cache for this table and there
        /// is no per-instance state.
        /// </summary>
        public class friend_list
        {
            /// <summary>
            /// One table row as plain public fields whose names match the column names that the
            /// readers look up and that SaveData writes.
            /// </summary>
            public class friend_list_data
            {
                /// <summary>
                /// The row's key, and also the key this object is stored under in dataMap.
                /// </summary>
                public int id;
                public string player_id;
                public string user_name;
                public string self_status;
                public int level;
                public int quality;
                public int grade;
                public int show_card_id;
                public int show_hero_id;
                public int show_army_id;
                public int show_force;
                public int accept;
                /// <summary>
                /// Leaves every field at its default, 0 or null; the loaders in this class always
                /// use the full constructor instead.
                /// </summary>
                public friend_list_data() {}
                /// <summary>
                /// Copies each argument unchanged; the callers pass values in the order they read
                /// the columns.
                /// </summary>
                public friend_list_data(int id,string player_id,string user_name,string self_status,int level,int quality,int grade,int show_card_id,int show_hero_id,int show_army_id,int show_force,int accept)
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
                        this.accept = accept;
                }
                
            }
            /// <summary>
            /// Passed to every dynamicDBA call, so all queries here target this single table.
            /// </summary>
            private const string tableName = "friend_list";
            /// <summary>
            /// Public and shared, so any caller can read or modify cached objects directly;
            /// SaveAllData writes back whatever this map holds at that moment.
            /// </summary>
            public static Dictionary<int, friend_list_data> dataMap = new Dictionary<int, friend_list_data>();
            /// <summary>
            /// Counts rows in the database table rather than in dataMap, so the result can differ
            /// from dataMap.Count when only part of the table is cached.
            /// </summary>
            public static int GetDataCount()
            {
                return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
            }
            /// <summary>
            /// The filter is three parallel arrays: col[i], op[i] and value[i] form one condition,
            /// in the same shape AddData uses for its single id = value test.
            /// </summary>
            public static int GetDataCount(string[] col, string[] op, string[] value)
            {
                return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
            }
            /// <summary>
            /// Loads one row by id into dataMap and returns false when the select yields no row.
            /// The caller must know the id is not yet cached, because Dictionary.Add throws
            /// ArgumentException on a duplicate key.
            /// </summary>
            private static bool AddData(int idParm)
            {
                // The id is handed to dynamicDBA as text, as is every value in this class.
                string id = Convert.ToString(idParm);
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
                // Only the first row is used; when there is none, the connection is still closed
                // before returning false.
                if (!reader.Read())
                {
                    DataBaseMgr.GetInstance().dynamicDBA.Close();
                    return false;
                }
                // Columns are located by name, so their order in the table doesn't matter.
                int colId = reader.GetInt32(reader.GetOrdinal("id"));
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
                int accept = reader.GetInt32(reader.GetOrdinal("accept"));
                friend_list_data data = new friend_list_data(colId,player_id,user_name,self_status,level,quality,grade,show_card_id,show_hero_id,show_army_id,show_force,accept);
                // The object is stored under the id read back from the row, which is the requested
                // id when the row matched on id = idParm.
                dataMap.Add(colId, data);
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return true;
            }

            /// <summary>
            /// Returns the cached instance, loading it first on a miss, so repeated calls hand back
            /// the same object; null means no row has that id.
            /// </summary>
            public static friend_list_data GetDataById(int id)
            {
                // Short-circuit: AddData runs only on a cache miss. For example, a first call with
                // 7 loads row 7, and a second call finds key 7 and skips the database.
                if (!dataMap.ContainsKey(id) && !AddData(id))
                {
                    return null;
                }
                return dataMap[id];
            }

            /// <summary>
            /// Builds one object per result row. New ids go into dataMap. For an id that is already
            /// cached, the cached object stays in the map and the list gets a separate copy, so
            /// edits made to that list item are not what SaveData writes.
            /// </summary>
            private static List<friend_list_data> readData(SqliteDataReader reader)
            {
                List<friend_list_data> result = new List<friend_list_data>();
                while (reader.Read())
                {
                        int colId = reader.GetInt32(reader.GetOrdinal("id"));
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
                        int accept = reader.GetInt32(reader.GetOrdinal("accept"));
                        friend_list_data data = new friend_list_data(colId,player_id,user_name,self_status,level,quality,grade,show_card_id,show_hero_id,show_army_id,show_force,accept);
                    // This check lets query results overlap the cache without Add throwing on a
                    // duplicate key.
                    if (!dataMap.ContainsKey(colId))
                    {
                        dataMap.Add(colId, data);
                    }
                result.Add(data);
                }
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return result;
            }
            /// <summary>
            /// Returns every row that meets all the parallel col/op/value conditions; readData
            /// caches any that are new.
            /// </summary>
            public static List<friend_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
                return readData(reader);
            }
            /// <summary>
            /// Same filter, with orderItem and orderOp passed on to sort the rows.
            /// </summary>
            public static List<friend_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
                return readData(reader);
            }
                        /// <summary>
                        /// Same filter, with start and count passed on to return one page of rows.
                        /// </summary>
                        public static List<friend_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);
                return readData(reader);
            }
            /// <summary>
            /// Filter, sort and page together.
            /// </summary>
            public static List<friend_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
                return readData(reader);
            }
            
            /// <summary>
            /// Replaces the cache with the full table. Clearing first keeps Add from throwing on
            /// ids that were already cached, though an id appearing twice in the table would still
            /// throw.
            /// </summary>
            public static void LoadAllData()
            {
                UnLoadAllData();
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
                while (reader.Read())
                {
                    int colId = reader.GetInt32(reader.GetOrdinal("id"));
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
                    int accept = reader.GetInt32(reader.GetOrdinal("accept"));
                    friend_list_data data = new friend_list_data(colId,player_id,user_name,self_status,level,quality,grade,show_card_id,show_hero_id,show_army_id,show_force,accept);
                    dataMap.Add(colId, data);
                }
                DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Empties only the cache; database rows stay, and a later GetDataById reloads them one
            /// by one.
            /// </summary>
            public static void UnLoadAllData()
            {
                dataMap.Clear();
            }

            /// <summary>
            /// For an uncached id, inserts a row with only its id set, leaving the other columns to
            /// the table's defaults, then reads the row back into the cache. An id that is already
            /// cached is returned as is, without touching the database. If AddData cannot read the
            /// new row back, dataMap[idParm] throws KeyNotFoundException.
            /// </summary>
            public static friend_list_data InsertData(int idParm)
            {
                if (!dataMap.ContainsKey(idParm))
                {
                    string id = Convert.ToString(idParm);
                    DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"id"}, new string[]{id});
                    AddData(idParm);
                }
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return dataMap[idParm];
            }

            /// <summary>
            /// The row is deleted only when its id is cached; for an uncached id the database row
            /// stays, and only Close runs.
            /// </summary>
            public static void DeleteData(int idParm)
            {
                if (dataMap.ContainsKey(idParm))
                {
                    string id = Convert.ToString(idParm);
                    DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[]{"id"}, new string[]{id});
                    dataMap.Remove(idParm);
                }
                DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Writes every field of the object for id back to its row. GetDataById loads the
            /// object first when it is not cached; if no row exists it returns null, and reading
            /// data.id then throws NullReferenceException.
            /// </summary>
            public static void SaveData(int id)
            {
                    friend_list_data data = GetDataById(id);
                    // The target row is chosen by sqlid, the requested id, while colid is sent as
                    // the id column's value. The two are equal unless data.id was changed after
                    // caching.
                    string sqlid = Convert.ToString(id);
                    string colid = Convert.ToString(data.id);
                    string colplayer_id = Convert.ToString(data.player_id);
                    string coluser_name = Convert.ToString(data.user_name);
                    string colself_status = Convert.ToString(data.self_status);
                    string collevel = Convert.ToString(data.level);
                    string colquality = Convert.ToString(data.quality);
                    string colgrade = Convert.ToString(data.grade);
                    string colshow_card_id = Convert.ToString(data.show_card_id);
                    string colshow_hero_id = Convert.ToString(data.show_hero_id);
                    string colshow_army_id = Convert.ToString(data.show_army_id);
                    string colshow_force = Convert.ToString(data.show_force);
                    string colaccept = Convert.ToString(data.accept);
                    DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(
                            tableName, 
                            new string[]{"id","player_id","user_name","self_status","level","quality","grade","show_card_id","show_hero_id","show_army_id","show_force","accept"}, 
                            new string[]{colid,colplayer_id,coluser_name,colself_status,collevel,colquality,colgrade,colshow_card_id,colshow_hero_id,colshow_army_id,colshow_force,colaccept}, 
                            "id", 
                            sqlid);
                    DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Empties the table, then the cache, so that no cached object outlives its row.
            /// </summary>
            public static void ClearData()
            {
                DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
                dataMap.Clear();
                DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Writes back each cached object. Every key is already cached, so GetDataById inside
            /// SaveData never reaches AddData and dataMap is not modified during the foreach, which
            /// would throw InvalidOperationException.
            /// </summary>
            public static void SaveAllData()
            {
                foreach (KeyValuePair<int, friend_list_data> kv in dataMap)
                {
                    SaveData(kv.Key);
                }
            }


        }

}
