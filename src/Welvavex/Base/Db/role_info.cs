/*
 * Loads rows of the "role_info" SQLite table into role_info_data objects and caches them in one
 * static dictionary keyed by row id. Single rows are fetched lazily by GetDataById through
 * AddData, LoadAllData replaces the cache with the whole table, and the GetDataByQuery overloads
 * run filtered, ordered or paged selects through readData, which adds only ids the cache does not
 * yet hold. Every path reads through the same DataBaseMgr.GetInstance().staticDBA object and calls
 * its Close after reading. Columns are looked up by name, so the table's column order does not
 * matter, but every column named here must exist.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Collections.Generic;

namespace Welvavex.Base.Db
{
	/// <summary>
	/// All data and methods are static, so callers use the class directly and share one cache
	/// across the whole program.
	/// </summary>
	public class role_info
	{
		/// <summary>
		/// Creating an instance sets up nothing; it gives no access to data beyond what the static
		/// members already give.
		/// </summary>
		public role_info(){
		}
		
		/// <summary>
		/// One table row held as public mutable fields; objects handed out by the cache are shared,
		/// so a change made by one caller is seen by every later reader of the same id.
		/// </summary>
		public class role_info_data{
			/// <summary>
			/// Primary key of the row and the key under which the object is stored in dataMap.
			/// </summary>
			public int id;
			public string base_name;
			public int suits;
			public int restriction;
			public int brain_type;
			public int ph_atk;
			public int mg_atk;
			public int ph_def;
			public int mg_def;
			public int hp;
			public int common_atk_type;
			public int common_atk_ph_ratio;
			public int common_atk_mg_ratio;
			public int skill_atk_type;
			public int skill_atk_ph_ratio;
			public int skill_atk_mg_ratio;
			public int move_speed;
			public int attack_speed;
			public int max_attack_scope;
			public int min_attack_scope;
			public int damage_radius;
			public int search_scope;
			public int space;
			/// <summary>
			/// The army_limit1..5 fields sit here, while army_limit0 is declared further down after
			/// soldiers_career, and the constructor and all three readers follow that same order.
			/// </summary>
			public int army_limit1;
			public int army_limit2;
			public int army_limit3;
			public int army_limit4;
			public int army_limit5;
			public int ph_atk_up;
			public int mg_atk_up;
			public int ph_def_up;
			public int mg_def_up;
			public int health_up;
			public int up_star1;
			public int up_star2;
			public int up_star3;
			public int up_star4;
			public int up_star5;
			public int soldiers_career;
			/// <summary>
			/// Declared out of numeric order with army_limit1..5; anyone passing arguments
			/// positionally must put it after soldiers_career, not before army_limit1.
			/// </summary>
			public int army_limit0;
			public int hit_rate;
			public int magic;
			public int dodge;
			public int crit;
			public int role_type;
			/// <summary>
			/// role_name, nickname and role_describe are read with GetInt32, so they hold integers
			/// rather than text.
			/// </summary>
			public int role_name;
			public int nickname;
			public int role_describe;
			/// <summary>
			/// This and the other string fields are filled with GetString from same-named columns.
			/// </summary>
			public string icon_name;
			public string avatar_name;
			public int skill_id;
			public int scale_factor_menu;
			public int scale_factor_battle;
			public string action_name;
			public string line_rush;
			public string line_retreat;
			public string line_skill;
			public string bullet_res;
			
			/// <summary>
			/// Leaves every int at 0 and every string at null; none of the loaders in this class
			/// use it.
			/// </summary>
			public role_info_data(){}
			
			/// <summary>
			/// Copies each argument into the field of the same name. The 58 parameters are
			/// positional and mostly of the same type, so swapping two int arguments at a call site
			/// compiles but silently stores values in the wrong fields; the three call sites below
			/// pass them in declaration order.
			/// </summary>
			public role_info_data(int id, string base_name, int suits, int restriction, int brain_type, int ph_atk, int mg_atk, int ph_def, int mg_def, int hp, int common_atk_type, int common_atk_ph_ratio, int common_atk_mg_ratio, int skill_atk_type, int skill_atk_ph_ratio, int skill_atk_mg_ratio, int move_speed, int attack_speed, int max_attack_scope, int min_attack_scope, int damage_radius, int search_scope, int space, int army_limit1, int army_limit2, int army_limit3, int army_limit4, int army_limit5, int ph_atk_up, int mg_atk_up, int ph_def_up, int mg_def_up, int health_up, int up_star1, int up_star2, int up_star3, int up_star4, int up_star5, int soldiers_career, int army_limit0, int hit_rate, int magic, int dodge, int crit, int role_type, int role_name, int nickname, int role_describe, string icon_name, string avatar_name, int skill_id, int scale_factor_menu, int scale_factor_battle, string action_name, string line_rush, string line_retreat, string line_skill, string bullet_res)
			{
				this.id = id;
				this.base_name = base_name;
				this.suits = suits;
				this.restriction = restriction;
				this.brain_type = brain_type;
				this.ph_atk = ph_atk;
				this.mg_atk = mg_atk;
				this.ph_def = ph_def;
				this.mg_def = mg_def;
				this.hp = hp;
				this.common_atk_type = common_atk_type;
				this.common_atk_ph_ratio = common_atk_ph_ratio;
				this.common_atk_mg_ratio = common_atk_mg_ratio;
				this.skill_atk_type = skill_atk_type;
				this.skill_atk_ph_ratio = skill_atk_ph_ratio;
				this.skill_atk_mg_ratio = skill_atk_mg_ratio;
				this.move_speed = move_speed;
				this.attack_speed = attack_speed;
				this.max_attack_scope = max_attack_scope;
				this.min_attack_scope = min_attack_scope;
				this.damage_radius = damage_radius;
				this.search_scope = search_scope;
				this.space = space;
				this.army_limit1 = army_limit1;
				this.army_limit2 = army_limit2;
				this.army_limit3 = army_limit3;
				this.army_limit4 = army_limit4;
				this.army_limit5 = army_limit5;
				this.ph_atk_up = ph_atk_up;
				this.mg_atk_up = mg_atk_up;
				this.ph_def_up = ph_def_up;
				this.mg_def_up = mg_def_up;
				this.health_up = health_up;
				this.up_star1 = up_star1;
				this.up_star2 = up_star2;
				this.up_star3 = up_star3;
				this.up_star4 = up_star4;
				this.up_star5 = up_star5;
				this.soldiers_career = soldiers_career;
				this.army_limit0 = army_limit0;
				this.hit_rate = hit_rate;
				this.magic = magic;
				this.dodge = dodge;
				this.crit = crit;
				this.role_type = role_type;
				this.role_name = role_name;
				this.nickname = nickname;
				this.role_describe = role_describe;
				this.icon_name = icon_name;
				this.avatar_name = avatar_name;
				this.skill_id = skill_id;
				this.scale_factor_menu = scale_factor_menu;
				this.scale_factor_battle = scale_factor_battle;
				this.action_name = action_name;
				this.line_rush = line_rush;
				this.line_retreat = line_retreat;
				this.line_skill = line_skill;
				this.bullet_res = bullet_res;
			}
		}

		/// <summary>
		/// Shared cache of loaded rows. It starts empty, grows through GetDataById and
		/// GetDataByQuery, is refilled by LoadAllData and emptied by UnLoadAllData.
		/// </summary>
		public static Dictionary<int, role_info_data> dataMap = new Dictionary<int, role_info_data>();
		
		/// <summary>
		/// Table name passed to every staticDBA call in this class.
		/// </summary>
		private const string tableName = "role_info";
		
		/// <summary>
		/// Counts rows in the database itself, so the result does not depend on what dataMap holds.
		/// </summary>
		public static int GetDataCount(){
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		/// <summary>
		/// col, op and value are passed unchanged to GetRowCount as the filter; the cache is
		/// neither read nor updated.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value){
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Fetches the row whose id equals idParm and stores it in dataMap; returns false when no
		/// such row exists. It does not check dataMap first, so its only caller tests ContainsKey
		/// before calling.
		/// </summary>
		private static bool AddData(int idParm){
			// The id is sent as text because SelectWhere takes its filter values as strings.
			string id = System.Convert.ToString(idParm);
			// Selects all columns where id = idParm; only the first row the reader returns is
			// used.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			// No matching row: the database object is closed and nothing is cached, so a later
			// lookup of the same id queries the database again.
			if(!reader.Read()){
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
		
			// Each column is located by name through GetOrdinal and read with the getter for its
			// declared type.
			int varid = reader.GetInt32(reader.GetOrdinal("id"));
			string varbase_name = reader.GetString(reader.GetOrdinal("base_name"));
			int varsuits = reader.GetInt32(reader.GetOrdinal("suits"));
			int varrestriction = reader.GetInt32(reader.GetOrdinal("restriction"));
			int varbrain_type = reader.GetInt32(reader.GetOrdinal("brain_type"));
			int varph_atk = reader.GetInt32(reader.GetOrdinal("ph_atk"));
			int varmg_atk = reader.GetInt32(reader.GetOrdinal("mg_atk"));
			int varph_def = reader.GetInt32(reader.GetOrdinal("ph_def"));
			int varmg_def = reader.GetInt32(reader.GetOrdinal("mg_def"));
			int varhp = reader.GetInt32(reader.GetOrdinal("hp"));
			int varcommon_atk_type = reader.GetInt32(reader.GetOrdinal("common_atk_type"));
			int varcommon_atk_ph_ratio = reader.GetInt32(reader.GetOrdinal("common_atk_ph_ratio"));
			int varcommon_atk_mg_ratio = reader.GetInt32(reader.GetOrdinal("common_atk_mg_ratio"));
			int varskill_atk_type = reader.GetInt32(reader.GetOrdinal("skill_atk_type"));
			int varskill_atk_ph_ratio = reader.GetInt32(reader.GetOrdinal("skill_atk_ph_ratio"));
			int varskill_atk_mg_ratio = reader.GetInt32(reader.GetOrdinal("skill_atk_mg_ratio"));
			int varmove_speed = reader.GetInt32(reader.GetOrdinal("move_speed"));
			int varattack_speed = reader.GetInt32(reader.GetOrdinal("attack_speed"));
			int varmax_attack_scope = reader.GetInt32(reader.GetOrdinal("max_attack_scope"));
			int varmin_attack_scope = reader.GetInt32(reader.GetOrdinal("min_attack_scope"));
			int vardamage_radius = reader.GetInt32(reader.GetOrdinal("damage_radius"));
			int varsearch_scope = reader.GetInt32(reader.GetOrdinal("search_scope"));
			int varspace = reader.GetInt32(reader.GetOrdinal("space"));
			int varArmy_limit1 = reader.GetInt32(reader.GetOrdinal("army_limit1"));
			int varArmy_limit2 = reader.GetInt32(reader.GetOrdinal("army_limit2"));
			int varArmy_limit3 = reader.GetInt32(reader.GetOrdinal("army_limit3"));
			int varArmy_limit4 = reader.GetInt32(reader.GetOrdinal("army_limit4"));
			int varArmy_limit5 = reader.GetInt32(reader.GetOrdinal("army_limit5"));
			int varph_atk_up = reader.GetInt32(reader.GetOrdinal("ph_atk_up"));
			int varmg_atk_up = reader.GetInt32(reader.GetOrdinal("mg_atk_up"));
			int varph_def_up = reader.GetInt32(reader.GetOrdinal("ph_def_up"));
			int varmg_def_up = reader.GetInt32(reader.GetOrdinal("mg_def_up"));
			int varhealth_up = reader.GetInt32(reader.GetOrdinal("health_up"));
			int varup_star1 = reader.GetInt32(reader.GetOrdinal("up_star1"));
			int varup_star2 = reader.GetInt32(reader.GetOrdinal("up_star2"));
			int varup_star3 = reader.GetInt32(reader.GetOrdinal("up_star3"));
			int varup_star4 = reader.GetInt32(reader.GetOrdinal("up_star4"));
			int varup_star5 = reader.GetInt32(reader.GetOrdinal("up_star5"));
			int varsoldiers_career = reader.GetInt32(reader.GetOrdinal("soldiers_career"));
			int varArmy_limit0 = reader.GetInt32(reader.GetOrdinal("army_limit0"));
			int varhit_rate = reader.GetInt32(reader.GetOrdinal("hit_rate"));
			int varmagic = reader.GetInt32(reader.GetOrdinal("magic"));
			int vardodge = reader.GetInt32(reader.GetOrdinal("dodge"));
			int varcrit = reader.GetInt32(reader.GetOrdinal("crit"));
			int varrole_type = reader.GetInt32(reader.GetOrdinal("role_type"));
			int varrole_name = reader.GetInt32(reader.GetOrdinal("role_name"));
			int varnickname = reader.GetInt32(reader.GetOrdinal("nickname"));
			int varrole_describe = reader.GetInt32(reader.GetOrdinal("role_describe"));
			string varicon_name = reader.GetString(reader.GetOrdinal("icon_name"));
			string varavatar_name = reader.GetString(reader.GetOrdinal("avatar_name"));
			int varskill_id = reader.GetInt32(reader.GetOrdinal("skill_id"));
			int varscale_factor_menu = reader.GetInt32(reader.GetOrdinal("scale_factor_menu"));
			int varscale_factor_battle = reader.GetInt32(reader.GetOrdinal("scale_factor_battle"));
			string varaction_name = reader.GetString(reader.GetOrdinal("action_name"));
			string varline_rush = reader.GetString(reader.GetOrdinal("line_rush"));
			string varline_retreat = reader.GetString(reader.GetOrdinal("line_retreat"));
			string varline_skill = reader.GetString(reader.GetOrdinal("line_skill"));
			string varbullet_res = reader.GetString(reader.GetOrdinal("bullet_res"));
			
			role_info_data data;
			// Arguments follow the constructor's order, including army_limit0 after
			// soldiers_career.
			data = new role_info_data(varid, varbase_name, varsuits, varrestriction, varbrain_type, varph_atk, varmg_atk, varph_def, varmg_def, varhp, varcommon_atk_type, varcommon_atk_ph_ratio, varcommon_atk_mg_ratio, varskill_atk_type, varskill_atk_ph_ratio, varskill_atk_mg_ratio, varmove_speed, varattack_speed, varmax_attack_scope, varmin_attack_scope, vardamage_radius, varsearch_scope, varspace, varArmy_limit1, varArmy_limit2, varArmy_limit3, varArmy_limit4, varArmy_limit5, varph_atk_up, varmg_atk_up, varph_def_up, varmg_def_up, varhealth_up, varup_star1, varup_star2, varup_star3, varup_star4, varup_star5, varsoldiers_career, varArmy_limit0, varhit_rate, varmagic, vardodge, varcrit, varrole_type, varrole_name, varnickname, varrole_describe, varicon_name, varavatar_name, varskill_id, varscale_factor_menu, varscale_factor_battle, varaction_name, varline_rush, varline_retreat, varline_skill, varbullet_res);

			// Stored under the id read from the row, which equals idParm because the query
			// filtered on it; Dictionary.Add throws if that key is already present.
			dataMap.Add(varid, data);
			// Closed only after every column has been read, since the reader comes from this same
			// database object.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}

		/// <summary>
		/// Returns the cached row for id, loading it on first request, or null when the table has
		/// no such id. Example: with an empty cache, GetDataById(7) calls AddData(7), which finds
		/// the row, stores it under 7 and returns true, and the method returns dataMap[7]; a second
		/// call finds key 7 and skips the database.
		/// </summary>
		public static role_info_data GetDataById(int id){
			// The inner if binds to this one, so AddData runs only on a cache miss and null is
			// returned only when that load fails.
			if ( !dataMap.ContainsKey(id) )
				if (!AddData (id))
					return null;
				
			// Reached when the key was already cached or AddData just added it, so the indexer
			// cannot miss here.
			return dataMap[id];
		}
		
		/// <summary>
		/// Turns every remaining row of reader into a role_info_data and returns them in reader
		/// order; an empty result gives an empty list. The database object is closed before
		/// returning.
		/// </summary>
		private static List<role_info_data> readData(SqliteDataReader reader){
			List<role_info_data> dataList = new List<role_info_data>();
			// Column reading matches AddData and LoadAllData field for field, so a column added to
			// the table must be read in all three places.
			while(reader.Read()){
				int varid = reader.GetInt32(reader.GetOrdinal("id"));
				string varbase_name = reader.GetString(reader.GetOrdinal("base_name"));
				int varsuits = reader.GetInt32(reader.GetOrdinal("suits"));
				int varrestriction = reader.GetInt32(reader.GetOrdinal("restriction"));
				int varbrain_type = reader.GetInt32(reader.GetOrdinal("brain_type"));
				int varph_atk = reader.GetInt32(reader.GetOrdinal("ph_atk"));
				int varmg_atk = reader.GetInt32(reader.GetOrdinal("mg_atk"));
				int varph_def = reader.GetInt32(reader.GetOrdinal("ph_def"));
				int varmg_def = reader.GetInt32(reader.GetOrdinal("mg_def"));
				int varhp = reader.GetInt32(reader.GetOrdinal("hp"));
				int varcommon_atk_type = reader.GetInt32(reader.GetOrdinal("common_atk_type"));
				int varcommon_atk_ph_ratio = reader.GetInt32(reader.GetOrdinal("common_atk_ph_ratio"));
				int varcommon_atk_mg_ratio = reader.GetInt32(reader.GetOrdinal("common_atk_mg_ratio"));
				int varskill_atk_type = reader.GetInt32(reader.GetOrdinal("skill_atk_type"));
				int varskill_atk_ph_ratio = reader.GetInt32(reader.GetOrdinal("skill_atk_ph_ratio"));
				int varskill_atk_mg_ratio = reader.GetInt32(reader.GetOrdinal("skill_atk_mg_ratio"));
				int varmove_speed = reader.GetInt32(reader.GetOrdinal("move_speed"));
				int varattack_speed = reader.GetInt32(reader.GetOrdinal("attack_speed"));
				int varmax_attack_scope = reader.GetInt32(reader.GetOrdinal("max_attack_scope"));
				int varmin_attack_scope = reader.GetInt32(reader.GetOrdinal("min_attack_scope"));
				int vardamage_radius = reader.GetInt32(reader.GetOrdinal("damage_radius"));
				int varsearch_scope = reader.GetInt32(reader.GetOrdinal("search_scope"));
				int varspace = reader.GetInt32(reader.GetOrdinal("space"));
				int varArmy_limit1 = reader.GetInt32(reader.GetOrdinal("army_limit1"));
				int varArmy_limit2 = reader.GetInt32(reader.GetOrdinal("army_limit2"));
				int varArmy_limit3 = reader.GetInt32(reader.GetOrdinal("army_limit3"));
				int varArmy_limit4 = reader.GetInt32(reader.GetOrdinal("army_limit4"));
				int varArmy_limit5 = reader.GetInt32(reader.GetOrdinal("army_limit5"));
				int varph_atk_up = reader.GetInt32(reader.GetOrdinal("ph_atk_up"));
				int varmg_atk_up = reader.GetInt32(reader.GetOrdinal("mg_atk_up"));
				int varph_def_up = reader.GetInt32(reader.GetOrdinal("ph_def_up"));
				int varmg_def_up = reader.GetInt32(reader.GetOrdinal("mg_def_up"));
				int varhealth_up = reader.GetInt32(reader.GetOrdinal("health_up"));
				int varup_star1 = reader.GetInt32(reader.GetOrdinal("up_star1"));
				int varup_star2 = reader.GetInt32(reader.GetOrdinal("up_star2"));
				int varup_star3 = reader.GetInt32(reader.GetOrdinal("up_star3"));
				int varup_star4 = reader.GetInt32(reader.GetOrdinal("up_star4"));
				int varup_star5 = reader.GetInt32(reader.GetOrdinal("up_star5"));
				int varsoldiers_career = reader.GetInt32(reader.GetOrdinal("soldiers_career"));
				int varArmy_limit0 = reader.GetInt32(reader.GetOrdinal("army_limit0"));
				int varhit_rate = reader.GetInt32(reader.GetOrdinal("hit_rate"));
				int varmagic = reader.GetInt32(reader.GetOrdinal("magic"));
				int vardodge = reader.GetInt32(reader.GetOrdinal("dodge"));
				int varcrit = reader.GetInt32(reader.GetOrdinal("crit"));
				int varrole_type = reader.GetInt32(reader.GetOrdinal("role_type"));
				int varrole_name = reader.GetInt32(reader.GetOrdinal("role_name"));
				int varnickname = reader.GetInt32(reader.GetOrdinal("nickname"));
				int varrole_describe = reader.GetInt32(reader.GetOrdinal("role_describe"));
				string varicon_name = reader.GetString(reader.GetOrdinal("icon_name"));
				string varavatar_name = reader.GetString(reader.GetOrdinal("avatar_name"));
				int varskill_id = reader.GetInt32(reader.GetOrdinal("skill_id"));
				int varscale_factor_menu = reader.GetInt32(reader.GetOrdinal("scale_factor_menu"));
				int varscale_factor_battle = reader.GetInt32(reader.GetOrdinal("scale_factor_battle"));
				string varaction_name = reader.GetString(reader.GetOrdinal("action_name"));
				string varline_rush = reader.GetString(reader.GetOrdinal("line_rush"));
				string varline_retreat = reader.GetString(reader.GetOrdinal("line_retreat"));
				string varline_skill = reader.GetString(reader.GetOrdinal("line_skill"));
				string varbullet_res = reader.GetString(reader.GetOrdinal("bullet_res"));
				
				role_info_data data;
				data = new role_info_data(varid, varbase_name, varsuits, varrestriction, varbrain_type, varph_atk, varmg_atk, varph_def, varmg_def, varhp, varcommon_atk_type, varcommon_atk_ph_ratio, varcommon_atk_mg_ratio, varskill_atk_type, varskill_atk_ph_ratio, varskill_atk_mg_ratio, varmove_speed, varattack_speed, varmax_attack_scope, varmin_attack_scope, vardamage_radius, varsearch_scope, varspace, varArmy_limit1, varArmy_limit2, varArmy_limit3, varArmy_limit4, varArmy_limit5, varph_atk_up, varmg_atk_up, varph_def_up, varmg_def_up, varhealth_up, varup_star1, varup_star2, varup_star3, varup_star4, varup_star5, varsoldiers_career, varArmy_limit0, varhit_rate, varmagic, vardodge, varcrit, varrole_type, varrole_name, varnickname, varrole_describe, varicon_name, varavatar_name, varskill_id, varscale_factor_menu, varscale_factor_battle, varaction_name, varline_rush, varline_retreat, varline_skill, varbullet_res);

				// An id already in the cache keeps its existing object; the new one is not written
				// over it, so cached data is not refreshed by a query.
				if ( !dataMap.ContainsKey(varid) ) {
					dataMap.Add(varid, data);
				}
				// The list always receives the newly built object, so for an id that was already
				// cached the list and dataMap hold different instances with possibly different
				// field values.
				dataList.Add(data);
			}
			// Runs once after the loop, not per row, because the reader stays in use until the
			// last row is read.
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return dataList;
		}
		
		/// <summary>
		/// Filtered select: col, op and value are parallel arrays passed unchanged to SelectWhere,
		/// and all columns are requested so readData finds every name it looks up.
		/// </summary>
		public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value){
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		/// <summary>
		/// Same filter, with orderItem and orderOp passed through to SelectWhere for ordering the
		/// result.
		/// </summary>
		public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp){
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		/// <summary>
		/// Same filter, with start and count passed through to SelectWhere to select a window of
		/// rows.
		/// </summary>
		public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count){
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// Combines the filter, ordering and window arguments in one SelectWhere call; readData
		/// handles the result the same way as the other overloads.
		/// </summary>
		public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count){
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// Replaces the whole cache with every row of the table, after which GetDataById answers
		/// from memory for any id that exists.
		/// </summary>
		public static void LoadAllData(){
			// Clearing first is required because the loop below uses Add, which would throw for
			// any id already loaded lazily or by a query.
			UnLoadAllData();
			
			// Reads every row and column of the table.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read()){
				int varid = reader.GetInt32(reader.GetOrdinal("id"));
				string varbase_name = reader.GetString(reader.GetOrdinal("base_name"));
				int varsuits = reader.GetInt32(reader.GetOrdinal("suits"));
				int varrestriction = reader.GetInt32(reader.GetOrdinal("restriction"));
				int varbrain_type = reader.GetInt32(reader.GetOrdinal("brain_type"));
				int varph_atk = reader.GetInt32(reader.GetOrdinal("ph_atk"));
				int varmg_atk = reader.GetInt32(reader.GetOrdinal("mg_atk"));
				int varph_def = reader.GetInt32(reader.GetOrdinal("ph_def"));
				int varmg_def = reader.GetInt32(reader.GetOrdinal("mg_def"));
				int varhp = reader.GetInt32(reader.GetOrdinal("hp"));
				int varcommon_atk_type = reader.GetInt32(reader.GetOrdinal("common_atk_type"));
				int varcommon_atk_ph_ratio = reader.GetInt32(reader.GetOrdinal("common_atk_ph_ratio"));
				int varcommon_atk_mg_ratio = reader.GetInt32(reader.GetOrdinal("common_atk_mg_ratio"));
				int varskill_atk_type = reader.GetInt32(reader.GetOrdinal("skill_atk_type"));
				int varskill_atk_ph_ratio = reader.GetInt32(reader.GetOrdinal("skill_atk_ph_ratio"));
				int varskill_atk_mg_ratio = reader.GetInt32(reader.GetOrdinal("skill_atk_mg_ratio"));
				int varmove_speed = reader.GetInt32(reader.GetOrdinal("move_speed"));
				int varattack_speed = reader.GetInt32(reader.GetOrdinal("attack_speed"));
				int varmax_attack_scope = reader.GetInt32(reader.GetOrdinal("max_attack_scope"));
				int varmin_attack_scope = reader.GetInt32(reader.GetOrdinal("min_attack_scope"));
				int vardamage_radius = reader.GetInt32(reader.GetOrdinal("damage_radius"));
				int varsearch_scope = reader.GetInt32(reader.GetOrdinal("search_scope"));
				int varspace = reader.GetInt32(reader.GetOrdinal("space"));
				int varArmy_limit1 = reader.GetInt32(reader.GetOrdinal("army_limit1"));
				int varArmy_limit2 = reader.GetInt32(reader.GetOrdinal("army_limit2"));
				int varArmy_limit3 = reader.GetInt32(reader.GetOrdinal("army_limit3"));
				int varArmy_limit4 = reader.GetInt32(reader.GetOrdinal("army_limit4"));
				int varArmy_limit5 = reader.GetInt32(reader.GetOrdinal("army_limit5"));
				int varph_atk_up = reader.GetInt32(reader.GetOrdinal("ph_atk_up"));
				int varmg_atk_up = reader.GetInt32(reader.GetOrdinal("mg_atk_up"));
				int varph_def_up = reader.GetInt32(reader.GetOrdinal("ph_def_up"));
				int varmg_def_up = reader.GetInt32(reader.GetOrdinal("mg_def_up"));
				int varhealth_up = reader.GetInt32(reader.GetOrdinal("health_up"));
				int varup_star1 = reader.GetInt32(reader.GetOrdinal("up_star1"));
				int varup_star2 = reader.GetInt32(reader.GetOrdinal("up_star2"));
				int varup_star3 = reader.GetInt32(reader.GetOrdinal("up_star3"));
				int varup_star4 = reader.GetInt32(reader.GetOrdinal("up_star4"));
				int varup_star5 = reader.GetInt32(reader.GetOrdinal("up_star5"));
				int varsoldiers_career = reader.GetInt32(reader.GetOrdinal("soldiers_career"));
				int varArmy_limit0 = reader.GetInt32(reader.GetOrdinal("army_limit0"));
				int varhit_rate = reader.GetInt32(reader.GetOrdinal("hit_rate"));
				int varmagic = reader.GetInt32(reader.GetOrdinal("magic"));
				int vardodge = reader.GetInt32(reader.GetOrdinal("dodge"));
				int varcrit = reader.GetInt32(reader.GetOrdinal("crit"));
				int varrole_type = reader.GetInt32(reader.GetOrdinal("role_type"));
				int varrole_name = reader.GetInt32(reader.GetOrdinal("role_name"));
				int varnickname = reader.GetInt32(reader.GetOrdinal("nickname"));
				int varrole_describe = reader.GetInt32(reader.GetOrdinal("role_describe"));
				string varicon_name = reader.GetString(reader.GetOrdinal("icon_name"));
				string varavatar_name = reader.GetString(reader.GetOrdinal("avatar_name"));
				int varskill_id = reader.GetInt32(reader.GetOrdinal("skill_id"));
				int varscale_factor_menu = reader.GetInt32(reader.GetOrdinal("scale_factor_menu"));
				int varscale_factor_battle = reader.GetInt32(reader.GetOrdinal("scale_factor_battle"));
				string varaction_name = reader.GetString(reader.GetOrdinal("action_name"));
				string varline_rush = reader.GetString(reader.GetOrdinal("line_rush"));
				string varline_retreat = reader.GetString(reader.GetOrdinal("line_retreat"));
				string varline_skill = reader.GetString(reader.GetOrdinal("line_skill"));
				string varbullet_res = reader.GetString(reader.GetOrdinal("bullet_res"));
				
				role_info_data data;
				data = new role_info_data(varid, varbase_name, varsuits, varrestriction, varbrain_type, varph_atk, varmg_atk, varph_def, varmg_def, varhp, varcommon_atk_type, varcommon_atk_ph_ratio, varcommon_atk_mg_ratio, varskill_atk_type, varskill_atk_ph_ratio, varskill_atk_mg_ratio, varmove_speed, varattack_speed, varmax_attack_scope, varmin_attack_scope, vardamage_radius, varsearch_scope, varspace, varArmy_limit1, varArmy_limit2, varArmy_limit3, varArmy_limit4, varArmy_limit5, varph_atk_up, varmg_atk_up, varph_def_up, varmg_def_up, varhealth_up, varup_star1, varup_star2, varup_star3, varup_star4, varup_star5, varsoldiers_career, varArmy_limit0, varhit_rate, varmagic, vardodge, varcrit, varrole_type, varrole_name, varnickname, varrole_describe, varicon_name, varavatar_name, varskill_id, varscale_factor_menu, varscale_factor_battle, varaction_name, varline_rush, varline_retreat, varline_skill, varbullet_res);
				
				// Uses Add rather than a ContainsKey check, so two rows with the same id in the
				// table make this throw partway through, leaving the cache partly filled.
				dataMap.Add(varid, data);
			}
			// Closed after the loop, once the reader is no longer needed.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// Empties the cache; data is not lost from the database, and later GetDataById calls
		/// reload rows one at a time as they are requested.
		/// </summary>
		public static void UnLoadAllData(){
			dataMap.Clear();
		}
	}
}
