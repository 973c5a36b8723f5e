/*
 * Keeps map_info rows in a static dictionary keyed by id. GetDataById fills it lazily through
 * AddData, and LoadAllData fills it all at once after clearing it. GetDataByQuery always reads
 * from the database and passes the reader to readData, which returns every row but caches only ids
 * not yet held. GetDataCount goes to the database and ignores the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Welvavex.Base.Db;

namespace Welvavex.Base.Db
{
    public class map_info
    {
        private const string tableName = "map_info";
        /// <summary>
        /// Shared cache keyed by the id column; it is public, so any code may clear or change it.
        /// </summary>
        public static Dictionary<int, map_info_data> dataMap = new Dictionary<int, map_info_data>();

        /// <summary>
        /// One row of map_info as five ints; map_name is read with GetInt32, so that column is
        /// taken as a number, not text.
        /// </summary>
        public class map_info_data
        {
            public int id;
            public int map_id;
            public int difficulty;
            public int map_name;
            public int level_limit;

            public map_info_data()
            {
                ;
            }

            public map_info_data(int id, int map_id, int difficulty, int map_name, int level_limit)
            {
                this.id = id;
                this.map_id = map_id;
                this.difficulty = difficulty;
                this.map_name = map_name;
                this.level_limit = level_limit;
            }
        }



        public static int GetDataCount()
        {
            int count;
            count = DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
            return count;
        }

        public static int GetDataCount(String[] col, String[] op, String[] value)
        {
            int count;
            count = DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
            return count;
        }
        /// <summary>
        /// Selects the row whose id equals idParm as a string. When a row matches, it caches the
        /// first row read under that row's own id and returns true; otherwise it calls Close and
        /// returns false. Add throws on an existing key, so this runs only after a cache miss.
        /// </summary>
        private static bool AddData(int idParm)
        {
            String id = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, new String[1] { "id" }, new String[1] { "=" }, new String[1] { id });
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            int id2 = reader.GetInt32(reader.GetOrdinal("id"));
            int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
            int difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
            int map_name = reader.GetInt32(reader.GetOrdinal("map_name"));
            int level_limit = reader.GetInt32(reader.GetOrdinal("level_limit"));
            map_info_data data = new map_info_data(id2, map_id, difficulty, map_name, level_limit);
            dataMap.Add(id2, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }
        /// <summary>
        /// Checks the cache first, then runs one query. Null means no such id, and because nothing
        /// is stored for a miss, asking again for that id repeats the query. Example: calling
        /// GetDataById(12) twice costs one SELECT if row 12 exists and two if it does not.
        /// </summary>
        public static map_info_data GetDataById(int id)
        {
            if(!dataMap.ContainsKey(id))
            {
                if(!AddData(id))
                    return null;
            }
            return dataMap[id];
        }

        /// <summary>
        /// Reads every row into a new list and calls Close at the end; an empty result gives an
        /// empty list. A cached id keeps its existing object, so the list may hold a different
        /// instance for that id than GetDataById returns.
        /// </summary>
        private static List<map_info_data> readData(SqliteDataReader reader)
        {
            List<map_info_data> data = new List<map_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
                int difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
                int map_name = reader.GetInt32(reader.GetOrdinal("map_name"));
                int level_limit = reader.GetInt32(reader.GetOrdinal("level_limit"));
                map_info_data tempData = new map_info_data(id, map_id, difficulty, map_name, level_limit);
                // The guard keeps Add from throwing when the result repeats an id already in the
                // cache.
                if(!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, tempData);
                }
                data.Add(tempData);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return data;
        }

        public static List<map_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value);
            return readData(reader);
        }

        /// <summary>
        /// orderItem and orderOp go through to SelectWhere to sort the rows.
        /// </summary>
        public static List<map_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        /// <summary>
        /// start and count go to SelectWhere to limit the result to one page.
        /// </summary>
        public static List<map_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        public static List<map_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[1] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Clears before loading because Add here has no ContainsKey guard; without the clear, any
        /// id already cached would make it throw.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
                int difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
                int map_name = reader.GetInt32(reader.GetOrdinal("map_name"));
                int level_limit = reader.GetInt32(reader.GetOrdinal("level_limit"));
                map_info_data data = new map_info_data(id, map_id, difficulty, map_name, level_limit);
                dataMap.Add(id, data);
           }
           DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Empties only the cache; the next GetDataById for an id reloads that row.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
    }
}
