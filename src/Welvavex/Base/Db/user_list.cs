/*
 * Maintains a static cache of user_list rows keyed by id and keeps it in step with the SQLite
 * table through the shared dynamicDBA accessor. Each row has sixteen columns: user_name and
 * self_status read as strings, and the rest read as integers. GetDataById loads rows lazily
 * through AddData; the GetDataByQuery overloads share readData and return the cached objects for
 * ids already in dataMap; LoadAllData replaces the whole cache. Changes are made on the cached
 * user_list_data objects and persisted with SaveData or SaveAllData, and InsertData, DeleteData
 * and ClearData update the table and the cache together. The methods that select, insert, update
 * or delete rows close dynamicDBA before returning.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class user_list
	{
		private const string tableName = "user_list";
		
		public user_list() 
		{
		}
		
		// dictionary of all loaded data 
		static public Dictionary<int , user_list_data> dataMap = new Dictionary<int , user_list_data>();
		
		
		/// <summary>
		/// Reads the row count from the table itself, so rows that were never loaded are counted
		/// too.
		/// </summary>
		static public int GetDataCount()
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
		}
		
		/// <summary>
		/// col, op and value are index-matched arrays forming the filter, the same shape AddData
		/// uses with {"id"}, {"="}, {"5"}.
		/// </summary>
		static public int GetDataCount(string[] col , string[] op , string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName ,col, op, value);
		}
		
		// add one data from DB to game, called by GetData
		static private bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);		
			// idParm is turned into text for the filter; for example, 5 becomes id = "5".
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , new string[]{"id"},new string[]{"="},new string[]{id} ); 
					
			// A missing row calls Close before returning false, so the reader from this call is
			// not left open here.
			if (!reader.Read())
			{	
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}
			
			int outId  = reader.GetInt32(reader.GetOrdinal("id"));
			// The two text columns are read with GetString; the remaining fourteen columns are
			// read with GetInt32.
			string outUser_name  = reader.GetString(reader.GetOrdinal("user_name"));
			string outSelf_status  = reader.GetString(reader.GetOrdinal("self_status"));
			int outLevel  = reader.GetInt32(reader.GetOrdinal("level"));
			int outExp  = reader.GetInt32(reader.GetOrdinal("exp"));
			int outEnergy  = reader.GetInt32(reader.GetOrdinal("energy"));
			int outStamina  = reader.GetInt32(reader.GetOrdinal("stamina"));
			int outGold  = reader.GetInt32(reader.GetOrdinal("gold"));
			int outDiamond  = reader.GetInt32(reader.GetOrdinal("diamond"));
			int outArena_money  = reader.GetInt32(reader.GetOrdinal("arena_money"));
			int outShow_force  = reader.GetInt32(reader.GetOrdinal("show_force"));
			int outShow_card_id  = reader.GetInt32(reader.GetOrdinal("show_card_id"));
			int outGuide_id  = reader.GetInt32(reader.GetOrdinal("guide_id"));
			int outVip  = reader.GetInt32(reader.GetOrdinal("vip"));
			int outGacha_cnt  = reader.GetInt32(reader.GetOrdinal("gacha_cnt"));
			int outGacha_credit  = reader.GetInt32(reader.GetOrdinal("gacha_credit"));
			
			// The constructor takes its sixteen values by position, so the argument order here
			// must follow the user_list_data constructor; swapping two int arguments would compile
			// and silently exchange those fields.
			user_list_data newData = new user_list_data(outId,outUser_name,outSelf_status,outLevel,outExp,outEnergy,outStamina,outGold,outDiamond,outArena_money,outShow_force,outShow_card_id,outGuide_id,outVip,outGacha_cnt,outGacha_credit);
			// Reached only when the id is not yet a key, because both callers check ContainsKey
			// first; Add would throw otherwise.
			dataMap.Add(outId,newData);
						
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}
		
		static public user_list_data GetDataById(int id)
		{
			// A cached entry is returned as the same object every time, without rereading the
			// table, so later edits made directly in the database are not picked up here.
			if (!dataMap.ContainsKey(id))
			{
				// If the table has no row for this id, nothing is cached and null is returned.
				if (!AddData(id))
					return null;
			}
			return dataMap[id] ;
		}
		
		/// <summary>
		/// Shared by every GetDataByQuery overload. Rows already cached are not replaced: the
		/// returned list holds the cached objects for those ids, so edits to list
		/// items are seen by SaveData.
		/// </summary>
		static private List<user_list_data> readData(SqliteDataReader reader)
		{
			List<user_list_data> dataList = new List<user_list_data>();
			
			while (reader.Read())
			{	
				// Each row is fully read and a new object built even when the id is cached,
				// because the check against dataMap happens only after construction.
				int id  = reader.GetInt32(reader.GetOrdinal("id"));
				string user_name  = reader.GetString(reader.GetOrdinal("user_name"));
				string self_status  = reader.GetString(reader.GetOrdinal("self_status"));
				int level  = reader.GetInt32(reader.GetOrdinal("level"));
				int exp  = reader.GetInt32(reader.GetOrdinal("exp"));
				int energy  = reader.GetInt32(reader.GetOrdinal("energy"));
				int stamina  = reader.GetInt32(reader.GetOrdinal("stamina"));
				int gold  = reader.GetInt32(reader.GetOrdinal("gold"));
				int diamond  = reader.GetInt32(reader.GetOrdinal("diamond"));
				int arena_money  = reader.GetInt32(reader.GetOrdinal("arena_money"));
				int show_force  = reader.GetInt32(reader.GetOrdinal("show_force"));
				int show_card_id  = reader.GetInt32(reader.GetOrdinal("show_card_id"));
				int guide_id  = reader.GetInt32(reader.GetOrdinal("guide_id"));
				int vip  = reader.GetInt32(reader.GetOrdinal("vip"));
				int gacha_cnt  = reader.GetInt32(reader.GetOrdinal("gacha_cnt"));
				int gacha_credit  = reader.GetInt32(reader.GetOrdinal("gacha_credit"));
				
				user_list_data data = new user_list_data(id,user_name,self_status,level,exp,energy,stamina,gold,diamond,arena_money,show_force,show_card_id,guide_id,vip,gacha_cnt,gacha_credit);
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id,data);
				}
				else
				{
					// The values just read for this row are discarded in favour of the cached
					// object, so unsaved edits in the cache are what the caller sees, not the
					// database values.
					data = dataMap[id];
				}
				dataList.Add(data);
			}
			
			// Close is called after the loop, once the reader has been read to the end.
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataList;
		}
		
		static public List<user_list_data> GetDataByQuery(string[] col , string[] op , string[] value )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value ); 
		
			return readData(reader);			
		}

		static public List<user_list_data> GetDataByQuery(string[] col , string[] op , string[] value, string[] orderItem , string[] orderOp)
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , orderItem, orderOp); 
		
			return readData(reader);			
		}

		static public List<user_list_data> GetDataByQuery(string[] col , string[] op , string[] value, int start , int count )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , start, count); 
		
			return readData(reader);			
		}
		
		static public List<user_list_data> GetDataByQuery(string[] col , string[] op , string[] value, string[] orderItem , string[] orderOp, int start , int count )
		{		
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName , new string[]{"*"} , col, op, value , orderItem, orderOp, start, count); 
		
			return readData(reader);			
		}
		static public void LoadAllData()
		{
			// Clearing first lets the plain Add below run without colliding with previously cached
			// ids; an id that appears twice in the table would still make Add throw.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			
			while (reader.Read()) 
			{	
				int id  = reader.GetInt32(reader.GetOrdinal("id"));
				string user_name  = reader.GetString(reader.GetOrdinal("user_name"));
				string self_status  = reader.GetString(reader.GetOrdinal("self_status"));
				int level  = reader.GetInt32(reader.GetOrdinal("level"));
				int exp  = reader.GetInt32(reader.GetOrdinal("exp"));
				int energy  = reader.GetInt32(reader.GetOrdinal("energy"));
				int stamina  = reader.GetInt32(reader.GetOrdinal("stamina"));
				int gold  = reader.GetInt32(reader.GetOrdinal("gold"));
				int diamond  = reader.GetInt32(reader.GetOrdinal("diamond"));
				int arena_money  = reader.GetInt32(reader.GetOrdinal("arena_money"));
				int show_force  = reader.GetInt32(reader.GetOrdinal("show_force"));
				int show_card_id  = reader.GetInt32(reader.GetOrdinal("show_card_id"));
				int guide_id  = reader.GetInt32(reader.GetOrdinal("guide_id"));
				int vip  = reader.GetInt32(reader.GetOrdinal("vip"));
				int gacha_cnt  = reader.GetInt32(reader.GetOrdinal("gacha_cnt"));
				int gacha_credit  = reader.GetInt32(reader.GetOrdinal("gacha_credit"));
				
				user_list_data data = new user_list_data(id,user_name,self_status,level,exp,energy,stamina,gold,diamond,arena_money,show_force,show_card_id,guide_id,vip,gacha_cnt,gacha_credit);
				// Objects returned earlier by GetDataById or GetDataByQuery are no longer the ones
				// in dataMap after this reload, so edits to them are not saved by SaveAllData.
				dataMap.Add(id,data);
			}
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		static public void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		/// <summary>
		/// Inserts a row holding only the id and then reads it back through AddData, so user_name,
		/// gold and the other columns take whatever the table gives them. An already cached id is
		/// returned as-is, without inserting.
		/// </summary>
		static public user_list_data InsertData(int idParm)
		{
			if (!dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"id"} , new string[]{id} ); 
				AddData(idParm);
			}

			// Close runs whether or not an insert took place.
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap[idParm];
		}
		
		/// <summary>
		/// Only ids present in dataMap are deleted from the table, and then from the cache; for
		/// other ids, this only calls Close.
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
			// When the id is not cached, GetDataById first loads it from the table, so the update
			// writes back the stored values.
			user_list_data data = GetDataById(id);	
			
			// ownerId, taken from the argument, selects the row, while Id is taken from the object
			// and overwrites the id column; they are equal unless data.id was changed.
			string ownerId = Convert.ToString(id);
			string Id = Convert.ToString(data.id);
			// Convert.ToString on a string returns that string unchanged, so the two text fields
			// are written as they are.
			string user_name = Convert.ToString(data.user_name);
			string self_status = Convert.ToString(data.self_status);
			string level = Convert.ToString(data.level);
			string exp = Convert.ToString(data.exp);
			string energy = Convert.ToString(data.energy);
			string stamina = Convert.ToString(data.stamina);
			string gold = Convert.ToString(data.gold);
			string diamond = Convert.ToString(data.diamond);
			string arena_money = Convert.ToString(data.arena_money);
			string show_force = Convert.ToString(data.show_force);
			string show_card_id = Convert.ToString(data.show_card_id);
			string guide_id = Convert.ToString(data.guide_id);
			string vip = Convert.ToString(data.vip);
			string gacha_cnt = Convert.ToString(data.gacha_cnt);
			string gacha_credit = Convert.ToString(data.gacha_credit);

			
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName,
			new string[]{"id","user_name","self_status","level","exp","energy","stamina","gold","diamond","arena_money","show_force","show_card_id","guide_id","vip","gacha_cnt","gacha_credit"},
			new string[]{Id,user_name,self_status,level,exp,energy,stamina,gold,diamond,arena_money,show_force,show_card_id,guide_id,vip,gacha_cnt,gacha_credit},
			 "id",ownerId ); 
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		/// <summary>
		/// Removes every row from the table and then empties the cache, so nothing cached refers to
		/// a deleted row.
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
			
			// Every key is already cached, so SaveData's lookup never calls AddData and the
			// dictionary is not modified while it is enumerated.
			foreach(KeyValuePair<int , user_list_data> data in dataMap)
			{
				SaveData(data.Key);
			}
			
		}

		////////// data structure for this data set
		public class user_list_data
		{	
			public int id;
			public string user_name;
			public string self_status;
			public int level;
			public int exp;
			public int energy;
			public int stamina;
			public int gold;
			public int diamond;
			public int arena_money;
			public int show_force;
			public int show_card_id;
			public int guide_id;
			public int vip;
			public int gacha_cnt;
			public int gacha_credit;
			
			
			/// <summary>
			/// The parameterless constructor leaves both strings null and every int at 0.
			/// </summary>
			public user_list_data()
			{
			}
			
			public user_list_data(int id, string user_name, string self_status, int level, int exp, int energy, int stamina, int gold, int diamond, int arena_money, int show_force, int show_card_id, int guide_id, int vip, int gacha_cnt, int gacha_credit)
			{
					this.id = id;
					this.user_name = user_name;
					this.self_status = self_status;
					this.level = level;
					this.exp = exp;
					this.energy = energy;
					this.stamina = stamina;
					this.gold = gold;
					this.diamond = diamond;
					this.arena_money = arena_money;
					this.show_force = show_force;
					this.show_card_id = show_card_id;
					this.guide_id = guide_id;
					this.vip = vip;
					this.gacha_cnt = gacha_cnt;
					this.gacha_credit = gacha_credit;
			}
			
		
		}
	} // end class
} // end namespace
