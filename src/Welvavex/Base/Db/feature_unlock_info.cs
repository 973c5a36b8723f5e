using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
	/// <summary>
	/// Static accessor for the feature_unlock_info table: when each home feature unlocks, by player
	/// level (unlock_type 1) or by PVE stage, and the texts shown then. Rows are cached in dataMap by id,
	/// the id being the EHomeFeature value.
	/// </summary>
	public class feature_unlock_info
	{
		private const String tableName = "feature_unlock_info";
		
		/// <summary>
		/// One row of feature_unlock_info. pic is read with GetString, and the other fields are read with
		/// GetInt32.
		/// </summary>
		public class feature_unlock_info_data
		{
			public int id;
			public int unlock_level;
			public int unlock_type;
			public int msg;
			public int msg_levelup;
			public int tutorial_msg;
			public int guide_step;
			public string pic;
			public int need_go;
		
			public feature_unlock_info_data(){}
			public feature_unlock_info_data(int id, int unlock_level, int unlock_type, int msg, int msg_levelup, int tutorial_msg, int guide_step, string pic, int need_go )
			{
				this.id = id;
				this.unlock_level = unlock_level;
				this.unlock_type = unlock_type;
				this.msg = msg;
				this.msg_levelup = msg_levelup;
				this.tutorial_msg = tutorial_msg;
				this.guide_step = guide_step;
				this.pic = pic;
				this.need_go = need_go;
			}
		}
		
		public static Dictionary<int, feature_unlock_info_data> dataMap = new Dictionary<int, feature_unlock_info_data>();
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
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
		
			int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
			int		unlock_level		 = reader.GetInt32(reader.GetOrdinal("unlock_level"));
			int		unlock_type		 = reader.GetInt32(reader.GetOrdinal("unlock_type"));
			int		msg		 = reader.GetInt32(reader.GetOrdinal("msg"));
			int		msg_levelup		 = reader.GetInt32(reader.GetOrdinal("msg_levelup"));
			int		tutorial_msg		 = reader.GetInt32(reader.GetOrdinal("tutorial_msg"));
			int		guide_step		 = reader.GetInt32(reader.GetOrdinal("guide_step"));
			string		pic		 = reader.GetString(reader.GetOrdinal("pic"));
			int		need_go		 = reader.GetInt32(reader.GetOrdinal("need_go"));
			feature_unlock_info_data data = new feature_unlock_info_data(id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go);
			dataMap.Add(id, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Cached lookup that loads on a miss. It returns null for an unknown id.
		/// </summary>
		public static feature_unlock_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
				
			return dataMap[id];
		}
		
		/// <summary>
		/// Reads all rows into a list and caches the ids that are not yet present. A query
		/// with no matches returns an empty list.
		/// </summary>
		private static List<feature_unlock_info_data> readData(SqliteDataReader reader)
		{
			List<feature_unlock_info_data> list = new List<feature_unlock_info_data>();
	
			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		unlock_level		 = reader.GetInt32(reader.GetOrdinal("unlock_level"));
				int		unlock_type		 = reader.GetInt32(reader.GetOrdinal("unlock_type"));
				int		msg		 = reader.GetInt32(reader.GetOrdinal("msg"));
				int		msg_levelup		 = reader.GetInt32(reader.GetOrdinal("msg_levelup"));
				int		tutorial_msg		 = reader.GetInt32(reader.GetOrdinal("tutorial_msg"));
				int		guide_step		 = reader.GetInt32(reader.GetOrdinal("guide_step"));
				string		pic		 = reader.GetString(reader.GetOrdinal("pic"));
				int		need_go		 = reader.GetInt32(reader.GetOrdinal("need_go"));
				feature_unlock_info_data data = new feature_unlock_info_data(id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go);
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
		public static List<feature_unlock_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value);
			return readData(reader);
		}
	}
}
