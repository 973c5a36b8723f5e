/*
 * Reads the card_color_info table into card_color_info_data objects, each holding a color string
 * and twelve ints from the columns r1 through b4, and caches them by id in a static dictionary. A
 * single-id lookup checks the cache and otherwise loads one row through AddData. Filtered queries
 * go through staticDBA.SelectWhere and readData, and both add rows to the cache without
 * overwriting existing entries. LoadAllData rebuilds the cache from the whole table, and
 * UnLoadAllData empties it.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class card_color_info
	{
		private const string tableName = "card_color_info";
		
		public card_color_info()
		{
		}
		
		/// <summary>
		/// Public static cache keyed by the id column. It is filled lazily by AddData and readData
		/// and all at once by LoadAllData.
		/// </summary>
		public static Dictionary<int,card_color_info_data> dataMap = new Dictionary<int,card_color_info_data>();
		
		/// <summary>
		/// Asks the table, not dataMap, so the count stays the same whether or not anything is
		/// cached.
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
		/// Fetches the row with this id and caches it, or returns false when none exists. It is
		/// reached only on a cache miss from GetDataById, so dataMap.Add does not meet an existing
		/// key.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			// On the no-row path the method closes here before returning, so both paths close.
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			// Each value is found by column name, and only the first matching row is used.
			int idTmp = reader.GetInt32(reader.GetOrdinal("id"));
			string color = reader.GetString(reader.GetOrdinal("color"));
			int r1 = reader.GetInt32(reader.GetOrdinal("r1"));
			int g1 = reader.GetInt32(reader.GetOrdinal("g1"));
			int b1 = reader.GetInt32(reader.GetOrdinal("b1"));
			int r2 = reader.GetInt32(reader.GetOrdinal("r2"));
			int g2 = reader.GetInt32(reader.GetOrdinal("g2"));
			int b2 = reader.GetInt32(reader.GetOrdinal("b2"));
			int r3 = reader.GetInt32(reader.GetOrdinal("r3"));
			int g3 = reader.GetInt32(reader.GetOrdinal("g3"));
			int b3 = reader.GetInt32(reader.GetOrdinal("b3"));
			int r4 = reader.GetInt32(reader.GetOrdinal("r4"));
			int g4 = reader.GetInt32(reader.GetOrdinal("g4"));
			int b4 = reader.GetInt32(reader.GetOrdinal("b4"));
			card_color_info_data card_color_infoItem = new card_color_info_data(idTmp, color, r1, g1, b1, r2, g2, b2, r3, g3, b3, r4, g4, b4);
			
			// The key comes from the row, and GetDataById then looks up the requested id, so both
			// must be equal.
			dataMap.Add(idTmp, card_color_infoItem);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Returns null when the id is neither cached nor in the table. Example: the first
		/// GetDataById(3) reads the table, and a second call returns the same cached object without
		/// a query.
		/// </summary>
		public static card_color_info_data GetDataById(int id)
		{
			if(!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
			return dataMap[id];
		}
		
		/// <summary>
		/// Returns every row of the reader as a new object, or an empty list for no rows. Ids
		/// already cached keep their existing entry even though the list carries a fresh object.
		/// </summary>
		private static List<card_color_info_data> readData(SqliteDataReader reader)
		{
			List<card_color_info_data> card_color_infoList = new List<card_color_info_data>();
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				string color = reader.GetString(reader.GetOrdinal("color"));
				int r1 = reader.GetInt32(reader.GetOrdinal("r1"));
				int g1 = reader.GetInt32(reader.GetOrdinal("g1"));
				int b1 = reader.GetInt32(reader.GetOrdinal("b1"));
				int r2 = reader.GetInt32(reader.GetOrdinal("r2"));
				int g2 = reader.GetInt32(reader.GetOrdinal("g2"));
				int b2 = reader.GetInt32(reader.GetOrdinal("b2"));
				int r3 = reader.GetInt32(reader.GetOrdinal("r3"));
				int g3 = reader.GetInt32(reader.GetOrdinal("g3"));
				int b3 = reader.GetInt32(reader.GetOrdinal("b3"));
				int r4 = reader.GetInt32(reader.GetOrdinal("r4"));
				int g4 = reader.GetInt32(reader.GetOrdinal("g4"));
				int b4 = reader.GetInt32(reader.GetOrdinal("b4"));
				card_color_info_data card_color_infoItem = new card_color_info_data(id, color, r1, g1, b1, r2, g2, b2, r3, g3, b3, r4, g4, b4);
				// Guarding Add here lets a query overlap earlier loads, or repeat an id, without
				// throwing.
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, card_color_infoItem);
				}
				card_color_infoList.Add(card_color_infoItem);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return card_color_infoList;
		}
		
		/// <summary>
		/// The query overloads forward their filter, ordering and start/count arguments unchanged
		/// to SelectWhere with all columns, and differ only in which of these they pass.
		/// </summary>
		public static List<card_color_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		public static List<card_color_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		public static List<card_color_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		public static List<card_color_info_data> GetDataByQuery(string[] col, string[] op, string[] value,
                                                               string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		public static void LoadAllData()
		{
			// Clearing before the loop keeps entries cached by earlier lookups from colliding with
			// Add. Two table rows with one id would still make Add throw.
			UnLoadAllData();

			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				string color = reader.GetString(reader.GetOrdinal("color"));
				int r1 = reader.GetInt32(reader.GetOrdinal("r1"));
				int g1 = reader.GetInt32(reader.GetOrdinal("g1"));
				int b1 = reader.GetInt32(reader.GetOrdinal("b1"));
				int r2 = reader.GetInt32(reader.GetOrdinal("r2"));
				int g2 = reader.GetInt32(reader.GetOrdinal("g2"));
				int b2 = reader.GetInt32(reader.GetOrdinal("b2"));
				int r3 = reader.GetInt32(reader.GetOrdinal("r3"));
				int g3 = reader.GetInt32(reader.GetOrdinal("g3"));
				int b3 = reader.GetInt32(reader.GetOrdinal("b3"));
				int r4 = reader.GetInt32(reader.GetOrdinal("r4"));
				int g4 = reader.GetInt32(reader.GetOrdinal("g4"));
				int b4 = reader.GetInt32(reader.GetOrdinal("b4"));
				card_color_info_data card_color_infoItem = new card_color_info_data(id, color, r1, g1, b1, r2, g2, b2, r3, g3, b3, r4, g4, b4);
				dataMap.Add(id, card_color_infoItem);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// After this, GetDataById loads rows from the table again one at a time.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		/// <summary>
		/// Holds one row, with fields named after the table's columns. The empty constructor leaves
		/// the ints at 0 and color null.
		/// </summary>
		public class card_color_info_data{
			public int id;
			public string color;
			public int r1;
			public int g1;
			public int b1;
			public int r2;
			public int g2;
			public int b2;
			public int r3;
			public int g3;
			public int b3;
			public int r4;
			public int g4;
			public int b4;
			public card_color_info_data(){}
			public card_color_info_data(int id, string color, int r1, int g1, int b1, int r2, int g2, int b2, int r3, int g3, int b3, int r4, int g4, int b4){
				this.id = id;
				this.color = color;
				this.r1 = r1;
				this.g1 = g1;
				this.b1 = b1;
				this.r2 = r2;
				this.g2 = g2;
				this.b2 = b2;
				this.r3 = r3;
				this.g3 = g3;
				this.b3 = b3;
				this.r4 = r4;
				this.g4 = g4;
				this.b4 = b4;
			}
		}
	}
}
