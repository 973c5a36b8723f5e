/*
 * Mirrors the rune_list table, which holds an id and a num for each row, in a static dictionary
 * keyed by id, using the shared dynamicDBA accessor for all SQLite work. GetDataById loads single
 * rows into the cache on demand, and the queries and LoadAllData cache many rows at once.
 * InsertData, DeleteData and ClearData update table and cache together, and SaveData or
 * SaveAllData write cached values back. Each method that reads rows closes the accessor
 * afterwards.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace Welvavex.Base.Db {
    public class rune_list {
        const string  tableName = "rune_list";

        /// <summary>
        /// One row in memory; both fields come from the columns of the same names, found by name.
        /// </summary>
        public class rune_list_data 
        {
        	public int	id;
        	public int	num;
        
            public rune_list_data()
            {
                
            }
            
            public rune_list_data(int id ,int num )
            {
            	this.id = id;
            	this.num = num;
            }
        }
        
        /// <summary>
        /// Cache shared by all callers; the objects it holds are the ones callers edit before
        /// calling SaveData.
        /// </summary>
        public static Dictionary<int, rune_list_data> dataMap = new Dictionary<int, rune_list_data>();
        public static int GetDataCount(){
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        /// <summary>
        /// Counts rows meeting the conditions formed from the parallel col, op and value arrays.
        /// </summary>
        public static int GetDataCount(string[] col,string[] op,string[] value){
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName,col,op,value);
        }
        /// <summary>
        /// Loads the first row with this id into the cache; returns false when none exists. Callers
        /// must check the cache first, since Add throws on an existing key.
        /// </summary>
        static bool AddData(int idParm){
            string strId = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},new string[]{"id"},new string[]{"="},new string[]{strId});
            if(!reader.Read())
            {
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return false;
            }
        	int _id 	= reader.GetInt32(reader.GetOrdinal("id"));
        	int _num 	= reader.GetInt32(reader.GetOrdinal("num"));
            rune_list_data data = new rune_list_data(_id,_num);
            dataMap.Add(_id, data);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        /// <summary>
        /// Serves from the cache, loads on a miss, and returns null when the table has no row with
        /// this id.
        /// </summary>
        public static rune_list_data GetDataById(int id){
            if(!dataMap.ContainsKey(id))
                if(!AddData(id))
                    return null;
            return dataMap[id];
        }
        /// <summary>
        /// Builds one object per row, caching ids not yet present; for an already cached id, the
        /// list gets a separate new object that SaveData will not read.
        /// </summary>
        static List<rune_list_data> readData(SqliteDataReader reader){
            List<rune_list_data> lst = new List<rune_list_data>();
            while (reader.Read())
            {
            	int _id 	= reader.GetInt32(reader.GetOrdinal("id"));
            	int _num 	= reader.GetInt32(reader.GetOrdinal("num"));
                rune_list_data data = new rune_list_data(_id,_num);
                if(!dataMap.ContainsKey(_id))
                    dataMap.Add(_id, data);
                lst.Add(data);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return lst;            
        }
        /// <summary>
        /// All columns of the rows that match every filter condition.
        /// </summary>
        public static List<rune_list_data>  GetDataByQuery(string[] col,string[] op, string[] value){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value);
            return readData(reader);
        }
        public static List<rune_list_data> GetDataByQuery(string[] col,string[] op,string[]value,string[] orderItem,string[] orderOp){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
            return readData(reader);
        }
        public static List<rune_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
            return readData(reader);
        }
        public static List<rune_list_data> GetDataByQuery(string[] col,string[] op,string[]value,string[] orderItem,string[] orderOp,int start,int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp,start,count);
            return readData(reader);
        }
        /// <summary>
        /// Clears and then refills the cache from the whole table; the clear keeps Add from
        /// throwing on ids already cached.
        /// </summary>
        public static void LoadAllData(){
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id 	= reader.GetInt32(reader.GetOrdinal("id"));
                int num 	= reader.GetInt32(reader.GetOrdinal("num"));
                rune_list_data data = new rune_list_data(id,num);
                dataMap.Add(id, data);
            }

            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        public static void UnLoadAllData(){
            dataMap.Clear();  
        }
        /// <summary>
        /// For an uncached id, inserts a row that sets only the id and reads it back so the cache
        /// holds the stored num. A cached id is returned without any write. If the read back fails,
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        public static rune_list_data InsertData(int idParm){
            if(!dataMap.ContainsKey(idParm))
            {
                string strId = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName,new string[]{"id"},new string[]{strId});                
                AddData(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return dataMap[idParm];
        }
        /// <summary>
        /// Only a cached id is deleted from the table and the cache; otherwise the table is left as
        /// it is.
        /// </summary>
        public static void DeleteData(int idParm){
            if(dataMap.ContainsKey(idParm))
            {
                string strId = Convert.ToString(idParm);
                DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName,new string[]{"id"},new string[]{strId});
                dataMap.Remove(idParm);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }

        /// <summary>
        /// Writes id and num of the cached object to the row with this id, loading it first if
        /// needed; a missing row makes data null and the field read throws. For example,
        /// SaveData(3) with num set to 10 updates the row where id is "3", setting num to "10".
        /// </summary>
        public static void SaveData(int id){
            rune_list_data data = GetDataById(id);
            string strId = Convert.ToString(id);
            
            string _id 	 = Convert.ToString(data.id);
            string _num 	 = Convert.ToString(data.num);
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName,
                new string[] { "id", "num"},
                new string[] { _id, _num},
                "id",strId);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }       
        public static void ClearData(){
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Saves each cached id; every key is already cached, so SaveData never adds to the map
        /// during the loop.
        /// </summary>
        public static void SaveAllData(){
            foreach(KeyValuePair<int,rune_list_data> pair in dataMap)
            {
                SaveData(pair.Key);            
            }
        }
    }
}
