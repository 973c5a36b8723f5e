using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
	/// <summary>
	/// Static accessor for the card_color_quality table. Rows are cached in dataMap by id, and the
	/// cache is shared by every lookup, query and full load in this class.
	/// </summary>
	public class card_color_quality
	{
		private const String tableName = "card_color_quality";
		
		/// <summary>
		/// One row of card_color_quality. Fields mirror the table columns by name, and each is read
		/// with the reader getter matching its declared type.
		/// </summary>
		public class card_color_quality_data
		{
			public int id;
			public int quality;
			public string gameobject_name;
			public int H;
			public int S;
			public int V;
			public int A;
		
			public card_color_quality_data(){}
			public card_color_quality_data(int id, int quality, string gameobject_name, int H, int S, int V, int A )
			{
				this.id = id;
				this.quality = quality;
				this.gameobject_name = gameobject_name;
				this.H = H;
				this.S = S;
				this.V = V;
				this.A = A;
			}
		}
		
		/// <summary>
		/// Cache keyed by the id column. GetDataById fills it one row at a time, readData adds rows
		/// it has not seen yet, and LoadAllData replaces it with the whole table.
		/// </summary>
		public static Dictionary<int, card_color_quality_data> dataMap = new Dictionary<int, card_color_quality_data>();
		public static int GetDataCount()
		{
			// Counts rows in the database, not in dataMap, so the result does not depend on what
			// has been cached.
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
		/// Loads the single row whose id equals idParm into dataMap. It returns false when no row
		/// matches, and in that case nothing is added to the cache.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string idStr = Convert.ToString(idParm);
			// The id travels as a string in the value array, paired with the "id" column and the
			// "=" operator at the same index.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, new String[]{"id"}, new String[]{"="}, new String[]{idStr});
			
			
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
		
			int 		id 		= reader.GetInt32(reader.GetOrdinal("id"));
			int 		quality 		= reader.GetInt32(reader.GetOrdinal("quality"));
			string 		gameobject_name 		= reader.GetString(reader.GetOrdinal("gameobject_name"));
			int 		H 		= reader.GetInt32(reader.GetOrdinal("H"));
			int 		S 		= reader.GetInt32(reader.GetOrdinal("S"));
			int 		V 		= reader.GetInt32(reader.GetOrdinal("V"));
			int 		A 		= reader.GetInt32(reader.GetOrdinal("A"));
			card_color_quality_data data = new card_color_quality_data(id, quality, gameobject_name, H, S, V, A);
			// Add throws if the id is already a key. GetDataById only calls this method after
			// ContainsKey has returned false.
			dataMap.Add(id, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Returns the cached row, or loads it on a miss. It returns null when the id is not in the
		/// table, and a miss is not remembered, so each later call for that id queries again.
		/// </summary>
		public static card_color_quality_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
				
			return dataMap[id];
		}
		
		/// <summary>
		/// Reads every row into a new list, in the order the reader returns them. An id that is
		/// already cached keeps its old dataMap entry, while the list receives the freshly read
		/// object. An empty result gives an empty list.
		/// </summary>
		private static List<card_color_quality_data> readData(SqliteDataReader reader)
		{
			List<card_color_quality_data> list = new List<card_color_quality_data>();
	
			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		quality		 = reader.GetInt32(reader.GetOrdinal("quality"));
				string		gameobject_name		 = reader.GetString(reader.GetOrdinal("gameobject_name"));
				int		H		 = reader.GetInt32(reader.GetOrdinal("H"));
				int		S		 = reader.GetInt32(reader.GetOrdinal("S"));
				int		V		 = reader.GetInt32(reader.GetOrdinal("V"));
				int		A		 = reader.GetInt32(reader.GetOrdinal("A"));
				card_color_quality_data data = new card_color_quality_data(id, quality, gameobject_name, H, S, V, A);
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
		public static List<card_color_quality_data> GetDataByQuery(String[] col, String[] op, String[] value)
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
		public static List<card_color_quality_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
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
		public static List<card_color_quality_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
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
		public static List<card_color_quality_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"},
				col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// Clears the cache first, so the map ends up holding exactly the rows of the table. A
		/// duplicate id in the table makes Add throw partway through the load.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		quality		 = reader.GetInt32(reader.GetOrdinal("quality"));
				string		gameobject_name		 = reader.GetString(reader.GetOrdinal("gameobject_name"));
				int		H		 = reader.GetInt32(reader.GetOrdinal("H"));
				int		S		 = reader.GetInt32(reader.GetOrdinal("S"));
				int		V		 = reader.GetInt32(reader.GetOrdinal("V"));
				int		A		 = reader.GetInt32(reader.GetOrdinal("A"));
				card_color_quality_data data = new card_color_quality_data(id, quality, gameobject_name, H, S, V, A);	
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
