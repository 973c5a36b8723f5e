/*
 * Caches rows of the lang_info table in the static dataMap, keyed by id. GetDataById serves from
 * the cache and on a miss loads one row through AddData. The GetDataByQuery overloads forward
 * their filters to SelectWhere and pass the reader to readData, which returns fresh objects and
 * fills any gaps in the cache. LoadAllData replaces the whole cache with the full table, and each
 * method that reads rows calls Close on the shared staticDBA when it is done.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class lang_info
    {
        #region define and data
        private const string tableName = "lang_info"; //table name

        /// <summary>
        /// Public and mutable, so outside code can add or remove entries. GetDataById trusts
        /// whatever is here and does not query again for an id it finds.
        /// </summary>
        public static Dictionary<int, lang_info_data> dataMap = new Dictionary<int, lang_info_data>(); 

        /// <summary>
        /// Holds one row: every field is copied unchanged from the column of the same name, and
        /// nothing is derived or checked.
        /// </summary>
        public class lang_info_data
        {
            //public var
            public int id;
            public string alias;
            public string cn;
            public string en;
            public string jp;
            public string tn;

            //empty constructor
            public lang_info_data() { }

            //constructor
            public lang_info_data(
                int id,
                string alias,
                string cn,
                string en,
                string jp,
                string tn
            )
            {
                this.id = id;
                this.alias = alias;
                this.cn = cn;
                this.en = en;
                this.jp = jp;
                this.tn = tn;
            }
        }
        #endregion

        #region get data
        /// <summary>
        /// get all data length
        /// </summary>
        public static int GetDataCount()
        {
            // Counts rows in the database, not in dataMap, so the two counts can differ while the
            // cache is filled only by lookups and queries.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// get data length by query
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// Loads a single row by id into the cache. Returns false without touching dataMap when the
        /// id is absent, and on that path Close is called too.
        /// </summary>
        private static bool AddData(int idParm)
        {
            // The id is passed as text because SelectWhere takes string values, so 42 becomes
            // "42".
            string where = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { where });
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            string alias = reader.GetString(reader.GetOrdinal("alias"));
            string cn = reader.GetString(reader.GetOrdinal("cn"));
            string en = reader.GetString(reader.GetOrdinal("en"));
            string jp = reader.GetString(reader.GetOrdinal("jp"));
            string tn = reader.GetString(reader.GetOrdinal("tn"));
            lang_info_data data = new lang_info_data( id, alias, cn, en, jp, tn );
            // Add would throw on an id already cached, so this relies on GetDataById, its only
            // caller here, checking the cache first.
            dataMap.Add(id, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        public static lang_info_data GetDataById(int id)
        {
            // AddData runs only on a cache miss. For example, the first call with 7 misses,
            // AddData(7) finds and caches the row, and dataMap[7] is returned. A second call with
            // 7 skips the database. If no row has id 7, the result is null and nothing is cached,
            // so every later call for 7 queries again.
            if (!dataMap.ContainsKey(id) && !AddData(id))
                return null;
            return dataMap[id];
        }

        /// <summary>
        /// Builds a new object for each remaining row, in reader order. An id that is already
        /// cached keeps its old object, so the list and dataMap can then hold different instances
        /// for that id. An empty result gives an empty list.
        /// </summary>
        private static List<lang_info_data> readData(SqliteDataReader reader)
        {
            List<lang_info_data> retList = new List<lang_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                string alias = reader.GetString(reader.GetOrdinal("alias"));
                string cn = reader.GetString(reader.GetOrdinal("cn"));
                string en = reader.GetString(reader.GetOrdinal("en"));
                string jp = reader.GetString(reader.GetOrdinal("jp"));
                string tn = reader.GetString(reader.GetOrdinal("tn"));
                lang_info_data data = new lang_info_data( id, alias, cn, en, jp, tn );
                // The guard stops a throw when a query returns an id that an earlier lookup
                // already cached.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                retList.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return retList;
        }

        /// <summary>
        /// query read
        /// </summary>
        public static List<lang_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            // "*" fetches every column, so all the names readData looks up are present.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);
            return readData(reader);
        }

        /// <summary>
        /// query with orderItem
        /// </summary>
        public static List<lang_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        /// <summary>
        /// query with start index and count
        /// </summary>
        public static List<lang_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere( tableName, new string[] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        /// <summary>
        /// query with orderItem, start index and count
        /// </summary>
        public static List<lang_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        public static void LoadAllData()
        {
            // Clearing first lets the unguarded Add below succeed when earlier lookups left
            // entries in the cache. A repeated id within the table would still throw.
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                string alias = reader.GetString(reader.GetOrdinal("alias"));
                string cn = reader.GetString(reader.GetOrdinal("cn"));
                string en = reader.GetString(reader.GetOrdinal("en"));
                string jp = reader.GetString(reader.GetOrdinal("jp"));
                string tn = reader.GetString(reader.GetOrdinal("tn"));

                lang_info_data data = new lang_info_data( id, alias, cn, en, jp, tn );
                dataMap.Add(id, data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
        #endregion
    }
}
