/*
 * Loads rows of the reward_info table into reward_info_data objects and caches them in a static
 * dictionary keyed by id. GetDataById serves from the cache and, on a miss, falls back to AddData
 * for a single-row SELECT. LoadAllData clears the cache and reads the full table. Each
 * GetDataByQuery overload sends its filter, sort or paging arguments to SelectWhere and hands the
 * reader to readData, which returns every row and caches only new ids. The GetDataCount overloads
 * count rows in the database without using the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Welvavex.Base.Db;

namespace Welvavex.Base.Db
{
    public class reward_info
    {
        /// <summary>
        /// Name used in every query here; each column name read below must exist in this table.
        /// </summary>
        private const string tableName = "reward_info";
        /// <summary>
        /// Static cache shared by all methods, keyed by the id column; it outlives any single query
        /// and is public.
        /// </summary>
        public static Dictionary<int, reward_info_data> dataMap = new Dictionary<int, reward_info_data>();

        /// <summary>
        /// One reward_info row held as eighteen ints: id, type, pvp_rank_limit, pvp_rank_caps,
        /// rankingID, six numbered item type and reward count pairs, and wbreward_type. Nothing
        /// here interprets them; they are copied straight from the columns of the same names.
        /// </summary>
        public class reward_info_data
        {
            public int id;
            public int type;
            public int pvp_rank_limit;
            public int pvp_rank_caps;
            public int rankingID;
            public int item1_type;
            public int reward1_num;
            public int item2_type;
            public int reward2_num;
            public int item3_type;
            public int reward3_num;
            public int item4_type;
            public int reward4_num;
            public int item5_type;
            public int reward5_num;
            public int item6_type;
            public int reward6_num;
            public int wbreward_type;

            /// <summary>
            /// Leaves every field zero; every loader here uses the eighteen-argument constructor.
            /// </summary>
            public reward_info_data()
            {
                ;
            }

            /// <summary>
            /// Parameter order must match the reader calls, which pass the pairs as item1_type,
            /// reward1_num, item2_type and so on. Swapping two of these ints would still compile
            /// but would store values in the wrong fields.
            /// </summary>
            public reward_info_data(int id, int type, int pvp_rank_limit, int pvp_rank_caps, int rankingID, int item1_type, int reward1_num, int item2_type, int reward2_num, int item3_type, int reward3_num, int item4_type, int reward4_num, int item5_type, int reward5_num, int item6_type, int reward6_num, int wbreward_type)
            {
                this.id = id;
                this.type = type;
                this.pvp_rank_limit = pvp_rank_limit;
                this.pvp_rank_caps = pvp_rank_caps;
                this.rankingID = rankingID;
                this.item1_type = item1_type;
                this.reward1_num = reward1_num;
                this.item2_type = item2_type;
                this.reward2_num = reward2_num;
                this.item3_type = item3_type;
                this.reward3_num = reward3_num;
                this.item4_type = item4_type;
                this.reward4_num = reward4_num;
                this.item5_type = item5_type;
                this.reward5_num = reward5_num;
                this.item6_type = item6_type;
                this.reward6_num = reward6_num;
                this.wbreward_type = wbreward_type;
            }
        }



        /// <summary>
        /// Counts all rows in the table, read from the database rather than the cache.
        /// </summary>
        public static int GetDataCount()
        {
            int count;
            count = DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
            return count;
        }

        /// <summary>
        /// Counts rows matching parallel column, operator and value arrays, the same shape AddData
        /// builds for its id filter.
        /// </summary>
        public static int GetDataCount(String[] col, String[] op, String[] value)
        {
            int count;
            count = DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
            return count;
        }
        /// <summary>
        /// Adds the row for idParm to the cache. The id is converted to a string to fit the string
        /// filter arrays, so 42 becomes "42" and the filter is id = "42". Only the first row read
        /// is used. Because dataMap.Add throws on a key already present, this must run only after
        /// GetDataById has seen a miss.
        /// </summary>
        private static bool AddData(int idParm)
        {
            String id = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, new String[1] { "id" }, new String[1] { "=" }, new String[1] { id });
            // When no row matches, Close still runs before returning false, so both paths end the
            // same way.
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            int id2 = reader.GetInt32(reader.GetOrdinal("id"));
            int type = reader.GetInt32(reader.GetOrdinal("type"));
            int pvp_rank_limit = reader.GetInt32(reader.GetOrdinal("pvp_rank_limit"));
            int pvp_rank_caps = reader.GetInt32(reader.GetOrdinal("pvp_rank_caps"));
            int rankingID = reader.GetInt32(reader.GetOrdinal("rankingID"));
            int item1_type = reader.GetInt32(reader.GetOrdinal("item1_type"));
            int reward1_num = reader.GetInt32(reader.GetOrdinal("reward1_num"));
            int item2_type = reader.GetInt32(reader.GetOrdinal("item2_type"));
            int reward2_num = reader.GetInt32(reader.GetOrdinal("reward2_num"));
            int item3_type = reader.GetInt32(reader.GetOrdinal("item3_type"));
            int reward3_num = reader.GetInt32(reader.GetOrdinal("reward3_num"));
            int item4_type = reader.GetInt32(reader.GetOrdinal("item4_type"));
            int reward4_num = reader.GetInt32(reader.GetOrdinal("reward4_num"));
            int item5_type = reader.GetInt32(reader.GetOrdinal("item5_type"));
            int reward5_num = reader.GetInt32(reader.GetOrdinal("reward5_num"));
            int item6_type = reader.GetInt32(reader.GetOrdinal("item6_type"));
            int reward6_num = reader.GetInt32(reader.GetOrdinal("reward6_num"));
            int wbreward_type = reader.GetInt32(reader.GetOrdinal("wbreward_type"));
            reward_info_data data = new reward_info_data(id2, type, pvp_rank_limit, pvp_rank_caps, rankingID, item1_type, reward1_num, item2_type, reward2_num, item3_type, reward3_num, item4_type, reward4_num, item5_type, reward5_num, item6_type, reward6_num, wbreward_type);
            dataMap.Add(id2, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }
        /// <summary>
        /// Returns the cached row or loads it; null means the table has no such id. A miss stores
        /// nothing, so each later request for that id queries again. Example: GetDataById(9) on an
        /// empty cache runs one SELECT and caches row 9; further calls for 9 return that same
        /// object with no query.
        /// </summary>
        public static reward_info_data GetDataById(int id)
        {
            if(!dataMap.ContainsKey(id))
            {
                if(!AddData(id))
                    return null;
            }
            return dataMap[id];
        }

        /// <summary>
        /// Reads every remaining row, in reader order, into a new list and calls Close at the end;
        /// no rows gives an empty list, not null. For an id already cached, the old object stays in
        /// dataMap while the list gets a fresh one, so changes made to one are not seen through the
        /// other.
        /// </summary>
        private static List<reward_info_data> readData(SqliteDataReader reader)
        {
            List<reward_info_data> data = new List<reward_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int type = reader.GetInt32(reader.GetOrdinal("type"));
                int pvp_rank_limit = reader.GetInt32(reader.GetOrdinal("pvp_rank_limit"));
                int pvp_rank_caps = reader.GetInt32(reader.GetOrdinal("pvp_rank_caps"));
                int rankingID = reader.GetInt32(reader.GetOrdinal("rankingID"));
                int item1_type = reader.GetInt32(reader.GetOrdinal("item1_type"));
                int reward1_num = reader.GetInt32(reader.GetOrdinal("reward1_num"));
                int item2_type = reader.GetInt32(reader.GetOrdinal("item2_type"));
                int reward2_num = reader.GetInt32(reader.GetOrdinal("reward2_num"));
                int item3_type = reader.GetInt32(reader.GetOrdinal("item3_type"));
                int reward3_num = reader.GetInt32(reader.GetOrdinal("reward3_num"));
                int item4_type = reader.GetInt32(reader.GetOrdinal("item4_type"));
                int reward4_num = reader.GetInt32(reader.GetOrdinal("reward4_num"));
                int item5_type = reader.GetInt32(reader.GetOrdinal("item5_type"));
                int reward5_num = reader.GetInt32(reader.GetOrdinal("reward5_num"));
                int item6_type = reader.GetInt32(reader.GetOrdinal("item6_type"));
                int reward6_num = reader.GetInt32(reader.GetOrdinal("reward6_num"));
                int wbreward_type = reader.GetInt32(reader.GetOrdinal("wbreward_type"));
                reward_info_data tempData = new reward_info_data(id, type, pvp_rank_limit, pvp_rank_caps, rankingID, item1_type, reward1_num, item2_type, reward2_num, item3_type, reward3_num, item4_type, reward4_num, item5_type, reward5_num, item6_type, reward6_num, wbreward_type);
                // Checking first keeps Add from throwing when the query returns an id that is
                // already cached or appears twice.
                if(!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, tempData);
                }
                data.Add(tempData);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return data;
        }

        /// <summary>
        /// Filter only; the database is always queried, even when every matching row is already
        /// cached.
        /// </summary>
        public static List<reward_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value);
            return readData(reader);
        }

        /// <summary>
        /// orderItem and orderOp are passed to SelectWhere to sort the result.
        /// </summary>
        public static List<reward_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        /// <summary>
        /// start and count ask SelectWhere for one page of the matching rows.
        /// </summary>
        public static List<reward_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Filter, sort and page in a single SelectWhere call, with the rows handled by readData
        /// like the other overloads.
        /// </summary>
        public static List<reward_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Rebuilds the cache from the full table. The clear must come first because this loop
        /// calls Add without a ContainsKey check, so any id cached earlier would make it throw.
        /// After the clear, it throws only if the table has two rows with the same id.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int type = reader.GetInt32(reader.GetOrdinal("type"));
                int pvp_rank_limit = reader.GetInt32(reader.GetOrdinal("pvp_rank_limit"));
                int pvp_rank_caps = reader.GetInt32(reader.GetOrdinal("pvp_rank_caps"));
                int rankingID = reader.GetInt32(reader.GetOrdinal("rankingID"));
                int item1_type = reader.GetInt32(reader.GetOrdinal("item1_type"));
                int reward1_num = reader.GetInt32(reader.GetOrdinal("reward1_num"));
                int item2_type = reader.GetInt32(reader.GetOrdinal("item2_type"));
                int reward2_num = reader.GetInt32(reader.GetOrdinal("reward2_num"));
                int item3_type = reader.GetInt32(reader.GetOrdinal("item3_type"));
                int reward3_num = reader.GetInt32(reader.GetOrdinal("reward3_num"));
                int item4_type = reader.GetInt32(reader.GetOrdinal("item4_type"));
                int reward4_num = reader.GetInt32(reader.GetOrdinal("reward4_num"));
                int item5_type = reader.GetInt32(reader.GetOrdinal("item5_type"));
                int reward5_num = reader.GetInt32(reader.GetOrdinal("reward5_num"));
                int item6_type = reader.GetInt32(reader.GetOrdinal("item6_type"));
                int reward6_num = reader.GetInt32(reader.GetOrdinal("reward6_num"));
                int wbreward_type = reader.GetInt32(reader.GetOrdinal("wbreward_type"));
                reward_info_data data = new reward_info_data(id, type, pvp_rank_limit, pvp_rank_caps, rankingID, item1_type, reward1_num, item2_type, reward2_num, item3_type, reward3_num, item4_type, reward4_num, item5_type, reward5_num, item6_type, reward6_num, wbreward_type);
                dataMap.Add(id, data);
           }
           DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Clears only the cache; the table is not touched, and rows come back one at a time
        /// through GetDataById.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
    }
}
