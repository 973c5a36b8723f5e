/*
 * Reads rows of the highest_rank_reward_info table into highest_rank_reward_info_data objects,
 * using DataBaseMgr's staticDBA, and caches them in the static dataMap keyed by id. GetDataById
 * loads single rows on demand through AddData. The GetDataByQuery overloads fetch filtered rows
 * through readData, which also fills the cache. LoadAllData replaces the whole cache with every
 * row of the table. Each path that reads rows ends by calling staticDBA.Close once the reader has
 * been drained or found empty.
 */
using UnityEngine;
using System;
using System.Data;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Mono.Data.Sqlite;


/* 
 * highest_rank_reward_info.cs auto generate by xlstool
*/




namespace Welvavex.Base.Db
{
    public class highest_rank_reward_info
    {
        const string tableName = "highest_rank_reward_info";

        /* 
         * prop
         * type int
         * dec 排名上限
         * range 
         * note 
        */
        /* 
         * prop
         * type int
         * dec 排名下限
         * range 
         * note 
        */
        /* 
         * prop
         * type int
         * dec 最高排名成功倍数
         * range 
         * note 
        */



        public class highest_rank_reward_info_data {
            /// <summary>
            /// Row key, also used as the dataMap key; GetDataById matches it against the table's id
            /// column.
            /// </summary>
            public int id;
            public int rank_upper;
	        public int rank_lower;
	        public int coefficient;

            public highest_rank_reward_info_data() { }
            public highest_rank_reward_info_data(int id, int rank_upper, int rank_lower, int coefficient)
            {
                this.id = id;
                this.rank_upper = rank_upper;
                this.rank_lower = rank_lower;
                this.coefficient = coefficient;
            }
        }

        /// <summary>
        /// Process-wide cache shared by every caller. GetDataById and the queries fill it lazily,
        /// LoadAllData fills it wholesale and UnLoadAllData empties it. It is public, so other code
        /// can add or remove entries too.
        /// </summary>
        public static Dictionary<int, highest_rank_reward_info_data> dataMap = new Dictionary<int, highest_rank_reward_info_data>();

        /// <summary>
        /// Counts rows in the table itself, not in dataMap, so the result can be larger than
        /// dataMap.Count while only some rows are cached.
        /// </summary>
        public static int GetDataCount()
        {

            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// The filter arrays are handed to GetRowCount unchanged.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {

            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// Fetches the row whose id column equals idParm and caches it. It returns false, leaving
        /// dataMap unchanged, when no row matches. The caller must first check that idParm is
        /// absent, because Dictionary.Add throws on a key that is already present.
        /// </summary>
        static bool AddData(int idParm)
        {

            // SelectWhere takes its values as strings, so the id is sent as text; for example, 12
            // becomes "12".
            string idParm2Str = Convert.ToString(idParm);


            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { idParm2Str});

            // On no match, Close is still called, so this early return ends the read the same way
            // as the success path.
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }

			// Columns are found by name through GetOrdinal, so the column order in the table does
			// not matter.
			int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			

			int rank_upperTmp = reader.GetInt32(reader.GetOrdinal("rank_upper"));
			
			int rank_lowerTmp = reader.GetInt32(reader.GetOrdinal("rank_lower"));
			
			int coefficientTmp = reader.GetInt32(reader.GetOrdinal("coefficient"));
			
			highest_rank_reward_info_data newData = new highest_rank_reward_info_data(idTmp,rank_upperTmp,rank_lowerTmp,coefficientTmp);
            dataMap.Add(idTmp, newData);

            DataBaseMgr.GetInstance().staticDBA.Close();

            return true;
        }

        /// <summary>
        /// Cache-first lookup. For example, GetDataById(3) with 3 not cached runs AddData(3); if
        /// the table has id 3, the row is stored and returned, and later calls get that same object
        /// without a query. If no row matches, null is returned and nothing is cached, so every
        /// later call for 3 queries the table again.
        /// </summary>
        public static highest_rank_reward_info_data GetDataById(int id)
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
        /// Drains the reader into a list and adds each row to dataMap only when its id is not
        /// cached yet. For an id already cached, dataMap keeps the old object while the list gets a
        /// separate new one. No rows gives an empty list, not null.
        /// </summary>
        static List<highest_rank_reward_info_data> readData(SqliteDataReader reader)
        {
				
            List<highest_rank_reward_info_data> listTmp = new List<highest_rank_reward_info_data>();
            
            while (reader.Read())
            { 
                int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			
                int rank_upperTmp = reader.GetInt32(reader.GetOrdinal("rank_upper"));
			
                int rank_lowerTmp = reader.GetInt32(reader.GetOrdinal("rank_lower"));
			
                int coefficientTmp = reader.GetInt32(reader.GetOrdinal("coefficient"));
			
                highest_rank_reward_info_data newData = new highest_rank_reward_info_data(idTmp,rank_upperTmp,rank_lowerTmp,coefficientTmp);

                if (!dataMap.ContainsKey(idTmp))
                {
                    dataMap.Add(idTmp, newData);
                }

                listTmp.Add(newData);

            }

            DataBaseMgr.GetInstance().staticDBA.Close();

            return listTmp;
        }
        	
        /// <summary>
        /// Selects all columns with the given filter arrays passed unchanged; the matches are
        /// returned and cached through readData.
        /// </summary>
        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);

            return readData(reader);
        }

        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);

            return readData(reader);
        }

        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);

            return readData(reader);
        }

        public static List<highest_rank_reward_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);

            return readData(reader);
        }

        /// <summary>
        /// Clearing first stops ids cached earlier by GetDataById or the queries from making Add
        /// throw. Afterwards every row is a new object, and objects callers kept from before are no
        /// longer in dataMap. A table holding the same id twice would still make Add throw.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();

            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

            while (reader.Read())
            {
                    int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			
                    int rank_upperTmp = reader.GetInt32(reader.GetOrdinal("rank_upper"));
			
                    int rank_lowerTmp = reader.GetInt32(reader.GetOrdinal("rank_lower"));
			
                    int coefficientTmp = reader.GetInt32(reader.GetOrdinal("coefficient"));
			
                    highest_rank_reward_info_data newData = new highest_rank_reward_info_data(idTmp,rank_upperTmp,rank_lowerTmp,coefficientTmp);

                dataMap.Add(idTmp, newData);
            }


            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Once cleared, GetDataById and the queries read rows from the table again.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }


    }
}
