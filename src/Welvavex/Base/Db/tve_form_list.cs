/*
 * Keeps the rows of the tve_form_list table, 24 columns each, in the static dataMap keyed by id,
 * and copies them between that cache and the database through DataBaseMgr's dynamicDBA. Rows
 * arrive in three ways: GetDataById loads one row on demand via AddData, LoadAllData rebuilds the
 * whole cache from a full-table read, and the GetDataByQuery overloads run a filtered SelectWhere
 * and pass the reader to readData. AddData, readData and LoadAllData each build tve_form_list_data
 * from the same 24 columns by name, and SaveData writes that same list back. A new column
 * therefore has to appear in all four places to round-trip. Edits to cached objects reach the
 * table only through SaveData or SaveAllData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Welvavex.Base.Db;
using Welvavex.Base.Util;

namespace Welvavex.Base.Db
{
public class tve_form_list
{
	/// <summary>
	/// One table row. The six position fields (hero_pos_x/y/z and pos_x/y/z) are floats read with
	/// GetFloat; the other eighteen are ints read with GetInt32.
	/// </summary>
	public class tve_form_list_data
	{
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
		public tve_form_list_data()
		{
		}
		/// <summary>
		/// Parameters follow the same column order as the readers and SaveData's column list.
		/// Neighbouring arguments of the same type can be swapped without any type error, so every
		/// call site must keep this order exactly.
		/// </summary>
		public tve_form_list_data(int id, int level_id, int hero_id, float hero_pos_x, float hero_pos_y, float hero_pos_z, int army_id, int team_shape, int member_num, float pos_x, float pos_y, float pos_z, int team_type, int card_id, int suits, int num, int level, int quality, int grade, int star, int status, int wave, int show_type, int skill_order)
		{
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

		private const string tableName = "tve_form_list";
		/// <summary>
		/// Static cache shared by every method in the class. AddData, readData and LoadAllData add
		/// to it, DeleteData removes single entries, and UnLoadAllData and ClearData empty it.
		/// </summary>
		public static Dictionary<int, tve_form_list_data> dataMap = new Dictionary<int, tve_form_list_data>();

		/// <summary>
		/// Counts rows in the database table, not entries in dataMap; the two differ whenever only
		/// part of the table has been loaded.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
		}
	
		/// <summary>
		/// Takes the same parallel col/op/value filter as the GetDataByQuery overloads and counts
		/// matching table rows without loading them.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Loads one row by id into dataMap. Returns false when no row matches, and in that case it
		/// calls Close before returning.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string idStr = Convert.ToString(idParm);
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(
			tableName, new string[]{"*"},new string[]{"id"}, new string[]{"="}, new string[]{idStr});
			
			
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}
			// Every column is located by name through GetOrdinal, so the order of columns in the
			// table does not affect which field gets which value.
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

			tve_form_list.tve_form_list_data tve_form_listInst = new tve_form_list.tve_form_list_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order);
			// This is reached only after a ContainsKey check in GetDataById or InsertData has
			// found the id missing, so Add does not meet an existing key here.
			dataMap.Add(id, tve_form_listInst);

			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}
	
		public static tve_form_list.tve_form_list_data GetDataById(int id)
		{
			// The cache is checked first, so a repeated lookup costs no query. A miss triggers
			// AddData, and null comes back only when the table has no row with this id either.
			if (!dataMap.ContainsKey(id))
			{
				if (!AddData(id))
				{
					return null;
				}
			}
			return dataMap[id];
		}	
	
		private static List<tve_form_list_data> readData(Mono.Data.Sqlite.SqliteDataReader reader)
		{
			//构造结果
			List<tve_form_list_data> retList = new List<tve_form_list_data>();
			while (reader.Read())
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
				tve_form_list.tve_form_list_data tve_form_listInst = new tve_form_list.tve_form_list_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order);
				// An id already in dataMap keeps its cached instance, yet the freshly built object
				// is still added to the result list. Editing a returned item therefore changes
				// dataMap only for ids that were not cached before this query.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, tve_form_listInst);
				}
				
				retList.Add(tve_form_listInst);
			}

			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return retList;
		}

		/// <summary>
		/// col, op and value are parallel arrays, one entry per condition, in the form AddData
		/// uses: {"id"}, {"="}, {"12"} selects the row with id 12.
		/// </summary>
		public static List<tve_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		public static List<tve_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, 
				new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		/// <summary>
		/// start and count are handed to SelectWhere unchanged; no range check is made here.
		/// </summary>
		public static List<tve_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, 
				new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		public static List<tve_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, 
				new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
		
			return readData(reader);
		}
		
	    public static void LoadAllData()
	    {
			// The cache is cleared before the full read because Add below throws ArgumentException
			// on an id already present. The same exception would come from two table rows sharing
			// one id.
			UnLoadAllData();
            Mono.Data.Sqlite.SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
            while (reader.Read())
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

				tve_form_list.tve_form_list_data tve_form_listInst = new tve_form_list.tve_form_list_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order);
	            dataMap.Add(id, tve_form_listInst);
			}
            DataBaseMgr.GetInstance().dynamicDBA.Close();
	    }
	    public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
		
		 //返回数据库里添加的数据
		public static tve_form_list.tve_form_list_data InsertData(int idParm)
		{
			// An id that is already cached skips the insert and returns the cached object, even if
			// the table row has since changed. A new id inserts a row with only the id column set,
			// then reads the full row back through AddData. If that read fails, dataMap[idParm]
			// throws KeyNotFoundException.
			if (!dataMap.ContainsKey(idParm))
			{
				string idStr = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[]{"id"}, new string[]{idStr});
				AddData(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap[idParm];
		}
		
		 public static void DeleteData(int idParm)
		 {
			// The database delete happens only for an id present in dataMap, so a row that exists
			// in the table but was never loaded survives this call.
			if (dataMap.ContainsKey(idParm))
			{
				string idStr = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName,  new string[]{"id"}, new string[]{idStr});
				dataMap.Remove(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		 public static void SaveData(int id)
		 {
            // For an id found neither in the cache nor in the table, GetDataById returns null and
            // the first field access below throws NullReferenceException.
            tve_form_list.tve_form_list_data tve_form_listInst = GetDataById(id);
            string idStr = Convert.ToString(id);
            
			// The id column is written from the object's id field while the WHERE uses the key
			// passed in. If dataMap[3].id had been set to 8, the row with id 3 would be renumbered
			// to 8.
			string idStr101 = Convert.ToString(tve_form_listInst.id);
			string idStr102 = Convert.ToString(tve_form_listInst.level_id);
			string idStr103 = Convert.ToString(tve_form_listInst.hero_id);
			// Floats are formatted with the invariant culture, so the decimal separator does not
			// depend on the locale the game runs under.
			string idStr104 = Convert.ToString(tve_form_listInst.hero_pos_x, CultureInfo.InvariantCulture);
			string idStr105 = Convert.ToString(tve_form_listInst.hero_pos_y, CultureInfo.InvariantCulture);
			string idStr106 = Convert.ToString(tve_form_listInst.hero_pos_z, CultureInfo.InvariantCulture);
			string idStr107 = Convert.ToString(tve_form_listInst.army_id);
			string idStr108 = Convert.ToString(tve_form_listInst.team_shape);
			string idStr109 = Convert.ToString(tve_form_listInst.member_num);
			string idStr110 = Convert.ToString(tve_form_listInst.pos_x, CultureInfo.InvariantCulture);
			string idStr111 = Convert.ToString(tve_form_listInst.pos_y, CultureInfo.InvariantCulture);
			string idStr112 = Convert.ToString(tve_form_listInst.pos_z, CultureInfo.InvariantCulture);
			string idStr113 = Convert.ToString(tve_form_listInst.team_type);
			string idStr114 = Convert.ToString(tve_form_listInst.card_id);
			string idStr115 = Convert.ToString(tve_form_listInst.suits);
			string idStr116 = Convert.ToString(tve_form_listInst.num);
			string idStr117 = Convert.ToString(tve_form_listInst.level);
			string idStr118 = Convert.ToString(tve_form_listInst.quality);
			string idStr119 = Convert.ToString(tve_form_listInst.grade);
			string idStr120 = Convert.ToString(tve_form_listInst.star);
			string idStr121 = Convert.ToString(tve_form_listInst.status);
			string idStr122 = Convert.ToString(tve_form_listInst.wave);
			string idStr123 = Convert.ToString(tve_form_listInst.show_type);
			string idStr124 = Convert.ToString(tve_form_listInst.skill_order);
 
			
			// Names and values are paired by position, so both arrays must keep the same order.
			// For example, the fourth name, "hero_pos_x", takes idStr104, and "id" is matched
			// against idStr for the single row updated.
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id", "level_id", "hero_id", "hero_pos_x", "hero_pos_y", "hero_pos_z", "army_id", "team_shape", "member_num", "pos_x", "pos_y", "pos_z", "team_type", "card_id", "suits", "num", "level", "quality", "grade", "star", "status", "wave", "show_type", "skill_order"},
		                                                        new string[]{idStr101, idStr102, idStr103, idStr104, idStr105, idStr106, idStr107, idStr108, idStr109, idStr110, idStr111, idStr112, idStr113, idStr114, idStr115, idStr116, idStr117, idStr118, idStr119, idStr120, idStr121, idStr122, idStr123, idStr124}, 
			                                                    "id", idStr);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return;

    	}

		public static void ClearData()
		{
			// The table's rows are removed and the cache is emptied in the same call, so
			// afterwards both GetDataCount and dataMap.Count are zero.
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
			dataMap.Clear();
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		public static void SaveAllData()
		{
			// Runs one UpdateInto and one Close per cached entry. Because every key is already
			// cached, GetDataById never calls AddData, and dataMap is not modified while the
			// foreach enumerates it.
			foreach (KeyValuePair<int, tve_form_list_data> pair in dataMap)
            {
                SaveData(pair.Key);
            }
		}

}
}
