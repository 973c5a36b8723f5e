/*
 * Caches rows of the building_list table in a static dictionary keyed by id and keeps that cache
 * in step with the SQLite table through the shared dynamicDBA accessor. Reads by id go through
 * GetDataById, which loads one row on a cache miss, while the query methods and LoadAllData fill
 * the cache in bulk. InsertData, DeleteData and ClearData change the table and the cache together,
 * and SaveData or SaveAllData copy cached field values back to their rows. Each method that reads
 * rows calls Close on the accessor when it is done.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace Welvavex.Base.Db {
    public class building_list {
        const string  tableName = "building_list";

        /// <summary>
        /// One table row held in memory, with each field matching the column of the same name; the
        /// reading code finds every column by name, so column order in the table does not matter.
        /// </summary>
        public class building_list_data 
        {
        	public int	id;
        	public int	kind;
        	public int	level;
        	public int	exp;
        	public int	attack;
        	public int	health;
        	public int	defense;
        	public int	force;
        
            public building_list_data()
            {
                
            }
            
            public building_list_data(int id ,int kind ,int level ,int exp ,int attack ,int health ,int defense ,int force )
            {
            	this.id = id;
            	this.kind = kind;
            	this.level = level;
            	this.exp = exp;
            	this.attack = attack;
            	this.health = health;
            	this.defense = defense;
            	this.force = force;
            }
        }
        
        /// <summary>
        /// Cache shared by all callers and keyed by the id column. GetDataById hands out the cached
        /// object itself, so edits to its fields reach the table only when SaveData or SaveAllData
        /// runs.
        /// </summary>
        public static Dictionary<int, building_list_data> dataMap = new Dictionary<int, building_list_data>();
        public static int GetDataCount(){
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
        }
        /// <summary>
        /// Counts rows matching a filter given as parallel arrays, one entry per condition; AddData
        /// builds the same shape for its lookup (column id, operator =, value the id as text).
        /// </summary>
        public static int GetDataCount(string[] col,string[] op,string[] value){
            return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName,col,op,value);
        }
        /// <summary>
        /// Reads the row with this id and caches it, returning false when no row has the id. Only
        /// the first returned row is read. Callers check the cache first, because Dictionary.Add
        /// throws if the id is already a key.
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
        	int _kind 	= reader.GetInt32(reader.GetOrdinal("kind"));
        	int _level 	= reader.GetInt32(reader.GetOrdinal("level"));
        	int _exp 	= reader.GetInt32(reader.GetOrdinal("exp"));
        	int _attack 	= reader.GetInt32(reader.GetOrdinal("attack"));
        	int _health 	= reader.GetInt32(reader.GetOrdinal("health"));
        	int _defense 	= reader.GetInt32(reader.GetOrdinal("defense"));
        	int _force 	= reader.GetInt32(reader.GetOrdinal("force"));
            building_list_data data = new building_list_data(_id,_kind,_level,_exp,_attack,_health,_defense,_force);
            dataMap.Add(_id, data);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return true;
        }
        /// <summary>
        /// Returns the cached row, loading it on a miss; null means the id is neither cached nor in
        /// the table. For example, with an empty cache GetDataById(5) runs AddData(5), and if row 5
        /// exists a second call finds it in the map without reading the table again.
        /// </summary>
        public static building_list_data GetDataById(int id){
            if(!dataMap.ContainsKey(id))
                if(!AddData(id))
                    return null;
            return dataMap[id];
        }
        /// <summary>
        /// Builds an object from each row of an open reader and closes the accessor afterwards. A
        /// row whose id is already cached is not added again, so for that id the list holds a new
        /// object rather than the cached one, and SaveData does not see edits made to it.
        /// </summary>
        static List<building_list_data> readData(SqliteDataReader reader){
            List<building_list_data> lst = new List<building_list_data>();
            while (reader.Read())
            {
            	int _id 	= reader.GetInt32(reader.GetOrdinal("id"));
            	int _kind 	= reader.GetInt32(reader.GetOrdinal("kind"));
            	int _level 	= reader.GetInt32(reader.GetOrdinal("level"));
            	int _exp 	= reader.GetInt32(reader.GetOrdinal("exp"));
            	int _attack 	= reader.GetInt32(reader.GetOrdinal("attack"));
            	int _health 	= reader.GetInt32(reader.GetOrdinal("health"));
            	int _defense 	= reader.GetInt32(reader.GetOrdinal("defense"));
            	int _force 	= reader.GetInt32(reader.GetOrdinal("force"));
                building_list_data data = new building_list_data(_id,_kind,_level,_exp,_attack,_health,_defense,_force);
                if(!dataMap.ContainsKey(_id))
                    dataMap.Add(_id, data);
                lst.Add(data);
            }
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return lst;            
        }
        /// <summary>
        /// Returns every column of the rows matching the parallel col, op and value arrays, and
        /// caches each id not seen before.
        /// </summary>
        public static List<building_list_data>  GetDataByQuery(string[] col,string[] op, string[] value){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value);
            return readData(reader);
        }
        /// <summary>
        /// Same filter, with orderItem and orderOp passed on to set the order of the returned rows.
        /// </summary>
        public static List<building_list_data> GetDataByQuery(string[] col,string[] op,string[]value,string[] orderItem,string[] orderOp){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
            return readData(reader);
        }
        /// <summary>
        /// Same filter, with start and count passed on to limit which matching rows are returned.
        /// </summary>
        public static List<building_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
            return readData(reader);
        }
        public static List<building_list_data> GetDataByQuery(string[] col,string[] op,string[]value,string[] orderItem,string[] orderOp,int start,int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp,start,count);
            return readData(reader);
        }
        /// <summary>
        /// Replaces the cache with the whole table. Clearing it first matters, because the Add
        /// below would throw on any id left over from an earlier load.
        /// </summary>
        public static void LoadAllData(){
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id 	= reader.GetInt32(reader.GetOrdinal("id"));
                int kind 	= reader.GetInt32(reader.GetOrdinal("kind"));
                int level 	= reader.GetInt32(reader.GetOrdinal("level"));
                int exp 	= reader.GetInt32(reader.GetOrdinal("exp"));
                int attack 	= reader.GetInt32(reader.GetOrdinal("attack"));
                int health 	= reader.GetInt32(reader.GetOrdinal("health"));
                int defense 	= reader.GetInt32(reader.GetOrdinal("defense"));
                int force 	= reader.GetInt32(reader.GetOrdinal("force"));
                building_list_data data = new building_list_data(id,kind,level,exp,attack,health,defense,force);
                dataMap.Add(id, data);
            }

            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        public static void UnLoadAllData(){
            dataMap.Clear();  
        }
        /// <summary>
        /// When the id is not cached, inserts a row that sets only the id and reads it back through
        /// AddData, so the cache holds whatever the table stored in the other columns. A cached id
        /// causes no write, and the cached object is returned. If the row cannot be read back, the
        /// final lookup throws KeyNotFoundException.
        /// </summary>
        public static building_list_data InsertData(int idParm){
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
        /// Deletes from the table and the cache only when the id is cached; for an id that was
        /// never loaded, the table row is left in place.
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
        /// Writes every field of the cached object to the row whose id equals the argument, loading
        /// the row first if it is not cached. If no row exists, GetDataById returns null and
        /// reading data.id throws. Because id is among the written columns, a changed data.id
        /// rewrites the row's id while the cache key keeps the old one.
        /// </summary>
        public static void SaveData(int id){
            building_list_data data = GetDataById(id);
            string strId = Convert.ToString(id);
            
            string _id 	 = Convert.ToString(data.id);
            string _kind 	 = Convert.ToString(data.kind);
            string _level 	 = Convert.ToString(data.level);
            string _exp 	 = Convert.ToString(data.exp);
            string _attack 	 = Convert.ToString(data.attack);
            string _health 	 = Convert.ToString(data.health);
            string _defense 	 = Convert.ToString(data.defense);
            string _force 	 = Convert.ToString(data.force);
            DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName,
                new string[] { "id", "kind", "level", "exp", "attack", "health", "defense", "force"},
                new string[] { _id, _kind, _level, _exp, _attack, _health, _defense, _force},
                "id",strId);
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }       
        /// <summary>
        /// Deletes every row of the table and empties the cache.
        /// </summary>
        public static void ClearData(){
            DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
            dataMap.Clear();
            DataBaseMgr.GetInstance().dynamicDBA.Close();
        }
        /// <summary>
        /// Saves each cached row in turn. The dictionary is not changed while it is enumerated:
        /// each key is already cached, so GetDataById inside SaveData never reaches AddData.
        /// </summary>
        public static void SaveAllData(){
            foreach(KeyValuePair<int,building_list_data> pair in dataMap)
            {
                SaveData(pair.Key);            
            }
        }
    }
}
