/*
 * Caches rows of the arena_config_info table as arena_config_info_data objects in a static
 * dictionary keyed by the id column. GetDataById reads the cache first. On a miss it has AddData
 * select that single row and store it. LoadAllData instead empties the cache and refills it from
 * the whole table. The GetDataByQuery overloads always query the database, hand the reader to
 * readData, and add to the cache only ids it does not already hold, while the GetDataCount
 * overloads count rows in the database and ignore the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Welvavex.Base.Db;

namespace Welvavex.Base.Db
{
    public class arena_config_info
    {
        /// <summary>
        /// Table name passed to every staticDBA call here; each column name read below must exist
        /// in this table.
        /// </summary>
        private const string tableName = "arena_config_info";
        /// <summary>
        /// Static cache shared by every method here, keyed by each row's id. It is public, so
        /// outside edits change what GetDataById returns.
        /// </summary>
        public static Dictionary<int, arena_config_info_data> dataMap = new Dictionary<int, arena_config_info_data>();

        /// <summary>
        /// One table row held as thirteen public ints, set by the full constructor in the same
        /// order the readers fetch the columns.
        /// </summary>
        public class arena_config_info_data
        {
            public int id;
            public int BattleNum;
            public int GiveNumTime;
            public int CoolDown;
            public int ResetCost;
            public int BuyNumCost;
            public int BuyNumGrow;
            public int BuyNumTime;
            public int RefreshShopCost;
            public int RefreshShopGrow;
            public int RefreshShopTime;
            public int BattleListNum;
            public int RankListNum;

            /// <summary>
            /// Leaves every field zero; the loaders here always use the thirteen-argument
            /// constructor instead.
            /// </summary>
            public arena_config_info_data()
            {
                ;
            }

            public arena_config_info_data(int id, int BattleNum, int GiveNumTime, int CoolDown, int ResetCost, int BuyNumCost, int BuyNumGrow, int BuyNumTime, int RefreshShopCost, int RefreshShopGrow, int RefreshShopTime, int BattleListNum, int RankListNum)
            {
                this.id = id;
                this.BattleNum = BattleNum;
                this.GiveNumTime = GiveNumTime;
                this.CoolDown = CoolDown;
                this.ResetCost = ResetCost;
                this.BuyNumCost = BuyNumCost;
                this.BuyNumGrow = BuyNumGrow;
                this.BuyNumTime = BuyNumTime;
                this.RefreshShopCost = RefreshShopCost;
                this.RefreshShopGrow = RefreshShopGrow;
                this.RefreshShopTime = RefreshShopTime;
                this.BattleListNum = BattleListNum;
                this.RankListNum = RankListNum;
            }
        }



        /// <summary>
        /// Counts rows in the database, so the result is the same whether the cache is empty,
        /// partial or full.
        /// </summary>
        public static int GetDataCount()
        {
            int count;
            count = DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
            return count;
        }

        /// <summary>
        /// Counts only rows matching the filter, given as parallel column, operator and value
        /// arrays in the same shape AddData uses for its id match.
        /// </summary>
        public static int GetDataCount(String[] col, String[] op, String[] value)
        {
            int count;
            count = DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
            return count;
        }
        /// <summary>
        /// Loads the row for idParm into the cache and reports whether it existed. The filter
        /// arrays hold strings, so idParm 7 becomes "7" and the filter is id = "7"; only the first
        /// row read is used. dataMap.Add throws on a key already present, so callers must check the
        /// cache first, as GetDataById does.
        /// </summary>
        private static bool AddData(int idParm)
        {
            String id = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, new String[1] { "id" }, new String[1] { "=" }, new String[1] { id });
            // On a miss Close is still called before returning false, so both paths end the query
            // the same way.
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            int id2 = reader.GetInt32(reader.GetOrdinal("id"));
            int BattleNum = reader.GetInt32(reader.GetOrdinal("BattleNum"));
            int GiveNumTime = reader.GetInt32(reader.GetOrdinal("GiveNumTime"));
            int CoolDown = reader.GetInt32(reader.GetOrdinal("CoolDown"));
            int ResetCost = reader.GetInt32(reader.GetOrdinal("ResetCost"));
            int BuyNumCost = reader.GetInt32(reader.GetOrdinal("BuyNumCost"));
            int BuyNumGrow = reader.GetInt32(reader.GetOrdinal("BuyNumGrow"));
            int BuyNumTime = reader.GetInt32(reader.GetOrdinal("BuyNumTime"));
            int RefreshShopCost = reader.GetInt32(reader.GetOrdinal("RefreshShopCost"));
            int RefreshShopGrow = reader.GetInt32(reader.GetOrdinal("RefreshShopGrow"));
            int RefreshShopTime = reader.GetInt32(reader.GetOrdinal("RefreshShopTime"));
            int BattleListNum = reader.GetInt32(reader.GetOrdinal("BattleListNum"));
            int RankListNum = reader.GetInt32(reader.GetOrdinal("RankListNum"));
            arena_config_info_data data = new arena_config_info_data(id2, BattleNum, GiveNumTime, CoolDown, ResetCost, BuyNumCost, BuyNumGrow, BuyNumTime, RefreshShopCost, RefreshShopGrow, RefreshShopTime, BattleListNum, RankListNum);
            dataMap.Add(id2, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }
        /// <summary>
        /// Returns the cached row, loading it on first use, or null when the table has no such id.
        /// Misses are not cached, so each call for a missing id queries again. Example: the first
        /// GetDataById(3) runs one SELECT through AddData; a second call returns the same object
        /// from dataMap with no query.
        /// </summary>
        public static arena_config_info_data GetDataById(int id)
        {
            if(!dataMap.ContainsKey(id))
            {
                if(!AddData(id))
                    return null;
            }
            return dataMap[id];
        }

        /// <summary>
        /// Builds one object per reader row, in reader order, then calls Close; no rows gives an
        /// empty list, never null. An id already cached keeps its old object, so after
        /// GetDataById(4) a query returning id 4 puts a new instance in the list while dataMap
        /// keeps the first.
        /// </summary>
        private static List<arena_config_info_data> readData(SqliteDataReader reader)
        {
            List<arena_config_info_data> data = new List<arena_config_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int BattleNum = reader.GetInt32(reader.GetOrdinal("BattleNum"));
                int GiveNumTime = reader.GetInt32(reader.GetOrdinal("GiveNumTime"));
                int CoolDown = reader.GetInt32(reader.GetOrdinal("CoolDown"));
                int ResetCost = reader.GetInt32(reader.GetOrdinal("ResetCost"));
                int BuyNumCost = reader.GetInt32(reader.GetOrdinal("BuyNumCost"));
                int BuyNumGrow = reader.GetInt32(reader.GetOrdinal("BuyNumGrow"));
                int BuyNumTime = reader.GetInt32(reader.GetOrdinal("BuyNumTime"));
                int RefreshShopCost = reader.GetInt32(reader.GetOrdinal("RefreshShopCost"));
                int RefreshShopGrow = reader.GetInt32(reader.GetOrdinal("RefreshShopGrow"));
                int RefreshShopTime = reader.GetInt32(reader.GetOrdinal("RefreshShopTime"));
                int BattleListNum = reader.GetInt32(reader.GetOrdinal("BattleListNum"));
                int RankListNum = reader.GetInt32(reader.GetOrdinal("RankListNum"));
                arena_config_info_data tempData = new arena_config_info_data(id, BattleNum, GiveNumTime, CoolDown, ResetCost, BuyNumCost, BuyNumGrow, BuyNumTime, RefreshShopCost, RefreshShopGrow, RefreshShopTime, BattleListNum, RankListNum);
                // Skipping known ids keeps Add from throwing when a query returns an id that is
                // already cached.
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
        /// Filter only; the database is queried even when every matching row is already cached.
        /// </summary>
        public static List<arena_config_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value);
            return readData(reader);
        }

        /// <summary>
        /// Adds orderItem and orderOp, passed through to SelectWhere to sort the rows.
        /// </summary>
        public static List<arena_config_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        /// <summary>
        /// Adds start and count so SelectWhere returns one page of the matches.
        /// </summary>
        public static List<arena_config_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Filter, sort and page in one SelectWhere call; the rows still go through readData and
        /// its cache rule.
        /// </summary>
        public static List<arena_config_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Replaces the cache with the whole table. The clear comes first because this loop's Add
        /// has no ContainsKey guard, so any id cached earlier, say by GetDataById, would otherwise
        /// make it throw. After the clear, Add can throw only if the table holds two rows with one
        /// id.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int BattleNum = reader.GetInt32(reader.GetOrdinal("BattleNum"));
                int GiveNumTime = reader.GetInt32(reader.GetOrdinal("GiveNumTime"));
                int CoolDown = reader.GetInt32(reader.GetOrdinal("CoolDown"));
                int ResetCost = reader.GetInt32(reader.GetOrdinal("ResetCost"));
                int BuyNumCost = reader.GetInt32(reader.GetOrdinal("BuyNumCost"));
                int BuyNumGrow = reader.GetInt32(reader.GetOrdinal("BuyNumGrow"));
                int BuyNumTime = reader.GetInt32(reader.GetOrdinal("BuyNumTime"));
                int RefreshShopCost = reader.GetInt32(reader.GetOrdinal("RefreshShopCost"));
                int RefreshShopGrow = reader.GetInt32(reader.GetOrdinal("RefreshShopGrow"));
                int RefreshShopTime = reader.GetInt32(reader.GetOrdinal("RefreshShopTime"));
                int BattleListNum = reader.GetInt32(reader.GetOrdinal("BattleListNum"));
                int RankListNum = reader.GetInt32(reader.GetOrdinal("RankListNum"));
                arena_config_info_data data = new arena_config_info_data(id, BattleNum, GiveNumTime, CoolDown, ResetCost, BuyNumCost, BuyNumGrow, BuyNumTime, RefreshShopCost, RefreshShopGrow, RefreshShopTime, BattleListNum, RankListNum);
                dataMap.Add(id, data);
           }
           DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Clears the cache only; the table is untouched and GetDataById reloads rows one by one
        /// afterward.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
    }
}
