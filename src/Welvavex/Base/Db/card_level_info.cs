/*
 * Reads rows of the card_level_info table through the shared staticDBA accessor and keeps them in
 * a static cache, dataMap, keyed by id. GetDataById fills the cache one row at a time through
 * AddData. Each GetDataByQuery overload runs a filtered select and hands its reader to readData,
 * which returns every row and also caches any id not yet held. LoadAllData replaces the whole
 * cache with the full table. Each method that opens a reader reads its fields first and then calls
 * staticDBA.Close before returning.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class card_level_info
    {
        private const string tableName = "card_level_info";

        public class card_level_info_data
        {
            public int id;
            public int card_id;
            public int level;
            public string update_avatar;
            public int health;
            public int attack;
            public int defense;
            public int lvup_gold;
            public card_level_info_data()
            {
            }

            public card_level_info_data(int id, int card_id, int level, string update_avatar, int health, int attack, int defense, int lvup_gold)
            {
                this.id = id;
                this.card_id = card_id;
                this.level = level;
                this.update_avatar = update_avatar;
                this.health = health;
                this.attack = attack;
                this.defense = defense;
                this.lvup_gold = lvup_gold;
            }
        }

        /// <summary>
        /// A shared, public cache of rows keyed by id. Its entries outlive any single call, and
        /// GetDataById returns whatever object is stored here without checking the table again.
        /// </summary>
        public static Dictionary<int, card_level_info_data> dataMap = new Dictionary<int, card_level_info_data>();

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
            // SelectWhere takes string arrays, so the id is turned into its decimal text. For id
            // 12 the filter becomes column "id", op "=" and value "12".
            string sql = System.Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { sql });
            // Both the false path and a found row close staticDBA.
            if (!reader.Read()) {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            int card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
            int level = reader.GetInt32(reader.GetOrdinal("level"));
            string update_avatar = reader.GetString(reader.GetOrdinal("update_avatar"));
            int health = reader.GetInt32(reader.GetOrdinal("health"));
            int attack = reader.GetInt32(reader.GetOrdinal("attack"));
            int defense = reader.GetInt32(reader.GetOrdinal("defense"));
            int lvup_gold = reader.GetInt32(reader.GetOrdinal("lvup_gold"));
            card_level_info_data data = new card_level_info_data(id, card_id, level, update_avatar, health, attack, defense, lvup_gold);
            // Dictionary.Add throws on a key that is already present. GetDataById calls this
            // method only after ContainsKey has returned false for the id.
            dataMap.Add(id, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        /// <summary>
        /// This is a lazy lookup: a cache hit returns at once with no query. On a miss, say for id
        /// 7, AddData(7) selects the row with id "7" and stores it, then dataMap[7] is returned,
        /// and later calls reuse that same object. An id that is not in the table gives null, and
        /// each later call for it queries again.
        /// </summary>
        public static card_level_info_data GetDataById(int id)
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

        private static List<card_level_info_data> readData(SqliteDataReader reader)
        {
            List<card_level_info_data> result = new List<card_level_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
                int level = reader.GetInt32(reader.GetOrdinal("level"));
                string update_avatar = reader.GetString(reader.GetOrdinal("update_avatar"));
                int health = reader.GetInt32(reader.GetOrdinal("health"));
                int attack = reader.GetInt32(reader.GetOrdinal("attack"));
                int defense = reader.GetInt32(reader.GetOrdinal("defense"));
                int lvup_gold = reader.GetInt32(reader.GetOrdinal("lvup_gold"));
                card_level_info_data data = new card_level_info_data(id, card_id, level, update_avatar, health, attack, defense, lvup_gold);
                // An id that is already cached keeps its earlier object. If GetDataById cached id
                // 5, a query that returns id 5 adds a fresh copy to the result list while
                // dataMap[5] stays the old instance.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                result.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return result;
        }

        /// <summary>
        /// This always selects every column, because readData reads all eight columns by name. col,
        /// op and value are forwarded to SelectWhere unchanged.
        /// </summary>
        public static List<card_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);
            return readData(reader);
        }

        public static List<card_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        public static List<card_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        public static List<card_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        public static void LoadAllData()
        {
            // Clearing first keeps the Add calls below from colliding with entries left over from
            // earlier lookups or queries.
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
                int level = reader.GetInt32(reader.GetOrdinal("level"));
                string update_avatar = reader.GetString(reader.GetOrdinal("update_avatar"));
                int health = reader.GetInt32(reader.GetOrdinal("health"));
                int attack = reader.GetInt32(reader.GetOrdinal("attack"));
                int defense = reader.GetInt32(reader.GetOrdinal("defense"));
                int lvup_gold = reader.GetInt32(reader.GetOrdinal("lvup_gold"));
                card_level_info_data data = new card_level_info_data(id, card_id, level, update_avatar, health, attack, defense, lvup_gold);
                // This is a plain Add, unlike readData, so two rows with the same id in the table
                // make this loop throw.
                dataMap.Add(id, data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// This only empties the cache. After it, GetDataById queries the table again for each id
        /// it is asked for.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
    }
}
