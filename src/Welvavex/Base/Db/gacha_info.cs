/*
 * Caches rows of the gacha_info table as gacha_info_data objects in the static dataMap, keyed by
 * the id column. Lookups by id check the map and query one row on a miss, filtered queries return
 * every matching row while adding only uncached ids, and LoadAllData rebuilds the map from the
 * full table. All columns are integers, and every read path closes staticDBA once its values are
 * copied out.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace Welvavex.Base.Db
{
	public class gacha_info
	{
		private const string tableName = "gacha_info";
		/// <summary>
		/// Filled lazily by GetDataById and readData, or all at once by LoadAllData; nothing here
		/// removes single entries.
		/// </summary>
		public static Dictionary<int,gacha_info_data> dataMap = new Dictionary<int, gacha_info_data>();
		public class gacha_info_data
		{
			public int id;
			public int gacha_cnt;
			public int gacha_credit;
			/// <summary>
			/// The start and end time fields are kept as plain ints exactly as the columns hold
			/// them; no conversion happens in this class.
			/// </summary>
			public int gacha_special_time_start;
			public int gacha_special_time_end;
			public int gacha_price;
 

			public gacha_info_data()
			{
			}


			/// <summary>
			/// Arguments are positional and all ints, so swapping two of them still compiles; they
			/// must stay in the order the readers pass them.
			/// </summary>
			public gacha_info_data(int id, int gacha_cnt, int gacha_credit, int gacha_special_time_start, int gacha_special_time_end, int gacha_price)
			{
				this.id = id;
				this.gacha_cnt = gacha_cnt;
				this.gacha_credit = gacha_credit;
				this.gacha_special_time_start = gacha_special_time_start;
				this.gacha_special_time_end = gacha_special_time_end;
				this.gacha_price = gacha_price;
 
			}


 
		}

 
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}

		/// <summary>
		/// Counts matching rows in the database only; rows cached in dataMap play no part in the
		/// result.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}

		private static bool AddData(int idParm)
		{
			// The id travels as a string condition, e.g. 250 becomes "250", matched against column
			// "id" with "=".
			string where_ = System.Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{where_});
			
			// When no row is found, this calls Close and returns, so the
			// reader is closed on that path too.
			if(reader.Read() == false)
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}

			// Each value is read by column name from the first row alone; any further rows the
			// query returns are left unread.
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int gacha_cnt = reader.GetInt32(reader.GetOrdinal("gacha_cnt"));
			int gacha_credit = reader.GetInt32(reader.GetOrdinal("gacha_credit"));
			int gacha_special_time_start = reader.GetInt32(reader.GetOrdinal("gacha_special_time_start"));
			int gacha_special_time_end = reader.GetInt32(reader.GetOrdinal("gacha_special_time_end"));
			int gacha_price = reader.GetInt32(reader.GetOrdinal("gacha_price"));

			gacha_info_data _gacha_infoData = new gacha_info_data(id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price);
			// Reached only from GetDataById after a cache miss, so this Add does not collide with
			// an existing key.
			dataMap.Add(id, _gacha_infoData);

			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		public static gacha_info_data GetDataById(int id)
		{
			// A hit returns the cached object without touching the database; a miss that AddData
			// cannot satisfy returns null, and since nothing is stored, the next call for that id
			// queries again.
			if (dataMap.ContainsKey(id) == false)
			{
				if (AddData(id) == false)
				{
					return null;
				}
			}

			return dataMap[id];
		}

		private static List<gacha_info_data> readData(SqliteDataReader reader)
		{
			List<gacha_info_data> ret = new List<gacha_info_data>();

			while (reader.Read())
			{
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int gacha_cnt = reader.GetInt32(reader.GetOrdinal("gacha_cnt"));
			int gacha_credit = reader.GetInt32(reader.GetOrdinal("gacha_credit"));
			int gacha_special_time_start = reader.GetInt32(reader.GetOrdinal("gacha_special_time_start"));
			int gacha_special_time_end = reader.GetInt32(reader.GetOrdinal("gacha_special_time_end"));
			int gacha_price = reader.GetInt32(reader.GetOrdinal("gacha_price"));

				gacha_info_data _gacha_infoData = new gacha_info_data(id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price);

				// Rows whose id is already cached do not overwrite the map, yet the returned list
				// still holds the new instance for them.
				if (dataMap.ContainsKey(id) == false)
				{
					dataMap.Add(id, _gacha_infoData);
				}
				ret.Add(_gacha_infoData);
			}

			DataBaseMgr.GetInstance().staticDBA.Close();
			return ret;
		}

		/// <summary>
		/// Filters are parallel arrays handed to SelectWhere; readData consumes and closes the
		/// reader.
		/// </summary>
		public static List<gacha_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);

			return readData(reader);
		}

		public static List<gacha_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);

			return readData(reader);
		}

		public static List<gacha_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);

			return readData(reader);
		}

		public static List<gacha_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);

			return readData(reader);
		}

		public static void LoadAllData()
		{
			// Clearing first keeps Add from colliding with entries cached earlier; duplicate ids
			// in the table would still make Add throw.
			UnLoadAllData();

			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			
			while (reader.Read())
			{
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int gacha_cnt = reader.GetInt32(reader.GetOrdinal("gacha_cnt"));
			int gacha_credit = reader.GetInt32(reader.GetOrdinal("gacha_credit"));
			int gacha_special_time_start = reader.GetInt32(reader.GetOrdinal("gacha_special_time_start"));
			int gacha_special_time_end = reader.GetInt32(reader.GetOrdinal("gacha_special_time_end"));
			int gacha_price = reader.GetInt32(reader.GetOrdinal("gacha_price"));

				gacha_info_data _gacha_infoData = new gacha_info_data(id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price);
				dataMap.Add(id, _gacha_infoData);
			}

			DataBaseMgr.GetInstance().staticDBA.Close();
		}
			 
		/// <summary>
		/// After this, the next GetDataById for any id goes back to the database.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
	};
}
