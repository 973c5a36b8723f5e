/*
 * Keeps a static in-memory cache of form_list rows, keyed by their id column, and moves rows
 * between that cache and the database through DataBaseMgr's dynamicDBA accessor. Reads go through
 * GetDataById, which fills the cache lazily via AddData, or through the GetDataByQuery overloads,
 * which all share readData. LoadAllData replaces the cache with the whole table. Writes are per
 * row: InsertData creates a row holding only an id and reads it back, SaveData copies a cached
 * object over its stored row, and DeleteData and ClearData remove rows from table and cache
 * together. The methods that read or write rows call dynamicDBA.Close() before returning, but the
 * GetDataCount overloads do not.
 */
using System; 
using System.Data;
using System.Collections.Generic; 
using Mono.Data.Sqlite; 
namespace Welvavex.Base.Db 
{   
   public class form_list   
   { 
      /// <summary>
      /// One table row. Its fields carry the column names one to one, and every reader below fills
      /// them by looking up those names. The constructor's parameter order is the same column order
      /// that SaveData writes back.
      /// </summary>
      public class form_list_data  
      { 
         public int id; 
         public int form_id; 
         public int team_type; 
         public int card_id; 
         public int team_shape; 
         public float pos_x; 
         public float pos_y; 
         public float pos_z; 
         public float hero_pos_x; 
         public float hero_pos_y; 
         public float hero_pos_z; 
         public int status; 
         public int idx;
         //constructor 
         public form_list_data()  
         {  
         }    
         //constructor 
         public form_list_data( 
             int id, 
             int form_id, 
             int team_type, 
             int card_id, 
             int team_shape, 
             float pos_x, 
             float pos_y, 
             float pos_z, 
             float hero_pos_x,
             float hero_pos_y, 
             float hero_pos_z, 
             int status, 
            int idx)  
         { 
            this.id = id;
            this.form_id = form_id;
            this.team_type = team_type;
            this.card_id = card_id;
            this.team_shape = team_shape;
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.pos_z = pos_z;
            this.hero_pos_x = hero_pos_x;
            this.hero_pos_y = hero_pos_y;
            this.hero_pos_z = hero_pos_z;
            this.status = status;
            this.idx = idx;
         } 
      } 
       
      /// <summary>
      /// Every query in this class targets this single table.
      /// </summary>
      private const string tableName = "form_list";
       
       
      /// <summary>
      /// The shared cache that all methods read and write. Its keys are the id column. It is
      /// public, so outside code can also add or remove entries, and SaveAllData writes back
      /// whatever it holds.
      /// </summary>
      public static Dictionary<int, form_list_data> dataMap = new Dictionary<int, form_list_data>(); 
       
      /// <summary>
      /// Counts rows in the table itself, not in the cache, so rows that have not been loaded are
      /// included.
      /// </summary>
      public static int GetDataCount() 
      { 
         return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
      } 
       
      /// <summary>
      /// The three arrays are passed through unchanged as the filter, so they must be parallel:
      /// column, operator and value at the same index.
      /// </summary>
      public static int GetDataCount(string[] col, string[] op, string[] value) 
      { 
         return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
      } 
       
      /// <summary>
      /// Loads the row with this id into the cache and reports whether one was found. It reads only
      /// the first matching row.
      /// </summary>
      private static bool AddData(int idParm)  
      { 
          int id = idParm; 
          // The accessor takes every value as a string, so the id is converted first.
          string sId = Convert.ToString(id);
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{sId});
         if(!reader.Read()) 
         { 
            // The accessor is closed on the not-found path as well, so both exits leave it in the
            // same state.
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return false; 
         } 
         // Columns are found by name through GetOrdinal, so their physical order in the table does
         // not matter.
         int f_id = reader.GetInt32(reader.GetOrdinal("id")); 
         int form_id = reader.GetInt32(reader.GetOrdinal("form_id")); 
         int team_type = reader.GetInt32(reader.GetOrdinal("team_type")); 
         int card_id = reader.GetInt32(reader.GetOrdinal("card_id")); 
         int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape")); 
         float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x")); 
         float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y")); 
         float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z")); 
         float hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x")); 
         float hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y")); 
         float hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z")); 
         int status = reader.GetInt32(reader.GetOrdinal("status")); 
         int idx = reader.GetInt32(reader.GetOrdinal("idx"));  
 //创建data结构体 
             form_list_data data = new form_list_data( 
             f_id, 
             form_id, 
             team_type, 
             card_id, 
             team_shape, 
             pos_x, 
             pos_y, 
             pos_z, 
             hero_pos_x, 
             hero_pos_y, 
             hero_pos_z, 
             status, 
             idx); 
         // Dictionary.Add throws if the key is already present. Both callers check ContainsKey
         // before calling this method.
         dataMap.Add(f_id, data); 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         return true; 
      } 
       
      // Retrieve a single line 
      public static form_list_data GetDataById(int id) 
      { 
         // AddData runs only on a cache miss, because of short-circuit evaluation. For example, if
         // id 7 is not cached and the table has no row 7, the result is null. If row 7 exists, it
         // is cached and then returned from the map.
         if (!dataMap.ContainsKey(id) && !AddData(id)) 
         { 
            return null; 
         } 
         return dataMap[id]; 
      } 
       
      /// <summary>
      /// Turns every row the reader yields into an object and closes the accessor once the reader
      /// is exhausted.
      /// </summary>
      private static List<form_list_data> readData(SqliteDataReader reader) 
      { 
         List<form_list_data> list = new List<form_list_data>(); 
         while(reader.Read()) 
         { 
            int id = reader.GetInt32(reader.GetOrdinal("id")); 
            int form_id = reader.GetInt32(reader.GetOrdinal("form_id")); 
            int team_type = reader.GetInt32(reader.GetOrdinal("team_type")); 
            int card_id = reader.GetInt32(reader.GetOrdinal("card_id")); 
            int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape")); 
            float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x")); 
            float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y")); 
            float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z")); 
            float hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x")); 
            float hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y")); 
            float hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z")); 
            int status = reader.GetInt32(reader.GetOrdinal("status")); 
            int idx = reader.GetInt32(reader.GetOrdinal("idx")); 
            //创建data结构体 
             form_list_data data = new form_list_data( 
                id, 
                form_id, 
                team_type, 
                card_id, 
                team_shape, 
                pos_x, 
                pos_y, 
                pos_z, 
                hero_pos_x, 
                hero_pos_y, 
                hero_pos_z, 
                status, 
                idx); 
            // The guard keeps Add from throwing when a query returns an id that is already cached.
            // In that case the cached object keeps its older values.
            if (!dataMap.ContainsKey(id)) 
            {
                dataMap.Add(id, data); 
            }
            // The list gets the object built just now. For an id that was already cached, this is
            // a separate object from the one in dataMap, so changing it does not change what
            // SaveData writes.
            list.Add(data); 
         } 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         return list; 
      } 
       
      // Retrieve several lines
      public static List<form_list_data> GetDataByQuery(string[] col, string[] op, string[] value) 
      { 
         // The filter arrays might be {"form_id"}, {"="}, {"3"}, the same shape AddData uses for
         // its id lookup.
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value); 
         return readData(reader); 
      } 
       
      public static List<form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) 
      { 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp); 
         return readData(reader); 
      } 
       
      /// <summary>
      /// start and count go to SelectWhere unchanged. Their exact meaning for paging is decided
      /// there.
      /// </summary>
      public static List<form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) 
      { 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count); 
         return readData(reader); 
      } 
       
      public static List<form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) 
      { 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count); 
         return readData(reader); 
      } 
       //在Dictionary中保存所有数据从数据表中读出来的   
     public static void LoadAllData() 
     { 
         // The cache is cleared first, so Add below cannot throw on ids loaded earlier, and ids no
         // longer in the table drop out of it.
         UnLoadAllData(); //先清空一下 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName); 
         while(reader.Read()) 
         { 
            int id = reader.GetInt32(reader.GetOrdinal("id")); 
            int form_id = reader.GetInt32(reader.GetOrdinal("form_id")); 
            int team_type = reader.GetInt32(reader.GetOrdinal("team_type")); 
            int card_id = reader.GetInt32(reader.GetOrdinal("card_id")); 
            int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape")); 
            float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x")); 
            float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y")); 
            float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z")); 
            float hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x")); 
            float hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y")); 
            float hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z")); 
            int status = reader.GetInt32(reader.GetOrdinal("status")); 
            int idx = reader.GetInt32(reader.GetOrdinal("idx")); 
            //创建data结构体 
             form_list_data data = new form_list_data( 
                id, 
                form_id, 
                team_type, 
                card_id, 
                team_shape, 
                pos_x, 
                pos_y, 
                pos_z, 
                hero_pos_x, 
                hero_pos_y, 
                hero_pos_z, 
                status, 
                idx); 
            // Add throws on a repeated key. The load therefore relies on id being unique in the
            // table.
            dataMap.Add(id, data);             
         } 
         DataBaseMgr.GetInstance().dynamicDBA.Close();                     
     }       
        
     public static void UnLoadAllData() 
     { 
         dataMap.Clear(); 
     }        
       
      // Insert and Retrieve one line 
      public static form_list_data InsertData(int idParm)  
      { 
         // An id that is already cached causes no database write; the cached object is simply
         // returned.
         if (!dataMap.ContainsKey(idParm)) 
         {
             // The new row is given only its id. AddData then reads it back, so the cached object
             // holds whatever values the table supplies for the other columns.
             string sId = Convert.ToString(idParm); 
            //写入数据库
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"id"}, new string[]{sId});
             //写入数据字典 
            AddData(idParm); 
         } 
         // This runs even when nothing was inserted.
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         // If AddData found no row, the id is not in the map, and this indexer throws
         // KeyNotFoundException.
         return dataMap[idParm];       
      } 
       
      // Delete one line 
      // 两个方法：1) 调用SQL数据层内的Delete方法 
                // 2) 调用数据字典的Delete方法 
      public static void DeleteData(int idParm)  
      {         
         // Only cached ids are deleted. An id that exists in the table but has not been loaded
         // stays in the table. The table row is deleted before the cache entry is removed.
         if (dataMap.ContainsKey(idParm)) 
         {
                 string sId = Convert.ToString(idParm);            
                DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[]{"id"}, new string[]{sId});                  
				dataMap.Remove(idParm); 
         } 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
      } 
       
      // Save data with a given id, overwriting the stored row 
      public static void SaveData(int id)  
      { 
         // The id must exist in the cache or the table. If neither has it, data is null and the
         // field reads below throw.
         form_list_data data = GetDataById(id); 
         string sId = Convert.ToString(id);
         string ids0 = Convert.ToString(data.id); 
         string ids1 = Convert.ToString(data.form_id); 
         string ids2 = Convert.ToString(data.team_type); 
         string ids3 = Convert.ToString(data.card_id); 
         string ids4 = Convert.ToString(data.team_shape); 
         // InvariantCulture keeps '.' as the decimal separator, so 1.5f becomes "1.5" even where
         // the current culture would write "1,5".
         string ids5 = Convert.ToString(data.pos_x, System.Globalization.CultureInfo.InvariantCulture); 
         string ids6 = Convert.ToString(data.pos_y, System.Globalization.CultureInfo.InvariantCulture); 
         string ids7 = Convert.ToString(data.pos_z, System.Globalization.CultureInfo.InvariantCulture); 
         string ids8 = Convert.ToString(data.hero_pos_x, System.Globalization.CultureInfo.InvariantCulture); 
         string ids9 = Convert.ToString(data.hero_pos_y, System.Globalization.CultureInfo.InvariantCulture); 
         string ids10 = Convert.ToString(data.hero_pos_z, System.Globalization.CultureInfo.InvariantCulture); 
         string ids11 = Convert.ToString(data.status); 
         string ids12 = Convert.ToString(data.idx);

        // Every column, including id itself, is overwritten on the row whose id equals sId. The
        // name and value arrays must stay the same length and in the same order.
        DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id", "form_id", "team_type", "card_id", "team_shape", "pos_x", "pos_y", "pos_z", "hero_pos_x", "hero_pos_y", "hero_pos_z", "status", "idx"}, new string[]{ids0, ids1, ids2, ids3, ids4, ids5, ids6, ids7, ids8, ids9, ids10, ids11, ids12}, "id" , sId);
      
      DataBaseMgr.GetInstance().dynamicDBA.Close(); 
      } 
       
      public static void ClearData() 
      { 
         // Empties the whole table. The cache is also cleared, so GetDataById cannot return rows
         // that were deleted.
         DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
          //清除缓存 
         dataMap.Clear(); 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
      } 
       
       //   保存所有数据 
        public static void SaveAllData() { 
            // SaveData finds each key already cached, so AddData never runs during the loop and
            // the dictionary is not changed while it is enumerated. Each entry costs one update
            // and one Close.
            foreach(KeyValuePair<int, form_list_data> kv in dataMap) 
            { 
                SaveData(kv.Key); 
            } 
        } 
   } 
}
