/*
 * Keeps rows of the skill_list table as skill_list_data objects in a static dictionary keyed by
 * id, backed by DataBaseMgr's dynamicDBA. Single lookups go through GetDataById, which calls
 * AddData on a miss. Bulk reads go through LoadAllData, which rebuilds the cache, or the
 * GetDataByQuery overloads, which add only new ids to it. Edits to cached objects are written back
 * by SaveData, and SaveAllData does this for every cached id. Each row has eleven int columns,
 * read and written by name.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
    public class skill_list
    {
        /// <summary>
        /// The cache every method here reads and updates. skill_list_data is named without the
        /// outer class because the nested type is in scope. SaveData writes these instances, not
        /// copies returned by queries.
        /// </summary>
        public static Dictionary<int, skill_list_data> dataMap = new Dictionary<int, skill_list_data>();
        private const string tableName = "skill_list";
        public static int GetDataCount()
        {
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        /// <summary>
        /// Conditional row count. col, op and value reach GetRowCount as given; AddData shows the
        /// shape with one id = value entry per array.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
        }
        /// <summary>
        /// Loads the row with this id into the cache. Returns false when no row matches, after
        /// closing the connection. Add throws if the id is already a key, which is why both callers
        /// check the cache first.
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
            int active = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("active"));
            // Columns are found by name, so the table's column order does not matter. skill_type
            // and skill_id are read into camel-case locals.
            int skillType = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("skill_type"));
            int pos = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("pos"));
            int skillId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("skill_id"));
            int card1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card1"));
            int card2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card2"));
            int card3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card3"));
            int card4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card4"));
            int card5 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card5"));
            int level = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("level"));
            // All eleven arguments are ints and are matched by position to the constructor, so
            // their order here must follow its parameter list.
            skill_list.skill_list_data data = new skill_list.skill_list_data(id, active, skillType, pos, skillId, card1, card2, card3, card4, card5, level);
            skill_list.dataMap.Add(id, data);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        /// <summary>
        /// Returns the cached object, or loads it through AddData on a miss. Null when the table
        /// has no such id.
        /// </summary>
        public static skill_list.skill_list_data GetDataById(int id)
        {
            if (!skill_list.dataMap.ContainsKey(id) && !skill_list.AddData(id))
            {
                return null;
            }
            return skill_list.dataMap[id];
        }
        /// <summary>
        /// Builds one object per reader row and closes the connection at the end. Ids already
        /// cached keep their old object in dataMap. For those ids the list holds a separate object,
        /// so edits to it are not what SaveData writes. For new ids the list and the cache share
        /// one instance.
        /// </summary>
        private static List<skill_list.skill_list_data> readData(SqliteDataReader reader)
        {
            List<skill_list.skill_list_data> list = new List<skill_list.skill_list_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int active = reader.GetInt32(reader.GetOrdinal("active"));
                int skillType = reader.GetInt32(reader.GetOrdinal("skill_type"));
                int pos = reader.GetInt32(reader.GetOrdinal("pos"));
                int skillId = reader.GetInt32(reader.GetOrdinal("skill_id"));
                int card1 = reader.GetInt32(reader.GetOrdinal("card1"));
                int card2 = reader.GetInt32(reader.GetOrdinal("card2"));
                int card3 = reader.GetInt32(reader.GetOrdinal("card3"));
                int card4 = reader.GetInt32(reader.GetOrdinal("card4"));
                int card5 = reader.GetInt32(reader.GetOrdinal("card5"));
                int level = reader.GetInt32(reader.GetOrdinal("level"));
                skill_list.skill_list_data skill_list_data = new skill_list.skill_list_data(id, active, skillType, pos, skillId, card1, card2, card3, card4, card5, level);
                if (!skill_list.dataMap.ContainsKey(id))
                {
                    skill_list.dataMap.Add(id, skill_list_data);
                }
                list.Add(skill_list_data);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return list;
        }
        /// <summary>
        /// Filtered read over every column; results also go into the cache.
        /// </summary>
        public static List<skill_list.skill_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value);
            return skill_list.readData(reader);
        }
        /// <summary>
        /// Filter plus ordering, passed through to SelectWhere.
        /// </summary>
        public static List<skill_list.skill_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, orderItem, orderOp);
            return skill_list.readData(reader);
        }
        /// <summary>
        /// Filter plus start and count, passed through to SelectWhere.
        /// </summary>
        public static List<skill_list.skill_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, start, count);
            return skill_list.readData(reader);
        }
        /// <summary>
        /// Filter, ordering, start and count in one call.
        /// </summary>
        public static List<skill_list.skill_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, orderItem, orderOp, start, count);
            return skill_list.readData(reader);
        }
        /// <summary>
        /// Rebuilds the cache from the whole table. It is cleared first so Dictionary.Add meets no
        /// stale key; a throw can then come only from two rows with the same id. Instances handed
        /// out before this call are no longer the cached ones.
        /// </summary>
        public static void LoadAllData()
        {
            skill_list.UnLoadAllData();
            SqliteDataReader sqliteDataReader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while (sqliteDataReader.Read())
            {
                int id = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id"));
                int active = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("active"));
                int skillType = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("skill_type"));
                int pos = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("pos"));
                int skillId = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("skill_id"));
                int card1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card1"));
                int card2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card2"));
                int card3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card3"));
                int card4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card4"));
                int card5 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("card5"));
                int level = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("level"));
                skill_list.skill_list_data value = new skill_list.skill_list_data(id, active, skillType, pos, skillId, card1, card2, card3, card4, card5, level);
                skill_list.dataMap.Add(id, value);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Drops the cached objects; the table is untouched.
        /// </summary>
        public static void UnLoadAllData()
        {
            skill_list.dataMap.Clear();
        }
        /// <summary>
        /// Returns the cached object for this id, first inserting a row with only the id when it is
        /// not cached. AddData then reads that row back, so card1 to card5 and the other fields
        /// hold what the table stores for the new row.
        /// </summary>
        public static skill_list.skill_list_data InsertData(int idParm)
        {
            if (!skill_list.dataMap.ContainsKey(idParm))
            {
                string value = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]
                {
                    "id"
                }, new string[]
                {
                    value
                });
                skill_list.AddData(idParm);
            }
            // Runs on both paths, closing the connection even when no insert was sent.
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return skill_list.dataMap[idParm];
        }
        /// <summary>
        /// Removes the row and its cache entry only when the id is cached. For an id never loaded,
        /// the row stays and only Close is called.
        /// </summary>
        public static void DeleteData(int idParm)
        {
            if (skill_list.dataMap.ContainsKey(idParm))
            {
                string value = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[]
                {
                    "id"
                }, new string[]
                {
                    value
                });
                skill_list.dataMap.Remove(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Writes all eleven fields of the cached object to the row whose id equals the argument.
        /// GetDataById loads the object first if it is not cached. Values are sent as decimal
        /// strings, e.g. level 3 becomes "3". The id column is overwritten from the object's id
        /// field, so editing that field changes the row's id while the cache key stays the same.
        /// </summary>
        public static void SaveData(int id)
        {
            skill_list.skill_list_data dataById = skill_list.GetDataById(id);
            // Used only in the id = value condition that picks the row to update.
            string value = Convert.ToString(id);
            string idValue = Convert.ToString(dataById.id);
            string activeValue = Convert.ToString(dataById.active);
            string skillTypeValue = Convert.ToString(dataById.skill_type);
            string posValue = Convert.ToString(dataById.pos);
            string skillIdValue = Convert.ToString(dataById.skill_id);
            string card1Value = Convert.ToString(dataById.card1);
            string card2Value = Convert.ToString(dataById.card2);
            string card3Value = Convert.ToString(dataById.card3);
            string card4Value = Convert.ToString(dataById.card4);
            string card5Value = Convert.ToString(dataById.card5);
            string levelValue = Convert.ToString(dataById.level);
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]
            {
                "id",
                "active",
                "skill_type",
                "pos",
                "skill_id",
                "card1",
                "card2",
                "card3",
                "card4",
                "card5",
                "level"
            }, new string[]
            {
                idValue,
                activeValue,
                skillTypeValue,
                posValue,
                skillIdValue,
                card1Value,
                card2Value,
                card3Value,
                card4Value,
                card5Value,
                levelValue
            }, "id", value);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Deletes all rows and clears the cache. Objects already handed out remain, but
        /// SaveAllData will not reach them.
        /// </summary>
        public static void ClearData()
        {
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            skill_list.dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Saves each cached entry. GetDataById inside SaveData finds every key already cached and
        /// never adds one, so dataMap is not modified during the foreach, which would otherwise
        /// throw InvalidOperationException.
        /// </summary>
        public static void SaveAllData()
        {
            foreach (KeyValuePair<int, skill_list.skill_list_data> current in skill_list.dataMap)
            {
                skill_list.SaveData(current.Key);
            }
        }
        /// <summary>
        /// Plain row holder with one public int field per column. The empty constructor leaves
        /// everything at 0; the full one sets all eleven fields in column order and is used by
        /// every reader here.
        /// </summary>
        public class skill_list_data
        {
            public int id;
            public int active;
            public int skill_type;
            public int pos;
            public int skill_id;
            public int card1;
            public int card2;
            public int card3;
            public int card4;
            public int card5;
            public int level;
            public skill_list_data()
            {
            }
            public skill_list_data(int id, int active, int skill_type, int pos, int skill_id, int card1, int card2, int card3, int card4, int card5, int level)
            {
                this.id = id;
                this.active = active;
                this.skill_type = skill_type;
                this.pos = pos;
                this.skill_id = skill_id;
                this.card1 = card1;
                this.card2 = card2;
                this.card3 = card3;
                this.card4 = card4;
                this.card5 = card5;
                this.level = level;
            }
        }
    }
}
