/*
 * Gives keyed access to rows of the map_reward_info table, each with 31 integer columns, and
 * caches them in the static dataMap by id. GetDataById serves from the cache and on a miss pulls
 * one row through AddData. The GetDataByQuery overloads differ only in the SelectWhere arguments
 * they forward, and each one passes its reader to readData. LoadAllData clears the cache and
 * refills it from the whole table. Each method that reads rows calls Close on the shared staticDBA
 * from DataBaseMgr once it has read its rows, and no reader is kept after these methods return.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    /// <summary>
    /// Has only static members besides the nested row type, so every caller works with the same
    /// single dataMap.
    /// </summary>
    public class map_reward_info
    {
        #region define and data
        /// <summary>
        /// Every count, query and full read names this table through this constant.
        /// </summary>
        private const string tableName = "map_reward_info"; //table name

        /// <summary>
        /// Cache keyed by the id column. It is public and mutable, so entries added or removed
        /// elsewhere change what GetDataById returns without any new query.
        /// </summary>
        public static Dictionary<int, map_reward_info_data> dataMap = new Dictionary<int, map_reward_info_data>(); 

        /// <summary>
        /// Holds one row. Every field is a public int copied from the column of the same name, and
        /// no field is derived or checked.
        /// </summary>
        public class map_reward_info_data
        {
            //public var
            public int id;
            public int map_id;
            public int difficulty;
            public int star_num;
            /// <summary>
            /// star_cop, star_sil and star_gold each begin a block of four itemN/numN pairs with
            /// the matching prefix. The pairs are kept as read, with no check that an item and its
            /// count go together or are nonzero.
            /// </summary>
            public int star_cop;
            public int cop_item1;
            public int cop_num1;
            public int cop_item2;
            public int cop_num2;
            public int cop_item3;
            public int cop_num3;
            public int cop_item4;
            public int cop_num4;
            public int star_sil;
            public int sil_item1;
            public int sil_num1;
            public int sil_item2;
            public int sil_num2;
            public int sil_item3;
            public int sil_num3;
            public int sil_item4;
            public int sil_num4;
            public int star_gold;
            public int gold_item1;
            public int gold_num1;
            public int gold_item2;
            public int gold_num2;
            public int gold_item3;
            public int gold_num3;
            public int gold_item4;
            public int gold_num4;

            //empty constructor
            public map_reward_info_data() { }

            //constructor
            public map_reward_info_data(
                int id,
                int map_id,
                int difficulty,
                int star_num,
                int star_cop,
                int cop_item1,
                int cop_num1,
                int cop_item2,
                int cop_num2,
                int cop_item3,
                int cop_num3,
                int cop_item4,
                int cop_num4,
                int star_sil,
                int sil_item1,
                int sil_num1,
                int sil_item2,
                int sil_num2,
                int sil_item3,
                int sil_num3,
                int sil_item4,
                int sil_num4,
                int star_gold,
                int gold_item1,
                int gold_num1,
                int gold_item2,
                int gold_num2,
                int gold_item3,
                int gold_num3,
                int gold_item4,
                int gold_num4
            )
            {
                // The constructor takes 31 ints by position, so two swapped arguments still
                // compile and silently land in the wrong fields. Callers must follow the
                // declaration order exactly.
                this.id = id;
                this.map_id = map_id;
                this.difficulty = difficulty;
                this.star_num = star_num;
                this.star_cop = star_cop;
                this.cop_item1 = cop_item1;
                this.cop_num1 = cop_num1;
                this.cop_item2 = cop_item2;
                this.cop_num2 = cop_num2;
                this.cop_item3 = cop_item3;
                this.cop_num3 = cop_num3;
                this.cop_item4 = cop_item4;
                this.cop_num4 = cop_num4;
                this.star_sil = star_sil;
                this.sil_item1 = sil_item1;
                this.sil_num1 = sil_num1;
                this.sil_item2 = sil_item2;
                this.sil_num2 = sil_num2;
                this.sil_item3 = sil_item3;
                this.sil_num3 = sil_num3;
                this.sil_item4 = sil_item4;
                this.sil_num4 = sil_num4;
                this.star_gold = star_gold;
                this.gold_item1 = gold_item1;
                this.gold_num1 = gold_num1;
                this.gold_item2 = gold_item2;
                this.gold_num2 = gold_num2;
                this.gold_item3 = gold_item3;
                this.gold_num3 = gold_num3;
                this.gold_item4 = gold_item4;
                this.gold_num4 = gold_num4;
            }
        }
        #endregion

        #region get data
        /// <summary>
        /// get all data length
        /// </summary>
        public static int GetDataCount()
        {
            // Counts rows in the database rather than in dataMap. While the cache is filled only
            // by lookups and queries the two can differ. Right after LoadAllData they agree.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// get data length by query
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            // Forwards the filter arrays as given and, unlike the query methods, neither reads
            // rows nor touches dataMap.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// Fetches the row whose id equals idParm and caches it. The cache must be checked first,
        /// because dataMap.Add throws ArgumentException for an id already present. GetDataById is
        /// the only caller in this class, and it does that check.
        /// </summary>
        private static bool AddData(int idParm)
        {
            // SelectWhere takes string values, so the id is passed as text: 42 becomes "42".
            string where = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { where });
            // On the empty-result path the connection is closed before returning false.
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            // Each column is found by name through GetOrdinal. The table's column order therefore
            // does not matter, but all 31 names must exist and hold values GetInt32 accepts.
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
            int difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
            int star_num = reader.GetInt32(reader.GetOrdinal("star_num"));
            int star_cop = reader.GetInt32(reader.GetOrdinal("star_cop"));
            int cop_item1 = reader.GetInt32(reader.GetOrdinal("cop_item1"));
            int cop_num1 = reader.GetInt32(reader.GetOrdinal("cop_num1"));
            int cop_item2 = reader.GetInt32(reader.GetOrdinal("cop_item2"));
            int cop_num2 = reader.GetInt32(reader.GetOrdinal("cop_num2"));
            int cop_item3 = reader.GetInt32(reader.GetOrdinal("cop_item3"));
            int cop_num3 = reader.GetInt32(reader.GetOrdinal("cop_num3"));
            int cop_item4 = reader.GetInt32(reader.GetOrdinal("cop_item4"));
            int cop_num4 = reader.GetInt32(reader.GetOrdinal("cop_num4"));
            int star_sil = reader.GetInt32(reader.GetOrdinal("star_sil"));
            int sil_item1 = reader.GetInt32(reader.GetOrdinal("sil_item1"));
            int sil_num1 = reader.GetInt32(reader.GetOrdinal("sil_num1"));
            int sil_item2 = reader.GetInt32(reader.GetOrdinal("sil_item2"));
            int sil_num2 = reader.GetInt32(reader.GetOrdinal("sil_num2"));
            int sil_item3 = reader.GetInt32(reader.GetOrdinal("sil_item3"));
            int sil_num3 = reader.GetInt32(reader.GetOrdinal("sil_num3"));
            int sil_item4 = reader.GetInt32(reader.GetOrdinal("sil_item4"));
            int sil_num4 = reader.GetInt32(reader.GetOrdinal("sil_num4"));
            int star_gold = reader.GetInt32(reader.GetOrdinal("star_gold"));
            int gold_item1 = reader.GetInt32(reader.GetOrdinal("gold_item1"));
            int gold_num1 = reader.GetInt32(reader.GetOrdinal("gold_num1"));
            int gold_item2 = reader.GetInt32(reader.GetOrdinal("gold_item2"));
            int gold_num2 = reader.GetInt32(reader.GetOrdinal("gold_num2"));
            int gold_item3 = reader.GetInt32(reader.GetOrdinal("gold_item3"));
            int gold_num3 = reader.GetInt32(reader.GetOrdinal("gold_num3"));
            int gold_item4 = reader.GetInt32(reader.GetOrdinal("gold_item4"));
            int gold_num4 = reader.GetInt32(reader.GetOrdinal("gold_num4"));
            // The same 31-value call appears in readData and LoadAllData. A change to the columns
            // has to update all three read sites and the constructor together.
            map_reward_info_data data = new map_reward_info_data( id, map_id, difficulty, star_num, star_cop, cop_item1, cop_num1, cop_item2, cop_num2, cop_item3, cop_num3, cop_item4, cop_num4, star_sil, sil_item1, sil_num1, sil_item2, sil_num2, sil_item3, sil_num3, sil_item4, sil_num4, star_gold, gold_item1, gold_num1, gold_item2, gold_num2, gold_item3, gold_num3, gold_item4, gold_num4 );
            // Keyed by the id read back from the row, which equals idParm because the query
            // filtered on id "=".
            dataMap.Add(id, data);
            // Close comes after every value has been copied into data, so nothing is read from
            // reader afterwards.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        public static map_reward_info_data GetDataById(int id)
        {
            // AddData runs only on a cache miss. For example, the first call with 7 misses,
            // AddData(7) finds the row, caches it and returns true, so dataMap[7] is returned. A
            // second call with 7 skips the database. If no row has id 7, the result is null and
            // nothing is cached, so each later call for 7 queries again.
            if (!dataMap.ContainsKey(id) && !AddData(id))
                return null;
            return dataMap[id];
        }

        /// <summary>
        /// Turns each remaining row of reader into a new data object for the returned list. The
        /// cache gains only the ids it lacks. An id already in dataMap keeps its old object, so the
        /// list and the cache then hold different instances for that id, and a change to one is not
        /// seen in the other.
        /// </summary>
        private static List<map_reward_info_data> readData(SqliteDataReader reader)
        {
            List<map_reward_info_data> retList = new List<map_reward_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
                int difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
                int star_num = reader.GetInt32(reader.GetOrdinal("star_num"));
                int star_cop = reader.GetInt32(reader.GetOrdinal("star_cop"));
                int cop_item1 = reader.GetInt32(reader.GetOrdinal("cop_item1"));
                int cop_num1 = reader.GetInt32(reader.GetOrdinal("cop_num1"));
                int cop_item2 = reader.GetInt32(reader.GetOrdinal("cop_item2"));
                int cop_num2 = reader.GetInt32(reader.GetOrdinal("cop_num2"));
                int cop_item3 = reader.GetInt32(reader.GetOrdinal("cop_item3"));
                int cop_num3 = reader.GetInt32(reader.GetOrdinal("cop_num3"));
                int cop_item4 = reader.GetInt32(reader.GetOrdinal("cop_item4"));
                int cop_num4 = reader.GetInt32(reader.GetOrdinal("cop_num4"));
                int star_sil = reader.GetInt32(reader.GetOrdinal("star_sil"));
                int sil_item1 = reader.GetInt32(reader.GetOrdinal("sil_item1"));
                int sil_num1 = reader.GetInt32(reader.GetOrdinal("sil_num1"));
                int sil_item2 = reader.GetInt32(reader.GetOrdinal("sil_item2"));
                int sil_num2 = reader.GetInt32(reader.GetOrdinal("sil_num2"));
                int sil_item3 = reader.GetInt32(reader.GetOrdinal("sil_item3"));
                int sil_num3 = reader.GetInt32(reader.GetOrdinal("sil_num3"));
                int sil_item4 = reader.GetInt32(reader.GetOrdinal("sil_item4"));
                int sil_num4 = reader.GetInt32(reader.GetOrdinal("sil_num4"));
                int star_gold = reader.GetInt32(reader.GetOrdinal("star_gold"));
                int gold_item1 = reader.GetInt32(reader.GetOrdinal("gold_item1"));
                int gold_num1 = reader.GetInt32(reader.GetOrdinal("gold_num1"));
                int gold_item2 = reader.GetInt32(reader.GetOrdinal("gold_item2"));
                int gold_num2 = reader.GetInt32(reader.GetOrdinal("gold_num2"));
                int gold_item3 = reader.GetInt32(reader.GetOrdinal("gold_item3"));
                int gold_num3 = reader.GetInt32(reader.GetOrdinal("gold_num3"));
                int gold_item4 = reader.GetInt32(reader.GetOrdinal("gold_item4"));
                int gold_num4 = reader.GetInt32(reader.GetOrdinal("gold_num4"));
                map_reward_info_data data = new map_reward_info_data( id, map_id, difficulty, star_num, star_cop, cop_item1, cop_num1, cop_item2, cop_num2, cop_item3, cop_num3, cop_item4, cop_num4, star_sil, sil_item1, sil_num1, sil_item2, sil_num2, sil_item3, sil_num3, sil_item4, sil_num4, star_gold, gold_item1, gold_num1, gold_item2, gold_num2, gold_item3, gold_num3, gold_item4, gold_num4 );
                // Without this guard, a query returning an id that an earlier lookup or query
                // already cached would make Add throw.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                // Added whether or not it was cached, so the list length equals the number of rows
                // returned. An empty result gives an empty list, not null.
                retList.Add(data);
            }
            // Runs once, after the loop has read every row. A query that matched nothing still
            // reaches it.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return retList;
        }

        /// <summary>
        /// query read
        /// </summary>
        public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            // "*" fetches every column, so all the names readData looks up are present. col, op
            // and value go to SelectWhere unchanged.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);
            return readData(reader);
        }

        /// <summary>
        /// query with orderItem
        /// </summary>
        public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            // orderItem and orderOp go to SelectWhere. readData keeps the reader's row order in
            // the list, so the ordering carries through.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        /// <summary>
        /// query with start index and count
        /// </summary>
        public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            // start and count go to SelectWhere. readData adds no further limit and returns
            // exactly the rows that come back.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere( tableName, new string[] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        /// <summary>
        /// query with orderItem, start index and count
        /// </summary>
        public static List<map_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            // Combines ordering and the start/count window in one SelectWhere call. Caching
            // follows the same rules as the other overloads.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Replaces the cache with every row of the table. Unlike readData, it calls Add without a
        /// ContainsKey check, so two rows with the same id throw ArgumentException partway, leaving
        /// dataMap with only the rows read before that one.
        /// </summary>
        public static void LoadAllData()
        {
            // Clearing first lets the unguarded Add below succeed when earlier lookups left
            // entries behind. Without it, any id already cached would throw on reload.
            UnLoadAllData();
            // Reads the full table with no filter, so the cache ends up holding every id the table
            // contains.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
                int difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
                int star_num = reader.GetInt32(reader.GetOrdinal("star_num"));
                int star_cop = reader.GetInt32(reader.GetOrdinal("star_cop"));
                int cop_item1 = reader.GetInt32(reader.GetOrdinal("cop_item1"));
                int cop_num1 = reader.GetInt32(reader.GetOrdinal("cop_num1"));
                int cop_item2 = reader.GetInt32(reader.GetOrdinal("cop_item2"));
                int cop_num2 = reader.GetInt32(reader.GetOrdinal("cop_num2"));
                int cop_item3 = reader.GetInt32(reader.GetOrdinal("cop_item3"));
                int cop_num3 = reader.GetInt32(reader.GetOrdinal("cop_num3"));
                int cop_item4 = reader.GetInt32(reader.GetOrdinal("cop_item4"));
                int cop_num4 = reader.GetInt32(reader.GetOrdinal("cop_num4"));
                int star_sil = reader.GetInt32(reader.GetOrdinal("star_sil"));
                int sil_item1 = reader.GetInt32(reader.GetOrdinal("sil_item1"));
                int sil_num1 = reader.GetInt32(reader.GetOrdinal("sil_num1"));
                int sil_item2 = reader.GetInt32(reader.GetOrdinal("sil_item2"));
                int sil_num2 = reader.GetInt32(reader.GetOrdinal("sil_num2"));
                int sil_item3 = reader.GetInt32(reader.GetOrdinal("sil_item3"));
                int sil_num3 = reader.GetInt32(reader.GetOrdinal("sil_num3"));
                int sil_item4 = reader.GetInt32(reader.GetOrdinal("sil_item4"));
                int sil_num4 = reader.GetInt32(reader.GetOrdinal("sil_num4"));
                int star_gold = reader.GetInt32(reader.GetOrdinal("star_gold"));
                int gold_item1 = reader.GetInt32(reader.GetOrdinal("gold_item1"));
                int gold_num1 = reader.GetInt32(reader.GetOrdinal("gold_num1"));
                int gold_item2 = reader.GetInt32(reader.GetOrdinal("gold_item2"));
                int gold_num2 = reader.GetInt32(reader.GetOrdinal("gold_num2"));
                int gold_item3 = reader.GetInt32(reader.GetOrdinal("gold_item3"));
                int gold_num3 = reader.GetInt32(reader.GetOrdinal("gold_num3"));
                int gold_item4 = reader.GetInt32(reader.GetOrdinal("gold_item4"));
                int gold_num4 = reader.GetInt32(reader.GetOrdinal("gold_num4"));

                map_reward_info_data data = new map_reward_info_data( id, map_id, difficulty, star_num, star_cop, cop_item1, cop_num1, cop_item2, cop_num2, cop_item3, cop_num3, cop_item4, cop_num4, star_sil, sil_item1, sil_num1, sil_item2, sil_num2, sil_item3, sil_num3, sil_item4, sil_num4, star_gold, gold_item1, gold_num1, gold_item2, gold_num2, gold_item3, gold_num3, gold_item4, gold_num4 );
                // Nothing is returned; the rows are reachable only through dataMap or GetDataById
                // afterwards.
                dataMap.Add(id, data);
            }
            // Called once, after the last row, so it does not run before the whole table has been
            // cached.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        public static void UnLoadAllData()
        {
            // Empties only the cache; the database is untouched. Later GetDataById calls load rows
            // again one at a time, and query methods refill any ids they return.
            dataMap.Clear();
        }
        #endregion
    }
}
