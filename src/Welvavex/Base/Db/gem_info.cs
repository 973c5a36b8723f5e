/*
 * Reads rows of the gem_info SQLite table into gem_info_data objects, cached in a static
 * dictionary keyed by the id column. GetDataById loads one row on demand through AddData. The
 * GetDataByQuery overloads forward conditions, ordering and paging to SelectWhere and share
 * readData. LoadAllData replaces the cache with the whole table, and UnLoadAllData empties it.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace Welvavex.Base.Db {
	public class gem_info {
		/// <summary>
		/// Holds one gem_info row; the seven fields match the seven columns read by name below.
		/// </summary>
		public class gem_info_data{	
			public int id;	
			public int suits;	
			public int value;	
			public int atk_enhance;	
			public int def_enhance;	
			public int hp_enhance;	
			public int skill_enhance;
			/// <summary>
			/// Leaves every field at zero; the loaders use the seven-argument constructor.
			/// </summary>
			public gem_info_data() {}
			public gem_info_data(int id, int suits, int value, int atk_enhance, int def_enhance, int hp_enhance, int skill_enhance) {
				this.id = id;
				this.suits = suits;
				this.value = value;
				this.atk_enhance = atk_enhance;
				this.def_enhance = def_enhance;
				this.hp_enhance = hp_enhance;
				this.skill_enhance = skill_enhance;
			}
		}
	
		private const string tableName = "gem_info";
	
		/// <summary>
		/// Static, public cache shared by every method here, keyed by the row's id column rather
		/// than the requested id.
		/// </summary>
		public static Dictionary<int, gem_info.gem_info_data> dataMap = new Dictionary<int, gem_info.gem_info_data>();
		
		/// <summary>
		/// Counts rows in the table, not cached entries.
		/// </summary>
		public static int GetDataCount () {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		public static int GetDataCount (string[] col, string[] op, string[] value) {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// Fetches the row matching idParm as a one-element id = value condition. It caches the row
		/// and returns true, or returns false without caching when nothing matches.
		/// </summary>
		private static bool AddData(int idParm)						
		{											
			string idStr = Convert.ToString (idParm);
			
			string[] returnCol = new string[]{ "*" };				
			string[] queryCol = new string[] { "id" };						
			string[] queryOp = new string[] { "=" };						
			string[] queryValue = new string[] { idStr };					
			SqliteDataReader returnReader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, returnCol, queryCol, queryOp, queryValue);
			
			// On no match the connection is still closed before returning, so a later lookup for
			// the same id queries again.
			if(!returnReader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			

			
			int id = returnReader.GetInt32(returnReader.GetOrdinal("id"));
			int suits = returnReader.GetInt32(returnReader.GetOrdinal("suits"));
			int value = returnReader.GetInt32(returnReader.GetOrdinal("value"));
			int atk_enhance = returnReader.GetInt32(returnReader.GetOrdinal("atk_enhance"));
			int def_enhance = returnReader.GetInt32(returnReader.GetOrdinal("def_enhance"));
			int hp_enhance = returnReader.GetInt32(returnReader.GetOrdinal("hp_enhance"));
			int skill_enhance = returnReader.GetInt32(returnReader.GetOrdinal("skill_enhance"));
			
			gem_info_data data = new gem_info_data(id, suits, value, atk_enhance, def_enhance, hp_enhance, skill_enhance); 
			// Add throws on an existing key; GetDataById checks ContainsKey before calling this.
			dataMap.Add(id, data);			
			
			DataBaseMgr.GetInstance().staticDBA.Close();			
			return true;
		}		
		
		/// <summary>									
		/// Gets the data by identifier.				
		/// </summary>									
		/// <returns>The data by identifier.</returns>	
		/// <param name="id">Identifier.</param>		

		public static gem_info.gem_info_data GetDataById (int id) {		
			// A cached id is returned without touching the database; a missing row makes this
			// return null.
			if(!dataMap.ContainsKey(id))								
			{															
				if(!AddData(id))										
				{														
					return null;										
				}														
			}															
			
			return dataMap[id];											
		}


		/// <summary>
		/// Builds one object per row and caches only ids not already present. It returns every
		/// built object, so the list may hold different instances from the cache for ids loaded
		/// earlier.
		/// </summary>
		private static List<gem_info.gem_info_data> readData(SqliteDataReader reader) {		
			List<gem_info.gem_info_data> returnList = new List<gem_info.gem_info_data>();			
			while(reader.Read())
			{									
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int suits = reader.GetInt32(reader.GetOrdinal("suits"));
				int value = reader.GetInt32(reader.GetOrdinal("value"));
				int atk_enhance = reader.GetInt32(reader.GetOrdinal("atk_enhance"));
				int def_enhance = reader.GetInt32(reader.GetOrdinal("def_enhance"));
				int hp_enhance = reader.GetInt32(reader.GetOrdinal("hp_enhance"));
				int skill_enhance = reader.GetInt32(reader.GetOrdinal("skill_enhance"));
				

				
				gem_info_data data = new gem_info_data(id, suits, value, atk_enhance, def_enhance, hp_enhance, skill_enhance);							
				if(!dataMap.ContainsKey(id))
				{												
					dataMap.Add(id, data);
				}												
				
				returnList.Add(data);							
			}									
			// Closed after reading every row; no matches yields an empty list.
			DataBaseMgr.GetInstance().staticDBA.Close();			
			return returnList;									
		}									
		

		/// <summary>
		/// Every overload selects all columns and goes through readData, so query results also fill
		/// the cache.
		/// </summary>
		public static List<gem_info.gem_info_data> GetDataByQuery(string[] col, string[] op, string[] value)	
		{															
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);		
			return readData(reader);								
		}															

		public static List<gem_info.gem_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)	
		{																														
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);		
			return readData(reader);																															
		}																														
		public static List<gem_info.gem_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)	
		{																			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);		
			return readData(reader);												
		}																			
		public static List<gem_info.gem_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)	
		{																																				 
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);		
			return readData(reader);																												
		}
		/// <summary>
		/// Clears the cache first. Because it uses Add, a table with a repeated id throws partway
		/// through.
		/// </summary>
		public static void LoadAllData() {										
			UnLoadAllData();													
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);	
			while(reader.Read())
			{									
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int suits = reader.GetInt32(reader.GetOrdinal("suits"));
				int value = reader.GetInt32(reader.GetOrdinal("value"));
				int atk_enhance = reader.GetInt32(reader.GetOrdinal("atk_enhance"));
				int def_enhance = reader.GetInt32(reader.GetOrdinal("def_enhance"));
				int hp_enhance = reader.GetInt32(reader.GetOrdinal("hp_enhance"));
				int skill_enhance = reader.GetInt32(reader.GetOrdinal("skill_enhance"));
				gem_info_data data = new gem_info_data(id, suits, value, atk_enhance, def_enhance, hp_enhance, skill_enhance);							
				dataMap.Add(id, data);							
			}									
			DataBaseMgr.GetInstance().staticDBA.Close();							
		}										
		
		/// <summary>
		/// Empties the cache; later lookups go back to the database.
		/// </summary>
		public static void UnLoadAllData() {		
			dataMap.Clear();					
		}										
	
	}
}
