/*
 * Reads rows of the recover_info table into recover_info_data objects, using DataBaseMgr's
 * staticDBA, and caches them in the static dataMap keyed by id. GetDataById fetches one row on
 * demand through AddData. The GetDataByQuery overloads return filtered rows through readData and
 * cache ids not yet present. LoadAllData swaps the cache for the full table. Each path that reads
 * rows ends with staticDBA.Close after the reader is drained or found empty.
 */
using UnityEngine;
using System;
using System.Data;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Mono.Data.Sqlite;


/* 
 * recover_info.cs auto generate by xlstool
*/




namespace Welvavex.Base.Db
{
    public class recover_info
    {
        const string tableName = "recover_info";

        /* 
         * prop
         * type int
         * dec 恢复类型：1-体力 2-武魂
         * range 1-2
         * note 
        */
        /* 
         * prop
         * type int
         * dec 恢复一点所需时间
         * range 
         * note 
        */
        /* 
         * prop
         * type int
         * dec 恢复数量
         * range 
         * note 
        */



        public class recover_info_data {
            /// <summary>
            /// Row key, also used as the key in dataMap.
            /// </summary>
            public int id;
            /// <summary>
            /// Stored exactly as read; nothing in this class checks the 1-2 range noted above.
            /// </summary>
            public int recover_type;
	        public int recover_time;
	        public int recover_num;

            public recover_info_data() { }
            public recover_info_data(int id, int recover_type, int recover_time, int recover_num)
            {
                this.id = id;
                this.recover_type = recover_type;
                this.recover_time = recover_time;
                this.recover_num = recover_num;
            }
        }

        /// <summary>
        /// Single static cache for all callers. It is filled lazily by lookups and queries, wholly
        /// by LoadAllData, and emptied by UnLoadAllData.
        /// </summary>
        public static Dictionary<int, recover_info_data> dataMap = new Dictionary<int, recover_info_data>();

        /// <summary>
        /// Queries the table rather than dataMap, so the result does not depend on how much has
        /// been cached.
        /// </summary>
        public static int GetDataCount()
        {

            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        public static int GetDataCount(string[] col, string[] op, string[] value)
        {

            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// Looks up one row by id and adds it to dataMap, returning true. It returns false and
        /// caches nothing when the table has no such id. It relies on GetDataById having checked
        /// that the id is not cached, since Dictionary.Add throws on duplicate keys.
        /// </summary>
        static bool AddData(int idParm)
        {

            // The id is passed as text to match SelectWhere's string values; for example, 7
            // becomes "7".
            string idParm2Str = Convert.ToString(idParm);


            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { idParm2Str});

            // Close also runs on this no-row branch before returning.
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }

			// Column positions come from GetOrdinal by name, so the table's column order is
			// irrelevant.
			int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			

			int recover_typeTmp = reader.GetInt32(reader.GetOrdinal("recover_type"));
			
			int recover_timeTmp = reader.GetInt32(reader.GetOrdinal("recover_time"));
			
			int recover_numTmp = reader.GetInt32(reader.GetOrdinal("recover_num"));
			
			recover_info_data newData = new recover_info_data(idTmp,recover_typeTmp,recover_timeTmp,recover_numTmp);
            dataMap.Add(idTmp, newData);

            DataBaseMgr.GetInstance().staticDBA.Close();

            return true;
        }

        /// <summary>
        /// For example, GetDataById(2) with 2 not cached queries the table once. A hit is cached
        /// and returned, and later calls reuse that object. A miss returns null and is not
        /// remembered, so the next call for 2 queries again.
        /// </summary>
        public static recover_info_data GetDataById(int id)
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
        /// Builds a list of every row the reader yields. A row is added to dataMap only if its id
        /// is missing, so a cached id keeps its earlier object while the list holds a fresh copy.
        /// An empty result returns an empty list.
        /// </summary>
        static List<recover_info_data> readData(SqliteDataReader reader)
        {
				
            List<recover_info_data> listTmp = new List<recover_info_data>();
            
            while (reader.Read())
            { 
                int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			
                int recover_typeTmp = reader.GetInt32(reader.GetOrdinal("recover_type"));
			
                int recover_timeTmp = reader.GetInt32(reader.GetOrdinal("recover_time"));
			
                int recover_numTmp = reader.GetInt32(reader.GetOrdinal("recover_num"));
			
                recover_info_data newData = new recover_info_data(idTmp,recover_typeTmp,recover_timeTmp,recover_numTmp);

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
        /// The filter arrays go straight to SelectWhere with all columns selected; readData then
        /// caches and returns the rows.
        /// </summary>
        public static List<recover_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);

            return readData(reader);
        }

        public static List<recover_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);

            return readData(reader);
        }

        public static List<recover_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);

            return readData(reader);
        }

        public static List<recover_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);

            return readData(reader);
        }

        /// <summary>
        /// Clears first so that ids already cached do not collide with Add. References to earlier
        /// objects held elsewhere are not refreshed, because each row becomes a new object. Two
        /// table rows sharing one id would make Add throw.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();

            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

            while (reader.Read())
            {
                    int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			
                    int recover_typeTmp = reader.GetInt32(reader.GetOrdinal("recover_type"));
			
                    int recover_timeTmp = reader.GetInt32(reader.GetOrdinal("recover_time"));
			
                    int recover_numTmp = reader.GetInt32(reader.GetOrdinal("recover_num"));
			
                    recover_info_data newData = new recover_info_data(idTmp,recover_typeTmp,recover_timeTmp,recover_numTmp);

                dataMap.Add(idTmp, newData);
            }


            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// After this, data is read back row by row on demand through GetDataById or the queries.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }


    }
}
