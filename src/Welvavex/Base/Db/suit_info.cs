/*
 * Caches rows of the suit_info table in a static dictionary keyed by the suits column rather than
 * an id column. GetDataById matches its argument against suits and loads a missing row through
 * AddData. LoadAllData clears the cache before reading the whole table. GetDataByQuery always
 * queries the database, and readData caches only keys not yet present, while GetDataCount reads
 * counts from the database without the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Welvavex.Base.Db;

namespace Welvavex.Base.Db
{
    public class suit_info
    {
        private const string tableName = "suit_info";
        /// <summary>
        /// Shared cache keyed by each row's suits value; it is public, so outside changes affect
        /// what GetDataById returns.
        /// </summary>
        public static Dictionary<int, suit_info_data> dataMap = new Dictionary<int, suit_info_data>();

        /// <summary>
        /// One suit_info row: suits is the key, life_factor is a float read with GetFloat, and the
        /// four dmg_factor values are ints.
        /// </summary>
        public class suit_info_data
        {
            public int suits;
            public float life_factor;
            public int dmg_factor1;
            public int dmg_factor2;
            public int dmg_factor3;
            public int dmg_factor4;

            public suit_info_data()
            {
                ;
            }

            public suit_info_data(int suits, float life_factor, int dmg_factor1, int dmg_factor2, int dmg_factor3, int dmg_factor4)
            {
                this.suits = suits;
                this.life_factor = life_factor;
                this.dmg_factor1 = dmg_factor1;
                this.dmg_factor2 = dmg_factor2;
                this.dmg_factor3 = dmg_factor3;
                this.dmg_factor4 = dmg_factor4;
            }
        }



        public static int GetDataCount()
        {
            int count;
            count = DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
            return count;
        }

        /// <summary>
        /// Counts rows matching parallel column, operator and value arrays, the same shape AddData
        /// builds for its suits filter.
        /// </summary>
        public static int GetDataCount(String[] col, String[] op, String[] value)
        {
            int count;
            count = DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
            return count;
        }
        /// <summary>
        /// Loads the row whose suits column equals idParm as a string, so idParm 3 gives the filter
        /// suits = "3". Only the first row read is cached, under its suits value, and Close runs on
        /// both the found and not-found paths. Add throws on an existing key, so this runs only
        /// after a cache miss.
        /// </summary>
        private static bool AddData(int idParm)
        {
            String id = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, new String[1] { "suits" }, new String[1] { "=" }, new String[1] { id });
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            int suits = reader.GetInt32(reader.GetOrdinal("suits"));
            float life_factor = reader.GetFloat(reader.GetOrdinal("life_factor"));
            int dmg_factor1 = reader.GetInt32(reader.GetOrdinal("dmg_factor1"));
            int dmg_factor2 = reader.GetInt32(reader.GetOrdinal("dmg_factor2"));
            int dmg_factor3 = reader.GetInt32(reader.GetOrdinal("dmg_factor3"));
            int dmg_factor4 = reader.GetInt32(reader.GetOrdinal("dmg_factor4"));
            suit_info_data data = new suit_info_data(suits, life_factor, dmg_factor1, dmg_factor2, dmg_factor3, dmg_factor4);
            dataMap.Add(suits, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }
        /// <summary>
        /// The id argument is compared with the suits column. A row that is not found returns null
        /// and is not cached, so later calls for it query again; a found row is returned from
        /// dataMap on every later call without a query.
        /// </summary>
        public static suit_info_data GetDataById(int id)
        {
            if(!dataMap.ContainsKey(id))
            {
                if(!AddData(id))
                    return null;
            }
            return dataMap[id];
        }

        /// <summary>
        /// Reads every row into a new list, then calls Close; an empty result gives an empty list.
        /// A suits value already cached keeps its old object, so the list may hold a different
        /// instance than GetDataById returns.
        /// </summary>
        private static List<suit_info_data> readData(SqliteDataReader reader)
        {
            List<suit_info_data> data = new List<suit_info_data>();
            while (reader.Read())
            {
                int suits = reader.GetInt32(reader.GetOrdinal("suits"));
                float life_factor = reader.GetFloat(reader.GetOrdinal("life_factor"));
                int dmg_factor1 = reader.GetInt32(reader.GetOrdinal("dmg_factor1"));
                int dmg_factor2 = reader.GetInt32(reader.GetOrdinal("dmg_factor2"));
                int dmg_factor3 = reader.GetInt32(reader.GetOrdinal("dmg_factor3"));
                int dmg_factor4 = reader.GetInt32(reader.GetOrdinal("dmg_factor4"));
                suit_info_data tempData = new suit_info_data(suits, life_factor, dmg_factor1, dmg_factor2, dmg_factor3, dmg_factor4);
                // The guard keeps Add from throwing on a suits value that is already cached or
                // repeated in the result.
                if(!dataMap.ContainsKey(suits))
                {
                    dataMap.Add(suits, tempData);
                }
                data.Add(tempData);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return data;
        }

        public static List<suit_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value);
            return readData(reader);
        }

        /// <summary>
        /// orderItem and orderOp are passed through to SelectWhere to sort the rows.
        /// </summary>
        public static List<suit_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        /// <summary>
        /// start and count limit the result to one page through SelectWhere.
        /// </summary>
        public static List<suit_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        public static List<suit_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Clearing comes first because this Add has no ContainsKey guard; afterward it throws only
        /// if two table rows share one suits value.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int suits = reader.GetInt32(reader.GetOrdinal("suits"));
                float life_factor = reader.GetFloat(reader.GetOrdinal("life_factor"));
                int dmg_factor1 = reader.GetInt32(reader.GetOrdinal("dmg_factor1"));
                int dmg_factor2 = reader.GetInt32(reader.GetOrdinal("dmg_factor2"));
                int dmg_factor3 = reader.GetInt32(reader.GetOrdinal("dmg_factor3"));
                int dmg_factor4 = reader.GetInt32(reader.GetOrdinal("dmg_factor4"));
                suit_info_data data = new suit_info_data(suits, life_factor, dmg_factor1, dmg_factor2, dmg_factor3, dmg_factor4);
                dataMap.Add(suits, data);
           }
           DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Clears the cache only; the next GetDataById reloads rows from the table one at a time.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
    }
}
