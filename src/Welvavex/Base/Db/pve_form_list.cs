/*
 * Maps rows of the pve_form_list table in the dynamic database to pve_form_list_data objects and
 * caches them in the static dataMap by id. Reads go through DbAccess, copy each column into a new
 * object, add it to the cache when the id is new, and then Close the accessor so the shared reader
 * is released. Writes change the database first and then the cache. InsertData adds a row with
 * only its id and reads it back, DeleteData removes row and entry, ClearData empties both, and
 * SaveData writes one cached object back. Outside LoadAllData a cached entry is never re-read, so
 * edits to a cached object stand until they are saved or reloaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	public class pve_form_list
	{
		private const string tableName = "pve_form_list";
		
		/// <summary>
		/// Holds one row; each field is filled from the table column of the same name, and the
		/// empty constructor leaves every field zero.
		/// </summary>
		public class pve_form_list_data {
			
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
			public pve_form_list_data () {}
			public pve_form_list_data (
				int id,
				int level_id,
				int hero_id,
				float hero_pos_x,
				float hero_pos_y,
				float hero_pos_z,
				int army_id,
				int team_shape,
				int member_num,
				float pos_x,
				float pos_y,
				float pos_z,
				int team_type,
				int card_id,
				int suits,
				int num,
				int level,
				int quality,
				int grade,
				int star,
				int status,
				int wave,
				int show_type,
				int skill_order ) {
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
		/// Shared by all callers; it is emptied only by UnLoadAllData, LoadAllData and ClearData,
		/// and DeleteData removes single entries.
		/// </summary>
		public static Dictionary<int, pve_form_list_data> dataMap = new Dictionary<int, pve_form_list_data>();
		
		public static int GetDataCount() {
			// Counts rows in the database, not in the cache, so rows never loaded are included.
			return DataBaseMgr.GetInstance ().dynamicDBA.GetRowCount (tableName);
		}
		
		public static int GetDataCount(string[] col, string[] op, string[] value) {
			return DataBaseMgr.GetInstance ().dynamicDBA.GetRowCount (tableName, col, op, value);
		}
		
		/// <summary>
		/// Loads one row by id into the cache and reports whether it existed. dataMap.Add throws
		/// for an id already cached, so both callers check the cache first.
		/// </summary>
		private static bool AddData(int idParm) {
			string id = Convert.ToString(idParm);
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName,new string[]{"*"},new string[]{"id"},new string[]{"="},new string[]{id});
			if (!reader.Read()) {
				// The early return skips the Close at the end, so the reader is released here as
				// well.
				DataBaseMgr.GetInstance ().dynamicDBA.Close();
				return false;
			}
			int _id = reader.GetInt32(reader.GetOrdinal("id"));
			int _level_id = reader.GetInt32(reader.GetOrdinal("level_id"));
			int _hero_id = reader.GetInt32(reader.GetOrdinal("hero_id"));
			float _hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
			float _hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
			float _hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
			int _army_id = reader.GetInt32(reader.GetOrdinal("army_id"));
			int _team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
			int _member_num = reader.GetInt32(reader.GetOrdinal("member_num"));
			float _pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
			float _pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
			float _pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));
			int _team_type = reader.GetInt32(reader.GetOrdinal("team_type"));
			int _card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
			int _suits = reader.GetInt32(reader.GetOrdinal("suits"));
			int _num = reader.GetInt32(reader.GetOrdinal("num"));
			int _level = reader.GetInt32(reader.GetOrdinal("level"));
			int _quality = reader.GetInt32(reader.GetOrdinal("quality"));
			int _grade = reader.GetInt32(reader.GetOrdinal("grade"));
			int _star = reader.GetInt32(reader.GetOrdinal("star"));
			int _status = reader.GetInt32(reader.GetOrdinal("status"));
			int _wave = reader.GetInt32(reader.GetOrdinal("wave"));
			int _show_type = reader.GetInt32(reader.GetOrdinal("show_type"));
			int _skill_order = reader.GetInt32(reader.GetOrdinal("skill_order"));
			pve_form_list_data data = new pve_form_list_data(_id,_level_id,_hero_id,_hero_pos_x,_hero_pos_y,_hero_pos_z,_army_id,_team_shape,_member_num,_pos_x,_pos_y,_pos_z,_team_type,_card_id,_suits,_num,_level,_quality,_grade,_star,_status,_wave,_show_type,_skill_order);
			dataMap.Add (_id, data);
			DataBaseMgr.GetInstance ().dynamicDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Serves from the cache when it can. On a miss it queries once and returns null when no
		/// row has that id. The returned object is the cached one, so changes to it are what
		/// SaveData writes.
		/// </summary>
		public static pve_form_list_data GetDataById(int id) {
			if (!dataMap.ContainsKey(id)) {
				if (!AddData (id)) {
					return null;
				}
			}
			return dataMap [id];
		}
		
		/// <summary>
		/// Reads every remaining row of the reader. When an id is already cached, the cached object
		/// is kept and returned in the list, so edits to that list entry are what SaveData writes.
		/// </summary>
		private static List<pve_form_list_data> readData(SqliteDataReader reader) {
			List<pve_form_list_data> _dataList = new List<pve_form_list_data>();
			while(reader.Read()) {
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _level_id = reader.GetInt32(reader.GetOrdinal("level_id"));
				int _hero_id = reader.GetInt32(reader.GetOrdinal("hero_id"));
				float _hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
				float _hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
				float _hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
				int _army_id = reader.GetInt32(reader.GetOrdinal("army_id"));
				int _team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
				int _member_num = reader.GetInt32(reader.GetOrdinal("member_num"));
				float _pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
				float _pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
				float _pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));
				int _team_type = reader.GetInt32(reader.GetOrdinal("team_type"));
				int _card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
				int _suits = reader.GetInt32(reader.GetOrdinal("suits"));
				int _num = reader.GetInt32(reader.GetOrdinal("num"));
				int _level = reader.GetInt32(reader.GetOrdinal("level"));
				int _quality = reader.GetInt32(reader.GetOrdinal("quality"));
				int _grade = reader.GetInt32(reader.GetOrdinal("grade"));
				int _star = reader.GetInt32(reader.GetOrdinal("star"));
				int _status = reader.GetInt32(reader.GetOrdinal("status"));
				int _wave = reader.GetInt32(reader.GetOrdinal("wave"));
				int _show_type = reader.GetInt32(reader.GetOrdinal("show_type"));
				int _skill_order = reader.GetInt32(reader.GetOrdinal("skill_order"));
				pve_form_list_data data =  new pve_form_list_data(_id,_level_id,_hero_id,_hero_pos_x,_hero_pos_y,_hero_pos_z,_army_id,_team_shape,_member_num,_pos_x,_pos_y,_pos_z,_team_type,_card_id,_suits,_num,_level,_quality,_grade,_star,_status,_wave,_show_type,_skill_order);
				if (!dataMap.ContainsKey(_id)) {
					dataMap.Add (_id, data);
				}
				_dataList.Add(dataMap [_id]);
			}
			// One Close after the loop releases the reader from whichever SelectWhere call
			// produced it.
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return _dataList;
		}
		
		/// <summary>
		/// For example, col {level_id}, op {=}, value {3} returns every row with level_id 3, in no
		/// set order.
		/// </summary>
		public static List<pve_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op,value);
			return readData (reader);
		}
		
		public static List<pve_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData (reader);
		}
		
		/// <summary>
		/// start and count become LIMIT start,count, so start 0 and count 5 give at most the first
		/// five matches.
		/// </summary>
		public static List<pve_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData (reader);
		}
		
		public static List<pve_form_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData (reader);
		}
		
		public static void LoadAllData() {
			// The cache is cleared first because the loop uses dataMap.Add, which throws on an id
			// already present.
			UnLoadAllData ();
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			while(reader.Read()) {
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _level_id = reader.GetInt32(reader.GetOrdinal("level_id"));
				int _hero_id = reader.GetInt32(reader.GetOrdinal("hero_id"));
				float _hero_pos_x = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
				float _hero_pos_y = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
				float _hero_pos_z = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
				int _army_id = reader.GetInt32(reader.GetOrdinal("army_id"));
				int _team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
				int _member_num = reader.GetInt32(reader.GetOrdinal("member_num"));
				float _pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
				float _pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
				float _pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));
				int _team_type = reader.GetInt32(reader.GetOrdinal("team_type"));
				int _card_id = reader.GetInt32(reader.GetOrdinal("card_id"));
				int _suits = reader.GetInt32(reader.GetOrdinal("suits"));
				int _num = reader.GetInt32(reader.GetOrdinal("num"));
				int _level = reader.GetInt32(reader.GetOrdinal("level"));
				int _quality = reader.GetInt32(reader.GetOrdinal("quality"));
				int _grade = reader.GetInt32(reader.GetOrdinal("grade"));
				int _star = reader.GetInt32(reader.GetOrdinal("star"));
				int _status = reader.GetInt32(reader.GetOrdinal("status"));
				int _wave = reader.GetInt32(reader.GetOrdinal("wave"));
				int _show_type = reader.GetInt32(reader.GetOrdinal("show_type"));
				int _skill_order = reader.GetInt32(reader.GetOrdinal("skill_order"));
				pve_form_list_data data =  new pve_form_list_data(_id,_level_id,_hero_id,_hero_pos_x,_hero_pos_y,_hero_pos_z,_army_id,_team_shape,_member_num,_pos_x,_pos_y,_pos_z,_team_type,_card_id,_suits,_num,_level,_quality,_grade,_star,_status,_wave,_show_type,_skill_order);
				dataMap.Add(_id, data);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		public static void UnLoadAllData() {
			dataMap.Clear();
		}
		
		/// <summary>
		/// Inserts a row holding only its id, then reads it back so the cache gets the database's
		/// values for every other column. If the id is already cached, nothing is written and the
		/// cached object is returned.
		/// </summary>
		public static pve_form_list_data InsertData(int idParm) {
			if (!dataMap.ContainsKey (idParm)) {
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName,new string[]{"id"},new string[]{id});
				AddData(idParm);
			}
			// Runs on both paths; after AddData its own Close has already run, and this one finds
			// nothing left to release.
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap [idParm];
		}
		
		public static void DeleteData(int idParm) {
			// Only cached ids are deleted; a row that exists in the database but was never loaded
			// stays in place.
			if (dataMap.ContainsKey (idParm)) {
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName,new string[]{"id"},new string[]{id});
				dataMap.Remove(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		public static void SaveData(int id) {
			// An uncached id is loaded first; an id with no row gives null, and data.id then
			// throws NullReferenceException.
			pve_form_list_data data = GetDataById(id);
			string _idWhere = Convert.ToString(id);
			string _id = Convert.ToString(data.id);
			string _level_id = Convert.ToString(data.level_id);
			string _hero_id = Convert.ToString(data.hero_id);
			// Floats use the invariant culture, so the decimal separator is always a dot whatever
			// the device locale.
			string _hero_pos_x = Convert.ToString(data.hero_pos_x, CultureInfo.InvariantCulture);
			string _hero_pos_y = Convert.ToString(data.hero_pos_y, CultureInfo.InvariantCulture);
			string _hero_pos_z = Convert.ToString(data.hero_pos_z, CultureInfo.InvariantCulture);
			string _army_id = Convert.ToString(data.army_id);
			string _team_shape = Convert.ToString(data.team_shape);
			string _member_num = Convert.ToString(data.member_num);
			string _pos_x = Convert.ToString(data.pos_x, CultureInfo.InvariantCulture);
			string _pos_y = Convert.ToString(data.pos_y, CultureInfo.InvariantCulture);
			string _pos_z = Convert.ToString(data.pos_z, CultureInfo.InvariantCulture);
			string _team_type = Convert.ToString(data.team_type);
			string _card_id = Convert.ToString(data.card_id);
			string _suits = Convert.ToString(data.suits);
			string _num = Convert.ToString(data.num);
			string _level = Convert.ToString(data.level);
			string _quality = Convert.ToString(data.quality);
			string _grade = Convert.ToString(data.grade);
			string _star = Convert.ToString(data.star);
			string _status = Convert.ToString(data.status);
			string _wave = Convert.ToString(data.wave);
			string _show_type = Convert.ToString(data.show_type);
			string _skill_order = Convert.ToString(data.skill_order);
			// All 24 columns are written, id included. UpdateInto puts the first value, the id,
			// into the SQL text and binds the other 23 as @p1 to @p23, and the WHERE matches the
			// id that was asked for.
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id","level_id","hero_id","hero_pos_x","hero_pos_y","hero_pos_z","army_id","team_shape","member_num","pos_x","pos_y","pos_z","team_type","card_id","suits","num","level","quality","grade","star","status","wave","show_type","skill_order"}, new string[]{_id,_level_id,_hero_id,_hero_pos_x,_hero_pos_y,_hero_pos_z,_army_id,_team_shape,_member_num,_pos_x,_pos_y,_pos_z,_team_type,_card_id,_suits,_num,_level,_quality,_grade,_star,_status,_wave,_show_type,_skill_order}, "id", _idWhere);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		public static void ClearData() {
			// Empties the whole table and then the cache, so both agree afterward.
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
			dataMap.Clear();
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}
		
		public static void SaveAllData() {
			// Each key is already cached, so SaveData does not change the dictionary while it is
			// enumerated; each entry costs one UPDATE, with no transaction around them.
			foreach(var data in dataMap ) {
				SaveData(data.Key);
			}
		}
		
	}
}
