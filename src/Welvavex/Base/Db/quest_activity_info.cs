/*
 * Turns rows of the quest_activity_info SQLite table into quest_activity_info_data objects of 21
 * int and 5 string columns, cached in a shared static map. dataMap, keyed by id, is filled one row
 * at a time by GetDataById through AddData, in batches by the GetDataByQuery overloads through
 * readData, or wholesale by LoadAllData after clearing. Each read path takes a reader from
 * DataBaseMgr's staticDBA and calls staticDBA.Close after reading. The GetDataCount overloads
 * query the database and never consult the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class quest_activity_info
    {
        private const string tableName = "quest_activity_info";
        /// <summary>
        /// Plain holder for one row, with every field public and mutable. GetDataById hands out the
        /// very object stored in dataMap, so a change made to it is seen by all later callers.
        /// </summary>
        public class quest_activity_info_data
        {
            /// <summary>
            /// Leaves every int at 0 and every string null.
            /// </summary>
            public quest_activity_info_data(){
            }
            /// <summary>
            /// Arguments are positional, in table column order. Many neighbours share a type, such
            /// as id1 and num1 or open_time and close_time, so a swapped pair still compiles and
            /// lands in the wrong field. The three call sites in this class pass them in the same
            /// order.
            /// </summary>
            public quest_activity_info_data(
                   int id,int sort_id,int task_name,int task_obj,string task_icon,string pre_task,string follow_task,int task_type,int open_level,string open_time
                   ,string close_time,int obj_type,int done_num,int obj_length,int obj_num,int need_count,int goto_ui,int id1,int num1,int id2
                   ,int num2,int id3,int num3,int id4,int num4,int gets
           )
            {
                this.id = id;
                 this.sort_id = sort_id;
                 this.task_name = task_name;
                 this.task_obj = task_obj;
                 this.task_icon = task_icon;
                 this.pre_task = pre_task;
                 this.follow_task = follow_task;
                 this.task_type = task_type;
                 this.open_level = open_level;
                 this.open_time = open_time;
                 this.close_time = close_time;
                 this.obj_type = obj_type;
                 this.done_num = done_num;
                 this.obj_length = obj_length;
                 this.obj_num = obj_num;
                 this.need_count = need_count;
                 this.goto_ui = goto_ui;
                 this.id1 = id1;
                 this.num1 = num1;
                 this.id2 = id2;
                 this.num2 = num2;
                 this.id3 = id3;
                 this.num3 = num3;
                 this.id4 = id4;
                 this.num4 = num4;
                 this.gets = gets;
            }
            public int id;
            public int sort_id;
            public int task_name;
            public int task_obj;
            public string task_icon;
            public string pre_task;
            public string follow_task;
            public int task_type;
            public int open_level;
            public string open_time;
            public string close_time;
            public int obj_type;
            public int done_num;
            public int obj_length;
            public int obj_num;
            public int need_count;
            public int goto_ui;
            public int id1;
            public int num1;
            public int id2;
            public int num2;
            public int id3;
            public int num3;
            public int id4;
            public int num4;
            public int gets;
            
        };
        /// <summary>
        /// Cache keyed by the id column. It holds only the rows read so far unless LoadAllData has
        /// run, and because it is public, code outside this class can change it.
        /// </summary>
        public static Dictionary<int, quest_activity_info_data> dataMap = new Dictionary<int, quest_activity_info_data>();
        /// <summary>
        /// The count comes from the database, not from dataMap, so it can exceed dataMap.Count
        /// while the cache is partly filled.
        /// </summary>
        public static int GetDataCount(){
             return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }
        /// <summary>
        /// Counts only the rows matching the condition given by the three arrays, which are passed
        /// on unchanged.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value){
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName,col,op,value);
        }
        /// <summary>
        /// Reads the row whose id equals idParm into dataMap and returns true. dataMap.Add throws
        /// if the id is already present, so this relies on GetDataById having checked first.
        /// </summary>
        private static bool AddData(int idParm){
            string id = Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" },
            new string[] { "=" }, new string[] { id });
            // Only the first matching row is used. With no row, the method calls Close and returns
            // false.
            if(!reader.Read()) { DataBaseMgr.GetInstance().staticDBA.Close(); return false; }
                   // Each column is found by name, so the table's column order does not matter.
                   // All 26 names must be present with the type read here: GetInt32 for the ints
                   // and GetString for the five text columns.
                   int tmpid = reader.GetInt32(reader.GetOrdinal("id"));
                   int sort_id = reader.GetInt32(reader.GetOrdinal("sort_id"));
                   int task_name = reader.GetInt32(reader.GetOrdinal("task_name"));
                   int task_obj = reader.GetInt32(reader.GetOrdinal("task_obj"));
                   string task_icon = reader.GetString(reader.GetOrdinal("task_icon"));
                   string pre_task = reader.GetString(reader.GetOrdinal("pre_task"));
                   string follow_task = reader.GetString(reader.GetOrdinal("follow_task"));
                   int task_type = reader.GetInt32(reader.GetOrdinal("task_type"));
                   int open_level = reader.GetInt32(reader.GetOrdinal("open_level"));
                   string open_time = reader.GetString(reader.GetOrdinal("open_time"));
                   string close_time = reader.GetString(reader.GetOrdinal("close_time"));
                   int obj_type = reader.GetInt32(reader.GetOrdinal("obj_type"));
                   int done_num = reader.GetInt32(reader.GetOrdinal("done_num"));
                   int obj_length = reader.GetInt32(reader.GetOrdinal("obj_length"));
                   int obj_num = reader.GetInt32(reader.GetOrdinal("obj_num"));
                   int need_count = reader.GetInt32(reader.GetOrdinal("need_count"));
                   int goto_ui = reader.GetInt32(reader.GetOrdinal("goto_ui"));
                   int id1 = reader.GetInt32(reader.GetOrdinal("id1"));
                   int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
                   int id2 = reader.GetInt32(reader.GetOrdinal("id2"));
                   int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
                   int id3 = reader.GetInt32(reader.GetOrdinal("id3"));
                   int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
                   int id4 = reader.GetInt32(reader.GetOrdinal("id4"));
                   int num4 = reader.GetInt32(reader.GetOrdinal("num4"));
                   int gets = reader.GetInt32(reader.GetOrdinal("gets"));
            // This argument list must match the constructor's parameter order exactly. The same
            // list appears in readData and LoadAllData, and all three must change together.
            quest_activity_info_data data = new quest_activity_info_data(tmpid,sort_id,task_name,task_obj,task_icon,pre_task,follow_task,task_type,open_level,open_time
            ,close_time,obj_type,done_num,obj_length,obj_num,need_count,goto_ui,id1,num1,id2
            ,num2,id3,num3,id4,num4,gets);
            // The key is the id read from the row, which equals idParm because the query filtered
            // on it.
            dataMap.Add(tmpid, data);
            // Close runs only after every field is read, since all the values come from the open
            // reader.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }
        /// <summary>
        /// Returns the cached object for id, loading it on first use. Example: for id 3 not cached,
        /// AddData(3) finds the row and stores it, and dataMap[3] is returned; the next call for 3
        /// comes straight from dataMap. If the table has no row 3, it returns null and stores
        /// nothing, so each later call for 3 queries the database again.
        /// </summary>
        public static quest_activity_info_data GetDataById(int id){
            if(!dataMap.ContainsKey(id)){
                bool ret = AddData(id);
                if(!ret) return null;
            }
            return dataMap[id];
        }
        /// <summary>
        /// Consumes every row left in the reader, builds an object for each, and returns them in
        /// reader order; an empty result gives an empty list, not null. Rows whose ids are already
        /// cached do not replace the cached object, so the list item and the dataMap entry for such
        /// an id can be separate instances.
        /// </summary>
        private static List<quest_activity_info_data> readData(SqliteDataReader reader){
            List<quest_activity_info_data> retlist = new List<quest_activity_info_data>();
            while(reader.Read()){
                   int tmpid = reader.GetInt32(reader.GetOrdinal("id"));
                   int sort_id = reader.GetInt32(reader.GetOrdinal("sort_id"));
                   int task_name = reader.GetInt32(reader.GetOrdinal("task_name"));
                   int task_obj = reader.GetInt32(reader.GetOrdinal("task_obj"));
                   string task_icon = reader.GetString(reader.GetOrdinal("task_icon"));
                   string pre_task = reader.GetString(reader.GetOrdinal("pre_task"));
                   string follow_task = reader.GetString(reader.GetOrdinal("follow_task"));
                   int task_type = reader.GetInt32(reader.GetOrdinal("task_type"));
                   int open_level = reader.GetInt32(reader.GetOrdinal("open_level"));
                   string open_time = reader.GetString(reader.GetOrdinal("open_time"));
                   string close_time = reader.GetString(reader.GetOrdinal("close_time"));
                   int obj_type = reader.GetInt32(reader.GetOrdinal("obj_type"));
                   int done_num = reader.GetInt32(reader.GetOrdinal("done_num"));
                   int obj_length = reader.GetInt32(reader.GetOrdinal("obj_length"));
                   int obj_num = reader.GetInt32(reader.GetOrdinal("obj_num"));
                   int need_count = reader.GetInt32(reader.GetOrdinal("need_count"));
                   int goto_ui = reader.GetInt32(reader.GetOrdinal("goto_ui"));
                   int id1 = reader.GetInt32(reader.GetOrdinal("id1"));
                   int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
                   int id2 = reader.GetInt32(reader.GetOrdinal("id2"));
                   int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
                   int id3 = reader.GetInt32(reader.GetOrdinal("id3"));
                   int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
                   int id4 = reader.GetInt32(reader.GetOrdinal("id4"));
                   int num4 = reader.GetInt32(reader.GetOrdinal("num4"));
                   int gets = reader.GetInt32(reader.GetOrdinal("gets"));
                quest_activity_info_data data = new quest_activity_info_data(tmpid,sort_id,task_name,task_obj,task_icon,pre_task,follow_task,task_type,open_level,open_time
            ,close_time,obj_type,done_num,obj_length,obj_num,need_count,goto_ui,id1,num1,id2
            ,num2,id3,num3,id4,num4,gets);
                // This check keeps Add from throwing on an id that was cached earlier or that
                // appears twice in this result.
                if(!dataMap.ContainsKey(tmpid))
                {
                dataMap.Add(tmpid, data);
                }
                // Each object is added here whether or not it went into the cache, so the list
                // reflects every row the query returned.
                retlist.Add(data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return retlist;
        }
        /// <summary>
        /// col, op and value pass unchanged to SelectWhere, along with the table name and a "*"
        /// column list. What the arrays mean is decided there.
        /// </summary>
        public static List<quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value);
                return readData(reader);
        }
        /// <summary>
        /// The same as above, plus orderItem and orderOp, which are also passed on unchanged.
        /// </summary>
        public static List<quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp){
             SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value, orderItem,orderOp);
            return readData(reader);
        }
        /// <summary>
        /// The same filter, plus start and count forwarded to SelectWhere as given.
        /// </summary>
        public static List<quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,op , value, start,  count);
            return readData(reader);
        }
        /// <summary>
        /// Combines the filter, the ordering arrays, and start and count in a single call.
        /// </summary>
        public static List<quest_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count){
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col,
                                                                                       op , value, orderItem,orderOp,
                                                                                       start,  count);
            return readData(reader);
        }
        //loadAllSheetData
        public static void LoadAllData() {
            // Clearing first removes entries cached by earlier lookups, so the loop can use Add
            // without a ContainsKey check. A duplicate id within the table itself would still make
            // Add throw.
            UnLoadAllData();
            // Unlike the query methods, this reads every row with no filter.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read()) {
                   int  id = reader.GetInt32(reader.GetOrdinal("id"));
                   int  sort_id = reader.GetInt32(reader.GetOrdinal("sort_id"));
                   int  task_name = reader.GetInt32(reader.GetOrdinal("task_name"));
                   int  task_obj = reader.GetInt32(reader.GetOrdinal("task_obj"));
                   string  task_icon = reader.GetString(reader.GetOrdinal("task_icon"));
                   string  pre_task = reader.GetString(reader.GetOrdinal("pre_task"));
                   string  follow_task = reader.GetString(reader.GetOrdinal("follow_task"));
                   int  task_type = reader.GetInt32(reader.GetOrdinal("task_type"));
                   int  open_level = reader.GetInt32(reader.GetOrdinal("open_level"));
                   string  open_time = reader.GetString(reader.GetOrdinal("open_time"));
                   string  close_time = reader.GetString(reader.GetOrdinal("close_time"));
                   int  obj_type = reader.GetInt32(reader.GetOrdinal("obj_type"));
                   int  done_num = reader.GetInt32(reader.GetOrdinal("done_num"));
                   int  obj_length = reader.GetInt32(reader.GetOrdinal("obj_length"));
                   int  obj_num = reader.GetInt32(reader.GetOrdinal("obj_num"));
                   int  need_count = reader.GetInt32(reader.GetOrdinal("need_count"));
                   int  goto_ui = reader.GetInt32(reader.GetOrdinal("goto_ui"));
                   int  id1 = reader.GetInt32(reader.GetOrdinal("id1"));
                   int  num1 = reader.GetInt32(reader.GetOrdinal("num1"));
                   int  id2 = reader.GetInt32(reader.GetOrdinal("id2"));
                   int  num2 = reader.GetInt32(reader.GetOrdinal("num2"));
                   int  id3 = reader.GetInt32(reader.GetOrdinal("id3"));
                   int  num3 = reader.GetInt32(reader.GetOrdinal("num3"));
                   int  id4 = reader.GetInt32(reader.GetOrdinal("id4"));
                   int  num4 = reader.GetInt32(reader.GetOrdinal("num4"));
                   int  gets = reader.GetInt32(reader.GetOrdinal("gets"));
                quest_activity_info_data data = new quest_activity_info_data(id,sort_id,task_name,task_obj,task_icon,pre_task,follow_task,task_type,open_level,open_time
            ,close_time,obj_type,done_num,obj_length,obj_num,need_count,goto_ui,id1,num1,id2
            ,num2,id3,num3,id4,num4,gets);
                dataMap.Add(id, data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        /// <summary>
        /// Empties the shared cache, so later GetDataById calls go back to the database one row at
        /// a time.
        /// </summary>
        public static void UnLoadAllData(){
            dataMap.Clear();
        }
    }
}
