/*
 * Loads rows of the equipment_lv_info table into equipment_lv_info_data objects keyed by id in the
 * static dataMap cache. GetDataById reads a missing id through AddData and caches it. The
 * GetDataByQuery overloads select with caller-supplied filter, order and start/count arrays and
 * let readData cache rows not yet present. LoadAllData clears the cache and refills it from the
 * whole table. Each path closes staticDBA once its reader has been read, and GetDataCount returns
 * counts without using the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class equipment_lv_info
    {
		private const string tableName = "equipment_lv_info";
		
		//defined begin
		public class equipment_lv_info_data
		{
			/// <summary>
			/// One field per column. The five-argument constructor takes them in column order, and
			/// every caller below passes them that way, so swapping two int parameters would
			/// silently mix values.
			/// </summary>
			public int id;
			public int equipment_id;
			public int lv;
			public int exp_cost;
			public int exp_cost_add;

			public equipment_lv_info_data ()
			{
			}

			public equipment_lv_info_data (int id,int equipment_id,int lv,int exp_cost,int exp_cost_add)
			{
				this.id = id;
				this.equipment_id = equipment_id;
				this.lv = lv;
				this.exp_cost = exp_cost;
				this.exp_cost_add = exp_cost_add;
			}
		}
		//defined end
 
		public static Dictionary<int,equipment_lv_info.equipment_lv_info_data> dataMap = new Dictionary<int,equipment_lv_info.equipment_lv_info_data>();

		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		public static int GetDataCount( string [] col, string [] op,string [] value )
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op , value);
		}
		
		/// <summary>
		/// Called by GetDataById only on a cache miss, so the Add cannot meet an existing key.
		/// Returns false with nothing cached when no row has that id; if several rows match, only
		/// the first is used.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string id = Convert.ToString ( idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"},new string[]{"="}, new string[]{id});		
			
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// Named id1 because id already holds the string form of idParm.
			int id1 = reader.GetInt32(reader.GetOrdinal( "id"));
			int equipment_id = reader.GetInt32(reader.GetOrdinal( "equipment_id"));
			int lv = reader.GetInt32(reader.GetOrdinal( "lv"));
			int exp_cost = reader.GetInt32(reader.GetOrdinal( "exp_cost"));
			int exp_cost_add = reader.GetInt32(reader.GetOrdinal( "exp_cost_add"));
				
			equipment_lv_info.equipment_lv_info_data data = new equipment_lv_info.equipment_lv_info_data(id1,equipment_id,lv,exp_cost,exp_cost_add);
			
			dataMap.Add (id1, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}

		/// <summary>
		/// For example, on the first GetDataById(3) call the cache misses, and AddData reads and
		/// caches row 3. Later calls return that same object with no query. An absent id returns
		/// null and is queried again on every call.
		/// </summary>
		public static equipment_lv_info.equipment_lv_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey (id))
			{
				if (!AddData(id))
				{
					return null;
				}				
			}
			return dataMap [id];
		}

		/// <summary>
		/// Drains the reader into a list, then closes the connection; no rows gives an empty list.
		/// Rows whose id is already cached are still returned but do not replace the cached object.
		/// </summary>
		private static List<equipment_lv_info.equipment_lv_info_data> readData(SqliteDataReader reader)
		{
			List<equipment_lv_info.equipment_lv_info_data> ret = new List<equipment_lv_info.equipment_lv_info_data>();

			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal( "id"));
				int equipment_id = reader.GetInt32(reader.GetOrdinal( "equipment_id"));
				int lv = reader.GetInt32(reader.GetOrdinal( "lv"));
				int exp_cost = reader.GetInt32(reader.GetOrdinal( "exp_cost"));
				int exp_cost_add = reader.GetInt32(reader.GetOrdinal( "exp_cost_add"));
				
				equipment_lv_info.equipment_lv_info_data data = new equipment_lv_info.equipment_lv_info_data(id,equipment_id,lv,exp_cost,exp_cost_add);
				if (!dataMap.ContainsKey (id)) {
					dataMap.Add (id, data);			
				}
				ret.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return ret;
		}

		public static List<equipment_lv_info.equipment_lv_info_data> GetDataByQuery(string [] col, string [] op,string [] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col ,op , value);
			return readData(reader);
		}

		public static List<equipment_lv_info.equipment_lv_info_data> GetDataByQuery(string [] col, string [] op,string [] value,string [] orderItem,string [] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col , op, value,orderItem,orderOp);
			return readData(reader);
		}

		public static List<equipment_lv_info.equipment_lv_info_data> GetDataByQuery(string [] col, string [] op,string [] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col ,op , value, start, count);
			return readData(reader);
		}

		public static List<equipment_lv_info.equipment_lv_info_data> GetDataByQuery(string [] col, string [] op,string [] value,string [] orderItem,string [] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col , op, value, orderItem  , orderOp, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Clears before refilling because the Add here has no ContainsKey guard; a duplicate id in
		/// the table throws ArgumentException partway through the loop.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal( "id"));
				int equipment_id = reader.GetInt32(reader.GetOrdinal( "equipment_id"));
				int lv = reader.GetInt32(reader.GetOrdinal( "lv"));
				int exp_cost = reader.GetInt32(reader.GetOrdinal( "exp_cost"));
				int exp_cost_add = reader.GetInt32(reader.GetOrdinal( "exp_cost_add"));
				
				equipment_lv_info.equipment_lv_info_data data = new equipment_lv_info.equipment_lv_info_data(id,equipment_id,lv,exp_cost,exp_cost_add);
				dataMap.Add (id, data);
            }
			DataBaseMgr.GetInstance().staticDBA.Close();
        }

		/// <summary>
		/// After clearing, rows are fetched again on demand by GetDataById or the queries.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}

	}
}
