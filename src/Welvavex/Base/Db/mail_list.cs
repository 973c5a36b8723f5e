/*
 * Keeps rows of the mail_list SQLite table in a static dictionary keyed by id, and writes changes
 * back through DataBaseMgr's dynamicDBA. GetDataById fills the cache one row at a time through
 * AddData. LoadAllData and the GetDataByQuery overloads build objects from a reader and store them
 * by id. Callers change fields on the cached mail_list_data objects, then call SaveData or
 * SaveAllData, which copy every field of the cached object into its row. Every method here that
 * reads rows or changes the table ends by calling Close on dynamicDBA; the two row-count methods
 * do not.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
    public class mail_list
    {
        /// <summary>
        /// Shared cache of row objects, keyed by the id column. It is static, so every caller gets
        /// the same instances, and an edit to an instance reaches the database only through
        /// SaveData. An entry stays until DeleteData, UnLoadAllData, ClearData or LoadAllData
        /// removes it.
        /// </summary>
        public static Dictionary<int, mail_list.mail_list_data> dataMap = new Dictionary<int, mail_list.mail_list_data>();
        private const string tableName = "mail_list";
        public static int GetDataCount()
        {
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        /// <summary>
        /// Counts matching rows. col, op and value go to GetRowCount unchanged, in the same
        /// parallel form that AddData uses for its single id = value test.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
        }
        /// <summary>
        /// Loads one row by id and caches it. The id goes into the query as its decimal string, so
        /// 42 becomes "42". Returns false and caches nothing when no row matches; if several rows
        /// match, only the first is read. Dictionary.Add throws ArgumentException when the id is
        /// already cached, so callers check ContainsKey first, as GetDataById and InsertData do.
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
            // No matching row. The connection is still closed before returning, so a caller does
            // not have to close it on this path.
            if (!sqliteDataReader.Read())
            {
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return false;
            }
            // Columns are looked up by name with GetOrdinal, so their order in the table does not
            // matter. Each named column must still exist and hold a value of the type read here.
            int id = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id"));
            int type = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type"));
            string title = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("title"));
            string sender = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("sender"));
            string contents = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("contents"));
            int isread = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("isread"));
            int time = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("time"));
            int id1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id1"));
            int type1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type1"));
            int num1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("num1"));
            int id2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id2"));
            int type2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type2"));
            int num2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("num2"));
            int id3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id3"));
            int type3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type3"));
            int num3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("num3"));
            int id4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id4"));
            int type4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type4"));
            int num4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("num4"));
            int gets = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gets"));
            mail_list.mail_list_data data = new mail_list.mail_list_data(id, type, title, sender, contents, isread, time, id1, type1, num1, id2, type2, num2, id3, type3, num3, id4, type4, num4, gets);
            // Keyed by the id read from the row, which equals idParm because the query matched on
            // it.
            mail_list.dataMap.Add(id, data);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        /// <summary>
        /// Looks in the cache first: the &amp;&amp; short-circuits, so AddData runs only on a miss.
        /// For example, the first call with id 7 queries the table and caches the row, and later
        /// calls return that same instance without touching the database. Returns null when no row
        /// has that id.
        /// </summary>
        public static mail_list.mail_list_data GetDataById(int id)
        {
            if (!mail_list.dataMap.ContainsKey(id) && !mail_list.AddData(id))
            {
                return null;
            }
            return mail_list.dataMap[id];
        }
        /// <summary>
        /// Drains the reader into a list, then closes the connection. An id already in dataMap
        /// keeps its cached object, and the list gets a separate new object built from the row.
        /// SaveData writes the cached instance, so edits to that list entry are not the ones saved.
        /// For an id not yet cached, the cache and the list share one object.
        /// </summary>
        private static List<mail_list.mail_list_data> readData(SqliteDataReader reader)
        {
            List<mail_list.mail_list_data> list = new List<mail_list.mail_list_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int type = reader.GetInt32(reader.GetOrdinal("type"));
                string title = reader.GetString(reader.GetOrdinal("title"));
                string sender = reader.GetString(reader.GetOrdinal("sender"));
                string contents = reader.GetString(reader.GetOrdinal("contents"));
                int isread = reader.GetInt32(reader.GetOrdinal("isread"));
                int time = reader.GetInt32(reader.GetOrdinal("time"));
                int id1 = reader.GetInt32(reader.GetOrdinal("id1"));
                int type1 = reader.GetInt32(reader.GetOrdinal("type1"));
                int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
                int id2 = reader.GetInt32(reader.GetOrdinal("id2"));
                int type2 = reader.GetInt32(reader.GetOrdinal("type2"));
                int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
                int id3 = reader.GetInt32(reader.GetOrdinal("id3"));
                int type3 = reader.GetInt32(reader.GetOrdinal("type3"));
                int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
                int id4 = reader.GetInt32(reader.GetOrdinal("id4"));
                int type4 = reader.GetInt32(reader.GetOrdinal("type4"));
                int num4 = reader.GetInt32(reader.GetOrdinal("num4"));
                int gets = reader.GetInt32(reader.GetOrdinal("gets"));
                mail_list.mail_list_data mail_list_data = new mail_list.mail_list_data(id, type, title, sender, contents, isread, time, id1, type1, num1, id2, type2, num2, id3, type3, num3, id4, type4, num4, gets);
                if (!mail_list.dataMap.ContainsKey(id))
                {
                    mail_list.dataMap.Add(id, mail_list_data);
                }
                list.Add(mail_list_data);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return list;
        }
        /// <summary>
        /// Filtered query over every column. The result also fills the cache for ids not already in
        /// it.
        /// </summary>
        public static List<mail_list.mail_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value);
            return mail_list.readData(reader);
        }
        /// <summary>
        /// Same filter with ordering. orderItem and orderOp go to SelectWhere as given.
        /// </summary>
        public static List<mail_list.mail_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, orderItem, orderOp);
            return mail_list.readData(reader);
        }
        /// <summary>
        /// Same filter with start and count passed through to SelectWhere.
        /// </summary>
        public static List<mail_list.mail_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, start, count);
            return mail_list.readData(reader);
        }
        /// <summary>
        /// Filter, ordering, start and count all passed through together.
        /// </summary>
        public static List<mail_list.mail_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]
            {
                "*"
            }, col, op, value, orderItem, orderOp, start, count);
            return mail_list.readData(reader);
        }
        /// <summary>
        /// Replaces the cache with the whole table. UnLoadAllData runs first because the loop uses
        /// Dictionary.Add, which throws on a key already present. With the cache empty, a throw can
        /// come only from two rows sharing an id. Objects handed out earlier drop out of the cache,
        /// so a later SaveData for their ids writes the newly loaded objects instead.
        /// </summary>
        public static void LoadAllData()
        {
            mail_list.UnLoadAllData();
            SqliteDataReader sqliteDataReader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while (sqliteDataReader.Read())
            {
                int id = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id"));
                int type = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type"));
                string title = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("title"));
                string sender = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("sender"));
                string contents = sqliteDataReader.GetString(sqliteDataReader.GetOrdinal("contents"));
                int isread = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("isread"));
                int time = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("time"));
                int id1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id1"));
                int type1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type1"));
                int num1 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("num1"));
                int id2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id2"));
                int type2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type2"));
                int num2 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("num2"));
                int id3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id3"));
                int type3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type3"));
                int num3 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("num3"));
                int id4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("id4"));
                int type4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("type4"));
                int num4 = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("num4"));
                int gets = sqliteDataReader.GetInt32(sqliteDataReader.GetOrdinal("gets"));
                mail_list.mail_list_data value = new mail_list.mail_list_data(id, type, title, sender, contents, isread, time, id1, type1, num1, id2, type2, num2, id3, type3, num3, id4, type4, num4, gets);
                mail_list.dataMap.Add(id, value);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Empties only the in-memory cache; the table stays as it is.
        /// </summary>
        public static void UnLoadAllData()
        {
            mail_list.dataMap.Clear();
        }
        /// <summary>
        /// Creates a row holding just the id and returns its cached object. When the id is already
        /// cached, nothing is inserted and the cached object is returned. Otherwise the new row is
        /// read back, so the other fields take whatever the table stores for it.
        /// </summary>
        public static mail_list.mail_list_data InsertData(int idParm)
        {
            if (!mail_list.dataMap.ContainsKey(idParm))
            {
                string value = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]
                {
                    "id"
                }, new string[]
                {
                    value
                });
                // Reading the row back is what puts the object into dataMap for the lookup below.
                mail_list.AddData(idParm);
            }
            // Close runs on both paths, including when the id was already cached and no command
            // was sent.
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return mail_list.dataMap[idParm];
        }
        /// <summary>
        /// Deletes the row and its cache entry. The test is on the cache, not the table: for an id
        /// that was never loaded, the row stays in place and the call only closes the connection.
        /// </summary>
        public static void DeleteData(int idParm)
        {
            if (mail_list.dataMap.ContainsKey(idParm))
            {
                string value = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[]
                {
                    "id"
                }, new string[]
                {
                    value
                });
                mail_list.dataMap.Remove(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Writes every field of the cached object back to the row whose id equals the argument.
        /// GetDataById loads the row first if it is not cached. Each value is sent as a string from
        /// Convert.ToString, so a time of 1500 becomes "1500". The id column is written too, from
        /// the object's id field. If that field was changed, the row's id changes while the cache
        /// key keeps the old one.
        /// </summary>
        public static void SaveData(int id)
        {
            mail_list.mail_list_data dataById = mail_list.GetDataById(id);
            // Key for the id = value condition. It comes from the argument, not from the object.
            string value = Convert.ToString(id);
            string idValue = Convert.ToString(dataById.id);
            string typeValue = Convert.ToString(dataById.type);
            string titleValue = Convert.ToString(dataById.title);
            string senderValue = Convert.ToString(dataById.sender);
            string contentsValue = Convert.ToString(dataById.contents);
            string isreadValue = Convert.ToString(dataById.isread);
            string timeValue = Convert.ToString(dataById.time);
            string id1Value = Convert.ToString(dataById.id1);
            string type1Value = Convert.ToString(dataById.type1);
            string num1Value = Convert.ToString(dataById.num1);
            string id2Value = Convert.ToString(dataById.id2);
            string type2Value = Convert.ToString(dataById.type2);
            string num2Value = Convert.ToString(dataById.num2);
            string id3Value = Convert.ToString(dataById.id3);
            string type3Value = Convert.ToString(dataById.type3);
            string num3Value = Convert.ToString(dataById.num3);
            string id4Value = Convert.ToString(dataById.id4);
            string type4Value = Convert.ToString(dataById.type4);
            string num4Value = Convert.ToString(dataById.num4);
            string getsValue = Convert.ToString(dataById.gets);
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]
            {
                "id",
                "type",
                "title",
                "sender",
                "contents",
                "isread",
                "time",
                "id1",
                "type1",
                "num1",
                "id2",
                "type2",
                "num2",
                "id3",
                "type3",
                "num3",
                "id4",
                "type4",
                "num4",
                "gets"
            }, new string[]
            {
                idValue,
                typeValue,
                titleValue,
                senderValue,
                contentsValue,
                isreadValue,
                timeValue,
                id1Value,
                type1Value,
                num1Value,
                id2Value,
                type2Value,
                num2Value,
                id3Value,
                type3Value,
                num3Value,
                id4Value,
                type4Value,
                num4Value,
                getsValue
            }, "id", value);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Deletes every row of the table and empties the cache. Objects already handed out stay
        /// usable, but SaveAllData no longer reaches them.
        /// </summary>
        public static void ClearData()
        {
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            mail_list.dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Saves each cached row in turn. SaveData looks up each key through GetDataById, which
        /// finds it cached and skips AddData. So dataMap is not changed while this foreach
        /// enumerates it; an addition or removal during the loop would make the enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public static void SaveAllData()
        {
            foreach (KeyValuePair<int, mail_list.mail_list_data> current in mail_list.dataMap)
            {
                mail_list.SaveData(current.Key);
            }
        }
        /// <summary>
        /// One table row as plain public fields, each named after its column. The empty constructor
        /// leaves numbers at 0 and strings null. The other constructor sets every field and is the
        /// one all the readers use; its parameters are in the same order SaveData lists the
        /// columns.
        /// </summary>
        public class mail_list_data
        {
            public int id;
            public int type;
            public string title;
            public string sender;
            public string contents;
            public int isread;
            public int time;
            /// <summary>
            /// Four numbered id, type and num groups follow. Each field is a separate column and is
            /// read and written on its own.
            /// </summary>
            public int id1;
            public int type1;
            public int num1;
            public int id2;
            public int type2;
            public int num2;
            public int id3;
            public int type3;
            public int num3;
            public int id4;
            public int type4;
            public int num4;
            public int gets;
            public mail_list_data()
            {
            }
            public mail_list_data(int id, int type, string title, string sender, string contents, int isread, int time, int id1, int type1, int num1, int id2, int type2, int num2, int id3, int type3, int num3, int id4, int type4, int num4, int gets)
            {
                this.id = id;
                this.type = type;
                this.title = title;
                this.sender = sender;
                this.contents = contents;
                this.isread = isread;
                this.time = time;
                this.id1 = id1;
                this.type1 = type1;
                this.num1 = num1;
                this.id2 = id2;
                this.type2 = type2;
                this.num2 = num2;
                this.id3 = id3;
                this.type3 = type3;
                this.num3 = num3;
                this.id4 = id4;
                this.type4 = type4;
                this.num4 = num4;
                this.gets = gets;
            }
        }
    }
}
