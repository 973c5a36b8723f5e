/*
 * Provides cached access to the resource_info SQLite table, whose rows hold an id, an icon string
 * and an int name. Rows reach the shared static dataMap in three ways: one at a time through
 * GetDataById and AddData, in batches through the GetDataByQuery overloads and readData, or all at
 * once through LoadAllData, which clears the map first. Each read takes a reader from
 * DataBaseMgr's staticDBA and calls staticDBA.Close afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class resource_info
    {
        private const string tableName = "resource_info";
        /// <summary>
        /// One row of the table. name is read as an int column, not text, and the empty constructor
        /// leaves icon null and the ints at 0.
        /// </summary>
        public class resource_info_data
        {
            public resource_info_data(){
            }
            public resource_info_data(
                   int id,string icon,int name
           )
            {
                this.id = id;
                 this.icon = icon;
                 this.name = name;
            }
            public int id;
            public string icon;
            public int name;
            
        };
        /// <summary>
        /// Shared cache keyed by id. The objects handed out are the stored instances, so edits to
        /// them persist for later callers.
        /// </summary>
        public static Dictionary<int, resource_info_data> dataMap = new Dictionary<int, resource_info_data>();
        /// <summary>
        /// Asks the database, so the count includes rows not yet in dataMap.
        /// </summary>
        public static int GetDataCount(){
             return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }
        public static int GetDataCount(string[] col, string[] op, string[] value){
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName,col,op,value);
        }
        /// <summary>
        /// Returns false, after calling Close, when no row has id idParm; otherwise it caches that
        /// row under its id. Add throws on an existing key, so this is only called once GetDataById
        /// has found the id missing.
        /// </summary>
        private static bool AddData(int idParm){
            string id = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" },
            new string[] { "=" }, new string[] { id });
            if(!reader.Read()) { DataBaseMgr.GetInstance().staticDBA.Close(); return false; }
                   int tmpid = reader.GetInt32(reader.GetOrdinal("id"));
                   string icon = reader.GetString(reader.GetOrdinal("icon"));
                   int name = reader.GetInt32(reader.GetOrdinal("name"));
            resource_info_data data = new resource_info_data(tmpid,icon,name);
            dataMap.Add(tmpid, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }
        /// <summary>
        /// Example: GetDataById(12) with 12 uncached runs AddData(12), which queries id = "12" and
        /// caches the row, then returns dataMap[12]. A missing id returns null and is queried again
        /// on every call.
        /// </summary>
        public static resource_info_data GetDataById(int id){
            if(!dataMap.ContainsKey(id)){
                bool ret = AddData(id);
                if(!ret) return null;
            }
            return dataMap[id];
        }
        /// <summary>
        /// Returns every row the reader yields, in order, caching only ids not yet present. For an
        /// id already cached, the list holds a new object while dataMap keeps the old one.
        /// </summary>
        private static List<resource_info_data> readData(SqliteDataReader reader){
            List<resource_info_data> retlist = new List<resource_info_data>();
            while(reader.Read()){
                   int tmpid = reader.GetInt32(reader.GetOrdinal("id"));
                   string icon = reader.GetString(reader.GetOrdinal("icon"));
                   int name = reader.GetInt32(reader.GetOrdinal("name"));
                resource_info_data data = new resource_info_data(tmpid,icon,name);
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
        /// col, op and value reach SelectWhere unchanged, along with the table name and "*". The
        /// later overloads also forward the ordering arrays, start and count.
        /// </summary>
        public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value);
                return readData(reader);
        }
        public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp){
             SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value, orderItem,orderOp);
            return readData(reader);
        }
        public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value, start,  count);
            return readData(reader);
        }
        public static List<resource_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,
                                                                                       op , value, orderItem,orderOp,
                                                                                       start,  count);
            return readData(reader);
        }
        //loadAllSheetData
        public static void LoadAllData() {
            // Clearing first means Add cannot collide with rows cached earlier. Two table rows
            // with the same id would still make Add throw.
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read()) {
                   int  id = reader.GetInt32(reader.GetOrdinal("id"));
                   string  icon = reader.GetString(reader.GetOrdinal("icon"));
                   int  name = reader.GetInt32(reader.GetOrdinal("name"));
                resource_info_data data = new resource_info_data(id,icon,name);
                dataMap.Add(id, data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        public static void UnLoadAllData(){
            dataMap.Clear();
        }
    }
}
