/*
 * Serves rows of the bag_info SQLite table as bag_info_data objects through a shared static cache.
 * dataMap is filled one row at a time by GetDataById via AddData, in batches by the GetDataByQuery
 * overloads via readData, or all at once by LoadAllData, which clears it first. Every read path
 * gets a reader from DataBaseMgr's staticDBA and calls staticDBA.Close when done. GetDataCount
 * asks the database directly and ignores the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class bag_info
    {
        private const string tableName = "bag_info";
        public class bag_info_data
        {
            public bag_info_data(){
            }
            public bag_info_data(
                   int id,int bag_type,int bag_name,int pkg_limit,int diamond
           )
            {
                this.id = id;
                 this.bag_type = bag_type;
                 this.bag_name = bag_name;
                 this.pkg_limit = pkg_limit;
                 this.diamond = diamond;
            }
            public int id;
            public int bag_type;
            public int bag_name;
            public int pkg_limit;
            public int diamond;
            
        };
        /// <summary>
        /// Cache keyed by the id column and shared by every method here. It holds only the rows
        /// read so far, unless LoadAllData has run.
        /// </summary>
        public static Dictionary<int, bag_info_data> dataMap = new Dictionary<int, bag_info_data>();
        /// <summary>
        /// Counts rows in the database itself, so the result can exceed dataMap.Count while the
        /// cache is only partly filled.
        /// </summary>
        public static int GetDataCount(){
             return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }
        public static int GetDataCount(string[] col, string[] op, string[] value){
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName,col,op,value);
        }
        /// <summary>
        /// Loads the one row whose id equals idParm into dataMap and reports whether it was found.
        /// Add throws on an existing key, so the caller must first make sure the id is not cached,
        /// as GetDataById does.
        /// </summary>
        private static bool AddData(int idParm){
            string id = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" },
            new string[] { "=" }, new string[] { id });
            if(!reader.Read()) { DataBaseMgr.GetInstance().staticDBA.Close(); return false; }
                   int tmpid = reader.GetInt32(reader.GetOrdinal("id"));
                   int bag_type = reader.GetInt32(reader.GetOrdinal("bag_type"));
                   int bag_name = reader.GetInt32(reader.GetOrdinal("bag_name"));
                   int pkg_limit = reader.GetInt32(reader.GetOrdinal("pkg_limit"));
                   int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
            bag_info_data data = new bag_info_data(tmpid,bag_type,bag_name,pkg_limit,diamond);
            dataMap.Add(tmpid, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }
        /// <summary>
        /// Example: for id 7 not yet cached, AddData(7) queries with id = "7", stores the row, and
        /// dataMap[7] is returned; a later call for 7 skips the database. With no such row it
        /// returns null and caches nothing, so each later call for 7 queries again.
        /// </summary>
        public static bag_info_data GetDataById(int id){
            if(!dataMap.ContainsKey(id)){
                bool ret = AddData(id);
                if(!ret) return null;
            }
            return dataMap[id];
        }
        /// <summary>
        /// Reads every row the reader yields and returns them in reader order, caching only ids not
        /// yet in dataMap. For an id already cached, the cached object stays and the list gets the
        /// new one, so the two can be different instances.
        /// </summary>
        private static List<bag_info_data> readData(SqliteDataReader reader){
            List<bag_info_data> retlist = new List<bag_info_data>();
            while(reader.Read()){
                   int tmpid = reader.GetInt32(reader.GetOrdinal("id"));
                   int bag_type = reader.GetInt32(reader.GetOrdinal("bag_type"));
                   int bag_name = reader.GetInt32(reader.GetOrdinal("bag_name"));
                   int pkg_limit = reader.GetInt32(reader.GetOrdinal("pkg_limit"));
                   int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
                bag_info_data data = new bag_info_data(tmpid,bag_type,bag_name,pkg_limit,diamond);
                if(!dataMap.ContainsKey(tmpid))
                {
                dataMap.Add(tmpid, data);
                }
                retlist.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return retlist;
        }
        /// <summary>
        /// col, op and value go unchanged to SelectWhere, along with the table name and a "*"
        /// column list. The overloads below also forward the order arrays, start and count as
        /// given.
        /// </summary>
        public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value);
                return readData(reader);
        }
        public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp){
             SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value, orderItem,orderOp);
            return readData(reader);
        }
        public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value, start,  count);
            return readData(reader);
        }
        public static List<bag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,
                                                                                       op , value, orderItem,orderOp,
                                                                                       start,  count);
            return readData(reader);
        }
        //loadAllSheetData
        public static void LoadAllData() {
            // Clearing first removes rows cached by earlier lookups, so Add cannot collide with
            // them. Two table rows with the same id would still make Add throw.
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read()) {
                   int  id = reader.GetInt32(reader.GetOrdinal("id"));
                   int  bag_type = reader.GetInt32(reader.GetOrdinal("bag_type"));
                   int  bag_name = reader.GetInt32(reader.GetOrdinal("bag_name"));
                   int  pkg_limit = reader.GetInt32(reader.GetOrdinal("pkg_limit"));
                   int  diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
                bag_info_data data = new bag_info_data(id,bag_type,bag_name,pkg_limit,diamond);
                dataMap.Add(id, data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        public static void UnLoadAllData(){
            dataMap.Clear();
        }
    }
}
