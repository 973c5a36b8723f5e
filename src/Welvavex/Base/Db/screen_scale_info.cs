/*
 * Loads rows of screen_scale_info, each holding an id, integer width and height, and a float
 * factor, into screen_scale_info_data objects cached by id in a static dictionary. GetDataById
 * serves cached entries and on a miss fetches one row through AddData, returning null if none
 * exists. Filtered queries go through staticDBA.SelectWhere and readData, which caches only ids
 * not yet present, and LoadAllData replaces the cache with the full table.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class screen_scale_info
	{
		private const string tableName = "screen_scale_info";
		
		public screen_scale_info()
		{
		}
		
		/// <summary>
		/// Public static cache keyed by the id column, and its entries are the objects returned to
		/// callers.
		/// </summary>
		public static Dictionary<int,screen_scale_info_data> dataMap = new Dictionary<int,screen_scale_info_data>();
		
		/// <summary>
		/// The count comes from the table, not from dataMap.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Caches the row whose id equals idParm, or returns false if none exists. GetDataById
		/// calls it only on a miss, so Add never meets an existing key on this path.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			int width = reader.GetInt32(reader.GetOrdinal("width"));
			int height = reader.GetInt32(reader.GetOrdinal("height"));
			// The factor column is read as a float, while the other columns are read as ints.
			float factor = reader.GetFloat(reader.GetOrdinal("factor"));
			screen_scale_info_data screen_scale_infoItem = new screen_scale_info_data(idTmp, width, height, factor);
			
			// The row's own id becomes the key, and GetDataById reads back with the requested id,
			// so they must match.
			dataMap.Add(idTmp, screen_scale_infoItem);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Example: GetDataById(2) with an empty cache queries the table once, and later calls
		/// return the cached object. An id missing from the table gives null.
		/// </summary>
		public static screen_scale_info_data GetDataById(int id)
		{
			if(!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
			return dataMap[id];
		}
		
		/// <summary>
		/// Turns each row into a new object. Ids already cached keep their old entry, and no rows
		/// gives an empty list.
		/// </summary>
		private static List<screen_scale_info_data> readData(SqliteDataReader reader)
		{
			List<screen_scale_info_data> screen_scale_infoList = new List<screen_scale_info_data>();
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int width = reader.GetInt32(reader.GetOrdinal("width"));
				int height = reader.GetInt32(reader.GetOrdinal("height"));
				float factor = reader.GetFloat(reader.GetOrdinal("factor"));
				screen_scale_info_data screen_scale_infoItem = new screen_scale_info_data(id, width, height, factor);
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, screen_scale_infoItem);
				}
				screen_scale_infoList.Add(screen_scale_infoItem);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return screen_scale_infoList;
		}
		
		/// <summary>
		/// Each overload forwards its arguments unchanged to SelectWhere with all columns and hands
		/// the reader to readData.
		/// </summary>
		public static List<screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		public static List<screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		public static List<screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		public static List<screen_scale_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// Clearing first prevents collisions with earlier lazy loads. A duplicate id within the
		/// table would still make Add throw.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();

			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int width = reader.GetInt32(reader.GetOrdinal("width"));
				int height = reader.GetInt32(reader.GetOrdinal("height"));
				float factor = reader.GetFloat(reader.GetOrdinal("factor"));
				screen_scale_info_data screen_scale_infoItem = new screen_scale_info_data(id, width, height, factor);
				dataMap.Add(id, screen_scale_infoItem);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		/// <summary>
		/// Holds one row. The empty constructor leaves every field at 0.
		/// </summary>
		public class screen_scale_info_data{
			public int id;
			public int width;
			public int height;
			public float factor;
			public screen_scale_info_data(){}
			public screen_scale_info_data(int id, int width, int height, float factor){
				this.id = id;
				this.width = width;
				this.height = height;
				this.factor = factor;
			}
		}
	}
}
