/*
 * Keeps the rows of the card_soul_list table in a static id-keyed dictionary and moves data
 * between it and SQLite through the shared dynamicDBA accessor. GetDataById serves from the cache
 * and loads a single row on a miss; the filtered queries and LoadAllData read many rows at once
 * and cache the ids they find. InsertData, DeleteData and ClearData change both places, while
 * SaveData and SaveAllData push cached field values back to the table. Each method that reads rows
 * closes the accessor when it is done.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace Welvavex.Base.Db {
    public class card_soul_list {
        const string  tableName = "card_soul_list";

        /// <summary>
        /// In-memory copy of one row; its eight int fields are filled from the columns of the same
        /// names, each looked up by name through GetOrdinal.
        /// </summary>
        public class card_soul_list_data 
        {
        	public int	id;
        	public int	card_id;
        	public int	quality;
        	public int	grade;
        	public int	hero_id;
        	public int	army_id;
        	public int	num;
        	public int	has_card;
        
            public card_soul_list_data()
            {
                
            }
            
            public card_soul_list_data(int id ,int card_id ,int quality ,int grade ,int hero_id ,int army_id ,int num ,int has_card )
            {
            	this.id = id;
            	this.card_id = card_id;
            	this.quality = quality;
            	this.grade = grade;
            	this.hero_id = hero_id;
            	this.army_id = army_id;
            	this.num = num;
            	this.has_card = has_card;
            }
        }
        
        /// <summary>
        /// Cache shared by all callers and keyed by id. Callers receive the cached instance, so
        /// field changes stay in memory until SaveData writes them.
        /// </summary>
        public static Dictionary<int, card_soul_list_data> dataMap = new Dictionary<int, card_soul_list_data>();
        public static int GetDataCount(){
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        /// <summary>
        /// Row count under a filter of parallel arrays: col[i] op[i] value[i] forms one condition,
        /// such as id = "12".
        /// </summary>
        public static int GetDataCount(string[] col,string[] op,string[] value){
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName,col,op,value);
        }
        /// <summary>
        /// Looks up the row with the given id, caches it and reports whether it was found. Only the
        /// first row is read. Dictionary.Add throws on an existing key, which is why GetDataById
        /// and InsertData test the cache before calling this.
        /// </summary>
        static bool AddData(int idParm){
            string strId = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},new string[]{"id"},new string[]{"="},new string[]{strId});
            // When no row matches, the method closes the reader and returns here.
            if(!reader.Read())
            {
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return false;
            }
        	int _id 	= reader.GetInt32(reader.GetOrdinal("id"));
        	int _card_id 	= reader.GetInt32(reader.GetOrdinal("card_id"));
        	int _quality 	= reader.GetInt32(reader.GetOrdinal("quality"));
        	int _grade 	= reader.GetInt32(reader.GetOrdinal("grade"));
        	int _hero_id 	= reader.GetInt32(reader.GetOrdinal("hero_id"));
        	int _army_id 	= reader.GetInt32(reader.GetOrdinal("army_id"));
        	int _num 	= reader.GetInt32(reader.GetOrdinal("num"));
        	int _has_card 	= reader.GetInt32(reader.GetOrdinal("has_card"));
            card_soul_list_data data = new card_soul_list_data(_id,_card_id,_quality,_grade,_hero_id,_army_id,_num,_has_card);
            dataMap.Add(_id, data);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        /// <summary>
        /// Cache hit returns at once; on a miss AddData queries the table, and null comes back when
        /// no row has the id. A later call for the same id is served from memory.
        /// </summary>
        public static card_soul_list_data GetDataById(int id){
            if(!dataMap.ContainsKey(id))
                if(!AddData(id))
                    return null;
            return dataMap[id];
        }
        /// <summary>
        /// Reads every row the reader yields, caches ids not already present and closes the
        /// accessor at the end. For an id that was already cached, the list gets a fresh object
        /// separate from the cached one, so changes to that list entry are not written by SaveData.
        /// </summary>
        static List<card_soul_list_data> readData(SqliteDataReader reader){
            List<card_soul_list_data> lst = new List<card_soul_list_data>();
            while (reader.Read())
            {
            	int _id 	= reader.GetInt32(reader.GetOrdinal("id"));
            	int _card_id 	= reader.GetInt32(reader.GetOrdinal("card_id"));
            	int _quality 	= reader.GetInt32(reader.GetOrdinal("quality"));
            	int _grade 	= reader.GetInt32(reader.GetOrdinal("grade"));
            	int _hero_id 	= reader.GetInt32(reader.GetOrdinal("hero_id"));
            	int _army_id 	= reader.GetInt32(reader.GetOrdinal("army_id"));
            	int _num 	= reader.GetInt32(reader.GetOrdinal("num"));
            	int _has_card 	= reader.GetInt32(reader.GetOrdinal("has_card"));
                card_soul_list_data data = new card_soul_list_data(_id,_card_id,_quality,_grade,_hero_id,_army_id,_num,_has_card);
                if(!dataMap.ContainsKey(_id))
                    dataMap.Add(_id, data);
                lst.Add(data);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return lst;            
        }
        /// <summary>
        /// Fetches all columns of the rows that satisfy every condition in the parallel col, op and
        /// value arrays.
        /// </summary>
        public static List<card_soul_list_data>  GetDataByQuery(string[] col,string[] op, string[] value){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value);
            return readData(reader);
        }
        /// <summary>
        /// Adds orderItem and orderOp, passed through to order the result.
        /// </summary>
        public static List<card_soul_list_data> GetDataByQuery(string[] col,string[] op,string[]value,string[] orderItem,string[] orderOp){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
            return readData(reader);
        }
        /// <summary>
        /// Adds start and count, passed through to restrict which matching rows come back.
        /// </summary>
        public static List<card_soul_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
            return readData(reader);
        }
        /// <summary>
        /// Combines the ordering arguments with start and count.
        /// </summary>
        public static List<card_soul_list_data> GetDataByQuery(string[] col,string[] op,string[]value,string[] orderItem,string[] orderOp,int start,int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp,start,count);
            return readData(reader);
        }
        /// <summary>
        /// Clears the cache and refills it from the full table. Without the clear, Add would throw
        /// for every id that was already cached.
        /// </summary>
        public static void LoadAllData(){
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id 	= reader.GetInt32(reader.GetOrdinal("id"));
                int card_id 	= reader.GetInt32(reader.GetOrdinal("card_id"));
                int quality 	= reader.GetInt32(reader.GetOrdinal("quality"));
                int grade 	= reader.GetInt32(reader.GetOrdinal("grade"));
                int hero_id 	= reader.GetInt32(reader.GetOrdinal("hero_id"));
                int army_id 	= reader.GetInt32(reader.GetOrdinal("army_id"));
                int num 	= reader.GetInt32(reader.GetOrdinal("num"));
                int has_card 	= reader.GetInt32(reader.GetOrdinal("has_card"));
                card_soul_list_data data = new card_soul_list_data(id,card_id,quality,grade,hero_id,army_id,num,has_card);
                dataMap.Add(id, data);
            }

            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        public static void UnLoadAllData(){
            dataMap.Clear();  
        }
        /// <summary>
        /// Inserts a row that carries only the id when the id is not cached, then reloads it with
        /// AddData so the cached object reflects what the table holds in the other columns. When
        /// the id is already cached nothing is written. A row that cannot be read back leaves the
        /// id missing, and the final indexer throws KeyNotFoundException.
        /// </summary>
        public static card_soul_list_data InsertData(int idParm){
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
        /// Acts only on cached ids: the row is deleted from the table and the entry removed from
        /// the map. An id that is not cached leaves the table unchanged.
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
        /// Copies all eight fields of the cached object into the row matching the id argument,
        /// loading the row first when needed. With no such row, data is null and the first field
        /// read throws. Writing the id column means a changed data.id alters the row's id, while
        /// the map keeps the old key.
        /// </summary>
        public static void SaveData(int id){
            card_soul_list_data data = GetDataById(id);
            string strId = Convert.ToString(id);
            
            string _id 	 = Convert.ToString(data.id);
            string _card_id 	 = Convert.ToString(data.card_id);
            string _quality 	 = Convert.ToString(data.quality);
            string _grade 	 = Convert.ToString(data.grade);
            string _hero_id 	 = Convert.ToString(data.hero_id);
            string _army_id 	 = Convert.ToString(data.army_id);
            string _num 	 = Convert.ToString(data.num);
            string _has_card 	 = Convert.ToString(data.has_card);
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName,
                new string[] { "id", "card_id", "quality", "grade", "hero_id", "army_id", "num", "has_card"},
                new string[] { _id, _card_id, _quality, _grade, _hero_id, _army_id, _num, _has_card},
                "id",strId);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }       
        /// <summary>
        /// Empties the table and then the cache, so no cached row outlives its deleted table row.
        /// </summary>
        public static void ClearData(){
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Calls SaveData for each cached id. Since every key is present, GetDataById never calls
        /// AddData here, so the map is not modified during the enumeration, which would throw.
        /// </summary>
        public static void SaveAllData(){
            foreach(KeyValuePair<int,card_soul_list_data> pair in dataMap)
            {
                SaveData(pair.Key);            
            }
        }
    }
}
