/*
 * Caches rows of role_level_info, each a level and its lvup_gold, in a static dictionary keyed by
 * the level column rather than by an id. GetDataById takes a level, checks the cache and on a miss
 * loads that one row through AddData. Query overloads pass filters to staticDBA.SelectWhere and
 * let readData cache rows it lacks, while LoadAllData clears and refills the whole cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class role_level_info
	{
		private const string tableName = "role_level_info";
		
		public role_level_info()
		{
		}
		
		/// <summary>
		/// Keyed by level. Its public, static entries are the same objects handed to callers.
		/// </summary>
		public static Dictionary<int,role_level_info_data> dataMap = new Dictionary<int,role_level_info_data>();
		
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Matches on the level column, so idParm is a level. Example: 5 selects the rows whose
		/// level equals "5" and caches the first one under key 5. It returns false if none exists,
		/// and runs only when the level is not cached yet.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"level"}, new string[]{"="}, new string[]{id});
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			int level = reader.GetInt32(reader.GetOrdinal("level"));
			int lvup_gold = reader.GetInt32(reader.GetOrdinal("lvup_gold"));
			role_level_info_data role_level_infoItem = new role_level_info_data(level, lvup_gold);
			
			// GetDataById then reads by the requested level, so the stored level must equal it.
			dataMap.Add(level, role_level_infoItem);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// AddData runs only on a cache miss because &amp;&amp; short-circuits. It returns null for
		/// a level absent from the table.
		/// </summary>
		public static role_level_info_data GetDataById(int id)
		{
			if(!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
			return dataMap[id];
		}
		
		/// <summary>
		/// Converts each row to a new object. A level already in dataMap keeps its existing entry,
		/// and an empty reader gives an empty list.
		/// </summary>
		private static List<role_level_info_data> readData(SqliteDataReader reader)
		{
			List<role_level_info_data> role_level_infoList = new List<role_level_info_data>();
			while(reader.Read())
			{
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int lvup_gold = reader.GetInt32(reader.GetOrdinal("lvup_gold"));
				role_level_info_data role_level_infoItem = new role_level_info_data(level, lvup_gold);
				if(!dataMap.ContainsKey(level))
				{
					dataMap.Add(level, role_level_infoItem);
				}
				role_level_infoList.Add(role_level_infoItem);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return role_level_infoList;
		}
		
		public static List<role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		public static List<role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		public static List<role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		public static List<role_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// Clearing first avoids key collisions with levels cached earlier. Two rows with the same
		/// level would still make Add throw.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();

			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int lvup_gold = reader.GetInt32(reader.GetOrdinal("lvup_gold"));
				role_level_info_data role_level_infoItem = new role_level_info_data(level, lvup_gold);
				dataMap.Add(level, role_level_infoItem);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		public class role_level_info_data{
			public int level;
			public int lvup_gold;
			public role_level_info_data(){}
			public role_level_info_data(int level, int lvup_gold){
				this.level = level;
				this.lvup_gold = lvup_gold;
			}
		}
	}
}
