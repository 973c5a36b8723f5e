/*
 * Mirrors the pvp_role_list table in a static id-keyed cache of pvp_role_list_data objects. Rows
 * are read through DataBaseMgr's dynamicDBA, and field edits are written back with SaveData or
 * SaveAllData. GetDataById loads a single row on a cache miss. LoadAllData and the GetDataByQuery
 * overloads build objects from a reader and cache those with new ids. Underscored columns such as
 * gem_id1 and grade_exp map to fields of the same name, passing through camel-case locals on the
 * way to the constructor.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
    public class pvp_role_list
    {
        /// <summary>
        /// Static cache shared by all callers, keyed by the id column. The objects in it are the
        /// ones SaveData writes, so edits must be made on these instances to be saved.
        /// </summary>
        public static Dictionary<int, pvp_role_list.pvp_role_list_data> dataMap = new Dictionary<int, pvp_role_list.pvp_role_list_data>();
        private const string tableName = "pvp_role_list";
        public static int GetDataCount()
        {
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        /// <summary>
        /// Row count under conditions. The three arrays pass to GetRowCount unchanged, in the same
        /// form AddData uses for id = value.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
        }
        /// <summary>
        /// Reads the first row with the given id into the cache and reports whether one existed.
        /// The connection is closed on both the found and the not-found path. Callers must make
        /// sure the id is not already cached, because Dictionary.Add throws on a repeated key.
        /// </summary>
        private static bool AddData(int idParm)
        {
            string value = Convert.ToString(idParm);
            SqliteDataReader sqliteDataReader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, new string[]
            {
                "id"
            }, new string[]
            {
                "="
            }, new string[]
            {
                value
            });
            if (!sqliteDataReader.Read())
            {
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return false;
            }
            int id = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id"));
            int kind = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("kind"));
            int level = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("level"));
            int grade = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("grade"));
            // Underscored column names are read into camel-case locals here. The constructor takes
            // them by position, and every parameter is an int, so a swapped argument still
            // compiles and puts a value in the wrong field.
            int gemId1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gem_id1"));
            int gemId2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gem_id2"));
            int gemId3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gem_id3"));
            int gemId4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gem_id4"));
            int gradeExp = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("grade_exp"));
            pvp_role_list.pvp_role_list_data data = new pvp_role_list.pvp_role_list_data(id, kind, level, grade, gemId1, gemId2, gemId3, gemId4, gradeExp);
            pvp_role_list.dataMap.Add(id, data);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        /// <summary>
        /// Cache hit returns at once; on a miss AddData queries the table. Null means no row has
        /// this id, e.g. GetDataById(99) on a table without id 99.
        /// </summary>
        public static pvp_role_list.pvp_role_list_data GetDataById(int id)
        {
            if (!pvp_role_list.dataMap.ContainsKey(id) && !pvp_role_list.AddData(id))
            {
                return null;
            }
            return pvp_role_list.dataMap[id];
        }
        /// <summary>
        /// Turns every row in the reader into an object and closes the connection once the reader
        /// is drained. A row whose id is already cached does not replace the cached object. The
        /// list still gets a fresh copy for that id, and SaveData will not see edits to it.
        /// </summary>
        private static List<pvp_role_list.pvp_role_list_data> readData(SqliteDataReader reader)
        {
            List<pvp_role_list.pvp_role_list_data> list = new List<pvp_role_list.pvp_role_list_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int kind = reader.GetInt32(reader.GetOrdinal("kind"));
                int level = reader.GetInt32(reader.GetOrdinal("level"));
                int grade = reader.GetInt32(reader.GetOrdinal("grade"));
                int gemId1 = reader.GetInt32(reader.GetOrdinal("gem_id1"));
                int gemId2 = reader.GetInt32(reader.GetOrdinal("gem_id2"));
                int gemId3 = reader.GetInt32(reader.GetOrdinal("gem_id3"));
                int gemId4 = reader.GetInt32(reader.GetOrdinal("gem_id4"));
                int gradeExp = reader.GetInt32(reader.GetOrdinal("grade_exp"));
                pvp_role_list.pvp_role_list_data pvp_role_list_data = new pvp_role_list.pvp_role_list_data(id, kind, level, grade, gemId1, gemId2, gemId3, gemId4, gradeExp);
                if (!pvp_role_list.dataMap.ContainsKey(id))
                {
                    pvp_role_list.dataMap.Add(id, pvp_role_list_data);
                }
                list.Add(pvp_role_list_data);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return list;
        }
        /// <summary>
        /// Query over all columns with the given filter; results also fill the cache.
        /// </summary>
        public static List<pvp_role_list.pvp_role_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value);
            return pvp_role_list.readData(reader);
        }
        /// <summary>
        /// Adds ordering, passed as given to SelectWhere.
        /// </summary>
        public static List<pvp_role_list.pvp_role_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, orderItem, orderOp);
            return pvp_role_list.readData(reader);
        }
        /// <summary>
        /// Adds start and count, passed as given to SelectWhere.
        /// </summary>
        public static List<pvp_role_list.pvp_role_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, start, count);
            return pvp_role_list.readData(reader);
        }
        /// <summary>
        /// Filter, ordering, start and count together.
        /// </summary>
        public static List<pvp_role_list.pvp_role_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, orderItem, orderOp, start, count);
            return pvp_role_list.readData(reader);
        }
        /// <summary>
        /// Reloads the whole table. The cache is cleared first so Dictionary.Add meets no keys left
        /// from earlier loads; only two rows with the same id can make it throw.
        /// </summary>
        public static void LoadAllData()
        {
            pvp_role_list.UnLoadAllData();
            SqliteDataReader sqliteDataReader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while (sqliteDataReader.Read())
            {
                int id = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id"));
                int kind = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("kind"));
                int level = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("level"));
                int grade = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("grade"));
                int gemId1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gem_id1"));
                int gemId2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gem_id2"));
                int gemId3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gem_id3"));
                int gemId4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gem_id4"));
                int gradeExp = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("grade_exp"));
                pvp_role_list.pvp_role_list_data value = new pvp_role_list.pvp_role_list_data(id, kind, level, grade, gemId1, gemId2, gemId3, gemId4, gradeExp);
                pvp_role_list.dataMap.Add(id, value);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Clears the cache without touching the table.
        /// </summary>
        public static void UnLoadAllData()
        {
            pvp_role_list.dataMap.Clear();
        }
        /// <summary>
        /// Adds a row containing only the id unless the id is cached, then returns the cached
        /// object. A new row is read back through AddData, so its other fields reflect what the
        /// table holds for it.
        /// </summary>
        public static pvp_role_list.pvp_role_list_data InsertData(int idParm)
        {
            if (!pvp_role_list.dataMap.ContainsKey(idParm))
            {
                string value = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]
                {
                    "id"
                }, new string[]
                {
                    value
                });
                pvp_role_list.AddData(idParm);
            }
            // Reached whether or not an insert happened, so the connection is closed on both
            // paths.
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return pvp_role_list.dataMap[idParm];
        }
        /// <summary>
        /// Acts only when the id is cached. Then it removes the row from the table and the entry
        /// from the cache; otherwise it only closes the connection.
        /// </summary>
        public static void DeleteData(int idParm)
        {
            if (pvp_role_list.dataMap.ContainsKey(idParm))
            {
                string value = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[]
                {
                    "id"
                }, new string[]
                {
                    value
                });
                pvp_role_list.dataMap.Remove(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Copies all nine fields of the cached object into the row matched by the argument id,
        /// loading the object first if needed. Numbers are sent as decimal strings, e.g. grade_exp
        /// 250 becomes "250". The id column is also set, from the object's field.
        /// </summary>
        public static void SaveData(int id)
        {
            pvp_role_list.pvp_role_list_data dataById = pvp_role_list.GetDataById(id);
            // The row is matched by this argument, not by the object's id field.
            string value = Convert.ToString(id);
            string idValue = Convert.ToString(dataById.id);
            string kindValue = Convert.ToString(dataById.kind);
            string levelValue = Convert.ToString(dataById.level);
            string gradeValue = Convert.ToString(dataById.grade);
            string gemId1Value = Convert.ToString(dataById.gem_id1);
            string gemId2Value = Convert.ToString(dataById.gem_id2);
            string gemId3Value = Convert.ToString(dataById.gem_id3);
            string gemId4Value = Convert.ToString(dataById.gem_id4);
            string gradeExpValue = Convert.ToString(dataById.grade_exp);
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]
            {
                "id",
                "kind",
                "level",
                "grade",
                "gem_id1",
                "gem_id2",
                "gem_id3",
                "gem_id4",
                "grade_exp"
            }, new string[]
            {
                idValue,
                kindValue,
                levelValue,
                gradeValue,
                gemId1Value,
                gemId2Value,
                gemId3Value,
                gemId4Value,
                gradeExpValue
            }, "id", value);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Empties the table and the cache together.
        /// </summary>
        public static void ClearData()
        {
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            pvp_role_list.dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// The loop is safe to run over dataMap because each key is already cached, so SaveData's
        /// GetDataById call does not add entries mid-enumeration.
        /// </summary>
        public static void SaveAllData()
        {
            foreach (KeyValuePair<int, pvp_role_list.pvp_role_list_data> current in pvp_role_list.dataMap)
            {
                pvp_role_list.SaveData(current.Key);
            }
        }
        /// <summary>
        /// One row of the table, one public int field per column. The full constructor is what the
        /// readers call; the empty one leaves every field at 0.
        /// </summary>
        public class pvp_role_list_data
        {
            public int id;
            public int kind;
            public int level;
            public int grade;
            public int gem_id1;
            public int gem_id2;
            public int gem_id3;
            public int gem_id4;
            public int grade_exp;
            public pvp_role_list_data()
            {
            }
            public pvp_role_list_data(int id, int kind, int level, int grade, int gem_id1, int gem_id2, int gem_id3, int gem_id4, int grade_exp)
            {
                this.id = id;
                this.kind = kind;
                this.level = level;
                this.grade = grade;
                this.gem_id1 = gem_id1;
                this.gem_id2 = gem_id2;
                this.gem_id3 = gem_id3;
                this.gem_id4 = gem_id4;
                this.grade_exp = grade_exp;
            }
        }
    }
}
