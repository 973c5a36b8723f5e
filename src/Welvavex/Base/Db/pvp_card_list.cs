/*
 * Keeps the SQLite table pvp_card_list in memory as pvp_card_list_data objects of 20 int columns,
 * cached in the static dataMap under each row's id. Lookups by id are lazy: GetDataById falls back
 * to AddData. Filtered reads pass SelectWhere readers to readData, and LoadAllData replaces the
 * cache with the whole table. InsertData adds a row holding just its id and returns the cached
 * object, whose fields SaveData later writes back in full. Apart from GetDataCount, every path
 * that reaches dynamicDBA ends with a call to its Close.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System;
using System.Data;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.Util;

namespace Welvavex.Base.Db{
	/// <summary>
	/// Only static members, so the whole program shares one cache for this table.
	/// </summary>
	public class pvp_card_list
	{
		//private static
		private const string tableName ="pvp_card_list";
		

		//property
		public class pvp_card_list_data
		{		
			/// <summary>
			/// Key of dataMap and the value matched against the id column in every single-row
			/// select, delete and update.
			/// </summary>
			public  int id;		
			public  int card_id;		
			public  int level;		
			public  int quality;		
			public  int grade;		
			public  int star;		
			public  int hero_id;		
			public  int army_id;		
			public  int member_num;		
			public  int ph_atk;		
			public  int mg_atk;		
			public  int ph_def;		
			public  int mg_def;		
			public  int hp;		
			public  int am_ph_atk;		
			public  int am_mg_atk;		
			public  int am_ph_def;		
			public  int am_mg_def;		
			public  int am_hp;		
			public  int force;		
			public 	pvp_card_list_data(){}
			/// <summary>
			/// Argument order follows the column order used by the three readers and by SaveData's
			/// column and value lists; all of them must change together when a column is added.
			/// </summary>
			public 	pvp_card_list_data(  int id,    int card_id,    int level,    int quality,    int grade,    int star,    int hero_id,    int army_id,    int member_num,    int ph_atk,    int mg_atk,    int ph_def,    int mg_def,    int hp,    int am_ph_atk,    int am_mg_atk,    int am_ph_def,    int am_mg_def,    int am_hp,    int force){
				this.id=id;
				this.card_id=card_id;
				this.level=level;
				this.quality=quality;
				this.grade=grade;
				this.star=star;
				this.hero_id=hero_id;
				this.army_id=army_id;
				this.member_num=member_num;
				this.ph_atk=ph_atk;
				this.mg_atk=mg_atk;
				this.ph_def=ph_def;
				this.mg_def=mg_def;
				this.hp=hp;
				this.am_ph_atk=am_ph_atk;
				this.am_mg_atk=am_mg_atk;
				this.am_ph_def=am_ph_def;
				this.am_mg_def=am_mg_def;
				this.am_hp=am_hp;
				this.force=force;
			}
		}	
		
		//save the data
		public static Dictionary<int, pvp_card_list_data> dataMap=new Dictionary<int, pvp_card_list_data>();
		
		//interface to extrenal world
		
		//table related
		public static int GetDataCount()
		{
			// Counts table rows whether cached or not, and does not call Close.
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(pvp_card_list.tableName);
		}	
		
		
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			// The filter is given as parallel col, op and value arrays, in the form AddData uses
			// for its id match.
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(pvp_card_list.tableName, col, op, value);
		}
			
		
		
		//id related
		//interface for one record
		private static bool AddData(int idParm)
		{
			// Reads one row into dataMap. dataMap.Add throws if the key exists, so this is only
			// called after a ContainsKey check, as in GetDataById and InsertData.
			string id2Str = Convert.ToString(idParm);	
            	
			//the reader will be closed inside this function
			SqliteDataReader reader=DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(pvp_card_list.tableName, new string[]{ "*"}, new string[]{"id"}, new string[]{"="}, new string[]{ id2Str} );

            // No matching row: return false without caching, after calling Close, so GetDataById
            // can return null.
            if (!reader.Read())
            {
                DataBaseMgr.GetInstance().dynamicDBA.Close();
                return false;
            }	

			// Columns are looked up by name, so their order in the table is free, but each name
			// here must exist in the table.
			int id =reader.GetInt32(reader.GetOrdinal("id"));	
			int card_id =reader.GetInt32(reader.GetOrdinal("card_id"));	
			int level =reader.GetInt32(reader.GetOrdinal("level"));	
			int quality =reader.GetInt32(reader.GetOrdinal("quality"));	
			int grade =reader.GetInt32(reader.GetOrdinal("grade"));	
			int star =reader.GetInt32(reader.GetOrdinal("star"));	
			int hero_id =reader.GetInt32(reader.GetOrdinal("hero_id"));	
			int army_id =reader.GetInt32(reader.GetOrdinal("army_id"));	
			int member_num =reader.GetInt32(reader.GetOrdinal("member_num"));	
			int ph_atk =reader.GetInt32(reader.GetOrdinal("ph_atk"));	
			int mg_atk =reader.GetInt32(reader.GetOrdinal("mg_atk"));	
			int ph_def =reader.GetInt32(reader.GetOrdinal("ph_def"));	
			int mg_def =reader.GetInt32(reader.GetOrdinal("mg_def"));	
			int hp =reader.GetInt32(reader.GetOrdinal("hp"));	
			int am_ph_atk =reader.GetInt32(reader.GetOrdinal("am_ph_atk"));	
			int am_mg_atk =reader.GetInt32(reader.GetOrdinal("am_mg_atk"));	
			int am_ph_def =reader.GetInt32(reader.GetOrdinal("am_ph_def"));	
			int am_mg_def =reader.GetInt32(reader.GetOrdinal("am_mg_def"));	
			int am_hp =reader.GetInt32(reader.GetOrdinal("am_hp"));	
			int force =reader.GetInt32(reader.GetOrdinal("force"));	
			pvp_card_list_data curData=new pvp_card_list_data( id, card_id, level, quality, grade, star, hero_id, army_id, member_num, ph_atk, mg_atk, ph_def, mg_def, hp, am_ph_atk, am_mg_atk, am_ph_def, am_mg_def, am_hp, force);
			// Stored under the id read back from the row, which equals idParm for the equality
			// match used.
			dataMap.Add(id, curData);
				
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}
		
		
		
		/// <summary>
		/// Returns the cached object when present; otherwise it tries AddData and returns null if
		/// the table has no such row. For GetDataById(4), with 4 uncached and absent from the
		/// table, AddData returns false and the result is null. The object returned is shared with
		/// dataMap.
		/// </summary>
		public static pvp_card_list_data GetDataById(int id)
		{			
			if(!dataMap.ContainsKey(id))
			{			
                 if (!AddData(id))
                 {
                    return null;
                 }
			}
				
			return dataMap[id];
		}	
		
		
		/// <summary>
		/// Builds one object per row in reader order, calls Close, and returns the list, which is
		/// empty rather than null when no row matches.
		/// </summary>
		private static List<pvp_card_list_data> readData(SqliteDataReader reader)
		{
			List<pvp_card_list_data> resutList=new List<pvp_card_list_data>();
			while(reader.Read())
			{
				int id =reader.GetInt32(reader.GetOrdinal("id"));	
				int card_id =reader.GetInt32(reader.GetOrdinal("card_id"));	
				int level =reader.GetInt32(reader.GetOrdinal("level"));	
				int quality =reader.GetInt32(reader.GetOrdinal("quality"));	
				int grade =reader.GetInt32(reader.GetOrdinal("grade"));	
				int star =reader.GetInt32(reader.GetOrdinal("star"));	
				int hero_id =reader.GetInt32(reader.GetOrdinal("hero_id"));	
				int army_id =reader.GetInt32(reader.GetOrdinal("army_id"));	
				int member_num =reader.GetInt32(reader.GetOrdinal("member_num"));	
				int ph_atk =reader.GetInt32(reader.GetOrdinal("ph_atk"));	
				int mg_atk =reader.GetInt32(reader.GetOrdinal("mg_atk"));	
				int ph_def =reader.GetInt32(reader.GetOrdinal("ph_def"));	
				int mg_def =reader.GetInt32(reader.GetOrdinal("mg_def"));	
				int hp =reader.GetInt32(reader.GetOrdinal("hp"));	
				int am_ph_atk =reader.GetInt32(reader.GetOrdinal("am_ph_atk"));	
				int am_mg_atk =reader.GetInt32(reader.GetOrdinal("am_mg_atk"));	
				int am_ph_def =reader.GetInt32(reader.GetOrdinal("am_ph_def"));	
				int am_mg_def =reader.GetInt32(reader.GetOrdinal("am_mg_def"));	
				int am_hp =reader.GetInt32(reader.GetOrdinal("am_hp"));	
				int force =reader.GetInt32(reader.GetOrdinal("force"));	
				pvp_card_list_data curData=new pvp_card_list_data( id, card_id, level, quality, grade, star, hero_id, army_id, member_num, ph_atk, mg_atk, ph_def, mg_def, hp, am_ph_atk, am_mg_atk, am_ph_def, am_mg_def, am_hp, force);
			
			    // An id already cached keeps its old object in dataMap while the list receives the
			    // newly read one. The two can therefore differ, and only the map's copy is what
			    // GetDataById and SaveData see.
			    if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, curData);
				}
			
				resutList.Add(curData);
			}
				
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return resutList;
		}

		
		/// <summary>
		/// Selects all columns under the filter; uncached ids in the result are added to dataMap.
		/// </summary>
		public static List<pvp_card_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{		
	
			SqliteDataReader reader=DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(pvp_card_list.tableName, new string[]{ "*"}, col, op, value);
			return readData(reader);
		}
		
		
		
		public static List<pvp_card_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{		
			SqliteDataReader reader=DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(pvp_card_list.tableName, new string[]{ "*"}, col, op, value,orderItem, orderOp);
			return readData(reader);
		}		
			
		
		
		/// <summary>
		/// start and count go to SelectWhere unchanged; readData preserves the order in which the
		/// rows arrive.
		/// </summary>
		public static List<pvp_card_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{		
			SqliteDataReader reader=DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(pvp_card_list.tableName, new string[]{"*"}, col, op, value, start, count);
	        return readData(reader);
		}
		
		


		public static List<pvp_card_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{		
			SqliteDataReader reader=DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(pvp_card_list.tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
	        return readData(reader);
		}

		
		
		//interface for all records
		public static void LoadAllData()
		{
			// The cache must be empty before the loop because Add throws on a repeated key;
			// objects returned earlier stop being the cached ones.
			UnLoadAllData();
			SqliteDataReader reader=DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(pvp_card_list.tableName);
			
			while(reader.Read())
			{
				int id =reader.GetInt32(reader.GetOrdinal("id"));					
				int card_id =reader.GetInt32(reader.GetOrdinal("card_id"));					
				int level =reader.GetInt32(reader.GetOrdinal("level"));					
				int quality =reader.GetInt32(reader.GetOrdinal("quality"));					
				int grade =reader.GetInt32(reader.GetOrdinal("grade"));					
				int star =reader.GetInt32(reader.GetOrdinal("star"));					
				int hero_id =reader.GetInt32(reader.GetOrdinal("hero_id"));					
				int army_id =reader.GetInt32(reader.GetOrdinal("army_id"));					
				int member_num =reader.GetInt32(reader.GetOrdinal("member_num"));					
				int ph_atk =reader.GetInt32(reader.GetOrdinal("ph_atk"));					
				int mg_atk =reader.GetInt32(reader.GetOrdinal("mg_atk"));					
				int ph_def =reader.GetInt32(reader.GetOrdinal("ph_def"));					
				int mg_def =reader.GetInt32(reader.GetOrdinal("mg_def"));					
				int hp =reader.GetInt32(reader.GetOrdinal("hp"));					
				int am_ph_atk =reader.GetInt32(reader.GetOrdinal("am_ph_atk"));					
				int am_mg_atk =reader.GetInt32(reader.GetOrdinal("am_mg_atk"));					
				int am_ph_def =reader.GetInt32(reader.GetOrdinal("am_ph_def"));					
				int am_mg_def =reader.GetInt32(reader.GetOrdinal("am_mg_def"));					
				int am_hp =reader.GetInt32(reader.GetOrdinal("am_hp"));					
				int force =reader.GetInt32(reader.GetOrdinal("force"));					
				pvp_card_list_data curData=new pvp_card_list_data( id, card_id, level, quality, grade, star, hero_id, army_id, member_num, ph_atk, mg_atk, ph_def, mg_def, hp, am_ph_atk, am_mg_atk, am_ph_def, am_mg_def, am_hp, force);
			
			    // No ContainsKey check here, relying on the cleared map and one row per id.
			    dataMap.Add(id, curData);
			}
			
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		/// <summary>
		/// Clears the cache only; the table is unchanged, and later lookups reload rows from it.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		
		/// <summary>
		/// When the id is not cached, inserts a row with only id set, loads it back through
		/// AddData, and returns the cached object. A cached id skips the insert. Should the
		/// read-back find no row, dataMap[idParm] throws KeyNotFoundException.
		/// </summary>
		public static pvp_card_list_data InsertData(int idParm)
		{
			//do not have data before
			if (!dataMap.ContainsKey(idParm))
			{			
				string id=Convert.ToString(idParm);	
			
				//need to insert the default value here, because no empty field is allowed in the insert functions
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(pvp_card_list.tableName, new string[]{ "id"}, new string[]{ id} );
				
				//not in the map, load the new record into the map
				AddData(idParm);
			}
			
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap[idParm];
		}
		
		
		/// <summary>
		/// Acts only on cached ids: the table delete is skipped for an id not in dataMap, even if
		/// the row exists. Close runs either way.
		/// </summary>
		public static void DeleteData(int idParm)
		{
			//have data before
			if (dataMap.ContainsKey(idParm))
			{			
				string id=Convert.ToString(idParm);	
				DataBaseMgr.GetInstance().dynamicDBA.Delete(pvp_card_list.tableName,  new string[]{  "id" },  new string[]{ id } );
			    
				//remove from the data map
				dataMap.Remove(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
	
		//id related
		public static void SaveData(int id)
		{
			// Ensures the object is cached; with no row for id, curData is null and the field
			// reads below throw.
			pvp_card_list_data curData=GetDataById(id);
			string id2Str = Convert.ToString(id);	
			
			// The id column is written from curData.id while the match uses the id argument; if
			// the field was changed, the row takes the new id but dataMap keeps the old key.
			string row_id=Convert.ToString(curData.id);		
			string card_id=Convert.ToString(curData.card_id);		
			string level=Convert.ToString(curData.level);		
			string quality=Convert.ToString(curData.quality);		
			string grade=Convert.ToString(curData.grade);		
			string star=Convert.ToString(curData.star);		
			string hero_id=Convert.ToString(curData.hero_id);		
			string army_id=Convert.ToString(curData.army_id);		
			string member_num=Convert.ToString(curData.member_num);		
			string ph_atk=Convert.ToString(curData.ph_atk);		
			string mg_atk=Convert.ToString(curData.mg_atk);		
			string ph_def=Convert.ToString(curData.ph_def);		
			string mg_def=Convert.ToString(curData.mg_def);		
			string hp=Convert.ToString(curData.hp);		
			string am_ph_atk=Convert.ToString(curData.am_ph_atk);		
			string am_mg_atk=Convert.ToString(curData.am_mg_atk);		
			string am_ph_def=Convert.ToString(curData.am_ph_def);		
			string am_mg_def=Convert.ToString(curData.am_mg_def);		
			string am_hp=Convert.ToString(curData.am_hp);		
			string force=Convert.ToString(curData.force);		
			
		
			// Names and values pair up by position in these two arrays, so their order must match.
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(pvp_card_list.tableName,new string[]{
			"id",
			"card_id",
			"level",
			"quality",
			"grade",
			"star",
			"hero_id",
			"army_id",
			"member_num",
			"ph_atk",
			"mg_atk",
			"ph_def",
			"mg_def",
			"hp",
			"am_ph_atk",
			"am_mg_atk",
			"am_ph_def",
			"am_mg_def",
			"am_hp",
			"force"},
			new string[]{
			row_id,
			card_id,
			level,
			quality,
			grade,
			star,
			hero_id,
			army_id,
			member_num,
			ph_atk,
			mg_atk,
			ph_def,
			mg_def,
			hp,
			am_ph_atk,
			am_mg_atk,
			am_ph_def,
			am_mg_def,
			am_hp,
			force}, "id", id2Str);
		
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
				
		/// <summary>
		/// Deletes all table rows and clears the cache; afterwards GetDataById returns null for any
		/// id until rows are inserted again.
		/// </summary>
		public static void ClearData()
		{
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(pvp_card_list.tableName);
			dataMap.Clear();
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		
		/// <summary>
		/// Saves each cached entry with its own SaveData call. Because every key is present,
		/// GetDataById does not modify dataMap during the foreach. Uncached rows are left as they
		/// are.
		/// </summary>
		public static void SaveAllData()
		{
           	foreach (KeyValuePair<int, pvp_card_list_data> pair in dataMap)
            {
                int id = pair.Key;
                SaveData(id);
            }
		}
		
		
	}
}
