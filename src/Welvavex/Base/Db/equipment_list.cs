/*
 * Caches rows of the equipment_list table in the static dataMap, keyed by id, and mirrors every
 * change to the SQLite table through the shared dynamicDBA accessor. Each row has fourteen
 * columns: six integer stats plus id and level, read with GetInt32, and six enhance values read
 * with GetFloat. AddData, readData and LoadAllData each build an equipment_list_data from the
 * reader, and SaveData turns the object back into strings for UpdateInto. Lookups fill the cache
 * lazily through GetDataById, bulk reads fill it through the query methods or LoadAllData, and the
 * methods that select, insert, update or delete rows end by calling dynamicDBA.Close.
 */
using System;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class equipment_list
	{
		private const string tableName = "equipment_list";
		
		public equipment_list() 
		{
		}
		
		// dictionary of all loaded data 
		static public Dictionary<int , equipment_list_data> dataMap = new Dictionary<int , equipment_list_data>();
		
		
		/// <summary>
		/// Counts rows in the table, independent of how many rows dataMap holds.
		/// </summary>
		static public int GetDataCount()
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
		}
		
		/// <summary>
		/// col, op and value are parallel arrays that describe the filter; AddData passes {"id"},
		/// {"="}, {"7"} to select id 7.
		/// </summary>
		static public int GetDataCount(string[] col , string[] op , string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName ,col, op, value);
		}
		
		// add one data from DB to game, called by GetData
		static private bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);		
			// Selects all columns for one id, so GetOrdinal below can find every named column
			// whatever their order in the table.
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , new string[]{"id"},new string[]{"="},new string[]{id} ); 
					
			// With no matching row this closes the connection and returns false.
			if (!reader.Read())
			{	
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}
			
			// Columns are fetched by name through GetOrdinal, so adding or reordering table
			// columns does not shift these reads, but renaming one does change which column is
			// read.
			int outId  = reader.GetInt32(reader.GetOrdinal("id"));
			int outTeam_index  = reader.GetInt32(reader.GetOrdinal("team_index"));
			int outPh_atk  = reader.GetInt32(reader.GetOrdinal("ph_atk"));
			int outMg_atk  = reader.GetInt32(reader.GetOrdinal("mg_atk"));
			int outPh_def  = reader.GetInt32(reader.GetOrdinal("ph_def"));
			int outMg_def  = reader.GetInt32(reader.GetOrdinal("mg_def"));
			int outHp  = reader.GetInt32(reader.GetOrdinal("hp"));
			float outPh_atk_enhance  = reader.GetFloat(reader.GetOrdinal("ph_atk_enhance"));
			float outMg_atk_enhance  = reader.GetFloat(reader.GetOrdinal("mg_atk_enhance"));
			float outPh_def_enhance  = reader.GetFloat(reader.GetOrdinal("ph_def_enhance"));
			float outMg_def_enhance  = reader.GetFloat(reader.GetOrdinal("mg_def_enhance"));
			float outHp_enhance  = reader.GetFloat(reader.GetOrdinal("hp_enhance"));
			float outSkill_enhance  = reader.GetFloat(reader.GetOrdinal("skill_enhance"));
			int outLevel  = reader.GetInt32(reader.GetOrdinal("level"));
			
			// The constructor arguments are positional, so their order must match the parameter
			// list of equipment_list_data exactly; swapping two ints or two floats compiles
			// without error but stores the values in the wrong fields.
			equipment_list_data newData = new equipment_list_data(outId,outTeam_index,outPh_atk,outMg_atk,outPh_def,outMg_def,outHp,outPh_atk_enhance,outMg_atk_enhance,outPh_def_enhance,outMg_def_enhance,outHp_enhance,outSkill_enhance,outLevel);
			// Reached only for ids that are not yet cached, since GetDataById and InsertData both
			// check ContainsKey first, and Add would throw on a duplicate key.
			dataMap.Add(outId,newData);
						
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}
		
		static public equipment_list_data GetDataById(int id)
		{
			// A cache hit skips the database entirely and returns the same object each time, so
			// edits made by one caller are seen by every other caller.
			if (!dataMap.ContainsKey(id))
			{
				// No matching row gives null and leaves dataMap unchanged.
				if (!AddData(id))
					return null;
			}
			return dataMap[id] ;
		}
		
		/// <summary>
		/// Shared by all four GetDataByQuery overloads, which differ only in the ordering and
		/// paging arguments they pass to SelectWhere.
		/// </summary>
		static private List<equipment_list_data> readData(SqliteDataReader reader)
		{
			List<equipment_list_data> dataList = new List<equipment_list_data>();
			
			while (reader.Read())
			{	
				int id  = reader.GetInt32(reader.GetOrdinal("id"));
				int team_index  = reader.GetInt32(reader.GetOrdinal("team_index"));
				int ph_atk  = reader.GetInt32(reader.GetOrdinal("ph_atk"));
				int mg_atk  = reader.GetInt32(reader.GetOrdinal("mg_atk"));
				int ph_def  = reader.GetInt32(reader.GetOrdinal("ph_def"));
				int mg_def  = reader.GetInt32(reader.GetOrdinal("mg_def"));
				int hp  = reader.GetInt32(reader.GetOrdinal("hp"));
				float ph_atk_enhance  = reader.GetFloat(reader.GetOrdinal("ph_atk_enhance"));
				float mg_atk_enhance  = reader.GetFloat(reader.GetOrdinal("mg_atk_enhance"));
				float ph_def_enhance  = reader.GetFloat(reader.GetOrdinal("ph_def_enhance"));
				float mg_def_enhance  = reader.GetFloat(reader.GetOrdinal("mg_def_enhance"));
				float hp_enhance  = reader.GetFloat(reader.GetOrdinal("hp_enhance"));
				float skill_enhance  = reader.GetFloat(reader.GetOrdinal("skill_enhance"));
				int level  = reader.GetInt32(reader.GetOrdinal("level"));
				
				equipment_list_data data = new equipment_list_data(id,team_index,ph_atk,mg_atk,ph_def,mg_def,hp,ph_atk_enhance,mg_atk_enhance,ph_def_enhance,mg_def_enhance,hp_enhance,skill_enhance,level);
				// When the id is already cached, the cached object stays in dataMap, but the list
				// gets this newly built copy, so changes to list items are not what SaveData
				// writes for that id.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id,data);
				}
				dataList.Add(data);
			}
			
			// Close runs only after the loop has consumed every row of the reader.
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataList;
		}
		
		static public List<equipment_list_data> GetDataByQuery(string[] col , string[] op , string[] value )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value ); 
		
			return readData(reader);			
		}

		static public List<equipment_list_data> GetDataByQuery(string[] col , string[] op , string[] value, string[] orderItem , string[] orderOp)
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , orderItem, orderOp); 
		
			return readData(reader);			
		}

		static public List<equipment_list_data> GetDataByQuery(string[] col , string[] op , string[] value, int start , int count )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , start, count); 
		
			return readData(reader);			
		}
		
		static public List<equipment_list_data> GetDataByQuery(string[] col , string[] op , string[] value, string[] orderItem , string[] orderOp, int start , int count )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , orderItem, orderOp, start, count); 
		
			return readData(reader);			
		}
		/// <summary>
		/// UnLoadAllData runs first, so the plain Add below starts from an empty dictionary; only
		/// an id repeated within the table itself would make Add throw.
		/// </summary>
		static public void LoadAllData()
		{
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			
			while (reader.Read()) 
			{	
				int id  = reader.GetInt32(reader.GetOrdinal("id"));
				int team_index  = reader.GetInt32(reader.GetOrdinal("team_index"));
				int ph_atk  = reader.GetInt32(reader.GetOrdinal("ph_atk"));
				int mg_atk  = reader.GetInt32(reader.GetOrdinal("mg_atk"));
				int ph_def  = reader.GetInt32(reader.GetOrdinal("ph_def"));
				int mg_def  = reader.GetInt32(reader.GetOrdinal("mg_def"));
				int hp  = reader.GetInt32(reader.GetOrdinal("hp"));
				float ph_atk_enhance  = reader.GetFloat(reader.GetOrdinal("ph_atk_enhance"));
				float mg_atk_enhance  = reader.GetFloat(reader.GetOrdinal("mg_atk_enhance"));
				float ph_def_enhance  = reader.GetFloat(reader.GetOrdinal("ph_def_enhance"));
				float mg_def_enhance  = reader.GetFloat(reader.GetOrdinal("mg_def_enhance"));
				float hp_enhance  = reader.GetFloat(reader.GetOrdinal("hp_enhance"));
				float skill_enhance  = reader.GetFloat(reader.GetOrdinal("skill_enhance"));
				int level  = reader.GetInt32(reader.GetOrdinal("level"));
				
				equipment_list_data data = new equipment_list_data(id,team_index,ph_atk,mg_atk,ph_def,mg_def,hp,ph_atk_enhance,mg_atk_enhance,ph_def_enhance,mg_def_enhance,hp_enhance,skill_enhance,level);
				// After loading, dataMap holds exactly one object per table row, and later
				// GetDataById calls never go back to the database for these ids.
				dataMap.Add(id,data);
			}
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		static public void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		/// <summary>
		/// A new id is inserted with only its id column set, then AddData reads the full row back,
		/// so every stat starts at whatever value the table gives it. For an id already cached, the
		/// insert is skipped and the existing object is returned.
		/// </summary>
		static public equipment_list_data InsertData(int idParm)
		{
			if (!dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"id"} , new string[]{id} ); 
				AddData(idParm);
			}

			// Close is called on both branches, so it also runs when nothing was inserted.
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap[idParm];
		}
		
		/// <summary>
		/// Deletes the row only for an id present in dataMap; an uncached id leaves the table
		/// untouched.
		/// </summary>
		static public void DeleteData(int idParm)
		{
			if (dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName , new string[]{"id"} , new string[]{id} ); 
				
				dataMap.Remove(idParm);
			}
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		static public void SaveData(int id)
		{
			// GetDataById can load the row from the database when it is not cached, so saving an
			// id that was never read first still writes the stored values back unchanged.
			equipment_list_data data = GetDataById(id);	
			
			// ownerId comes from the key passed in and picks the row to update, while Id comes
			// from the object and is written into the id column; they differ only if data.id was
			// changed.
			string ownerId = Convert.ToString(id);
			string Id = Convert.ToString(data.id);
			string team_index = Convert.ToString(data.team_index);
			string ph_atk = Convert.ToString(data.ph_atk);
			string mg_atk = Convert.ToString(data.mg_atk);
			string ph_def = Convert.ToString(data.ph_def);
			string mg_def = Convert.ToString(data.mg_def);
			string hp = Convert.ToString(data.hp);
			// Floats go through Convert.ToString with the invariant culture, so the decimal
			// separator is always a point, giving text such as "1.5".
			string ph_atk_enhance = Convert.ToString(data.ph_atk_enhance, CultureInfo.InvariantCulture);
			string mg_atk_enhance = Convert.ToString(data.mg_atk_enhance, CultureInfo.InvariantCulture);
			string ph_def_enhance = Convert.ToString(data.ph_def_enhance, CultureInfo.InvariantCulture);
			string mg_def_enhance = Convert.ToString(data.mg_def_enhance, CultureInfo.InvariantCulture);
			string hp_enhance = Convert.ToString(data.hp_enhance, CultureInfo.InvariantCulture);
			string skill_enhance = Convert.ToString(data.skill_enhance, CultureInfo.InvariantCulture);
			string level = Convert.ToString(data.level);

			
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName,
			new string[]{"id","team_index","ph_atk","mg_atk","ph_def","mg_def","hp","ph_atk_enhance","mg_atk_enhance","ph_def_enhance","mg_def_enhance","hp_enhance","skill_enhance","level"},
			new string[]{Id,team_index,ph_atk,mg_atk,ph_def,mg_def,hp,ph_atk_enhance,mg_atk_enhance,ph_def_enhance,mg_def_enhance,hp_enhance,skill_enhance,level},
			 "id",ownerId ); 
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		/// <summary>
		/// Empties the table and then the cache, so no cached object is left pointing at a row that
		/// no longer exists.
		/// </summary>
		static public void ClearData()
		{
			// clear DB
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
			// clear dictionary
			dataMap.Clear();
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		static public void SaveAllData()
		{
			
			// All keys are cached, so SaveData's call to GetDataById never adds an entry during
			// the loop, which keeps the enumeration valid.
			foreach(KeyValuePair<int , equipment_list_data> data in dataMap)
			{
				SaveData(data.Key);
			}
			
		}

		////////// data structure for this data set
		public class equipment_list_data
		{	
			public int id;
			public int team_index;
			public int ph_atk;
			public int mg_atk;
			public int ph_def;
			public int mg_def;
			public int hp;
			public float ph_atk_enhance;
			public float mg_atk_enhance;
			public float ph_def_enhance;
			public float mg_def_enhance;
			public float hp_enhance;
			public float skill_enhance;
			public int level;
			
			
			/// <summary>
			/// The parameterless constructor leaves every int at 0 and every float at 0.0f.
			/// </summary>
			public equipment_list_data()
			{
			}
			
			public equipment_list_data(int id, int team_index, int ph_atk, int mg_atk, int ph_def, int mg_def, int hp, float ph_atk_enhance, float mg_atk_enhance, float ph_def_enhance, float mg_def_enhance, float hp_enhance, float skill_enhance, int level)
			{
					this.id = id;
					this.team_index = team_index;
					this.ph_atk = ph_atk;
					this.mg_atk = mg_atk;
					this.ph_def = ph_def;
					this.mg_def = mg_def;
					this.hp = hp;
					this.ph_atk_enhance = ph_atk_enhance;
					this.mg_atk_enhance = mg_atk_enhance;
					this.ph_def_enhance = ph_def_enhance;
					this.mg_def_enhance = mg_def_enhance;
					this.hp_enhance = hp_enhance;
					this.skill_enhance = skill_enhance;
					this.level = level;
			}
			
		
		}
	} // end class
} // end namespace
