/*
 * Reads the guard_tower_item_info table into guard_tower_item_info_data objects and keeps them in
 * the static dataMap keyed by id. Single lookups go through GetDataById, which queries via AddData
 * only when the id is not cached. Filtered lookups go through the GetDataByQuery overloads, whose
 * reader readData turns into a list while caching new ids. LoadAllData replaces the whole cache
 * with the full table, and UnLoadAllData empties it. Each reading path closes staticDBA after
 * consuming its reader, and the GetDataCount overloads return counts without using the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class guard_tower_item_info
    {
		private const string tableName = "guard_tower_item_info";
		
		//defined begin
		public class guard_tower_item_info_data
		{
			/// <summary>
			/// One field per column; name and explain are ints, and icon is the only string. The
			/// eight-argument constructor and all three readers use this same order.
			/// </summary>
			public int id;
			public int trader_id;
			public int name;
			public int explain;
			public string icon;
			public int hp_restore_tower;
			public int ph_atk_hero;
			public int hp_restore_army;

			/// <summary>
			/// Leaves the int fields at 0 and icon null.
			/// </summary>
			public guard_tower_item_info_data ()
			{
			}

			public guard_tower_item_info_data (int id,int trader_id,int name,int explain,string icon,int hp_restore_tower,int ph_atk_hero,int hp_restore_army)
			{
				this.id = id;
				this.trader_id = trader_id;
				this.name = name;
				this.explain = explain;
				this.icon = icon;
				this.hp_restore_tower = hp_restore_tower;
				this.ph_atk_hero = ph_atk_hero;
				this.hp_restore_army = hp_restore_army;
			}
		}
		//defined end
 
		public static Dictionary<int,guard_tower_item_info.guard_tower_item_info_data> dataMap = new Dictionary<int,guard_tower_item_info.guard_tower_item_info_data>();

		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		public static int GetDataCount( string [] col, string [] op,string [] value )
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op , value);
		}
		
		/// <summary>
		/// Used only by GetDataById after a cache miss, so dataMap.Add below never sees a key it
		/// already holds. Returns false, caching nothing, when no row has that id.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// idParm is matched as text, e.g. 12 becomes "12", against column id with the "="
			// operator.
			string id = Convert.ToString ( idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"},new string[]{"="}, new string[]{id});		
			
			if (!reader.Read())
			{
				// Closes on the miss path as well, so each return leaves the connection closed.
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// Named id1 because id is already the string parameter; it still reads column id.
			int id1 = reader.GetInt32(reader.GetOrdinal( "id"));
			int trader_id = reader.GetInt32(reader.GetOrdinal( "trader_id"));
			int name = reader.GetInt32(reader.GetOrdinal( "name"));
			int explain = reader.GetInt32(reader.GetOrdinal( "explain"));
			string icon = reader.GetString(reader.GetOrdinal( "icon"));
			int hp_restore_tower = reader.GetInt32(reader.GetOrdinal( "hp_restore_tower"));
			int ph_atk_hero = reader.GetInt32(reader.GetOrdinal( "ph_atk_hero"));
			int hp_restore_army = reader.GetInt32(reader.GetOrdinal( "hp_restore_army"));
				
			guard_tower_item_info.guard_tower_item_info_data data = new guard_tower_item_info.guard_tower_item_info_data(id1,trader_id,name,explain,icon,hp_restore_tower,ph_atk_hero,hp_restore_army);
			
			dataMap.Add (id1, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}

		/// <summary>
		/// Returns the cached object when present. Otherwise it returns whatever AddData cached, or
		/// null when the table lacks the id; a null result is not remembered, so the next call
		/// queries again.
		/// </summary>
		public static guard_tower_item_info.guard_tower_item_info_data GetDataById(int id)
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
		/// Collects every row the reader yields, closes the connection afterwards, and returns an
		/// empty list for no matches. Newly seen ids are cached; for ids already cached, the list
		/// gets a fresh object while dataMap keeps the old one.
		/// </summary>
		private static List<guard_tower_item_info.guard_tower_item_info_data> readData(SqliteDataReader reader)
		{
			List<guard_tower_item_info.guard_tower_item_info_data> ret = new List<guard_tower_item_info.guard_tower_item_info_data>();

			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal( "id"));
				int trader_id = reader.GetInt32(reader.GetOrdinal( "trader_id"));
				int name = reader.GetInt32(reader.GetOrdinal( "name"));
				int explain = reader.GetInt32(reader.GetOrdinal( "explain"));
				string icon = reader.GetString(reader.GetOrdinal( "icon"));
				int hp_restore_tower = reader.GetInt32(reader.GetOrdinal( "hp_restore_tower"));
				int ph_atk_hero = reader.GetInt32(reader.GetOrdinal( "ph_atk_hero"));
				int hp_restore_army = reader.GetInt32(reader.GetOrdinal( "hp_restore_army"));
				
				guard_tower_item_info.guard_tower_item_info_data data = new guard_tower_item_info.guard_tower_item_info_data(id,trader_id,name,explain,icon,hp_restore_tower,ph_atk_hero,hp_restore_army);
				// The guard lets results repeat a cached id, or contain one id twice, without Add
				// throwing.
				if (!dataMap.ContainsKey (id)) {
					dataMap.Add (id, data);			
				}
				ret.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return ret;
		}

		/// <summary>
		/// All four GetDataByQuery overloads select every column and differ only in whether
		/// ordering arrays and start/count are passed on to SelectWhere.
		/// </summary>
		public static List<guard_tower_item_info.guard_tower_item_info_data> GetDataByQuery(string [] col, string [] op,string [] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col ,op , value);
			return readData(reader);
		}

		public static List<guard_tower_item_info.guard_tower_item_info_data> GetDataByQuery(string [] col, string [] op,string [] value,string [] orderItem,string [] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col , op, value,orderItem,orderOp);
			return readData(reader);
		}

		public static List<guard_tower_item_info.guard_tower_item_info_data> GetDataByQuery(string [] col, string [] op,string [] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col ,op , value, start, count);
			return readData(reader);
		}

		public static List<guard_tower_item_info.guard_tower_item_info_data> GetDataByQuery(string [] col, string [] op,string [] value,string [] orderItem,string [] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col , op, value, orderItem  , orderOp, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Clears first because the unguarded Add throws ArgumentException for any id already
		/// present, whether cached earlier or repeated in the table.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal( "id"));
				int trader_id = reader.GetInt32(reader.GetOrdinal( "trader_id"));
				int name = reader.GetInt32(reader.GetOrdinal( "name"));
				int explain = reader.GetInt32(reader.GetOrdinal( "explain"));
				string icon = reader.GetString(reader.GetOrdinal( "icon"));
				int hp_restore_tower = reader.GetInt32(reader.GetOrdinal( "hp_restore_tower"));
				int ph_atk_hero = reader.GetInt32(reader.GetOrdinal( "ph_atk_hero"));
				int hp_restore_army = reader.GetInt32(reader.GetOrdinal( "hp_restore_army"));
				
				guard_tower_item_info.guard_tower_item_info_data data = new guard_tower_item_info.guard_tower_item_info_data(id,trader_id,name,explain,icon,hp_restore_tower,ph_atk_hero,hp_restore_army);
				dataMap.Add (id, data);
            }
			DataBaseMgr.GetInstance().staticDBA.Close();
        }

		/// <summary>
		/// Later reads repopulate the cache on demand.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}

	}
}
