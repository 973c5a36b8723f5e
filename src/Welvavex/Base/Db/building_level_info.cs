using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
	/// <summary>
	/// Static accessor for the building_level_info table. Rows are cached in dataMap by id, and the
	/// cache is shared across all lookups and queries in this class.
	/// </summary>
	public class building_level_info
	{
		private const String tableName = "building_level_info";
		
		/// <summary>
		/// One row of building_level_info. update_avatar is read with GetString, and the other
		/// fields are read with GetInt32.
		/// </summary>
		public class building_level_info_data
		{
			public int id;
			public int kind;
			public int level;
			public string update_avatar;
			public int lvup_gold;
			public int lvup_exp;
			public int lvup_limitation;
		
			public building_level_info_data(){}
			public building_level_info_data(int id, int kind, int level, string update_avatar, int lvup_gold, int lvup_exp, int lvup_limitation )
			{
				this.id = id;
				this.kind = kind;
				this.level = level;
				this.update_avatar = update_avatar;
				this.lvup_gold = lvup_gold;
				this.lvup_exp = lvup_exp;
				this.lvup_limitation = lvup_limitation;
			}
		}
		
		/// <summary>
		/// Cache keyed by the id column, shared through a public static field. LoadAllData and
		/// UnLoadAllData reset it for every caller at once.
		/// </summary>
		public static Dictionary<int, building_level_info_data> dataMap = new Dictionary<int, building_level_info_data>();
		public static int GetDataCount()
		{
			// Counts the rows in the table, not the rows held in dataMap.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		/// <summary>
		/// 	基于条件查询的数据条数
		/// </summary>
		/// <returns>
		/// 数据条数
		/// </returns>
		/// <param name='col'>
		/// 列数组
		/// </param>
		/// <param name='value'>
		/// 比较值数组
		/// </param>
		/// <param name='op'>
		/// 比较符号数组
		/// </param>
		public static int GetDataCount(String[] col, String[] op, String[] value)
		{
			// Conditions are matched by array position. For example, col {"kind","level"}, op
			// {"=","<"}, value {"2","10"} counts rows of kind 2 with a level below 10.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		/// <summary>
		/// Fetches one row by id and caches it. It returns false and leaves the cache unchanged
		/// when no row has that id.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string idStr = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, new String[]{"id"}, new String[]{"="}, new String[]{idStr});
			
			
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
		
			int 		id 		= reader.GetInt32(reader.GetOrdinal("id"));
			int 		kind 		= reader.GetInt32(reader.GetOrdinal("kind"));
			int 		level 		= reader.GetInt32(reader.GetOrdinal("level"));
			string 		update_avatar 		= reader.GetString(reader.GetOrdinal("update_avatar"));
			int 		lvup_gold 		= reader.GetInt32(reader.GetOrdinal("lvup_gold"));
			int 		lvup_exp 		= reader.GetInt32(reader.GetOrdinal("lvup_exp"));
			int 		lvup_limitation 		= reader.GetInt32(reader.GetOrdinal("lvup_limitation"));
			building_level_info_data data = new building_level_info_data(id, kind, level, update_avatar, lvup_gold, lvup_exp, lvup_limitation);
			// Add throws if the key exists. GetDataById guards against that by calling ContainsKey
			// before it calls this method.
			dataMap.Add(id, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Cached lookup that loads on a miss. It returns null for an unknown id, and because that
		/// miss is not cached, the database is queried again on the next call for the same id.
		/// </summary>
		public static building_level_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
				
			return dataMap[id];
		}
		
		/// <summary>
		/// Reads all rows into a list and caches the ids that are not yet present. For an id that
		/// is already cached, the list gets a new object while dataMap keeps the old one. A query
		/// with no matches returns an empty list.
		/// </summary>
		private static List<building_level_info_data> readData(SqliteDataReader reader)
		{
			List<building_level_info_data> list = new List<building_level_info_data>();
	
			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		kind		 = reader.GetInt32(reader.GetOrdinal("kind"));
				int		level		 = reader.GetInt32(reader.GetOrdinal("level"));
				string		update_avatar		 = reader.GetString(reader.GetOrdinal("update_avatar"));
				int		lvup_gold		 = reader.GetInt32(reader.GetOrdinal("lvup_gold"));
				int		lvup_exp		 = reader.GetInt32(reader.GetOrdinal("lvup_exp"));
				int		lvup_limitation		 = reader.GetInt32(reader.GetOrdinal("lvup_limitation"));
				building_level_info_data data = new building_level_info_data(id, kind, level, update_avatar, lvup_gold, lvup_exp, lvup_limitation);
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, data);
				}
				
				list.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}
		
		/// <summary>
		/// 条件查询
		/// </summary>
		/// <returns>
		/// The data by query.
		/// </returns>
		public static List<building_level_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value);
			return readData(reader);
		}
		/// <summary>
		/// 条件排序查询
		/// </summary>
		/// <param name="col">
		/// A <see cref="String[]"/>
		/// </param>
		/// <param name="op">
		/// A <see cref="String[]"/>
		/// </param>
		/// <param name="value">
		/// A <see cref="String[]"/>
		/// </param>
		/// <param name="orderItem">
		/// A <see cref="String[]"/>
		/// </param>
		/// <param name="orderOp">
		/// A <see cref="String[]"/>
		/// </param>
		/// <returns>
		/// The data by query.
		/// </returns>
		public static List<building_level_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		/// <summary>
		/// 分页条件查询
		/// </summary>
		/// <returns>
		/// The data by query.
		/// </returns>
		/// <param name='col'>
		/// Col.
		/// </param>
		/// <param name='op'>
		/// Op.
		/// </param>
		/// <param name='value'>
		/// Value.
		/// </param>
		/// <param name='start'>
		/// Start.
		/// </param>
		/// <param name='count'>
		/// Count.
		/// </param>
		public static List<building_level_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, 
				col, op, value, start, count);
			return readData(reader);
		}
		/// <summary>
		/// 分页条件排序查询
		/// </summary>
		/// <returns>
		/// The data by query.
		/// </returns>
		/// <param name='col'>
		/// Col.
		/// </param>
		/// <param name='op'>
		/// Op.
		/// </param>
		/// <param name='value'>
		/// Value.
		/// </param>
		/// <param name='orderItem'>
		/// Order item.
		/// </param>
		/// <param name='orderOp'>
		/// Order op.
		/// </param>
		/// <param name='start'>
		/// Start.
		/// </param>
		/// <param name='count'>
		/// Count.
		/// </param>
		public static List<building_level_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"},
				col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// Empties the cache and then reloads the full table. A duplicate id in the table makes Add
		/// throw, leaving only part of the rows cached.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		kind		 = reader.GetInt32(reader.GetOrdinal("kind"));
				int		level		 = reader.GetInt32(reader.GetOrdinal("level"));
				string		update_avatar		 = reader.GetString(reader.GetOrdinal("update_avatar"));
				int		lvup_gold		 = reader.GetInt32(reader.GetOrdinal("lvup_gold"));
				int		lvup_exp		 = reader.GetInt32(reader.GetOrdinal("lvup_exp"));
				int		lvup_limitation		 = reader.GetInt32(reader.GetOrdinal("lvup_limitation"));
				building_level_info_data data = new building_level_info_data(id, kind, level, update_avatar, lvup_gold, lvup_exp, lvup_limitation);	
				dataMap.Add(id, data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
	}
}
