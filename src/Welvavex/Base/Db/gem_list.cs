/*
 * Caches rows of the gem_list table in the static dataMap, keyed by id, and moves them between
 * that cache and the database through DataBaseMgr's dynamicDBA. GetDataById fills the cache one
 * row at a time through AddData, LoadAllData fills it all at once, and the query methods also add
 * the rows they read. Each of these reads ends with dynamicDBA.Close. Changes made to a cached
 * object reach the database only through SaveData or SaveAllData.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.Util;

namespace Welvavex.Base.Db
{
public class gem_list
{
	public class gem_list_data
	{
		public int id; 
		public int gem_id; 
		public int gem_num; 
		public gem_list_data()
		{
		}
		public gem_list_data(int id, int gem_id, int gem_num)
		{
			this.id = id;
			this.gem_id = gem_id;
			this.gem_num = gem_num;
		}
	}

		private const string tableName = "gem_list";
		/// <summary>
		/// Static cache shared by every method here. AddData, readData and LoadAllData add entries,
		/// DeleteData removes one, and UnLoadAllData and ClearData empty it.
		/// </summary>
		public static Dictionary<int, gem_list_data> dataMap = new Dictionary<int, gem_list_data>();

		/// <summary>
		/// Counts rows in the table itself, not entries in dataMap, so the two can differ until
		/// LoadAllData has run.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
		}
	
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Loads one row by id into dataMap. Returns false when no row matches, and in that case it
		/// calls Close before returning.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string idStr = Convert.ToString(idParm);
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(
			tableName, new string[]{"*"},new string[]{"id"}, new string[]{"="}, new string[]{idStr});
			
			
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int gem_id = reader.GetInt32(reader.GetOrdinal("gem_id"));
			int gem_num = reader.GetInt32(reader.GetOrdinal("gem_num"));

			gem_list.gem_list_data gem_listInst = new gem_list.gem_list_data(id, gem_id, gem_num);
			dataMap.Add(id, gem_listInst);

			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}
	
		public static gem_list.gem_list_data GetDataById(int id)
		{
			// A cached entry is returned without touching the database. Otherwise AddData reads
			// the row, and an id found in neither place yields null.
			if (!dataMap.ContainsKey(id))
			{
				if (!AddData(id))
				{
					return null;
				}
			}
			return dataMap[id];
		}	
	
		private static List<gem_list_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			//构造结果
			List<gem_list_data> retList = new List<gem_list_data>();
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int gem_id = reader.GetInt32(reader.GetOrdinal("gem_id"));
				int gem_num = reader.GetInt32(reader.GetOrdinal("gem_num"));
				gem_list.gem_list_data gem_listInst = new gem_list.gem_list_data(id, gem_id, gem_num);
				// A row whose id is already cached keeps the existing instance in dataMap, but the
				// list still gets the newly read object. For such an id, the returned item and
				// dataMap[id] are different objects.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, gem_listInst);
				}
				
				retList.Add(gem_listInst);
			}

			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return retList;
		}

		/// <summary>
		/// col, op and value are parallel arrays in the form AddData uses to match one id, for
		/// example {"id"}, {"="}, {"7"}.
		/// </summary>
		public static List<gem_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		public static List<gem_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, 
				new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		public static List<gem_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, 
				new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		public static List<gem_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, 
				new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
		
			return readData(reader);
		}
		
	    public static void LoadAllData()
	    {
			// The cache is emptied first so that Add below does not throw on ids loaded earlier.
			// Two table rows sharing an id would still make Add throw ArgumentException.
			UnLoadAllData();
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int gem_id = reader.GetInt32(reader.GetOrdinal("gem_id"));
				int gem_num = reader.GetInt32(reader.GetOrdinal("gem_num"));

				gem_list.gem_list_data gem_listInst = new gem_list.gem_list_data(id, gem_id, gem_num);
	            dataMap.Add(id, gem_listInst);
			}
            DataBaseMgr.GetInstance().dynamicDBA.Close();
	    }
	    public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
		
		 //返回数据库里添加的数据
		public static gem_list.gem_list_data InsertData(int idParm)
		{
			// An id that is already cached returns the cached entry with no database write.
			// Otherwise only the id column is inserted and the row is read back through AddData.
			// If that read finds nothing, dataMap[idParm] throws KeyNotFoundException.
			if (!dataMap.ContainsKey(idParm))
			{
				string idStr = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"id"}, new string[]{idStr});
				AddData(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap[idParm];
		}
		
		 public static void DeleteData(int idParm)
		 {
			// The row is deleted only when its id is cached, so an id that is in the table but was
			// never loaded stays in the database.
			if (dataMap.ContainsKey(idParm))
			{
				string idStr = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName,  new string[]{"id"}, new string[]{idStr});
				dataMap.Remove(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		 public static void SaveData(int id)
		 {
            // If the id is neither cached nor in the table, GetDataById returns null and the field
            // reads below throw NullReferenceException.
            gem_list.gem_list_data gem_listInst = GetDataById(id);
            string idStr = Convert.ToString(id);
            
			string idStr101 = Convert.ToString(gem_listInst.id);
			string idStr102 = Convert.ToString(gem_listInst.gem_id);
			string idStr103 = Convert.ToString(gem_listInst.gem_num);
 
			
			// The row is matched by the key passed in, but the id column is written from the
			// object's own id field. For example, if dataMap[5].id were set to 6, the row with id
			// 5 would be given id 6.
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id", "gem_id", "gem_num"},
		                                                        new string[]{idStr101, idStr102, idStr103}, 
			                                                    "id", idStr);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return;

    	}

		public static void ClearData()
		{
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
			dataMap.Clear();
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		public static void SaveAllData()
		{
			// Each key is already in dataMap, so GetDataById never calls AddData here. The
			// dictionary is therefore not changed during enumeration, which would otherwise throw
			// InvalidOperationException.
			foreach (KeyValuePair<int, gem_list_data> pair in dataMap)
            {
                SaveData(pair.Key);
            }
		}

}
}
