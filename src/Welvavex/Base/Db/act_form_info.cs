/*
 * Loads rows of the act_form_info SQLite table into act_form_info_data objects and keeps them in a
 * static dictionary keyed by the id column. GetDataById fills that cache one row at a time through
 * AddData. The GetDataByQuery overloads pass filter, order and paging arrays to SelectWhere and
 * share readData, which also feeds the cache. LoadAllData replaces the whole cache with the full
 * table, and UnLoadAllData empties it. Each reading path calls staticDBA.Close once it has
 * finished with its reader.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

namespace Welvavex.Base.Db {
	public class act_form_info {
		/// <summary>
		/// One object per table row, with one field per column; the loaders fill it through the
		/// full constructor in the column order they read.
		/// </summary>
		public class act_form_info_data{	
			public int id;	
			public int level_id;	
			public int hero_id;	
			public float hero_pos_x;	
			public float hero_pos_y;	
			public float hero_pos_z;	
			public int army_id;	
			public int team_shape;	
			public int member_num;	
			public float pos_x;	
			public float pos_y;	
			public float pos_z;	
			public int team_type;	
			public int card_id;	
			public int suits;	
			public int num;	
			public int level;	
			public int quality;	
			public int grade;	
			public int star;	
			public int status;	
			public int wave;	
			public int show_type;	
			public int skill_order;
			/// <summary>
			/// Leaves every field at zero; none of the loaders below use it.
			/// </summary>
			public act_form_info_data() {}
			public act_form_info_data(int id, int level_id, int hero_id, float hero_pos_x, float hero_pos_y, float hero_pos_z, int army_id, int team_shape, int member_num, float pos_x, float pos_y, float pos_z, int team_type, int card_id, int suits, int num, int level, int quality, int grade, int star, int status, int wave, int show_type, int skill_order) {
				this.id = id;
				this.level_id = level_id;
				this.hero_id = hero_id;
				this.hero_pos_x = hero_pos_x;
				this.hero_pos_y = hero_pos_y;
				this.hero_pos_z = hero_pos_z;
				this.army_id = army_id;
				this.team_shape = team_shape;
				this.member_num = member_num;
				this.pos_x = pos_x;
				this.pos_y = pos_y;
				this.pos_z = pos_z;
				this.team_type = team_type;
				this.card_id = card_id;
				this.suits = suits;
				this.num = num;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.star = star;
				this.status = status;
				this.wave = wave;
				this.show_type = show_type;
				this.skill_order = skill_order;
			}
		}
	
		/// <summary>
		/// Table name passed to every count, select and full-table read in this class.
		/// </summary>
		private const string tableName = "act_form_info";
	
		/// <summary>
		/// Shared static cache keyed by the row's id column. GetDataById fills it one row at a
		/// time, readData adds only ids not yet present, and LoadAllData rebuilds it whole. It is
		/// public, so outside code can also change it.
		/// </summary>
		public static Dictionary<int, act_form_info.act_form_info_data> dataMap = new Dictionary<int, act_form_info.act_form_info_data>();
		
		/// <summary>
		/// Counts rows in the database table, not entries in dataMap.
		/// </summary>
		public static int GetDataCount () {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		/// <summary>
		/// Filtered row count. AddData's call to SelectWhere shows the argument pattern:
		/// one-element arrays {"id"}, {"="}, {"7"} express the condition id = 7.
		/// </summary>
		public static int GetDataCount (string[] col, string[] op, string[] value) {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// Queries for the row whose id equals idParm, caches it and returns true, or returns false
		/// when no row matches. Only the first returned row is read.
		/// </summary>
		private static bool AddData(int idParm)						
		{											
			// The id goes into the condition as text, because the query values are passed as a
			// string array.
			string idStr = Convert.ToString (idParm);
			
			string[] returnCol = new string[]{ "*" };				
			string[] queryCol = new string[] { "id" };						
			string[] queryOp = new string[] { "=" };						
			string[] queryValue = new string[] { idStr };					
			SqliteDataReader returnReader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, returnCol, queryCol, queryOp, queryValue);
			
			// No row matched: the connection is closed and nothing is cached, so a later
			// GetDataById for the same id queries the database again.
			if(!returnReader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			

			
			// Columns are fetched by name through GetOrdinal, so the column order in the table
			// does not matter.
			int id = returnReader.GetInt32(returnReader.GetOrdinal("id"));
			int level_id = returnReader.GetInt32(returnReader.GetOrdinal("level_id"));
			int hero_id = returnReader.GetInt32(returnReader.GetOrdinal("hero_id"));
			float hero_pos_x = returnReader.GetFloat(returnReader.GetOrdinal("hero_pos_x"));
			float hero_pos_y = returnReader.GetFloat(returnReader.GetOrdinal("hero_pos_y"));
			float hero_pos_z = returnReader.GetFloat(returnReader.GetOrdinal("hero_pos_z"));
			int army_id = returnReader.GetInt32(returnReader.GetOrdinal("army_id"));
			int team_shape = returnReader.GetInt32(returnReader.GetOrdinal("team_shape"));
			int member_num = returnReader.GetInt32(returnReader.GetOrdinal("member_num"));
			float pos_x = returnReader.GetFloat(returnReader.GetOrdinal("pos_x"));
			float pos_y = returnReader.GetFloat(returnReader.GetOrdinal("pos_y"));
			float pos_z = returnReader.GetFloat(returnReader.GetOrdinal("pos_z"));
			int team_type = returnReader.GetInt32(returnReader.GetOrdinal("team_type"));
			int card_id = returnReader.GetInt32(returnReader.GetOrdinal("card_id"));
			int suits = returnReader.GetInt32(returnReader.GetOrdinal("suits"));
			int num = returnReader.GetInt32(returnReader.GetOrdinal("num"));
			int level = returnReader.GetInt32(returnReader.GetOrdinal("level"));
			int quality = returnReader.GetInt32(returnReader.GetOrdinal("quality"));
			int grade = returnReader.GetInt32(returnReader.GetOrdinal("grade"));
			int star = returnReader.GetInt32(returnReader.GetOrdinal("star"));
			int status = returnReader.GetInt32(returnReader.GetOrdinal("status"));
			int wave = returnReader.GetInt32(returnReader.GetOrdinal("wave"));
			int show_type = returnReader.GetInt32(returnReader.GetOrdinal("show_type"));
			int skill_order = returnReader.GetInt32(returnReader.GetOrdinal("skill_order"));
			
			act_form_info_data data = new act_form_info_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order); 
			// Dictionary.Add throws if the key already exists. This path relies on GetDataById
			// having checked ContainsKey for the requested id first, and the key used is the row's
			// id column.
			dataMap.Add(id, data);			
			
			DataBaseMgr.GetInstance().staticDBA.Close();			
			return true;
		}		
		
		/// <summary>									
		/// Gets the data by identifier.				
		/// </summary>									
		/// <returns>The data by identifier.</returns>	
		/// <param name="id">Identifier.</param>		

		public static act_form_info.act_form_info_data GetDataById (int id) {		
			// On a hit the database is skipped. For example, the first call with id 5 runs AddData
			// and caches the row, and a second call returns that same instance.
			if(!dataMap.ContainsKey(id))								
			{															
				if(!AddData(id))										
				{														
					// Returns null when the table has no row with this id.
					return null;										
				}														
			}															
			
			return dataMap[id];											
		}


		/// <summary>
		/// Walks every row of the reader and builds one object per row. Each object is cached only
		/// if its id is absent and is always added to the returned list, in reader order. If an id
		/// was already cached, the list holds a new instance and the cache keeps the older one.
		/// </summary>
		private static List<act_form_info.act_form_info_data> readData(SqliteDataReader reader) {		
			List<act_form_info.act_form_info_data> returnList = new List<act_form_info.act_form_info_data>();			
			while(reader.Read())
			{									
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int level_id = reader.GetInt32(reader.GetOrdinal("level_id"));
				int hero_id = reader.GetInt32(reader.GetOrdinal("hero_id"));
				float hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
				float hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
				float hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
				int army_id = reader.GetInt32(reader.GetOrdinal("army_id"));
				int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
				int member_num = reader.GetInt32(reader.GetOrdinal("member_num"));
				float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
				float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
				float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));
				int team_type = reader.GetInt32(reader.GetOrdinal("team_type"));
				int card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
				int suits = reader.GetInt32(reader.GetOrdinal("suits"));
				int num = reader.GetInt32(reader.GetOrdinal("num"));
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int quality = reader.GetInt32(reader.GetOrdinal("quality"));
				int grade = reader.GetInt32(reader.GetOrdinal("grade"));
				int star = reader.GetInt32(reader.GetOrdinal("star"));
				int status = reader.GetInt32(reader.GetOrdinal("status"));
				int wave = reader.GetInt32(reader.GetOrdinal("wave"));
				int show_type = reader.GetInt32(reader.GetOrdinal("show_type"));
				int skill_order = reader.GetInt32(reader.GetOrdinal("skill_order"));
				

				
				act_form_info_data data = new act_form_info_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order);							
				// Keeps any existing cached entry, so a repeated id within one result also caches
				// only its first row.
				if(!dataMap.ContainsKey(id))
				{												
					dataMap.Add(id, data);
				}												
				
				returnList.Add(data);							
			}									
			// Closes after the loop; a query with no matching rows returns an empty list.
			DataBaseMgr.GetInstance().staticDBA.Close();			
			return returnList;									
		}									
		

		/// <summary>
		/// Selects all columns with the given conditions; the overloads below differ only in the
		/// extra order and paging arguments passed to SelectWhere.
		/// </summary>
		public static List<act_form_info.act_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value)	
		{															
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);		
			return readData(reader);								
		}															

		/// <summary>
		/// orderItem and orderOp are passed straight to SelectWhere together with the conditions.
		/// </summary>
		public static List<act_form_info.act_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)	
		{																														
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);		
			return readData(reader);																															
		}																														
		/// <summary>
		/// start and count are passed to SelectWhere for paging.
		/// </summary>
		public static List<act_form_info.act_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)	
		{																			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);		
			return readData(reader);												
		}																			
		public static List<act_form_info.act_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)	
		{																																				 
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);		
			return readData(reader);																												
		}
		/// <summary>
		/// Clears the cache first, so a reload drops entries from earlier lookups. Because it uses
		/// Add, a repeated id in the table throws and leaves the map only partly filled.
		/// </summary>
		public static void LoadAllData() {										
			UnLoadAllData();													
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);	
			while(reader.Read())
			{									
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int level_id = reader.GetInt32(reader.GetOrdinal("level_id"));
				int hero_id = reader.GetInt32(reader.GetOrdinal("hero_id"));
				float hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
				float hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
				float hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
				int army_id = reader.GetInt32(reader.GetOrdinal("army_id"));
				int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
				int member_num = reader.GetInt32(reader.GetOrdinal("member_num"));
				float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
				float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
				float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));
				int team_type = reader.GetInt32(reader.GetOrdinal("team_type"));
				int card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
				int suits = reader.GetInt32(reader.GetOrdinal("suits"));
				int num = reader.GetInt32(reader.GetOrdinal("num"));
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int quality = reader.GetInt32(reader.GetOrdinal("quality"));
				int grade = reader.GetInt32(reader.GetOrdinal("grade"));
				int star = reader.GetInt32(reader.GetOrdinal("star"));
				int status = reader.GetInt32(reader.GetOrdinal("status"));
				int wave = reader.GetInt32(reader.GetOrdinal("wave"));
				int show_type = reader.GetInt32(reader.GetOrdinal("show_type"));
				int skill_order = reader.GetInt32(reader.GetOrdinal("skill_order"));
				act_form_info_data data = new act_form_info_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order);							
				dataMap.Add(id, data);							
			}									
			DataBaseMgr.GetInstance().staticDBA.Close();							
		}										
		
		/// <summary>
		/// After this, GetDataById reads from the database again.
		/// </summary>
		public static void UnLoadAllData() {		
			dataMap.Clear();					
		}										
	
	}
}
