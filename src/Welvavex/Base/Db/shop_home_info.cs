/*
 * Reads the shop_home_info table, whose rows hold six integer columns, through staticDBA and
 * caches each row by id in dataMap. GetDataById loads a single row on its first request and serves
 * later requests from the cache. GetDataByQuery runs a select with a filter and optional ordering
 * or paging, and readData both returns and caches what it reads. LoadAllData swaps the cache for
 * the whole table.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class shop_home_info
    {
        private const string tableName = "shop_home_info";

        /// <summary>
        /// One shop_home_info row. Each field is copied from the column of the same name, in the
        /// constructor's parameter order.
        /// </summary>
        public class shop_home_info_data
        {
            public int id;
            public int type;
            public int des;
            public int count;
            public int num;
            public int diamond;
            /// <summary>
            /// Leaves every field at 0. The read paths here use the six-argument constructor.
            /// </summary>
            public shop_home_info_data()
            {
            }

            public shop_home_info_data(int id, int type, int des, int count, int num, int diamond)
            {
                this.id = id;
                this.type = type;
                this.des = des;
                this.count = count;
                this.num = num;
                this.diamond = diamond;
            }
        }

        /// <summary>
        /// Shared cache keyed by id. Because it is public, other code can read or change it
        /// directly.
        /// </summary>
        public static Dictionary<int, shop_home_info_data> dataMap = new Dictionary<int, shop_home_info_data>();

        /// <summary>
        /// Counts rows in the table through GetRowCount, whatever the cache holds.
        /// </summary>
        public static int GetDataCount()
        {
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        private static bool AddData(int idParm)
        {
            // The filter value must be text, so the int id is converted. For example, 9 becomes
            // "9", selecting rows where id = "9".
            string sql = System.Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { sql });
            // With no matching row the method calls Close before returning.
            if (!reader.Read()) {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            int type = reader.GetInt32(reader.GetOrdinal("type"));
            int des = reader.GetInt32(reader.GetOrdinal("des"));
            int count = reader.GetInt32(reader.GetOrdinal("count"));
            int num = reader.GetInt32(reader.GetOrdinal("num"));
            int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
            shop_home_info_data data = new shop_home_info_data(id, type, des, count, num, diamond);
            dataMap.Add(id, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        /// <summary>
        /// A cached id returns without a query. On a miss, AddData selects that id; if a row comes
        /// back it is cached and returned, otherwise null is returned and nothing is stored, so the
        /// next call for that id queries again.
        /// </summary>
        public static shop_home_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id))
            {
                if (!AddData(id))
                {
                    return null;
                }
            }
            return dataMap[id];
        }

        private static List<shop_home_info_data> readData(SqliteDataReader reader)
        {
            List<shop_home_info_data> result = new List<shop_home_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int type = reader.GetInt32(reader.GetOrdinal("type"));
                int des = reader.GetInt32(reader.GetOrdinal("des"));
                int count = reader.GetInt32(reader.GetOrdinal("count"));
                int num = reader.GetInt32(reader.GetOrdinal("num"));
                int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
                shop_home_info_data data = new shop_home_info_data(id, type, des, count, num, diamond);
                // An existing cache entry is kept. The returned list can hold a new object for an
                // id whose cached object is a different instance.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                result.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return result;
        }

        public static List<shop_home_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);
            return readData(reader);
        }

        public static List<shop_home_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        /// <summary>
        /// Here count is a paging argument forwarded with start to SelectWhere. It is unrelated to
        /// the count field of the data class.
        /// </summary>
        public static List<shop_home_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        public static List<shop_home_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        public static void LoadAllData()
        {
            // Clearing first means the Add below meets only keys from this same read.
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int type = reader.GetInt32(reader.GetOrdinal("type"));
                int des = reader.GetInt32(reader.GetOrdinal("des"));
                int count = reader.GetInt32(reader.GetOrdinal("count"));
                int num = reader.GetInt32(reader.GetOrdinal("num"));
                int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
                shop_home_info_data data = new shop_home_info_data(id, type, des, count, num, diamond);
                // This uses a plain Add, so a duplicate id in the table makes LoadAllData throw.
                dataMap.Add(id, data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
    }
}
