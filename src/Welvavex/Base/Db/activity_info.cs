/*
 * Maps rows of the activity_info table into activity_info_data objects and caches them in a static
 * dictionary keyed by id. GetDataById reads the cache first and on a miss calls AddData, which
 * fetches one row. The GetDataByQuery overloads send filters through staticDBA.SelectWhere and
 * hand the reader to readData, which caches rows it does not already hold. LoadAllData clears the
 * cache and refills it from a full-table read. Each read path that finishes normally calls
 * staticDBA.Close after consuming its rows.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class activity_info
	{
		private const string tableName = "activity_info";
		
		public activity_info()
		{
		}
		
		/// <summary>
		/// Shared cache keyed by id. Callers receive these same objects, and since the field is
		/// public and static, any code can change it.
		/// </summary>
		public static Dictionary<int,activity_info_data> dataMap = new Dictionary<int,activity_info_data>();
		
		/// <summary>
		/// Counts rows in the table itself, not in dataMap, so the result does not depend on what
		/// has been cached.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		/// <summary>
		/// The col, op and value arrays are forwarded unchanged to GetRowCount.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Loads the row whose id equals idParm into dataMap, or returns false when none matches.
		/// GetDataById calls it only after finding the key missing, which keeps dataMap.Add from
		/// hitting a duplicate key.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// The id is passed as text, so 42 becomes "42".
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			// Columns are looked up by name through GetOrdinal, so their order in the table does
			// not matter. Only the first matching row is read.
			int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			int act_type = reader.GetInt32(reader.GetOrdinal("act_type"));
			int name = reader.GetInt32(reader.GetOrdinal("name"));
			string icon = reader.GetString(reader.GetOrdinal("icon"));
			string pic1 = reader.GetString(reader.GetOrdinal("pic1"));
			int des = reader.GetInt32(reader.GetOrdinal("des"));
			int reward1 = reader.GetInt32(reader.GetOrdinal("reward1"));
			int reward2 = reader.GetInt32(reader.GetOrdinal("reward2"));
			int reward3 = reader.GetInt32(reader.GetOrdinal("reward3"));
			int reward4 = reader.GetInt32(reader.GetOrdinal("reward4"));
			int reward5 = reader.GetInt32(reader.GetOrdinal("reward5"));
			int time_type = reader.GetInt32(reader.GetOrdinal("time_type"));
			string time_start = reader.GetString(reader.GetOrdinal("time_start"));
			string time_close = reader.GetString(reader.GetOrdinal("time_close"));
			activity_info_data activity_infoItem = new activity_info_data(idTmp, act_type, name, icon, pic1, des, reward1, reward2, reward3, reward4, reward5, time_type, time_start, time_close);
			
			// The row is stored under the id read from it, and GetDataById then indexes by the
			// requested id, so the two must be equal.
			dataMap.Add(idTmp, activity_infoItem);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// The &amp;&amp; short-circuits, so AddData runs only on a cache miss, and null is
		/// returned when the table has no such id. Example: after UnLoadAllData, GetDataById(7)
		/// queries the table once, and later calls for 7 are served from dataMap.
		/// </summary>
		public static activity_info_data GetDataById(int id)
		{
			if(!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
			return dataMap[id];
		}
		
		/// <summary>
		/// Builds one object per row in reader order, and an empty result gives an empty list.
		/// Cached entries are never replaced, so the list can hold new objects while dataMap keeps
		/// older ones for the same id.
		/// </summary>
		private static List<activity_info_data> readData(SqliteDataReader reader)
		{
			List<activity_info_data> activity_infoList = new List<activity_info_data>();
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int act_type = reader.GetInt32(reader.GetOrdinal("act_type"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				string icon = reader.GetString(reader.GetOrdinal("icon"));
				string pic1 = reader.GetString(reader.GetOrdinal("pic1"));
				int des = reader.GetInt32(reader.GetOrdinal("des"));
				int reward1 = reader.GetInt32(reader.GetOrdinal("reward1"));
				int reward2 = reader.GetInt32(reader.GetOrdinal("reward2"));
				int reward3 = reader.GetInt32(reader.GetOrdinal("reward3"));
				int reward4 = reader.GetInt32(reader.GetOrdinal("reward4"));
				int reward5 = reader.GetInt32(reader.GetOrdinal("reward5"));
				int time_type = reader.GetInt32(reader.GetOrdinal("time_type"));
				string time_start = reader.GetString(reader.GetOrdinal("time_start"));
				string time_close = reader.GetString(reader.GetOrdinal("time_close"));
				activity_info_data activity_infoItem = new activity_info_data(id, act_type, name, icon, pic1, des, reward1, reward2, reward3, reward4, reward5, time_type, time_start, time_close);
				// This check stops Dictionary.Add from throwing when an id is already cached or
				// repeats within one result.
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, activity_infoItem);
				}
				activity_infoList.Add(activity_infoItem);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return activity_infoList;
		}
		
		public static List<activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		public static List<activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		public static List<activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		public static List<activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// Clearing first keeps entries cached earlier by GetDataById or queries from colliding
		/// with Add. A table holding one id twice would still make Add throw an ArgumentException.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();

			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int act_type = reader.GetInt32(reader.GetOrdinal("act_type"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				string icon = reader.GetString(reader.GetOrdinal("icon"));
				string pic1 = reader.GetString(reader.GetOrdinal("pic1"));
				int des = reader.GetInt32(reader.GetOrdinal("des"));
				int reward1 = reader.GetInt32(reader.GetOrdinal("reward1"));
				int reward2 = reader.GetInt32(reader.GetOrdinal("reward2"));
				int reward3 = reader.GetInt32(reader.GetOrdinal("reward3"));
				int reward4 = reader.GetInt32(reader.GetOrdinal("reward4"));
				int reward5 = reader.GetInt32(reader.GetOrdinal("reward5"));
				int time_type = reader.GetInt32(reader.GetOrdinal("time_type"));
				string time_start = reader.GetString(reader.GetOrdinal("time_start"));
				string time_close = reader.GetString(reader.GetOrdinal("time_close"));
				activity_info_data activity_infoItem = new activity_info_data(id, act_type, name, icon, pic1, des, reward1, reward2, reward3, reward4, reward5, time_type, time_start, time_close);
				dataMap.Add(id, activity_infoItem);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// Only the cache is emptied, so later GetDataById calls fetch rows from the table again.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		/// <summary>
		/// Holds one row with a public field per column. The parameterless constructor leaves the
		/// ints at 0 and the strings null.
		/// </summary>
		public class activity_info_data{
			public int id;
			public int act_type;
			public int name;
			public string icon;
			public string pic1;
			public int des;
			public int reward1;
			public int reward2;
			public int reward3;
			public int reward4;
			public int reward5;
			public int time_type;
			public string time_start;
			public string time_close;
			public activity_info_data(){}
			public activity_info_data(int id, int act_type, int name, string icon, string pic1, int des, int reward1, int reward2, int reward3, int reward4, int reward5, int time_type, string time_start, string time_close){
				this.id = id;
				this.act_type = act_type;
				this.name = name;
				this.icon = icon;
				this.pic1 = pic1;
				this.des = des;
				this.reward1 = reward1;
				this.reward2 = reward2;
				this.reward3 = reward3;
				this.reward4 = reward4;
				this.reward5 = reward5;
				this.time_type = time_type;
				this.time_start = time_start;
				this.time_close = time_close;
			}
		}
	}
}
