/*
 * Caches rows of the user_info table in the shared static dataMap, keyed by id, and keeps them in
 * step with the database through DataBaseMgr's dynamicDBA. GetDataById serves cached objects and
 * calls AddData on a miss, the GetDataByQuery overloads pass filtered, sorted or paged results
 * through readData, and LoadAllData refills the emptied cache from the whole table. InsertData
 * creates an id-only row and caches it, SaveData writes every field of a cached object back by id,
 * and DeleteData and ClearData remove rows from table and cache. Methods that open a reader or
 * modify rows call dynamicDBA.Close() afterwards; the two GetDataCount methods do not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using Welvavex.Base.Db;

namespace Welvavex.Base.Db
{
        /// <summary>
        /// Holds no instance state; all members are static, so every caller shares the same cache.
        /// </summary>
        public class user_info
        {
            /// <summary>
            /// One row as public fields named after its columns. user_name is the only string
            /// field; the rest are ints.
            /// </summary>
            public class user_info_data
            {
                /// <summary>
                /// Row key, and also the key of this object in dataMap.
                /// </summary>
                public int id;
                public string user_name;
                public int avatar_id;
                public int level;
                public int exp;
                public int health;
                public int energy;
                public int gold;
                public int gem;
                public int force;
                public int honor;
                public int form_count;
                public int atk_form_id;
                public int def_form_id;
                /// <summary>
                /// The only constructor, so every instance needs all fourteen values; unlike
                /// friend_list_data and pvp_form_list_data, this type has no empty form.
                /// </summary>
                public user_info_data(int id,string user_name,int avatar_id,int level,int exp,int health,int energy,int gold,int gem,int force,int honor,int form_count,int atk_form_id,int def_form_id)
                {
                        this.id = id;
                        this.user_name = user_name;
                        this.avatar_id = avatar_id;
                        this.level = level;
                        this.exp = exp;
                        this.health = health;
                        this.energy = energy;
                        this.gold = gold;
                        this.gem = gem;
                        this.force = force;
                        this.honor = honor;
                        this.form_count = form_count;
                        this.atk_form_id = atk_form_id;
                        this.def_form_id = def_form_id;
                }
                
            }
            /// <summary>
            /// The single table every dynamicDBA call in this class targets.
            /// </summary>
            private const string tableName = "user_info";
            /// <summary>
            /// Public cache keyed by id. Changes made to its objects reach the table only through
            /// SaveData or SaveAllData.
            /// </summary>
            public static Dictionary<int, user_info_data> dataMap = new Dictionary<int, user_info_data>();
            /// <summary>
            /// Counts rows in the table, not cached objects, so it can exceed dataMap.Count.
            /// </summary>
            public static int GetDataCount()
            {
                return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
            }
            /// <summary>
            /// Conditions come as parallel arrays, with col[i], op[i] and value[i] making one test,
            /// in the same shape as AddData's id = value.
            /// </summary>
            public static int GetDataCount(string[] col, string[] op, string[] value)
            {
                return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
            }
            /// <summary>
            /// Loads the row for one id into dataMap and returns false when no row comes back. The
            /// id must not already be cached, because Dictionary.Add throws ArgumentException on an
            /// existing key.
            /// </summary>
            private static bool AddData(int idParm)
            {
                string id = Convert.ToString(idParm);
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
                // Only the first row is taken; when there is none, Close still runs before
                // returning false.
                if (!reader.Read())
                {
                    DataBaseMgr.GetInstance().dynamicDBA.Close();
                    return false;
                }
                // GetOrdinal finds each column by name, so the physical column order doesn't
                // matter.
                int colId = reader.GetInt32(reader.GetOrdinal("id"));
                string user_name = reader.GetString(reader.GetOrdinal("user_name"));
                int avatar_id = reader.GetInt32(reader.GetOrdinal("avatar_id"));
                int level = reader.GetInt32(reader.GetOrdinal("level"));
                int exp = reader.GetInt32(reader.GetOrdinal("exp"));
                int health = reader.GetInt32(reader.GetOrdinal("health"));
                int energy = reader.GetInt32(reader.GetOrdinal("energy"));
                int gold = reader.GetInt32(reader.GetOrdinal("gold"));
                int gem = reader.GetInt32(reader.GetOrdinal("gem"));
                int force = reader.GetInt32(reader.GetOrdinal("force"));
                int honor = reader.GetInt32(reader.GetOrdinal("honor"));
                int form_count = reader.GetInt32(reader.GetOrdinal("form_count"));
                int atk_form_id = reader.GetInt32(reader.GetOrdinal("atk_form_id"));
                int def_form_id = reader.GetInt32(reader.GetOrdinal("def_form_id"));
                user_info_data data = new user_info_data(colId,user_name,avatar_id,level,exp,health,energy,gold,gem,force,honor,form_count,atk_form_id,def_form_id);
                // Stored under the id read from the row, which matches idParm for this equality
                // select.
                dataMap.Add(colId, data);
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return true;
            }

            /// <summary>
            /// Returns the cached object for an id, loading it on the first request. Null means no
            /// such row, and nothing is cached for that id.
            /// </summary>
            public static user_info_data GetDataById(int id)
            {
                // Because && short-circuits, AddData is reached only on a miss. For example, with
                // id 12 uncached, the first call loads row 12; later calls return that same object
                // without querying.
                if (!dataMap.ContainsKey(id) && !AddData(id))
                {
                    return null;
                }
                return dataMap[id];
            }

            /// <summary>
            /// Creates one object per result row and caches only ids that are not yet present. For
            /// an already-cached id, the list entry is a separate copy, so modifying it has no
            /// effect on what SaveData writes.
            /// </summary>
            private static List<user_info_data> readData(SqliteDataReader reader)
            {
                List<user_info_data> result = new List<user_info_data>();
                while (reader.Read())
                {
                        int colId = reader.GetInt32(reader.GetOrdinal("id"));
                        string user_name = reader.GetString(reader.GetOrdinal("user_name"));
                        int avatar_id = reader.GetInt32(reader.GetOrdinal("avatar_id"));
                        int level = reader.GetInt32(reader.GetOrdinal("level"));
                        int exp = reader.GetInt32(reader.GetOrdinal("exp"));
                        int health = reader.GetInt32(reader.GetOrdinal("health"));
                        int energy = reader.GetInt32(reader.GetOrdinal("energy"));
                        int gold = reader.GetInt32(reader.GetOrdinal("gold"));
                        int gem = reader.GetInt32(reader.GetOrdinal("gem"));
                        int force = reader.GetInt32(reader.GetOrdinal("force"));
                        int honor = reader.GetInt32(reader.GetOrdinal("honor"));
                        int form_count = reader.GetInt32(reader.GetOrdinal("form_count"));
                        int atk_form_id = reader.GetInt32(reader.GetOrdinal("atk_form_id"));
                        int def_form_id = reader.GetInt32(reader.GetOrdinal("def_form_id"));
                        user_info_data data = new user_info_data(colId,user_name,avatar_id,level,exp,health,energy,gold,gem,force,honor,form_count,atk_form_id,def_form_id);
                    // This check keeps Add from throwing when a query returns rows that are
                    // already cached.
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
            /// Returns every row meeting the parallel col/op/value conditions; readData caches any
            /// new ids.
            /// </summary>
            public static List<user_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
                return readData(reader);
            }
            /// <summary>
            /// Same filter, with orderItem and orderOp passed on to sort the results.
            /// </summary>
            public static List<user_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
                return readData(reader);
            }
                        /// <summary>
                        /// Same filter, with start and count passed on to select one page.
                        /// </summary>
                        public static List<user_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);
                return readData(reader);
            }
            /// <summary>
            /// Sorting and paging together.
            /// </summary>
            public static List<user_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
                return readData(reader);
            }
            
            /// <summary>
            /// Refills the cache from the full table. Clearing first stops Add from throwing on ids
            /// cached earlier, though duplicate ids within the table would still throw.
            /// </summary>
            public static void LoadAllData()
            {
                UnLoadAllData();
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
                while (reader.Read())
                {
                    int colId = reader.GetInt32(reader.GetOrdinal("id"));
                    string user_name = reader.GetString(reader.GetOrdinal("user_name"));
                    int avatar_id = reader.GetInt32(reader.GetOrdinal("avatar_id"));
                    int level = reader.GetInt32(reader.GetOrdinal("level"));
                    int exp = reader.GetInt32(reader.GetOrdinal("exp"));
                    int health = reader.GetInt32(reader.GetOrdinal("health"));
                    int energy = reader.GetInt32(reader.GetOrdinal("energy"));
                    int gold = reader.GetInt32(reader.GetOrdinal("gold"));
                    int gem = reader.GetInt32(reader.GetOrdinal("gem"));
                    int force = reader.GetInt32(reader.GetOrdinal("force"));
                    int honor = reader.GetInt32(reader.GetOrdinal("honor"));
                    int form_count = reader.GetInt32(reader.GetOrdinal("form_count"));
                    int atk_form_id = reader.GetInt32(reader.GetOrdinal("atk_form_id"));
                    int def_form_id = reader.GetInt32(reader.GetOrdinal("def_form_id"));
                    user_info_data data = new user_info_data(colId,user_name,avatar_id,level,exp,health,energy,gold,gem,force,honor,form_count,atk_form_id,def_form_id);
                    dataMap.Add(colId, data);
                }
                DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Clears the cache only; rows remain in the table, and GetDataById reloads them on
            /// demand.
            /// </summary>
            public static void UnLoadAllData()
            {
                dataMap.Clear();
            }

            /// <summary>
            /// For an uncached id, inserts a row carrying only that id, so other columns get the
            /// table's defaults, and then caches it through AddData. An id already in dataMap is
            /// returned with no insert. If the new row cannot be read back, dataMap[idParm] throws
            /// KeyNotFoundException.
            /// </summary>
            public static user_info_data InsertData(int idParm)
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
            /// The table row is deleted only when the id is cached; an uncached id's row survives,
            /// and only Close runs.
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
            /// Writes all fourteen fields of the object for id back to its row, loading the object
            /// first if needed. A missing row makes GetDataById return null, and data.id then
            /// throws NullReferenceException.
            /// </summary>
            public static void SaveData(int id)
            {
                    user_info_data data = GetDataById(id);
                    // sqlid selects which row to update, while colid is written into the id
                    // column; they differ only if data.id was changed after caching.
                    string sqlid = Convert.ToString(id);
                    string colid = Convert.ToString(data.id);
                    string coluser_name = Convert.ToString(data.user_name);
                    string colavatar_id = Convert.ToString(data.avatar_id);
                    string collevel = Convert.ToString(data.level);
                    string colexp = Convert.ToString(data.exp);
                    string colhealth = Convert.ToString(data.health);
                    string colenergy = Convert.ToString(data.energy);
                    string colgold = Convert.ToString(data.gold);
                    string colgem = Convert.ToString(data.gem);
                    string colforce = Convert.ToString(data.force);
                    string colhonor = Convert.ToString(data.honor);
                    string colform_count = Convert.ToString(data.form_count);
                    string colatk_form_id = Convert.ToString(data.atk_form_id);
                    string coldef_form_id = Convert.ToString(data.def_form_id);
                    DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(
                            tableName, 
                            new string[]{"id","user_name","avatar_id","level","exp","health","energy","gold","gem","force","honor","form_count","atk_form_id","def_form_id"}, 
                            new string[]{colid,coluser_name,colavatar_id,collevel,colexp,colhealth,colenergy,colgold,colgem,colforce,colhonor,colform_count,colatk_form_id,coldef_form_id}, 
                            "id", 
                            sqlid);
                    DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Wipes the table's contents and then the cache, so no cached object refers to a
            /// deleted row.
            /// </summary>
            public static void ClearData()
            {
                DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
                dataMap.Clear();
                DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Saves each cached object. With every key already cached, SaveData never triggers
            /// AddData, so the foreach does not see dataMap change, which would throw
            /// InvalidOperationException.
            /// </summary>
            public static void SaveAllData()
            {
                foreach (KeyValuePair<int, user_info_data> kv in dataMap)
                {
                    SaveData(kv.Key);
                }
            }


        }

}
