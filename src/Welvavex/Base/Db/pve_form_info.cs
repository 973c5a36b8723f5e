/*
 * Caches rows of the pve_form_info table as pve_form_info_data objects in the static dataMap,
 * keyed by the id column. Each row carries 24 values: 18 read with GetInt32 and six position
 * values read with GetFloat. GetDataById loads a single row on a cache miss through AddData. The
 * GetDataByQuery overloads differ only in the filter, sort and paging arguments they forward to
 * SelectWhere, and all of them turn rows into objects through readData. LoadAllData replaces the
 * whole cache with the full table, and each reading path calls staticDBA.Close after using the
 * reader.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;	
using Welvavex;
using Welvavex.Base;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
namespace Welvavex.Base.Db
{
public class pve_form_info
{
	/// <summary>
	/// One table row held in public fields; the parameterless constructor leaves the ints at 0 and
	/// the floats at 0f.
	/// </summary>
	public class pve_form_info_data
	{
		public int id;
		public int level_id;
		public int hero_id;
		/// <summary>
		/// hero_pos_x/y/z and pos_x/y/z are the only float fields and are read with GetFloat; every
		/// other field is an int.
		/// </summary>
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
		public pve_form_info_data() {}

		/// <summary>
		/// Arguments are positional and many share the int type, so AddData, readData and
		/// LoadAllData must pass them in exactly this order; swapping two ints still compiles and
		/// puts the values in the wrong fields.
		/// </summary>
		public pve_form_info_data (int id, int level_id, int hero_id, float hero_pos_x, float hero_pos_y, float hero_pos_z, int army_id, int team_shape, int member_num, float pos_x, float pos_y, float pos_z, int team_type, int card_id, int suits, int num, int level, int quality, int grade, int star, int status, int wave, int show_type, int skill_order)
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


	private const string tableName = "pve_form_info";
	
	/// <summary>
	/// Shared cache for every lookup in this class, keyed by id; entries persist until
	/// UnLoadAllData or LoadAllData clears it.
	/// </summary>
	public static Dictionary<int, pve_form_info_data> dataMap = new Dictionary<int, pve_form_info_data>();
	//----------统计方法----------
	public static int GetDataCount()
	{
		// Counts rows in the table itself, so the result can differ from dataMap.Count when only
		// part of the table has been cached.
		return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
	}

	public static int GetDataCount(string[] col, string[] op, string[] value)
	{
		// Takes the same parallel col/op/value arrays as GetDataByQuery, so the same filter gives
		// a count matching the length of its result.
		return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
	}

	//----------单条查询----------
	private static bool AddData(int idParm)
	{
		string idStr = Convert.ToString(idParm);
		// Filters on the id column with "="; the integer is converted to a string, so
		// GetDataById(1001) sends id = "1001".
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, new string[]{"id"}, new string[]{"="}, new string[]{idStr});
		// No matching row means false, and Close runs on this path too.
		if (!reader.Read ()) {
			DataBaseMgr.GetInstance().staticDBA.Close();
			return false;
		}
		// Each value is looked up by column name through GetOrdinal, so the table's column order
		// does not matter, but every name listed here must exist in it.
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

		pve_form_info_data data = new pve_form_info_data(_id, _level_id, _hero_id, _hero_pos_x, _hero_pos_y, _hero_pos_z, _army_id, _team_shape, _member_num, _pos_x, _pos_y, _pos_z, _team_type, _card_id, _suits, _num, _level, _quality, _grade, _star, _status, _wave, _show_type, _skill_order);
		// Only reached when GetDataById found the key missing, so this Add does not hit an
		// existing entry.
		dataMap.Add(_id, data);
		DataBaseMgr.GetInstance().staticDBA.Close();
		return true;
	}

	public static pve_form_info_data GetDataById(int id)
	{
		// For an uncached id AddData runs one query; a hit stores and returns the row, a miss
		// returns null without caching, so a later call for that id queries again.
		if (!dataMap.ContainsKey(id) && !AddData (id)) {
			return null;
		}
		return dataMap[id];
	}

	//----------筛选查询----------
	private static List<pve_form_info_data> readData(SqliteDataReader reader)
	{
		List<pve_form_info_data> resultDataList = new List<pve_form_info_data>();
		while ( reader.Read()) {
			// Runs once per row the reader yields; with no rows the loop body never runs and an
			// empty list comes back.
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

			pve_form_info_data data = new pve_form_info_data(_id, _level_id, _hero_id, _hero_pos_x, _hero_pos_y, _hero_pos_z, _army_id, _team_shape, _member_num, _pos_x, _pos_y, _pos_z, _team_type, _card_id, _suits, _num, _level, _quality, _grade, _star, _status, _wave, _show_type, _skill_order);
			// An id already in dataMap keeps its cached object, while this freshly built one still
			// goes into the returned list.
			if (!dataMap.ContainsKey(_id)) {
				dataMap.Add(_id,data);
			}
			resultDataList.Add(data);
		}
		// Called once, after the reader is exhausted, whichever overload supplied it.
		DataBaseMgr.GetInstance().staticDBA.Close();
		return resultDataList;
	}

	public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
	{
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value);
		return readData(reader);
	}

	//筛选方法 -> 排序筛选
	public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
	{
		// orderItem and orderOp are forwarded together with the filter; readData keeps the row
		// order the reader returns.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, orderItem, orderOp);
		return readData(reader);	
	}

	//筛选方法 -> 分页筛选
	public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
	{
		// start and count are forwarded to SelectWhere for paging; rows in the page are cached
		// under the same rule as other queries.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, start,count);
		return readData(reader);		
	}

	//筛选方法 -> 排序分页筛选
	public static List<pve_form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
	{
		// Combines the sorting and paging arguments of the two previous overloads in one call.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, orderItem, orderOp, start,count);
		return readData(reader);
	}

	//----------加载所有数据----------
	public static void LoadAllData()
	{
		UnLoadAllData();
		// Reads every row without a filter, after the clear above has emptied the cache.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		while ( reader.Read()) {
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

			pve_form_info_data data = new pve_form_info_data(_id, _level_id, _hero_id, _hero_pos_x, _hero_pos_y, _hero_pos_z, _army_id, _team_shape, _member_num, _pos_x, _pos_y, _pos_z, _team_type, _card_id, _suits, _num, _level, _quality, _grade, _star, _status, _wave, _show_type, _skill_order);
			// Plain Add, unlike readData: because the map was just cleared only a repeated id in
			// the table itself can collide, and that makes Add throw.
			dataMap.Add(_id,data);
		}
		DataBaseMgr.GetInstance().staticDBA.Close();
	}

	public static void UnLoadAllData()
	{
		// Drops only the cached objects; later GetDataById calls read rows from the table again
		// one at a time.
		dataMap.Clear();
	}
}
}
