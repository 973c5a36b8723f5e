/*
 * Mirrors the role_list table in a static dictionary keyed by the id column and copies rows in
 * both directions through DataBaseMgr's dynamicDBA accessor. Lookups fill the cache lazily
 * (GetDataById via AddData, GetDataByQuery via readData), and LoadAllData replaces the cache with
 * the whole table. InsertData, SaveData, DeleteData and ClearData write to the table, and
 * SaveAllData writes back every cached object. All columns are integers.
 */
using System; 
using System.Data;
using System.Collections.Generic; 
using Mono.Data.Sqlite; 
namespace Welvavex.Base.Db 
{   
   public class role_list   
   { 
      /// <summary>
      /// One row of the table. Its field names are the column names used when reading and when
      /// writing back in SaveData.
      /// </summary>
      public class role_list_data  
      { 
         public int id; 
         public int kind; 
         public int level; 
         public int grade; 
         public int gem_id1; 
         public int gem_id2; 
         public int gem_id3; 
         public int gem_id4;
         public int grade_exp;
          
         //constructor 
         public role_list_data()  
         {  
         }    
         //constructor 
         public role_list_data( 
             int id, 
             int kind, 
             int level, 
             int grade, 
             int gem_id1, 
             int gem_id2, 
             int gem_id3,
            int gem_id4,
            int grade_exp)  
         { 
            this.id = id;
            this.kind = kind;
            this.level = level;
            this.grade = grade;
            this.gem_id1 = gem_id1;
            this.gem_id2 = gem_id2;
            this.gem_id3 = gem_id3;
            this.gem_id4 = gem_id4;
            this.grade_exp = grade_exp;
         } 
      } 
       
      private const string tableName = "role_list";
       
       
      /// <summary>
      /// The shared cache used by every method, keyed by id. It is public, so outside code may
      /// change it too.
      /// </summary>
      public static Dictionary<int, role_list_data> dataMap = new Dictionary<int, role_list_data>(); 
       
      /// <summary>
      /// Counts rows in the table, whether or not they have been cached.
      /// </summary>
      public static int GetDataCount() 
      { 
         return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
      } 
       
      /// <summary>
      /// col, op and value must be parallel arrays describing the filter.
      /// </summary>
      public static int GetDataCount(string[] col, string[] op, string[] value) 
      { 
         return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
      } 
       
      /// <summary>
      /// Loads one row by id into the cache and returns false if there is none. It is called only
      /// after a cache miss, because Add throws on a duplicate key.
      /// </summary>
      private static bool AddData(int idParm)  
      { 
          int id = idParm; 
          string sId = Convert.ToString(id);
         // Selects all columns where id equals the given value. Only the first row is read.
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{sId});
         if(!reader.Read()) 
         { 
            DataBaseMgr.GetInstance().dynamicDBA.Close();
            return false; 
         } 
         // GetOrdinal finds each column by name, so the table's column order does not matter.
         int f_id = reader.GetInt32(reader.GetOrdinal("id")); 
         int kind = reader.GetInt32(reader.GetOrdinal("kind")); 
         int level = reader.GetInt32(reader.GetOrdinal("level")); 
         int grade = reader.GetInt32(reader.GetOrdinal("grade")); 
         int gem_id1 = reader.GetInt32(reader.GetOrdinal("gem_id1")); 
         int gem_id2 = reader.GetInt32(reader.GetOrdinal("gem_id2")); 
         int gem_id3 = reader.GetInt32(reader.GetOrdinal("gem_id3")); 
         int gem_id4 = reader.GetInt32(reader.GetOrdinal("gem_id4"));
         int grade_exp = reader.GetInt32(reader.GetOrdinal("grade_exp"));
//创建data结构体 
             role_list_data data = new role_list_data( 
             f_id, 
             kind, 
             level, 
             grade, 
             gem_id1, 
             gem_id2, 
             gem_id3, 
             gem_id4, 
             grade_exp); 
         // The key is the id read from the row, which equals idParm because of the equality match.
         dataMap.Add(f_id, data); 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         return true; 
      } 
       
      // Retrieve a single line 
      public static role_list_data GetDataById(int id) 
      { 
         // AddData runs only when the id is missing, and null is returned when the table has no
         // such row either.
         if (!dataMap.ContainsKey(id) && !AddData(id)) 
         { 
            return null; 
         } 
         return dataMap[id]; 
      } 
       
      /// <summary>
      /// Builds an object from every row the reader returns and closes the accessor after the last
      /// one.
      /// </summary>
      private static List<role_list_data> readData(SqliteDataReader reader) 
      { 
         List<role_list_data> list = new List<role_list_data>(); 
         while(reader.Read()) 
         { 
            int id = reader.GetInt32(reader.GetOrdinal("id")); 
            int kind = reader.GetInt32(reader.GetOrdinal("kind")); 
            int level = reader.GetInt32(reader.GetOrdinal("level")); 
            int grade = reader.GetInt32(reader.GetOrdinal("grade")); 
            int gem_id1 = reader.GetInt32(reader.GetOrdinal("gem_id1")); 
            int gem_id2 = reader.GetInt32(reader.GetOrdinal("gem_id2")); 
            int gem_id3 = reader.GetInt32(reader.GetOrdinal("gem_id3")); 
            int gem_id4 = reader.GetInt32(reader.GetOrdinal("gem_id4"));
            int grade_exp = reader.GetInt32(reader.GetOrdinal("grade_exp"));
            //创建data结构体 
             role_list_data data = new role_list_data( 
                id, 
                kind, 
                level, 
                grade, 
                gem_id1, 
                gem_id2, 
                gem_id3, 
                gem_id4, 
                grade_exp); 
            // Rows whose id is already cached do not replace the cached object.
            if (!dataMap.ContainsKey(id)) 
            {
                dataMap.Add(id, data); 
            }
            // The list holds the new object, so for an already cached id it differs from the one
            // in dataMap, and edits to it are not what SaveData writes.
            list.Add(data); 
         } 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         return list; 
      } 
       
      // Retrieve several lines
      public static List<role_list_data> GetDataByQuery(string[] col, string[] op, string[] value) 
      { 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value); 
         return readData(reader); 
      } 
       
      public static List<role_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) 
      { 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp); 
         return readData(reader); 
      } 
       
      public static List<role_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) 
      { 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count); 
         return readData(reader); 
      } 
       
      public static List<role_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) 
      { 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count); 
         return readData(reader); 
      } 
       //在Dictionary中保存所有数据从数据表中读出来的   
     public static void LoadAllData() 
     { 
         // Clearing first stops Add from throwing on ids that are already cached and removes ids
         // that have left the table.
         UnLoadAllData(); //先清空一下 
         SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName); 
         while(reader.Read()) 
         { 
            int id = reader.GetInt32(reader.GetOrdinal("id")); 
            int kind = reader.GetInt32(reader.GetOrdinal("kind")); 
            int level = reader.GetInt32(reader.GetOrdinal("level")); 
            int grade = reader.GetInt32(reader.GetOrdinal("grade")); 
            int gem_id1 = reader.GetInt32(reader.GetOrdinal("gem_id1")); 
            int gem_id2 = reader.GetInt32(reader.GetOrdinal("gem_id2")); 
            int gem_id3 = reader.GetInt32(reader.GetOrdinal("gem_id3")); 
            int gem_id4 = reader.GetInt32(reader.GetOrdinal("gem_id4"));
            int grade_exp = reader.GetInt32(reader.GetOrdinal("grade_exp"));
            //创建data结构体 
             role_list_data data = new role_list_data( 
                id, 
                kind, 
                level, 
                grade, 
                gem_id1, 
                gem_id2, 
                gem_id3, 
                gem_id4, 
                grade_exp); 
            // Add throws if the table repeats an id.
            dataMap.Add(id, data);             
         } 
         DataBaseMgr.GetInstance().dynamicDBA.Close();                     
     }       
        
     public static void UnLoadAllData() 
     { 
         dataMap.Clear(); 
     }        
       
      // Insert and Retrieve one line 
      public static role_list_data InsertData(int idParm)  
      { 
         // An already cached id is returned without any write to the table.
         if (!dataMap.ContainsKey(idParm)) 
         {
             // The insert sets only id. AddData then reads the stored row, so the other fields
             // take whatever values the table gives them.
             string sId = Convert.ToString(idParm); 
            //写入数据库
                DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"id"}, new string[]{sId});
             //写入数据字典 
            AddData(idParm); 
         } 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
         // If the row could not be read back, this indexer throws KeyNotFoundException.
         return dataMap[idParm];       
      } 
       
      // Delete one line 
      // 两个方法：1) 调用SQL数据层内的Delete方法 
                // 2) 调用数据字典的Delete方法 
      public static void DeleteData(int idParm)  
      {         
         // Ids that are in the table but not in the cache are not deleted.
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
         // The id must exist in the cache or the table. Otherwise data is null and the field reads
         // below throw.
         role_list_data data = GetDataById(id); 
         string sId = Convert.ToString(id);
         string ids0 = Convert.ToString(data.id); 
         string ids1 = Convert.ToString(data.kind); 
         string ids2 = Convert.ToString(data.level); 
         string ids3 = Convert.ToString(data.grade); 
         string ids4 = Convert.ToString(data.gem_id1); 
         string ids5 = Convert.ToString(data.gem_id2); 
         string ids6 = Convert.ToString(data.gem_id3); 
         string ids7 = Convert.ToString(data.gem_id4);
         string ids8 = Convert.ToString(data.grade_exp);

        // Overwrites all nine columns, id included, on the row whose id equals sId. The two arrays
        // must match in length and order.
        DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id", "kind", "level", "grade", "gem_id1", "gem_id2", "gem_id3", "gem_id4","grade_exp"}, new string[]{ids0, ids1, ids2, ids3, ids4, ids5, ids6, ids7, ids8}, "id" , sId);
      
      DataBaseMgr.GetInstance().dynamicDBA.Close(); 
      } 
       
      public static void ClearData() 
      { 
         // Deletes every row, and the cache is cleared to match.
         DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
          //清除缓存 
         dataMap.Clear(); 
         DataBaseMgr.GetInstance().dynamicDBA.Close(); 
      } 
       
       //   保存所有数据 
        public static void SaveAllData() { 
            // SaveData finds every key in the cache, so the dictionary is never changed during
            // this loop.
            foreach(KeyValuePair<int, role_list_data> kv in dataMap) 
            { 
                SaveData(kv.Key); 
            } 
        } 
   } 
}
