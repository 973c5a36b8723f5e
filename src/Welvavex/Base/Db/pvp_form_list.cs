/*
 * Mirrors rows of the pvp_form_list table in the shared static dataMap, keyed by id, and syncs
 * them with the database through DataBaseMgr's dynamicDBA. A row reaches the cache in one of three
 * ways: by id through GetDataById and AddData, by filtered query through the GetDataByQuery
 * overloads and readData, or as the whole table through LoadAllData after the cache is emptied.
 * InsertData creates a row with only its id and caches it, SaveData writes all fields of a cached
 * object back by id, and DeleteData and ClearData remove rows from both sides. Six columns are
 * floats: they are read with GetFloat and written as invariant-culture text. Methods that open a
 * reader or change rows call dynamicDBA.Close() when finished, except the two GetDataCount
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using Welvavex.Base.Db;

namespace Welvavex.Base.Db
{
        /// <summary>
        /// Static-only container, so one cache of this table is shared by the whole program.
        /// </summary>
        public class pvp_form_list
        {
            /// <summary>
            /// One table row; each field name matches the column name used to read it and to write
            /// it back.
            /// </summary>
            public class pvp_form_list_data
            {
                /// <summary>
                /// Primary key, and also this object's key in dataMap.
                /// </summary>
                public int id;
                public int form_id;
                public int team_type;
                public int card_id;
                public int team_shape;
                /// <summary>
                /// The six position fields are single-precision floats, unlike the int columns
                /// around them.
                /// </summary>
                public float pos_x;
                public float pos_y;
                public float pos_z;
                public float hero_pos_x;
                public float hero_pos_y;
                public float hero_pos_z;
                public int status;
                public int wave;
                public int skill_order;
                /// <summary>
                /// Leaves every field at 0; the loaders in this class always use the full
                /// constructor.
                /// </summary>
                public pvp_form_list_data() {}
                /// <summary>
                /// Assigns the arguments one to one; callers pass them in the order they read the
                /// columns.
                /// </summary>
                public pvp_form_list_data(int id,int form_id,int team_type,int card_id,int team_shape,float pos_x,float pos_y,float pos_z,float hero_pos_x,float hero_pos_y,float hero_pos_z,int status,int wave,int skill_order)
                {
                        this.id = id;
                        this.form_id = form_id;
                        this.team_type = team_type;
                        this.card_id = card_id;
                        this.team_shape = team_shape;
                        this.pos_x = pos_x;
                        this.pos_y = pos_y;
                        this.pos_z = pos_z;
                        this.hero_pos_x = hero_pos_x;
                        this.hero_pos_y = hero_pos_y;
                        this.hero_pos_z = hero_pos_z;
                        this.status = status;
                        this.wave = wave;
                        this.skill_order = skill_order;
                }
                
            }
            /// <summary>
            /// The single table every query in this class targets.
            /// </summary>
            private const string tableName = "pvp_form_list";
            /// <summary>
            /// Public, static cache keyed by id. Outside code can change cached objects in place,
            /// and SaveData or SaveAllData then writes those changes to the table.
            /// </summary>
            public static Dictionary<int, pvp_form_list_data> dataMap = new Dictionary<int, pvp_form_list_data>();
            /// <summary>
            /// Counts rows in the table itself, regardless of how many are cached.
            /// </summary>
            public static int GetDataCount()
            {
                return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
            }
            /// <summary>
            /// Counts rows matching parallel arrays in which col[i], op[i] and value[i] make one
            /// condition, just as AddData builds id = value.
            /// </summary>
            public static int GetDataCount(string[] col, string[] op, string[] value)
            {
                return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
            }
            /// <summary>
            /// Reads the row for one id into dataMap and returns false if the select returns
            /// nothing. It must only run for an uncached id, since Dictionary.Add throws
            /// ArgumentException on a duplicate key.
            /// </summary>
            private static bool AddData(int idParm)
            {
                string id = Convert.ToString(idParm);
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
                // Only the first result row is looked at; the empty case closes the connection
                // before returning.
                if (!reader.Read())
                {
                    DataBaseMgr.GetInstance().dynamicDBA.Close();
                    return false;
                }
                // Each column is looked up by name with GetOrdinal, so the table's column order is
                // irrelevant.
                int colId = reader.GetInt32(reader.GetOrdinal("id"));
                int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
                int team_type = reader.GetInt32(reader.GetOrdinal("team_type"));
                int card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
                int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
                // GetFloat yields a float, so each position is held at single precision in the
                // cache.
                float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
                float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
                float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));
                float hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
                float hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
                float hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
                int status = reader.GetInt32(reader.GetOrdinal("status"));
                int wave = reader.GetInt32(reader.GetOrdinal("wave"));
                int skill_order = reader.GetInt32(reader.GetOrdinal("skill_order"));
                pvp_form_list_data data = new pvp_form_list_data(colId,form_id,team_type,card_id,team_shape,pos_x,pos_y,pos_z,hero_pos_x,hero_pos_y,hero_pos_z,status,wave,skill_order);
                // Added under the id read from the row, which equals idParm for this equality
                // select.
                dataMap.Add(colId, data);
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return true;
            }

            /// <summary>
            /// Returns the one cached instance for an id, loading it on first use. Null means the
            /// table has no such row, and nothing is cached for it.
            /// </summary>
            public static pvp_form_list_data GetDataById(int id)
            {
                // AddData runs only if the key is absent. For example, with id 3 uncached, row 3
                // is loaded and cached; a later call with 3 returns the same object without a
                // query.
                if (!dataMap.ContainsKey(id) && !AddData(id))
                {
                    return null;
                }
                return dataMap[id];
            }

            /// <summary>
            /// Builds an object for each result row and caches only ids not yet in dataMap. For an
            /// id that was already cached, the returned list holds a separate copy rather than the
            /// cached object, so changing that copy does not affect what SaveData writes.
            /// </summary>
            private static List<pvp_form_list_data> readData(SqliteDataReader reader)
            {
                List<pvp_form_list_data> result = new List<pvp_form_list_data>();
                while (reader.Read())
                {
                        int colId = reader.GetInt32(reader.GetOrdinal("id"));
                        int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
                        int team_type = reader.GetInt32(reader.GetOrdinal("team_type"));
                        int card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
                        int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
                        float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
                        float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
                        float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));
                        float hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
                        float hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
                        float hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
                        int status = reader.GetInt32(reader.GetOrdinal("status"));
                        int wave = reader.GetInt32(reader.GetOrdinal("wave"));
                        int skill_order = reader.GetInt32(reader.GetOrdinal("skill_order"));
                        pvp_form_list_data data = new pvp_form_list_data(colId,form_id,team_type,card_id,team_shape,pos_x,pos_y,pos_z,hero_pos_x,hero_pos_y,hero_pos_z,status,wave,skill_order);
                    // Skipping known ids keeps Add from throwing when a query returns rows that
                    // are already cached.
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
            /// Returns all rows that meet the parallel col/op/value conditions; readData caches any
            /// new ids.
            /// </summary>
            public static List<pvp_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
                return readData(reader);
            }
            /// <summary>
            /// Adds sorting, passing orderItem and orderOp through.
            /// </summary>
            public static List<pvp_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
                return readData(reader);
            }
                        /// <summary>
                        /// Adds paging: start and count go through to select one slice of the
                        /// matches.
                        /// </summary>
                        public static List<pvp_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);
                return readData(reader);
            }
            /// <summary>
            /// Sorting and paging combined.
            /// </summary>
            public static List<pvp_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
            {
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
                return readData(reader);
            }
            
            /// <summary>
            /// Reloads the full table into an emptied cache. Clearing first avoids duplicate-key
            /// exceptions for ids that were cached before, but two rows sharing an id would still
            /// make Add throw.
            /// </summary>
            public static void LoadAllData()
            {
                UnLoadAllData();
                SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
                while (reader.Read())
                {
                    int colId = reader.GetInt32(reader.GetOrdinal("id"));
                    int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
                    int team_type = reader.GetInt32(reader.GetOrdinal("team_type"));
                    int card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
                    int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
                    float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
                    float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
                    float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));
                    float hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
                    float hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
                    float hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
                    int status = reader.GetInt32(reader.GetOrdinal("status"));
                    int wave = reader.GetInt32(reader.GetOrdinal("wave"));
                    int skill_order = reader.GetInt32(reader.GetOrdinal("skill_order"));
                    pvp_form_list_data data = new pvp_form_list_data(colId,form_id,team_type,card_id,team_shape,pos_x,pos_y,pos_z,hero_pos_x,hero_pos_y,hero_pos_z,status,wave,skill_order);
                    dataMap.Add(colId, data);
                }
                DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Drops cached objects only; the table keeps its rows, and GetDataById can load them
            /// again.
            /// </summary>
            public static void UnLoadAllData()
            {
                dataMap.Clear();
            }

            /// <summary>
            /// When the id is not cached, inserts a row holding just that id, so other columns take
            /// the table's defaults, and then reads the row back. A cached id is returned unchanged
            /// without any insert. If the read-back finds no row, dataMap[idParm] throws
            /// KeyNotFoundException.
            /// </summary>
            public static pvp_form_list_data InsertData(int idParm)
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
            /// Deletes from the table only when the id is cached; an uncached id leaves its
            /// database row in place.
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
            /// Pushes all fourteen fields of the object for id to its row. If no row exists,
            /// GetDataById returns null and data.id throws NullReferenceException.
            /// </summary>
            public static void SaveData(int id)
            {
                    pvp_form_list_data data = GetDataById(id);
                    // sqlid selects the row, while colid supplies the new id column value; they
                    // match unless data.id was changed after caching.
                    string sqlid = Convert.ToString(id);
                    string colid = Convert.ToString(data.id);
                    string colform_id = Convert.ToString(data.form_id);
                    string colteam_type = Convert.ToString(data.team_type);
                    string colcard_id = Convert.ToString(data.card_id);
                    string colteam_shape = Convert.ToString(data.team_shape);
                    // Floats are turned into text with the invariant culture's number format.
                    string colpos_x = Convert.ToString(data.pos_x, System.Globalization.CultureInfo.InvariantCulture);
                    // For example, 1.5 is written as "1.5" even where the current culture would
                    // produce "1,5", so the text does not depend on the machine's locale.
                    string colpos_y = Convert.ToString(data.pos_y, System.Globalization.CultureInfo.InvariantCulture);
                    string colpos_z = Convert.ToString(data.pos_z, System.Globalization.CultureInfo.InvariantCulture);
                    string colhero_pos_x = Convert.ToString(data.hero_pos_x, System.Globalization.CultureInfo.InvariantCulture);
                    string colhero_pos_y = Convert.ToString(data.hero_pos_y, System.Globalization.CultureInfo.InvariantCulture);
                    string colhero_pos_z = Convert.ToString(data.hero_pos_z, System.Globalization.CultureInfo.InvariantCulture);
                    // The int fields use Convert.ToString without a culture argument, so they are
                    // formatted with the current culture.
                    string colstatus = Convert.ToString(data.status);
                    string colwave = Convert.ToString(data.wave);
                    string colskill_order = Convert.ToString(data.skill_order);
                    DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(
                            tableName, 
                            new string[]{"id","form_id","team_type","card_id","team_shape","pos_x","pos_y","pos_z","hero_pos_x","hero_pos_y","hero_pos_z","status","wave","skill_order"}, 
                            new string[]{colid,colform_id,colteam_type,colcard_id,colteam_shape,colpos_x,colpos_y,colpos_z,colhero_pos_x,colhero_pos_y,colhero_pos_z,colstatus,colwave,colskill_order}, 
                            "id", 
                            sqlid);
                    DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Empties the table first, then the cache, so no cached object refers to a deleted
            /// row.
            /// </summary>
            public static void ClearData()
            {
                DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
                dataMap.Clear();
                DataBaseMgr.GetInstance().dynamicDBA.Close();
            }

            /// <summary>
            /// Saves each cached object in turn. Because every key is cached, SaveData's
            /// GetDataById never calls AddData, so dataMap is not modified during the foreach,
            /// which would throw InvalidOperationException.
            /// </summary>
            public static void SaveAllData()
            {
                foreach (KeyValuePair<int, pvp_form_list_data> kv in dataMap)
                {
                    SaveData(kv.Key);
                }
            }


        }

}
