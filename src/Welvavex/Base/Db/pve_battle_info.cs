/*
 * Reads rows of the pve_battle_info table into pve_battle_info_data objects and keeps them in a
 * static cache, dataMap, keyed by id. GetDataById loads one row on demand. The GetDataByQuery
 * overloads filter, sort or page through SelectWhere and share readData, which adds each row it
 * sees to the cache unless that id is already there. LoadAllData clears the cache first and then
 * fills it with the full table. The reading methods finish by calling Close on the shared
 * staticDBA.
 */
using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
	public class pve_battle_info
	{
		private const String tableName = "pve_battle_info";
		
		/// <summary>
		/// Holds one row; each field receives the column of the same name, including member_number
		/// and the five team_lv columns.
		/// </summary>
		public class pve_battle_info_data
		{
			public int id;
			public int level_id;
			public int team_type;
			public int team_shape;
			public int member_number;
			public float pos_x;
			public float pos_y;
			public float pos_z;
			public int team_lv1;
			public int team_lv2;
			public int team_lv3;
			public int team_lv4;
			public int team_lv5;
		
			public pve_battle_info_data(){}
			public pve_battle_info_data(int id, int level_id, int team_type, int team_shape, int member_number, float pos_x, float pos_y, float pos_z, int team_lv1, int team_lv2, int team_lv3, int team_lv4, int team_lv5 )
			{
				this.id = id;
				this.level_id = level_id;
				this.team_type = team_type;
				this.team_shape = team_shape;
				this.member_number = member_number;
				this.pos_x = pos_x;
				this.pos_y = pos_y;
				this.pos_z = pos_z;
				this.team_lv1 = team_lv1;
				this.team_lv2 = team_lv2;
				this.team_lv3 = team_lv3;
				this.team_lv4 = team_lv4;
				this.team_lv5 = team_lv5;
			}
		}
		
		/// <summary>
		/// Shared id-to-row cache. GetDataById, readData and LoadAllData all write to it, and
		/// UnLoadAllData empties it.
		/// </summary>
		public static Dictionary<int, pve_battle_info_data> dataMap = new Dictionary<int, pve_battle_info_data>();
		/// <summary>
		/// Asks the database for the table's row count; entries in dataMap play no part.
		/// </summary>
		public static int GetDataCount()
		{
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
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		/// <summary>
		/// Precondition: idParm is not yet in dataMap, which GetDataById checks first. Otherwise
		/// the Add further down would throw ArgumentException.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// The where clause takes strings, so the numeric id is converted; for example, 105 is
			// sent as "105".
			string idStr = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, new String[]{"id"}, new String[]{"="}, new String[]{idStr});
			
			
			// A missing row still leads to Close, and false is returned, so the caller gets null
			// rather than an exception.
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
		
			// Each value is fetched by column name; GetInt32 and GetFloat read the typed value at
			// that ordinal.
			int 		id 		= reader.GetInt32(reader.GetOrdinal("id"));
			int 		level_id 		= reader.GetInt32(reader.GetOrdinal("level_id"));
			int 		team_type 		= reader.GetInt32(reader.GetOrdinal("team_type"));
			int 		team_shape 		= reader.GetInt32(reader.GetOrdinal("team_shape"));
			int 		member_number 		= reader.GetInt32(reader.GetOrdinal("member_number"));
			float 		pos_x 		= reader.GetFloat(reader.GetOrdinal("pos_x"));
			float 		pos_y 		= reader.GetFloat(reader.GetOrdinal("pos_y"));
			float 		pos_z 		= reader.GetFloat(reader.GetOrdinal("pos_z"));
			int 		team_lv1 		= reader.GetInt32(reader.GetOrdinal("team_lv1"));
			int 		team_lv2 		= reader.GetInt32(reader.GetOrdinal("team_lv2"));
			int 		team_lv3 		= reader.GetInt32(reader.GetOrdinal("team_lv3"));
			int 		team_lv4 		= reader.GetInt32(reader.GetOrdinal("team_lv4"));
			int 		team_lv5 		= reader.GetInt32(reader.GetOrdinal("team_lv5"));
			pve_battle_info_data data = new pve_battle_info_data(id, level_id, team_type, team_shape, member_number, pos_x, pos_y, pos_z, team_lv1, team_lv2, team_lv3, team_lv4, team_lv5);
			dataMap.Add(id, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// A cache hit skips the database entirely. On a miss AddData runs, and if it finds no row
		/// the method returns null. Misses are not remembered, so asking again for an absent id
		/// repeats the query.
		/// </summary>
		public static pve_battle_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
				
			return dataMap[id];
		}
		
		/// <summary>
		/// Used by every GetDataByQuery overload to consume its reader fully; no rows yields an
		/// empty list.
		/// </summary>
		private static List<pve_battle_info_data> readData(SqliteDataReader reader)
		{
			List<pve_battle_info_data> list = new List<pve_battle_info_data>();
	
			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		level_id		 = reader.GetInt32(reader.GetOrdinal("level_id"));
				int		team_type		 = reader.GetInt32(reader.GetOrdinal("team_type"));
				int		team_shape		 = reader.GetInt32(reader.GetOrdinal("team_shape"));
				int		member_number		 = reader.GetInt32(reader.GetOrdinal("member_number"));
				float		pos_x		 = reader.GetFloat(reader.GetOrdinal("pos_x"));
				float		pos_y		 = reader.GetFloat(reader.GetOrdinal("pos_y"));
				float		pos_z		 = reader.GetFloat(reader.GetOrdinal("pos_z"));
				int		team_lv1		 = reader.GetInt32(reader.GetOrdinal("team_lv1"));
				int		team_lv2		 = reader.GetInt32(reader.GetOrdinal("team_lv2"));
				int		team_lv3		 = reader.GetInt32(reader.GetOrdinal("team_lv3"));
				int		team_lv4		 = reader.GetInt32(reader.GetOrdinal("team_lv4"));
				int		team_lv5		 = reader.GetInt32(reader.GetOrdinal("team_lv5"));
				pve_battle_info_data data = new pve_battle_info_data(id, level_id, team_type, team_shape, member_number, pos_x, pos_y, pos_z, team_lv1, team_lv2, team_lv3, team_lv4, team_lv5);
				// An id already cached keeps its existing object, so the list and dataMap can hold
				// different instances for the same id.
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
		public static List<pve_battle_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
		{
			// Requests all columns because readData reads every column by name.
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
		public static List<pve_battle_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
		{
			// Sort columns and directions are forwarded unchanged to SelectWhere.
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
		public static List<pve_battle_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
		{
			// Paging values are forwarded to SelectWhere; every row returned is also cached.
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
		public static List<pve_battle_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"},
				col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		public static void LoadAllData()
		{
			// Clearing first keeps the unguarded Add below from colliding with ids cached by
			// earlier lookups.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		level_id		 = reader.GetInt32(reader.GetOrdinal("level_id"));
				int		team_type		 = reader.GetInt32(reader.GetOrdinal("team_type"));
				int		team_shape		 = reader.GetInt32(reader.GetOrdinal("team_shape"));
				int		member_number		 = reader.GetInt32(reader.GetOrdinal("member_number"));
				float		pos_x		 = reader.GetFloat(reader.GetOrdinal("pos_x"));
				float		pos_y		 = reader.GetFloat(reader.GetOrdinal("pos_y"));
				float		pos_z		 = reader.GetFloat(reader.GetOrdinal("pos_z"));
				int		team_lv1		 = reader.GetInt32(reader.GetOrdinal("team_lv1"));
				int		team_lv2		 = reader.GetInt32(reader.GetOrdinal("team_lv2"));
				int		team_lv3		 = reader.GetInt32(reader.GetOrdinal("team_lv3"));
				int		team_lv4		 = reader.GetInt32(reader.GetOrdinal("team_lv4"));
				int		team_lv5		 = reader.GetInt32(reader.GetOrdinal("team_lv5"));
				pve_battle_info_data data = new pve_battle_info_data(id, level_id, team_type, team_shape, member_number, pos_x, pos_y, pos_z, team_lv1, team_lv2, team_lv3, team_lv4, team_lv5);	
				// Without a ContainsKey check, two rows with the same id make Add throw
				// ArgumentException.
				dataMap.Add(id, data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// Clears the cache only; the table is untouched, and rows load again on the next lookup.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
	}
}
