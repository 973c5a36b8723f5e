/*
 * Keeps an in-memory cache of pvp_building_list rows, keyed by id, in front of the shared
 * dynamicDBA connection from DataBaseMgr. The cache fills lazily through GetDataById and AddData,
 * all at once through LoadAllData, or from query results in readData, and SaveData and SaveAllData
 * copy cached objects back with an update keyed on id. Inserts, deletes and clears change the
 * table and the cache together. Apart from GetDataCount, each table operation ends with
 * dynamicDBA.Close().
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using System;

namespace Welvavex.Base.Db
{    
	public class pvp_building_list
	{
		private const string tableName = "pvp_building_list";
       
		/// <summary>
		/// All members are static, so instances of this class carry no state.
		/// </summary>
		public pvp_building_list (){}
		/// <summary>
		/// Shared cache from id to row object. Callers receive these same references, so edits to
		/// them are what SaveData writes.
		/// </summary>
		public static Dictionary<int , pvp_building_list_data> dataMap = new Dictionary<int , pvp_building_list_data>();

		public static int GetDataCount()
		{
			// Counts rows in the table, not entries in dataMap, and does not call Close.
			return DataBaseMgr.GetInstance ().dynamicDBA.GetRowCount (tableName);
		}

		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// Loads the row whose id equals idParm into dataMap and returns true, or returns false
		/// when no row matches. dataMap.Add throws on an existing key, so callers check the cache
		/// first.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string idStr  = Convert.ToString(idParm);		
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{ "id" },new string[]{ "=" }, new string[]{ idStr } );
			// This early return calls Close() first, so the reader is closed after a
			// miss.
			if (! reader.Read ()) {
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}

			// All seven columns are read as ints by name, so each must exist and hold an integer.
			int _id = reader.GetInt32 (reader.GetOrdinal ("id"));
			int _kind = reader.GetInt32 (reader.GetOrdinal ("kind"));
			int _level = reader.GetInt32 (reader.GetOrdinal ("level"));
			int _attack = reader.GetInt32 (reader.GetOrdinal ("attack"));
			int _health = reader.GetInt32 (reader.GetOrdinal ("health"));
			int _defense = reader.GetInt32 (reader.GetOrdinal ("defense"));
			int _force = reader.GetInt32 (reader.GetOrdinal ("force"));
			 
			pvp_building_list_data temp = new pvp_building_list_data (
                                               _id,
                                               _kind,
                                               _level,
                                               _attack,
                                               _health,
                                               _defense,
                                               _force                                                                                                 );
						
			// Only the first matching row is cached.
			dataMap.Add (_id, temp);

			DataBaseMgr.GetInstance().dynamicDBA.Close();

			return true;
		}

		/// <summary>
		/// 读取成功则返回pvp_building_list_data(引用) 失败则返回null
		/// </summary>
		public static pvp_building_list_data GetDataById(int id)
		{
			 // AddData runs only on a cache miss. An id with no row is never cached, so repeated
			 // lookups for it query the table each time.
			 if( (!dataMap.ContainsKey (id)) && (! AddData (id)))
				{
					return null;
				}

			 return dataMap[id];
		}

		/// <summary>
		/// Each returned entry that is already cached keeps its cached instance in dataMap. The
		/// list holds that cached instance too, so the list entry and the cached entry are the
		/// same object for each id.
		/// </summary>
		private static List<pvp_building_list_data> readData(SqliteDataReader reader)
		{
			 List<pvp_building_list_data> retList = new List<pvp_building_list_data >();

			while (reader.Read ()) {
				int _id = reader.GetInt32 (reader.GetOrdinal ("id"));
				int _kind = reader.GetInt32 (reader.GetOrdinal ("kind"));
				int _level = reader.GetInt32 (reader.GetOrdinal ("level"));
				int _attack = reader.GetInt32 (reader.GetOrdinal ("attack"));
				int _health = reader.GetInt32 (reader.GetOrdinal ("health"));
				int _defense = reader.GetInt32 (reader.GetOrdinal ("defense"));
				int _force = reader.GetInt32 (reader.GetOrdinal ("force"));
				 
				  pvp_building_list_data temp = new pvp_building_list_data (
                                                    _id,
                                                    _kind,
                                                    _level,
                                                    _attack,
                                                    _health,
                                                    _defense,
                                                    _force                                                                                                    );

				// Checking first keeps Add from throwing for ids that are already cached or
				// repeated within this result.
				if (!dataMap.ContainsKey (_id)) {
					dataMap.Add (_id, temp);
				}
				retList.Add (dataMap [_id]);
			}

			DataBaseMgr.GetInstance ().dynamicDBA.Close ();
			return retList;
		}

		public static List<pvp_building_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// col, op and value are parallel condition arrays, in the same form AddData uses:
			// {"id"}, {"="}, {idStr}.
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col,op, value);
			return readData (reader);
		}
			
		public static List<pvp_building_list_data> GetDataByQuery(string[] col, string[] op, string[] value , string[] orderItem , string[] orderOp )
		{
			// Adds ordering by passing orderItem and orderOp through to SelectWhere.
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData (reader);
		}

		public static List<pvp_building_list_data> GetDataByQuery(string[] col, string[] op, string[] value , int start , int count)
		{
			// Passes the start and count window through to SelectWhere unchanged.
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData (reader);
		}

		public static List<pvp_building_list_data> GetDataByQuery(string[] col, string[] op, string[] value , string[] orderItem , string[] orderOp , int start , int count)
		{
			// Combines ordering and the start and count window in a single SelectWhere call.
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData (reader);
		}


		/// <summary>
		/// Rebuilds the cache from the whole table. Clearing first keeps Add from meeting old keys,
		/// but a repeated id within the table makes Add throw ArgumentException.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData (); 
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			 
			while(reader.Read())
			{
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _kind = reader.GetInt32(reader.GetOrdinal("kind"));
				int _level = reader.GetInt32(reader.GetOrdinal("level"));
				int _attack = reader.GetInt32(reader.GetOrdinal("attack"));
				int _health = reader.GetInt32(reader.GetOrdinal("health"));
				int _defense = reader.GetInt32(reader.GetOrdinal("defense"));
				int _force = reader.GetInt32(reader.GetOrdinal("force"));
								 
				pvp_building_list_data temp = new pvp_building_list_data (
                                              _id,
                                              _kind,
                                              _level,
                                              _attack,
                                              _health,
                                              _defense,
                                              _force                                             );
								
				dataMap.Add(_id,temp);
			}

			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}  	
              
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}

		/// <summary>
		/// On a cache miss, inserts a row with only id set and reads it back with AddData. On a
		/// hit, it returns the cached object without writing. If the read-back finds no row,
		/// dataMap[idParm] throws KeyNotFoundException.
		/// </summary>
		public static pvp_building_list_data InsertData(int idParm)
		{
			if (! (dataMap.ContainsKey (idParm))) {
				string idStr = Convert.ToString(idParm);
				DataBaseMgr.GetInstance ().dynamicDBA.InsertIntoSpecific (tableName, new string[]{ "id" },new string[]{ idStr });
				AddData (idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();

			return dataMap [idParm];
		}

		/// <summary>
		/// Removes the row only when idParm is cached, so an uncached id leaves the table
		/// unchanged.
		/// </summary>
		public static void DeleteData(int idParm)
		{
			if (dataMap.ContainsKey (idParm)) {
				string idStr = Convert.ToString(idParm);
				DataBaseMgr.GetInstance ().dynamicDBA.Delete (tableName, new string[]{"id"}, new string[]{idStr});
				dataMap.Remove (idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Copies the cached object's seven fields onto the row keyed by id. If no row exists,
		/// GetDataById returns null and the read of data.id throws NullReferenceException.
		/// </summary>
		public static void SaveData(int id)
		{
             pvp_building_list_data data = GetDataById(id);
			// idString selects the row, while idStr writes data.id. An id changed in memory
			// therefore rewrites the row's id while dataMap keeps the old key.
			string idString = Convert.ToString (id);
			string idStr = Convert.ToString(data.id) ;
			string kindStr = Convert.ToString(data.kind) ;
			string levelStr = Convert.ToString(data.level) ;
			string attackStr = Convert.ToString(data.attack) ;
			string healthStr = Convert.ToString(data.health) ;
			string defenseStr = Convert.ToString(data.defense) ;
			string forceStr = Convert.ToString(data.force) ;
 
			// Names and values pair by position across the two arrays, seven entries each.
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id", "kind", "level", "attack", "health", "defense", "force"},
																			new string[]{idStr, kindStr, levelStr, attackStr, healthStr, defenseStr, forceStr}, "id", idString);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Empties the table and the cache together. Objects handed out earlier no longer match any
		/// row.
		/// </summary>
		public static void ClearData()
		{
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
			dataMap.Clear();
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Each key is already cached, so GetDataById inside SaveData never adds to dataMap during
		/// the enumeration.
		/// </summary>
		public static void SaveAllData()
		{
			foreach (KeyValuePair<int, pvp_building_list_data> pair in dataMap) {
				SaveData (pair.Key);
			}
		}

		/// <summary>
		/// Holds one row as public int fields named after the columns. The parameterless
		/// constructor leaves all of them at 0.
		/// </summary>
		public class pvp_building_list_data
		{
			public int id;
			public int kind;
			public int level;
			public int attack;
			public int health;
			public int defense;
			public int force;
 
			public pvp_building_list_data(){}
			public pvp_building_list_data(int id, int kind, int level, int attack, int health, int defense, int force)
			{
				this.id = id;
				this.kind = kind;
				this.level = level;
				this.attack = attack;
				this.health = health;
				this.defense = defense;
				this.force = force;
			}
		} 
	}
}
