/*
 * Reads rows of the spend_info table into spend_info_data objects, using DataBaseMgr's staticDBA,
 * and keeps them in the static dataMap keyed by id. GetDataById consults the cache and falls back
 * to AddData for a single-row query. The GetDataByQuery overloads pass filters to SelectWhere, and
 * readData turns the rows into a list while caching new ids. LoadAllData rebuilds the cache from
 * the whole table, and UnLoadAllData empties it. Each row-reading path finishes with
 * staticDBA.Close.
 */
using UnityEngine;
using System;
using System.Data;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Mono.Data.Sqlite;


/* 
 * spend_info.cs auto generate by xlstool
*/




namespace Welvavex.Base.Db
{
    public class spend_info
    {
        const string tableName = "spend_info";

        /* 
         * prop
         * type int
         * dec 消耗类型：1-体力 2-元宝 3-兑换 4-踢馆
         * range 
         * note 
        */
        /* 
         * prop
         * type int
         * dec 消耗对象
         * range 
         * note 
        */
        /* 
         * prop
         * type int
         * dec 道具类型：1-金币
         * range 
         * note 
        */
        /* 
         * prop
         * type int
         * dec 消耗数量
         * range 
         * note 
        */



        public class spend_info_data {
            /// <summary>
            /// Row key and dataMap key.
            /// </summary>
            public int id;
            /// <summary>
            /// Kept as the raw integer read from the column; no value listed in the comment above
            /// is checked here.
            /// </summary>
            public int type;
	        public int obj;
	        public int item_type;
	        public int item_num;

            public spend_info_data() { }
            public spend_info_data(int id, int type, int obj, int item_type, int item_num)
            {
                this.id = id;
                this.type = type;
                this.obj = obj;
                this.item_type = item_type;
                this.item_num = item_num;
            }
        }

        /// <summary>
        /// Static cache shared by all callers and open to outside changes, since it is public.
        /// Entries come from GetDataById, the queries or LoadAllData.
        /// </summary>
        public static Dictionary<int, spend_info_data> dataMap = new Dictionary<int, spend_info_data>();

        /// <summary>
        /// Counts rows in the table itself, so uncached rows are included.
        /// </summary>
        public static int GetDataCount()
        {

            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// The filter arrays are forwarded to GetRowCount unchanged.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {

            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// Reads the row whose id equals idParm, caches it and returns true, or returns false with
        /// dataMap unchanged if there is none. Dictionary.Add throws if the id is already cached,
        /// so callers must check first, as GetDataById does.
        /// </summary>
        static bool AddData(int idParm)
        {

            // SelectWhere compares against string values, so 25 is sent as "25".
            string idParm2Str = Convert.ToString(idParm);


            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { idParm2Str});

            // Close runs on this branch as well, so both outcomes end the read the same way.
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }

			// GetOrdinal resolves each column by name, so the table's column order does not
			// matter.
			int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			

			int typeTmp = reader.GetInt32(reader.GetOrdinal("type"));
			
			int objTmp = reader.GetInt32(reader.GetOrdinal("obj"));
			
			int item_typeTmp = reader.GetInt32(reader.GetOrdinal("item_type"));
			
			int item_numTmp = reader.GetInt32(reader.GetOrdinal("item_num"));
			
			spend_info_data newData = new spend_info_data(idTmp,typeTmp,objTmp,item_typeTmp,item_numTmp);
            dataMap.Add(idTmp, newData);

            DataBaseMgr.GetInstance().staticDBA.Close();

            return true;
        }

        /// <summary>
        /// Example: GetDataById(25) with 25 uncached runs AddData(25). If the table has id 25, the
        /// new object is cached and returned, and repeat calls skip the query. If not, null comes
        /// back and nothing is stored, so each repeat queries again.
        /// </summary>
        public static spend_info_data GetDataById(int id)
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
        /// Collects every row from the reader. An id already in dataMap is not replaced, so the
        /// list may hold a different object than the cache for the same id. With no rows, an empty
        /// list is returned.
        /// </summary>
        static List<spend_info_data> readData(SqliteDataReader reader)
        {
				
            List<spend_info_data> listTmp = new List<spend_info_data>();
            
            while (reader.Read())
            { 
                int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			
                int typeTmp = reader.GetInt32(reader.GetOrdinal("type"));
			
                int objTmp = reader.GetInt32(reader.GetOrdinal("obj"));
			
                int item_typeTmp = reader.GetInt32(reader.GetOrdinal("item_type"));
			
                int item_numTmp = reader.GetInt32(reader.GetOrdinal("item_num"));
			
                spend_info_data newData = new spend_info_data(idTmp,typeTmp,objTmp,item_typeTmp,item_numTmp);

                // This check keeps a duplicate key from making Add throw when an earlier lookup
                // already cached this id.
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
        /// All columns are selected and the filter arrays pass through untouched; the resulting
        /// rows are cached and returned.
        /// </summary>
        public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);

            return readData(reader);
        }

        public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);

            return readData(reader);
        }

        public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);

            return readData(reader);
        }

        public static List<spend_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);

            return readData(reader);
        }

        /// <summary>
        /// Clearing first keeps earlier cached ids from making Add throw during the full reload.
        /// Every row becomes a new object, so objects held from before are no longer the cached
        /// ones. Two table rows with one id would still make Add throw.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();

            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

            while (reader.Read())
            {
                    int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			
                    int typeTmp = reader.GetInt32(reader.GetOrdinal("type"));
			
                    int objTmp = reader.GetInt32(reader.GetOrdinal("obj"));
			
                    int item_typeTmp = reader.GetInt32(reader.GetOrdinal("item_type"));
			
                    int item_numTmp = reader.GetInt32(reader.GetOrdinal("item_num"));
			
                    spend_info_data newData = new spend_info_data(idTmp,typeTmp,objTmp,item_typeTmp,item_numTmp);

                dataMap.Add(idTmp, newData);
            }


            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Afterwards, lookups and queries read the table again and refill the cache.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }


    }
}
