/*
 * Loads rows of the effect_size table into effect_size_data objects and caches them in the static
 * dataMap by id. GetDataById reads one row on demand through AddData. The GetDataByQuery overloads
 * pass their arrays to staticDBA.SelectWhere and hand the reader to readData. LoadAllData clears
 * the map and copies the whole table into it. Each read path calls staticDBA.Close once its reader
 * has been drained.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Mono.Data.Sqlite;
using UnityEngine;

namespace Welvavex.Base.Db
{
		public class effect_size
		{
				public class effect_size_data
				{
						public int id;
						public string role_name;
						public string animation_clip_name;
						public string effect_name;
						public float home_size;
						public float battle_size;
				
				public effect_size_data ()
				{
						id = 0;
						role_name = null;
						animation_clip_name = null;
						effect_name = null;
						home_size = 0;
						battle_size = 0;

				}
				
				public effect_size_data (int id ,string role_name ,string animation_clip_name ,string effect_name , float home_size , float battle_size )
				{
						this.id = id;
						this.role_name = role_name;
						this.animation_clip_name = animation_clip_name;
						this.effect_name = effect_name;
						this.home_size = home_size;
						this.battle_size = battle_size;

				}
		}
		
		private const string tableName = "effect_size";

		/// <summary>
		/// Shared cache for every read path. Callers get the cached instances themselves, so
		/// changing a returned object's public fields changes what later lookups return.
		/// </summary>
		public static Dictionary<int,effect_size_data> dataMap = new Dictionary<int, effect_size_data> ();

		public static int GetDataCount ()
		{
				return DataBaseMgr.GetInstance ().staticDBA.GetRowCount (tableName);
		}
		
		public static int GetDataCount (string[] col,string[] op,string[] value)
		{
				return DataBaseMgr.GetInstance ().staticDBA.GetRowCount (tableName, col, op, value);
		}

		/// <summary>
		/// Reads the one row whose id equals idParm and adds it to dataMap; for example, 7 becomes
		/// the string "7" for an id = "7" condition. It returns false and leaves the map alone when
		/// no row comes back. Only GetDataById calls it, and only for ids not yet cached, so the
		/// Add below never meets an existing key.
		/// </summary>
		private static bool AddData (int idParm)
		{
				string id = Convert.ToString (idParm);
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
				
				if (!dbReader.Read()) {
						DataBaseMgr.GetInstance ().staticDBA.Close ();
						return false;
				}				
				int loadId = dbReader.GetInt32(dbReader.GetOrdinal("id"));
				string load_role_name = dbReader.GetString(dbReader.GetOrdinal("role_name"));
				string load_animation_clip_name = dbReader.GetString(dbReader.GetOrdinal("animation_clip_name"));
				string load_effect_name = dbReader.GetString(dbReader.GetOrdinal("effect_name"));
				float load_home_size = dbReader.GetFloat(dbReader.GetOrdinal("home_size"));
				float load_battle_size = dbReader.GetFloat(dbReader.GetOrdinal("battle_size"));

				effect_size_data data = new effect_size_data (loadId, load_role_name, load_animation_clip_name, load_effect_name, load_home_size, load_battle_size);				
				dataMap.Add (loadId, data);
				DataBaseMgr.GetInstance ().staticDBA.Close ();			
				return true;
		}

		/// <summary>
		/// A hit returns the stored object, and a miss calls AddData once. A missing id yields null
		/// and is not remembered, so each later lookup of that id queries the table again.
		/// </summary>
		public static effect_size_data GetDataById (int id)
		{
				if (!dataMap.ContainsKey (id)) {
						if (!AddData (id)) {
								return null;
						}										
				}
				
				return dataMap [id];
		}

		/// <summary>
		/// Drains the reader in row order into a new list and adds to dataMap only the ids it
		/// lacks. For a cached id 5, the list gets a fresh copy while dataMap[5] keeps the old
		/// object. Two rows with id 3 both reach the list, but only the first enters the map. An
		/// empty result gives an empty list.
		/// </summary>
		private static List<effect_size_data> readData (SqliteDataReader reader)
		{
				List<effect_size_data> dataList = new List<effect_size_data> ();	

				while (reader.Read()) {
						int loadId = reader.GetInt32(reader.GetOrdinal("id"));
						string load_role_name = reader.GetString(reader.GetOrdinal("role_name"));
						string load_animation_clip_name = reader.GetString(reader.GetOrdinal("animation_clip_name"));
						string load_effect_name = reader.GetString(reader.GetOrdinal("effect_name"));
						float load_home_size = reader.GetFloat(reader.GetOrdinal("home_size"));
						float load_battle_size = reader.GetFloat(reader.GetOrdinal("battle_size"));

						effect_size_data data = new effect_size_data (loadId, load_role_name, load_animation_clip_name, load_effect_name, load_home_size, load_battle_size);
													
						if (!dataMap.ContainsKey (loadId)) {
								dataMap.Add (loadId, data);
						}
				
						dataList.Add (data);
				}
				DataBaseMgr.GetInstance ().staticDBA.Close ();								
				return dataList;			
		}

		public static List<effect_size_data> GetDataByQuery (string[] col, string[] op, string[] value)
		{				
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, col, op, value);					
				return readData (dbReader);
		}

		public static List<effect_size_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{	
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);					
				return readData (dbReader);
		}

		public static List<effect_size_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count)
		{					
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, col, op, value, start, count);					
				return readData (dbReader);
		}

		public static List<effect_size_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{					
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);					
				return readData (dbReader);
		}

		/// <summary>
		/// Clears the cache first, so objects handed out earlier are no longer the cached ones.
		/// Plain Add throws on a repeated id, which stops the loop before Close and leaves the map
		/// partly filled.
		/// </summary>
		public static void LoadAllData ()
		{
				UnLoadAllData ();							
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.ReadFullTable (tableName);
						
				while (dbReader.Read()) {						
						int loadId = dbReader.GetInt32(dbReader.GetOrdinal("id"));
						string load_role_name = dbReader.GetString(dbReader.GetOrdinal("role_name"));
						string load_animation_clip_name = dbReader.GetString(dbReader.GetOrdinal("animation_clip_name"));
						string load_effect_name = dbReader.GetString(dbReader.GetOrdinal("effect_name"));
						float load_home_size = dbReader.GetFloat(dbReader.GetOrdinal("home_size"));
						float load_battle_size = dbReader.GetFloat(dbReader.GetOrdinal("battle_size"));

						effect_size_data data = new effect_size_data (loadId, load_role_name, load_animation_clip_name, load_effect_name, load_home_size, load_battle_size);
						dataMap.Add (loadId, data);
				}															
				DataBaseMgr.GetInstance ().staticDBA.Close ();									
		}

		/// <summary>
		/// Empties only the cache; later GetDataById calls refill it one row at a time.
		/// </summary>
		public static void UnLoadAllData ()
		{
				dataMap.Clear ();
		}
}
}
