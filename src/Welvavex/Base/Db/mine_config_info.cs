using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
	/// <summary>
	/// Static accessor for the mine_config_info table: the share, in percent, of a mine's output that
	/// can be raided, per money type. Rows are cached in dataMap by id.
	/// </summary>
	public class mine_config_info
	{
		private const String tableName = "mine_config_info";
		
		/// <summary>
		/// One row of mine_config_info. Every field is read with GetInt32.
		/// </summary>
		public class mine_config_info_data
		{
			public int id;
			public int gold_get_ratio;
			public int diamond_get_ratio;
		
			public mine_config_info_data(){}
			public mine_config_info_data(int id, int gold_get_ratio, int diamond_get_ratio )
			{
				this.id = id;
				this.gold_get_ratio = gold_get_ratio;
				this.diamond_get_ratio = diamond_get_ratio;
			}
		}
		
		public static Dictionary<int, mine_config_info_data> dataMap = new Dictionary<int, mine_config_info_data>();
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
		
			int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
			int		gold_get_ratio		 = reader.GetInt32(reader.GetOrdinal("gold_get_ratio"));
			int		diamond_get_ratio		 = reader.GetInt32(reader.GetOrdinal("diamond_get_ratio"));
			mine_config_info_data data = new mine_config_info_data(id, gold_get_ratio, diamond_get_ratio);
			dataMap.Add(id, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Cached lookup that loads on a miss. It returns null for an unknown id.
		/// </summary>
		public static mine_config_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
				
			return dataMap[id];
		}
	}
}
