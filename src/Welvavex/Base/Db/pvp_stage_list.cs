/*
 * Caches rows of pvp_stage_list in a static dictionary keyed by stage_id and synchronises them
 * with the database through DataBaseMgr's dynamicDBA accessor. GetDataById loads single rows on
 * demand through AddData, the GetDataByQuery overloads run filtered selects through readData, and
 * LoadAllData rebuilds the cache from the full table. InsertData, SaveData, DeleteData and
 * ClearData write changes back, and SaveAllData pushes every cached object to its row. Besides
 * integers, each row carries two text columns, read with GetString and written back as strings.
 */
using System; 
using System.Data;
using System.Collections.Generic; 
using Mono.Data.Sqlite; 
namespace Welvavex.Base.Db 
{   
   /// <summary>
   /// Static cache and data-access helpers for the pvp_stage_list table. The cache is keyed by
   /// stage_id. Lookups, inserts, deletes and saves match rows on the stage_id column.
   /// </summary>
   public class pvp_stage_list   
   { 
      /// <summary>
      /// Holds one row. Its fields match the column names exactly, which is how the readers and
      /// SaveData find them. Every field is an int except s_player_name and player_id, which are
      /// strings.
      /// </summary>
      public class pvp_stage_list_data  
      { 
         public int stage_id; 
         public int map_id; 
         public int status; 
         public int level; 
         /// <summary>
         /// This and player_id are read with GetString, so the table must hold text in these two
         /// columns.
         /// </summary>
         public string s_player_name; 
         public string player_id; 
         public int outcome; 
         public int player_role_id; 
         public int player_force; 
         public int player_form_id; 
         public int revolt; 
         public int revolt_time; 
         public int refill_duration; 
         public int protect_time; 
         public int refresh_times;
         //constructor 
         public pvp_stage_list_data()  
         {  
         }    
         //constructor 
         public pvp_stage_list_data( 
             int stage_id, 
             int map_id, 
             int status, 
             int level, 
             string s_player_name, 
             string player_id, 
             int outcome, 
             int player_role_id, 
             int player_force, 
             int player_form_id, 
             int revolt,  
             int revolt_time, 
             int refill_duration, 
             int protect_time,
            int refresh_times)  
         { 
            this.stage_id = stage_id;
            this.map_id = map_id;
            this.status = status;
            this.level = level;
            this.s_player_name = s_player_name;
            this.player_id = player_id;
            this.outcome = outcome;
            this.player_role_id = player_role_id;
            this.player_force = player_force;
            this.player_form_id = player_form_id;
            this.revolt = revolt;
            this.revolt_time = revolt_time;
            this.refill_duration = refill_duration;
            this.protect_time = protect_time;
            this.refresh_times = refresh_times;
         } 
      } 
       
      /// <summary>
      /// The single table that every statement in this class addresses.
      /// </summary>
      private const string tableName = "pvp_stage_list";
       
       
      /// <summary>
      /// Shared by every method here and public to outside code. Its key is stage_id, not a column
      /// named id.
      /// </summary>
      public static Dictionary<int, pvp_stage_list_data> dataMap = new Dictionary<int, pvp_stage_list_data>(); 
       
      /// <summary>
      /// Asks the database for the count, so the result is independent of what has been cached.
      /// </summary>
      public static int GetDataCount() 
      { 
         return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
      } 
       
      /// <summary>
      /// col, op and value are parallel arrays that SelectWhere and GetRowCount combine index by
      /// index into the filter.
      /// </summary>
      public static int GetDataCount(string[] col, string[] op, string[] value) 
      { 
         return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
      } 
       
      /// <summary>
      /// Selects on the stage_id column and caches under it. Returns false and caches
      /// nothing when no row matches. Callers reach it only on a miss, because Add throws on a key
      /// already present.
      /// </summary>
      private static bool AddData(int idParm)  
      { 
          int id = idParm; 
          // The accessor takes only string values, so the key is formatted before the select.
          string sId = Convert.ToString(id);
         // Selects all columns where stage_id equals the key. Only the first returned row is used.
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"stage_id"}, new string[]{"="}, new string[]{sId});
         if(!reader.Read()) 
         { 
            // This keeps the not-found exit closing the accessor the same way the success exit
            // does.
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return false; 
         } 
         // Each value is found by column name through GetOrdinal, so column order in the table has
         // no effect.
         int stage_id = reader.GetInt32(reader.GetOrdinal("stage_id")); 
         int map_id = reader.GetInt32(reader.GetOrdinal("map_id")); 
         int status = reader.GetInt32(reader.GetOrdinal("status")); 
         int level = reader.GetInt32(reader.GetOrdinal("level")); 
         // The two text columns are read with GetString, unlike the integer columns around them.
         string s_player_name = reader.GetString(reader.GetOrdinal("s_player_name")); 
         string player_id = reader.GetString(reader.GetOrdinal("player_id")); 
         int outcome = reader.GetInt32(reader.GetOrdinal("outcome")); 
         int player_role_id = reader.GetInt32(reader.GetOrdinal("player_role_id")); 
         int player_force = reader.GetInt32(reader.GetOrdinal("player_force")); 
         int player_form_id = reader.GetInt32(reader.GetOrdinal("player_form_id")); 
         int revolt = reader.GetInt32(reader.GetOrdinal("revolt")); 
         int revolt_time = reader.GetInt32(reader.GetOrdinal("revolt_time")); 
         int refill_duration = reader.GetInt32(reader.GetOrdinal("refill_duration")); 
         int protect_time = reader.GetInt32(reader.GetOrdinal("protect_time")); 
         int refresh_times = reader.GetInt32(reader.GetOrdinal("refresh_times"));
//创建data结构体 
             pvp_stage_list_data data = new pvp_stage_list_data( 
             stage_id, 
             map_id, 
             status, 
             level, 
             s_player_name, 
             player_id, 
             outcome, 
             player_role_id, 
             player_force, 
             player_form_id, 
             revolt, 
             revolt_time, 
             refill_duration, 
             protect_time, 
             refresh_times); 
         // The cache key is the stage_id read from the row, which equals idParm because the select
         // matched on it.
         dataMap.Add(stage_id, data); 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         return true; 
      } 
       
      // Retrieve a single line 
      public static pvp_stage_list_data GetDataById(int id) 
      { 
         // Thanks to &&, AddData is only tried when the key is missing. For example, stage 12
         // uncached with a matching row is loaded and returned; with no matching row, null comes
         // back.
         if (!dataMap.ContainsKey(id) && !AddData(id)) 
         { 
            return null; 
         } 
         return dataMap[id]; 
      } 
       
      /// <summary>
      /// Each row not yet cached under its stage_id is added. An already cached stage_id keeps its
      /// old object, and the list gets that cached object, so edits to it are what SaveData writes.
      /// </summary>
      private static List<pvp_stage_list_data> readData(SqliteDataReader reader) 
      { 
         List<pvp_stage_list_data> list = new List<pvp_stage_list_data>(); 
         // Every row from the reader is turned into an object, even one whose stage_id is already
         // cached.
         while(reader.Read()) 
         { 
            int stage_id = reader.GetInt32(reader.GetOrdinal("stage_id")); 
            int map_id = reader.GetInt32(reader.GetOrdinal("map_id")); 
            int status = reader.GetInt32(reader.GetOrdinal("status")); 
            int level = reader.GetInt32(reader.GetOrdinal("level")); 
            string s_player_name = reader.GetString(reader.GetOrdinal("s_player_name")); 
            string player_id = reader.GetString(reader.GetOrdinal("player_id")); 
            int outcome = reader.GetInt32(reader.GetOrdinal("outcome")); 
            int player_role_id = reader.GetInt32(reader.GetOrdinal("player_role_id")); 
            int player_force = reader.GetInt32(reader.GetOrdinal("player_force")); 
            int player_form_id = reader.GetInt32(reader.GetOrdinal("player_form_id")); 
            int revolt = reader.GetInt32(reader.GetOrdinal("revolt")); 
            int revolt_time = reader.GetInt32(reader.GetOrdinal("revolt_time")); 
            int refill_duration = reader.GetInt32(reader.GetOrdinal("refill_duration")); 
            int protect_time = reader.GetInt32(reader.GetOrdinal("protect_time")); 
            int refresh_times = reader.GetInt32(reader.GetOrdinal("refresh_times"));
            //创建data结构体 
             pvp_stage_list_data data = new pvp_stage_list_data( 
                stage_id, 
                map_id, 
                status, 
                level, 
                s_player_name, 
                player_id, 
                outcome, 
                player_role_id, 
                player_force, 
                player_form_id, 
                revolt, 
                revolt_time, 
                refill_duration, 
                protect_time, 
                refresh_times); 
            // For an already cached stage_id, the values just read are discarded. The returned
            // list then shows the cached values even if the table has changed since they were
            // loaded.
            if (!dataMap.ContainsKey(stage_id)) 
            {
                dataMap.Add(stage_id, data); 
            }
            list.Add(dataMap[stage_id]); 
         } 
         // The accessor is closed only after the reader has been read to the end.
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         return list; 
      } 
       
      // Retrieve several lines
      public static List<pvp_stage_list_data> GetDataByQuery(string[] col, string[] op, string[] value) 
      { 
         // A call such as col {"level"}, op {"="}, value {"5"} returns every matching row, with
         // new rows cached along the way.
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value); 
         return readData(reader); 
      } 
       
      public static List<pvp_stage_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) 
      { 
         // orderItem and orderOp are passed to SelectWhere unchanged to sort the results.
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp); 
         return readData(reader); 
      } 
       
      public static List<pvp_stage_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) 
      { 
         // start and count go straight to SelectWhere, which decides how they limit the rows.
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count); 
         return readData(reader); 
      } 
       
      public static List<pvp_stage_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) 
      { 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count); 
         return readData(reader); 
      } 
       //在Dictionary中保存所有数据从数据表中读出来的   
     public static void LoadAllData() 
     { 
         // Clearing first keeps Add below from throwing on stage_ids that an earlier lookup has
         // already cached.
         UnLoadAllData(); //先清空一下 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName); 
         while(reader.Read()) 
         { 
            int stage_id = reader.GetInt32(reader.GetOrdinal("stage_id")); 
            int map_id = reader.GetInt32(reader.GetOrdinal("map_id")); 
            int status = reader.GetInt32(reader.GetOrdinal("status")); 
            int level = reader.GetInt32(reader.GetOrdinal("level")); 
            // If these text columns are read as empty strings here, SaveData later writes them
            // back as empty strings.
            string s_player_name = reader.GetString(reader.GetOrdinal("s_player_name")); 
            string player_id = reader.GetString(reader.GetOrdinal("player_id")); 
            int outcome = reader.GetInt32(reader.GetOrdinal("outcome")); 
            int player_role_id = reader.GetInt32(reader.GetOrdinal("player_role_id")); 
            int player_force = reader.GetInt32(reader.GetOrdinal("player_force")); 
            int player_form_id = reader.GetInt32(reader.GetOrdinal("player_form_id")); 
            int revolt = reader.GetInt32(reader.GetOrdinal("revolt")); 
            int revolt_time = reader.GetInt32(reader.GetOrdinal("revolt_time")); 
            int refill_duration = reader.GetInt32(reader.GetOrdinal("refill_duration")); 
            int protect_time = reader.GetInt32(reader.GetOrdinal("protect_time")); 
            int refresh_times = reader.GetInt32(reader.GetOrdinal("refresh_times"));
            //创建data结构体 
             pvp_stage_list_data data = new pvp_stage_list_data( 
                stage_id, 
                map_id, 
                status, 
                level, 
                s_player_name, 
                player_id, 
                outcome, 
                player_role_id, 
                player_force, 
                player_form_id, 
                revolt, 
                revolt_time, 
                refill_duration, 
                protect_time, 
                refresh_times); 
            // Add throws if the table repeats a stage_id, so the load assumes stage_id is unique.
            dataMap.Add(stage_id, data);             
         } 
         DataBaseMgr.GetInstance().dynamicDBA.Close();                     
     }       
        
     public static void UnLoadAllData() 
     { 
         dataMap.Clear(); 
     }        
       
      // Insert and Retrieve one line 
      public static pvp_stage_list_data InsertData(int idParm)  
      { 
         // When the key is already cached, nothing is written and the existing object is returned.
         if (!dataMap.ContainsKey(idParm)) 
         {
             // Only stage_id is given a value in the insert. AddData then reloads the row, so the
             // cached object shows the table's values for every other column.
             string sId = Convert.ToString(idParm); 
            //写入数据库
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"stage_id"}, new string[]{sId});
             //写入数据字典 
            AddData(idParm); 
         } 
         // Close runs whether or not an insert happened.
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         // If the insert could not be read back, the key is absent and this indexer throws
         // KeyNotFoundException.
         return dataMap[idParm];       
      } 
       
      // Delete one line 
      // 两个方法：1) 调用SQL数据层内的Delete方法 
                // 2) 调用数据字典的Delete方法 
      public static void DeleteData(int idParm)  
      {         
         // Only removes rows whose stage_id is a cache key. The delete matches on stage_id too.
         if (dataMap.ContainsKey(idParm)) 
         {
                 // The key is formatted as a string because the accessor's Delete takes string
                 // values.
                 string sId = Convert.ToString(idParm);            
                // The table row is deleted before the cache entry, so the entry is removed only
                // after the Delete call returns.
                DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[]{"stage_id"}, new string[]{sId});                  
				dataMap.Remove(idParm); 
         } 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
      } 
       
      // Save data with a given id, overwriting the stored row 
      public static void SaveData(int id)  
      { 
         // The stage_id must exist in the cache or the table. If neither has it, data is null and
         // the field reads below throw.
         pvp_stage_list_data data = GetDataById(id); 
         string sId = Convert.ToString(id);
         string ids0 = Convert.ToString(data.stage_id); 
         string ids1 = Convert.ToString(data.map_id); 
         string ids2 = Convert.ToString(data.status); 
         string ids3 = Convert.ToString(data.level); 
         // The two string fields are passed through Convert.ToString as they are, and all other
         // fields are integers formatted with the current culture.
         string ids4 = Convert.ToString(data.s_player_name); 
         string ids5 = Convert.ToString(data.player_id); 
         string ids6 = Convert.ToString(data.outcome); 
         string ids7 = Convert.ToString(data.player_role_id); 
         string ids8 = Convert.ToString(data.player_force); 
         string ids9 = Convert.ToString(data.player_form_id); 
         string ids10 = Convert.ToString(data.revolt); 
         string ids11 = Convert.ToString(data.revolt_time); 
         string ids12 = Convert.ToString(data.refill_duration); 
         string ids13 = Convert.ToString(data.protect_time); 
         string ids14 = Convert.ToString(data.refresh_times);

        // All fifteen columns are written, including stage_id itself, on the row whose stage_id
        // equals sId. The name and value arrays must keep the same length and order.
        DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"stage_id", "map_id", "status", "level", "s_player_name", "player_id", "outcome", "player_role_id", "player_force", "player_form_id", "revolt", "revolt_time", "refill_duration", "protect_time", "refresh_times"}, new string[]{ids0, ids1, ids2, ids3, ids4, ids5, ids6, ids7, ids8, ids9, ids10, ids11, ids12, ids13, ids14}, "stage_id" , sId);
      
      DataBaseMgr.GetInstance().dynamicDBA.Close(); 
      } 
       
      public static void ClearData() 
      { 
         // Empties the table. The cache is then cleared so it cannot serve rows that no longer
         // exist.
         DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
          //清除缓存 
         dataMap.Clear(); 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
      } 
       
       //   保存所有数据 
        public static void SaveAllData() { 
            // Every key here is cached, so SaveData's lookup never calls AddData, and the
            // dictionary is not changed during the foreach. Each entry gets its own update and
            // Close.
            foreach(KeyValuePair<int, pvp_stage_list_data> kv in dataMap) 
            { 
                SaveData(kv.Key); 
            } 
        } 
   } 
}
