/*
 * Reads the role_relation_info table, whose rows hold an id and four integer values, through
 * staticDBA and caches each row by id in the static dataMap. GetDataById fetches one row on demand
 * through AddData and stores it for reuse. The GetDataByQuery overloads send a filter, with
 * optional ordering and paging, to SelectWhere and pass the reader to readData. LoadAllData clears
 * the cache and refills it from the full table.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class role_relation_info
    {
        private const string tableName = "role_relation_info";

        /// <summary>
        /// A single table row. The five fields are filled from columns of the same names, in
        /// constructor order, by each of the three read paths.
        /// </summary>
        public class role_relation_info_data
        {
            public int id;
            public int atk_enhance;
            public int def_enhance;
            public int hp_enhance;
            public int skill_enhance;
            public role_relation_info_data()
            {
            }

            public role_relation_info_data(int id, int atk_enhance, int def_enhance, int hp_enhance, int skill_enhance)
            {
                this.id = id;
                this.atk_enhance = atk_enhance;
                this.def_enhance = def_enhance;
                this.hp_enhance = hp_enhance;
                this.skill_enhance = skill_enhance;
            }
        }

        /// <summary>
        /// This cache is keyed by id and is static, so it holds rows for the life of the program
        /// unless UnLoadAllData or LoadAllData clears it.
        /// </summary>
        public static Dictionary<int, role_relation_info_data> dataMap = new Dictionary<int, role_relation_info_data>();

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
            // SelectWhere takes its filter values as strings, so the id is converted to text. For
            // example, 20 becomes "20".
            string sql = System.Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { sql });
            // A missing row calls Close and returns false. Nothing is cached, so a later
            // lookup of this id queries again.
            if (!reader.Read()) {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            int atk_enhance = reader.GetInt32(reader.GetOrdinal("atk_enhance"));
            int def_enhance = reader.GetInt32(reader.GetOrdinal("def_enhance"));
            int hp_enhance = reader.GetInt32(reader.GetOrdinal("hp_enhance"));
            int skill_enhance = reader.GetInt32(reader.GetOrdinal("skill_enhance"));
            role_relation_info_data data = new role_relation_info_data(id, atk_enhance, def_enhance, hp_enhance, skill_enhance);
            // The row is cached before Close is called. GetDataById then reads it back from
            // dataMap rather than from the reader.
            dataMap.Add(id, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        /// <summary>
        /// A hit returns the cached object. A miss runs AddData and then reads dataMap[id], which
        /// AddData has just filled. For example, a first call with id 4 queries and caches the row,
        /// and every later call with id 4 returns that same instance.
        /// </summary>
        public static role_relation_info_data GetDataById(int id)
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

        /// <summary>
        /// Collects every row the reader returns into a new list and closes staticDBA after the
        /// last one. A select that matches nothing returns an empty list.
        /// </summary>
        private static List<role_relation_info_data> readData(SqliteDataReader reader)
        {
            List<role_relation_info_data> result = new List<role_relation_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int atk_enhance = reader.GetInt32(reader.GetOrdinal("atk_enhance"));
                int def_enhance = reader.GetInt32(reader.GetOrdinal("def_enhance"));
                int hp_enhance = reader.GetInt32(reader.GetOrdinal("hp_enhance"));
                int skill_enhance = reader.GetInt32(reader.GetOrdinal("skill_enhance"));
                role_relation_info_data data = new role_relation_info_data(id, atk_enhance, def_enhance, hp_enhance, skill_enhance);
                // An id that is already cached is not replaced. The list then carries a newer
                // object for that id than the one dataMap keeps, so the two can drift apart if
                // either is changed.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                result.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return result;
        }

        public static List<role_relation_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);
            return readData(reader);
        }

        /// <summary>
        /// The order arrays are forwarded with the filter to SelectWhere, and readData keeps the
        /// reader's row order in the list it returns.
        /// </summary>
        public static List<role_relation_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        public static List<role_relation_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        public static List<role_relation_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Clearing the cache first lets every row go in through Add, since no old entry can clash.
        /// A duplicate id within the table itself still throws.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int atk_enhance = reader.GetInt32(reader.GetOrdinal("atk_enhance"));
                int def_enhance = reader.GetInt32(reader.GetOrdinal("def_enhance"));
                int hp_enhance = reader.GetInt32(reader.GetOrdinal("hp_enhance"));
                int skill_enhance = reader.GetInt32(reader.GetOrdinal("skill_enhance"));
                role_relation_info_data data = new role_relation_info_data(id, atk_enhance, def_enhance, hp_enhance, skill_enhance);
                dataMap.Add(id, data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// This only drops the cached rows. Counts and queries still read the table directly.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
    }
}
