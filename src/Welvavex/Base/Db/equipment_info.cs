/*
 * Reads rows of the equipment_info SQLite table into equipment_info_data objects and keeps them in
 * the static dataMap cache, keyed by id. GetDataById fills the cache one row at a time through
 * AddData, the GetDataByQuery overloads read filtered, sorted or paged results through readData,
 * and LoadAllData replaces the whole cache with the full table. Every read path asks DataBaseMgr's
 * staticDBA for a reader, maps each row to an object by column name and then calls
 * staticDBA.Close. UnLoadAllData empties the cache, and later lookups then go back to the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;
using System.Data;
namespace Welvavex.Base.Db{
	/// <summary>
	/// Static-only accessor. All state lives in the static dataMap, so every caller in the process
	/// shares one cache.
	/// </summary>
	public class equipment_info {
		/// <summary>
		/// The one table name that every count, select and full-table read in this class passes to
		/// staticDBA.
		/// </summary>
		private const string tableName = "equipment_info";
		//填充所有数据
		public static Dictionary<int,equipment_info_data> dataMap = new Dictionary<int, equipment_info_data>();
		//返回数据总条数
		public static int GetDataCount() //获取数据总数
		{
			// Counts rows in the database table, not entries in dataMap, so the result does not
			// depend on what has been loaded.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		//返回按条件查询的结果条数
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			// col, op and value are parallel arrays, one condition per index, e.g. {"quality"},
			// {">"}, {"3"} counts rows whose quality is greater than 3.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		//单条数据查询
		private static bool AddData(int idParm)
		{
			// SelectWhere takes conditions as string arrays, so the integer id is turned into
			// text, e.g. 1001 becomes "1001".
			string sqlQuery = System.Convert.ToString(idParm);
			// Selects every column ("*") where id = idParm. Only the first row is read below, so
			// if several rows shared an id, only the first would be cached.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{sqlQuery});
			// No matching row returns false with nothing cached. This path also calls
			// Close.
			if(!reader.Read()) 
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			// Columns are located by name through GetOrdinal, so their order in the table does not
			// matter, but every name below must exist in the result.
			int _id			= reader.GetInt32(reader.GetOrdinal("id"));
			int _name			= reader.GetInt32(reader.GetOrdinal("name"));
			int _description			= reader.GetInt32(reader.GetOrdinal("description"));
			int _pos			= reader.GetInt32(reader.GetOrdinal("pos"));
			int _type			= reader.GetInt32(reader.GetOrdinal("type"));
			// skill_icon is the only column read as a string. The others are read with GetInt32 or
			// GetFloat and must hold numeric values.
			string _skill_icon			= reader.GetString(reader.GetOrdinal("skill_icon"));
			int _ph_atk			= reader.GetInt32(reader.GetOrdinal("ph_atk"));
			int _mg_atk			= reader.GetInt32(reader.GetOrdinal("mg_atk"));
			int _ph_def			= reader.GetInt32(reader.GetOrdinal("ph_def"));
			int _mg_def			= reader.GetInt32(reader.GetOrdinal("mg_def"));
			int _hp			= reader.GetInt32(reader.GetOrdinal("hp"));
			// The enhance coefficients are read as floats, unlike the flat stat columns above
			// them.
			float _ph_atk_enhance			= reader.GetFloat(reader.GetOrdinal("ph_atk_enhance"));
			float _mg_atk_enhance			= reader.GetFloat(reader.GetOrdinal("mg_atk_enhance"));
			float _ph_def_enhance			= reader.GetFloat(reader.GetOrdinal("ph_def_enhance"));
			float _mg_def_enhance			= reader.GetFloat(reader.GetOrdinal("mg_def_enhance"));
			float _hp_enhance			= reader.GetFloat(reader.GetOrdinal("hp_enhance"));
			float _skill_enhance			= reader.GetFloat(reader.GetOrdinal("skill_enhance"));
			int _ph_atk_up			= reader.GetInt32(reader.GetOrdinal("ph_atk_up"));
			int _mg_atk_up			= reader.GetInt32(reader.GetOrdinal("mg_atk_up"));
			int _ph_def_up			= reader.GetInt32(reader.GetOrdinal("ph_def_up"));
			int _mg_def_up			= reader.GetInt32(reader.GetOrdinal("mg_def_up"));
			int _hp_up			= reader.GetInt32(reader.GetOrdinal("hp_up"));
			float _ph_atk_enhance_up			= reader.GetFloat(reader.GetOrdinal("ph_atk_enhance_up"));
			float _mg_atk_enhance_up			= reader.GetFloat(reader.GetOrdinal("mg_atk_enhance_up"));
			float _ph_def_enhance_up			= reader.GetFloat(reader.GetOrdinal("ph_def_enhance_up"));
			float _mg_def_enhance_up			= reader.GetFloat(reader.GetOrdinal("mg_def_enhance_up"));
			float _hp_enhance_up			= reader.GetFloat(reader.GetOrdinal("hp_enhance_up"));
			float _skill_enhance_up			= reader.GetFloat(reader.GetOrdinal("skill_enhance_up"));
			int _quality			= reader.GetInt32(reader.GetOrdinal("quality"));
			int _rank			= reader.GetInt32(reader.GetOrdinal("rank"));
			int _build_consume			= reader.GetInt32(reader.GetOrdinal("build_consume"));
			int _build_consume_up			= reader.GetInt32(reader.GetOrdinal("build_consume_up"));
			int _set_id			= reader.GetInt32(reader.GetOrdinal("set_id"));
			int _sell_consume			= reader.GetInt32(reader.GetOrdinal("sell_consume"));
			int _sell_consume_up			= reader.GetInt32(reader.GetOrdinal("sell_consume_up"));
			int _synthetic			= reader.GetInt32(reader.GetOrdinal("synthetic"));
			int _whole			= reader.GetInt32(reader.GetOrdinal("whole"));
			int _debris1			= reader.GetInt32(reader.GetOrdinal("debris1"));
			int _debris2			= reader.GetInt32(reader.GetOrdinal("debris2"));
			int _debris3			= reader.GetInt32(reader.GetOrdinal("debris3"));
			int _debris4			= reader.GetInt32(reader.GetOrdinal("debris4"));
			int _debris5			= reader.GetInt32(reader.GetOrdinal("debris5"));
			int _debris6			= reader.GetInt32(reader.GetOrdinal("debris6"));
			int _indiana_n_p			= reader.GetInt32(reader.GetOrdinal("indiana_n_p"));
			int _indiana_p_p			= reader.GetInt32(reader.GetOrdinal("indiana_p_p"));
			int _Crit_2			= reader.GetInt32(reader.GetOrdinal("Crit_2"));
			int _Crit_3			= reader.GetInt32(reader.GetOrdinal("Crit_3"));
			int _Crit_4			= reader.GetInt32(reader.GetOrdinal("Crit_4"));
			int _Crit_5			= reader.GetInt32(reader.GetOrdinal("Crit_5"));
			int _Strong_max			= reader.GetInt32(reader.GetOrdinal("Strong_max"));
			int _give_exp			= reader.GetInt32(reader.GetOrdinal("give_exp"));
			// The constructor is positional, and long runs of neighbouring arguments share a type.
			// Swapping two int arguments still compiles but fills the wrong fields, so this order
			// must match the constructor's parameter list.
			equipment_info_data value = new equipment_info_data( _id, _name, _description, _pos, _type, _skill_icon, _ph_atk, _mg_atk, _ph_def, _mg_def, _hp, _ph_atk_enhance, _mg_atk_enhance, _ph_def_enhance, _mg_def_enhance, _hp_enhance, _skill_enhance, _ph_atk_up, _mg_atk_up, _ph_def_up, _mg_def_up, _hp_up, _ph_atk_enhance_up, _mg_atk_enhance_up, _ph_def_enhance_up, _mg_def_enhance_up, _hp_enhance_up, _skill_enhance_up, _quality, _rank, _build_consume, _build_consume_up, _set_id, _sell_consume, _sell_consume_up, _synthetic, _whole, _debris1, _debris2, _debris3, _debris4, _debris5, _debris6, _indiana_n_p, _indiana_p_p, _Crit_2, _Crit_3, _Crit_4, _Crit_5, _Strong_max, _give_exp );
			// Dictionary.Add throws if the key already exists. The only caller, GetDataById, calls
			// AddData only after ContainsKey has returned false.
			dataMap.Add(_id, value);
			// The connection is closed only after all values have been copied out of the reader.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		//通过id来取数据
		public static equipment_info_data GetDataById(int id)
		{
			// Lazy cache: the database is queried only the first time an id is requested, and
			// later calls return the same cached instance.
			if (!dataMap.ContainsKey(id))
			{
				// A failed lookup is not cached, so asking again for a missing id queries the
				// database again each time.
				if (!AddData(id))
				{
					return null;
				}
			}
			// Reached only when the id was already cached or AddData has just inserted it, so the
			// indexer cannot miss.
			return dataMap[id];
		}
		
		
		
		
		#region 读取数据
		/// <summary>
		/// 根据查询语句把符合条件的数据读进内存
		/// </summary>
		private static List<equipment_info_data> readData(SqliteDataReader reader) {
			
			// Collects every matching row in result order. When nothing matches, the caller gets
			// an empty list, not null.
			List<equipment_info_data> list = new List<equipment_info_data>();
			// Reads until the reader is exhausted, so the reader passed in must not already have
			// been advanced past rows the caller wants.
			while(reader.Read())
			{
				int _id			= reader.GetInt32(reader.GetOrdinal("id"));
				int _name			= reader.GetInt32(reader.GetOrdinal("name"));
				int _description			= reader.GetInt32(reader.GetOrdinal("description"));
				int _pos			= reader.GetInt32(reader.GetOrdinal("pos"));
				int _type			= reader.GetInt32(reader.GetOrdinal("type"));
				string _skill_icon			= reader.GetString(reader.GetOrdinal("skill_icon"));
				int _ph_atk			= reader.GetInt32(reader.GetOrdinal("ph_atk"));
				int _mg_atk			= reader.GetInt32(reader.GetOrdinal("mg_atk"));
				int _ph_def			= reader.GetInt32(reader.GetOrdinal("ph_def"));
				int _mg_def			= reader.GetInt32(reader.GetOrdinal("mg_def"));
				int _hp			= reader.GetInt32(reader.GetOrdinal("hp"));
				float _ph_atk_enhance			= reader.GetFloat(reader.GetOrdinal("ph_atk_enhance"));
				float _mg_atk_enhance			= reader.GetFloat(reader.GetOrdinal("mg_atk_enhance"));
				float _ph_def_enhance			= reader.GetFloat(reader.GetOrdinal("ph_def_enhance"));
				float _mg_def_enhance			= reader.GetFloat(reader.GetOrdinal("mg_def_enhance"));
				float _hp_enhance			= reader.GetFloat(reader.GetOrdinal("hp_enhance"));
				float _skill_enhance			= reader.GetFloat(reader.GetOrdinal("skill_enhance"));
				int _ph_atk_up			= reader.GetInt32(reader.GetOrdinal("ph_atk_up"));
				int _mg_atk_up			= reader.GetInt32(reader.GetOrdinal("mg_atk_up"));
				int _ph_def_up			= reader.GetInt32(reader.GetOrdinal("ph_def_up"));
				int _mg_def_up			= reader.GetInt32(reader.GetOrdinal("mg_def_up"));
				int _hp_up			= reader.GetInt32(reader.GetOrdinal("hp_up"));
				float _ph_atk_enhance_up			= reader.GetFloat(reader.GetOrdinal("ph_atk_enhance_up"));
				float _mg_atk_enhance_up			= reader.GetFloat(reader.GetOrdinal("mg_atk_enhance_up"));
				float _ph_def_enhance_up			= reader.GetFloat(reader.GetOrdinal("ph_def_enhance_up"));
				float _mg_def_enhance_up			= reader.GetFloat(reader.GetOrdinal("mg_def_enhance_up"));
				float _hp_enhance_up			= reader.GetFloat(reader.GetOrdinal("hp_enhance_up"));
				float _skill_enhance_up			= reader.GetFloat(reader.GetOrdinal("skill_enhance_up"));
				int _quality			= reader.GetInt32(reader.GetOrdinal("quality"));
				int _rank			= reader.GetInt32(reader.GetOrdinal("rank"));
				int _build_consume			= reader.GetInt32(reader.GetOrdinal("build_consume"));
				int _build_consume_up			= reader.GetInt32(reader.GetOrdinal("build_consume_up"));
				int _set_id			= reader.GetInt32(reader.GetOrdinal("set_id"));
				int _sell_consume			= reader.GetInt32(reader.GetOrdinal("sell_consume"));
				int _sell_consume_up			= reader.GetInt32(reader.GetOrdinal("sell_consume_up"));
				int _synthetic			= reader.GetInt32(reader.GetOrdinal("synthetic"));
				int _whole			= reader.GetInt32(reader.GetOrdinal("whole"));
				int _debris1			= reader.GetInt32(reader.GetOrdinal("debris1"));
				int _debris2			= reader.GetInt32(reader.GetOrdinal("debris2"));
				int _debris3			= reader.GetInt32(reader.GetOrdinal("debris3"));
				int _debris4			= reader.GetInt32(reader.GetOrdinal("debris4"));
				int _debris5			= reader.GetInt32(reader.GetOrdinal("debris5"));
				int _debris6			= reader.GetInt32(reader.GetOrdinal("debris6"));
				int _indiana_n_p			= reader.GetInt32(reader.GetOrdinal("indiana_n_p"));
				int _indiana_p_p			= reader.GetInt32(reader.GetOrdinal("indiana_p_p"));
				int _Crit_2			= reader.GetInt32(reader.GetOrdinal("Crit_2"));
				int _Crit_3			= reader.GetInt32(reader.GetOrdinal("Crit_3"));
				int _Crit_4			= reader.GetInt32(reader.GetOrdinal("Crit_4"));
				int _Crit_5			= reader.GetInt32(reader.GetOrdinal("Crit_5"));
				int _Strong_max			= reader.GetInt32(reader.GetOrdinal("Strong_max"));
				int _give_exp			= reader.GetInt32(reader.GetOrdinal("give_exp"));
				equipment_info_data value = new equipment_info_data( _id, _name, _description, _pos, _type, _skill_icon, _ph_atk, _mg_atk, _ph_def, _mg_def, _hp, _ph_atk_enhance, _mg_atk_enhance, _ph_def_enhance, _mg_def_enhance, _hp_enhance, _skill_enhance, _ph_atk_up, _mg_atk_up, _ph_def_up, _mg_def_up, _hp_up, _ph_atk_enhance_up, _mg_atk_enhance_up, _ph_def_enhance_up, _mg_def_enhance_up, _hp_enhance_up, _skill_enhance_up, _quality, _rank, _build_consume, _build_consume_up, _set_id, _sell_consume, _sell_consume_up, _synthetic, _whole, _debris1, _debris2, _debris3, _debris4, _debris5, _debris6, _indiana_n_p, _indiana_p_p, _Crit_2, _Crit_3, _Crit_4, _Crit_5, _Strong_max, _give_exp );
				// An entry already in the cache is kept. For example, if id 1001 was cached
				// earlier by GetDataById, the list gets a fresh object for 1001 while dataMap
				// still holds the earlier one, so the two are different instances.
				if (!dataMap.ContainsKey(_id))
				{
					dataMap.Add(_id, value);
				}
				// Every row goes into the list, whether or not it was added to the cache.
				list.Add(value);
			}
			// Closes through staticDBA after the loop, so each GetDataByQuery call ends with the
			// connection closed.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}
		
		/// 根据查询语句把符合条件的数据读进内存
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
			// "*" is required because readData looks up every column by name. A narrower column
			// list would make GetOrdinal fail.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		/// 根据查询语句把符合条件的数据读进内存并排序
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
			// orderItem and orderOp are parallel arrays, one sort column and its direction per
			// index.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		/// 根据查询语句把符合条件的数据读进内存,指定起始索引和返回数量
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
			// start and count select a window of the matching rows, e.g. start 20 with count 10
			// asks for the 21st to 30th matches.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		/// 根据查询语句把符合条件的数据读进内存并排序,指定起始索引和返回数量
		public static List<equipment_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
			// Combines the conditions, the sort order and the start/count window in one select.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		#endregion
		
		//加载全部数据
		public static void LoadAllData()
		{
			// Clearing first lets the Add calls below succeed even for ids that GetDataById or a
			// query had already cached. Without it, the first such id would throw.
			UnLoadAllData();
			// Reads every row of the table with no filter.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read()) 
			{
				int _id			= reader.GetInt32(reader.GetOrdinal("id"));
				int _name			= reader.GetInt32(reader.GetOrdinal("name"));
				int _description			= reader.GetInt32(reader.GetOrdinal("description"));
				int _pos			= reader.GetInt32(reader.GetOrdinal("pos"));
				int _type			= reader.GetInt32(reader.GetOrdinal("type"));
				string _skill_icon			= reader.GetString(reader.GetOrdinal("skill_icon"));
				int _ph_atk			= reader.GetInt32(reader.GetOrdinal("ph_atk"));
				int _mg_atk			= reader.GetInt32(reader.GetOrdinal("mg_atk"));
				int _ph_def			= reader.GetInt32(reader.GetOrdinal("ph_def"));
				int _mg_def			= reader.GetInt32(reader.GetOrdinal("mg_def"));
				int _hp			= reader.GetInt32(reader.GetOrdinal("hp"));
				float _ph_atk_enhance			= reader.GetFloat(reader.GetOrdinal("ph_atk_enhance"));
				float _mg_atk_enhance			= reader.GetFloat(reader.GetOrdinal("mg_atk_enhance"));
				float _ph_def_enhance			= reader.GetFloat(reader.GetOrdinal("ph_def_enhance"));
				float _mg_def_enhance			= reader.GetFloat(reader.GetOrdinal("mg_def_enhance"));
				float _hp_enhance			= reader.GetFloat(reader.GetOrdinal("hp_enhance"));
				float _skill_enhance			= reader.GetFloat(reader.GetOrdinal("skill_enhance"));
				int _ph_atk_up			= reader.GetInt32(reader.GetOrdinal("ph_atk_up"));
				int _mg_atk_up			= reader.GetInt32(reader.GetOrdinal("mg_atk_up"));
				int _ph_def_up			= reader.GetInt32(reader.GetOrdinal("ph_def_up"));
				int _mg_def_up			= reader.GetInt32(reader.GetOrdinal("mg_def_up"));
				int _hp_up			= reader.GetInt32(reader.GetOrdinal("hp_up"));
				float _ph_atk_enhance_up			= reader.GetFloat(reader.GetOrdinal("ph_atk_enhance_up"));
				float _mg_atk_enhance_up			= reader.GetFloat(reader.GetOrdinal("mg_atk_enhance_up"));
				float _ph_def_enhance_up			= reader.GetFloat(reader.GetOrdinal("ph_def_enhance_up"));
				float _mg_def_enhance_up			= reader.GetFloat(reader.GetOrdinal("mg_def_enhance_up"));
				float _hp_enhance_up			= reader.GetFloat(reader.GetOrdinal("hp_enhance_up"));
				float _skill_enhance_up			= reader.GetFloat(reader.GetOrdinal("skill_enhance_up"));
				int _quality			= reader.GetInt32(reader.GetOrdinal("quality"));
				int _rank			= reader.GetInt32(reader.GetOrdinal("rank"));
				int _build_consume			= reader.GetInt32(reader.GetOrdinal("build_consume"));
				int _build_consume_up			= reader.GetInt32(reader.GetOrdinal("build_consume_up"));
				int _set_id			= reader.GetInt32(reader.GetOrdinal("set_id"));
				int _sell_consume			= reader.GetInt32(reader.GetOrdinal("sell_consume"));
				int _sell_consume_up			= reader.GetInt32(reader.GetOrdinal("sell_consume_up"));
				int _synthetic			= reader.GetInt32(reader.GetOrdinal("synthetic"));
				int _whole			= reader.GetInt32(reader.GetOrdinal("whole"));
				int _debris1			= reader.GetInt32(reader.GetOrdinal("debris1"));
				int _debris2			= reader.GetInt32(reader.GetOrdinal("debris2"));
				int _debris3			= reader.GetInt32(reader.GetOrdinal("debris3"));
				int _debris4			= reader.GetInt32(reader.GetOrdinal("debris4"));
				int _debris5			= reader.GetInt32(reader.GetOrdinal("debris5"));
				int _debris6			= reader.GetInt32(reader.GetOrdinal("debris6"));
				int _indiana_n_p			= reader.GetInt32(reader.GetOrdinal("indiana_n_p"));
				int _indiana_p_p			= reader.GetInt32(reader.GetOrdinal("indiana_p_p"));
				int _Crit_2			= reader.GetInt32(reader.GetOrdinal("Crit_2"));
				int _Crit_3			= reader.GetInt32(reader.GetOrdinal("Crit_3"));
				int _Crit_4			= reader.GetInt32(reader.GetOrdinal("Crit_4"));
				int _Crit_5			= reader.GetInt32(reader.GetOrdinal("Crit_5"));
				int _Strong_max			= reader.GetInt32(reader.GetOrdinal("Strong_max"));
				int _give_exp			= reader.GetInt32(reader.GetOrdinal("give_exp"));
				equipment_info_data value = new equipment_info_data( _id, _name, _description, _pos, _type, _skill_icon, _ph_atk, _mg_atk, _ph_def, _mg_def, _hp, _ph_atk_enhance, _mg_atk_enhance, _ph_def_enhance, _mg_def_enhance, _hp_enhance, _skill_enhance, _ph_atk_up, _mg_atk_up, _ph_def_up, _mg_def_up, _hp_up, _ph_atk_enhance_up, _mg_atk_enhance_up, _ph_def_enhance_up, _mg_def_enhance_up, _hp_enhance_up, _skill_enhance_up, _quality, _rank, _build_consume, _build_consume_up, _set_id, _sell_consume, _sell_consume_up, _synthetic, _whole, _debris1, _debris2, _debris3, _debris4, _debris5, _debris6, _indiana_n_p, _indiana_p_p, _Crit_2, _Crit_3, _Crit_4, _Crit_5, _Strong_max, _give_exp );
				// Unlike readData, this uses plain Add with no ContainsKey check. Two rows with
				// the same id in the table make Dictionary.Add throw an ArgumentException.
				dataMap.Add(_id, value);
			}
			// Reached only after every row has been added, so the cache then mirrors the whole
			// table.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		//释放数据
		public static void UnLoadAllData()
		{
			// Empties only the in-memory cache and leaves the database untouched. GetDataById then
			// reloads rows one at a time on demand.
			dataMap.Clear();
		}
		
		
		
		/// <summary>
		/// One row of the table, with one public field per column of the same name. Fields are
		/// plain and mutable, and cached instances are shared, so changing one is seen by every
		/// later GetDataById caller.
		/// </summary>
		public class equipment_info_data {
			public int id;//识别号
			public int name;//装备名字
			public int description;//装备描述
			public int pos;//装备部位
			public int type;//装备种类
			public  string  skill_icon;//技能图标
			public int ph_atk;//物理攻击
			public int mg_atk;//魔法攻击
			public int ph_def;//物理防御
			public int mg_def;//魔法防御
			public int hp;//HP
			public float ph_atk_enhance;//物理攻击强化系数
			public float mg_atk_enhance;//魔法攻击强化系数
			public float ph_def_enhance;//物理防御强化系数
			public float mg_def_enhance;//魔法防御强化系数
			public float hp_enhance;//HP强化系数
			public float skill_enhance;//技能强化系数
			public int ph_atk_up;//物理攻击深化补正值
			public int mg_atk_up;//魔法攻击深化补正值
			public int ph_def_up;//物理防御深化补正值
			public int mg_def_up;//魔法防御深化补正值
			public int hp_up;//HP深化补正值
			public float ph_atk_enhance_up;//物理攻击系数深化补正系数
			public float mg_atk_enhance_up;//魔法攻击系数深化补正系数
			public float ph_def_enhance_up;//物理防御系数深化补正系数
			public float mg_def_enhance_up;//魔法防御系数深化补正
			public float hp_enhance_up;//HP强化系数深化补正系数
			public float skill_enhance_up;//技能强化系数深化补正系数
			public int quality;//装备品质
			public int rank;//装备阶级
			public int build_consume;//锻造消耗
			public int build_consume_up;//锻造深化补正值
			public int set_id;//套装id
			public int sell_consume;//兑换消耗
			public int sell_consume_up;//兑换深化补正值
			public int synthetic;//锻造成功率
			public int whole;
			public int debris1;//碎片1
			public int debris2;//碎片2
			public int debris3;//碎片3
			public int debris4;//碎片4
			public int debris5;//碎片5
			public int debris6;//碎片6
			public int indiana_n_p;//普通次数最小
			public int indiana_p_p;//进阶次数最小
			public int Crit_2;//暴击次数2
			public int Crit_3;//暴击次数3
			public int Crit_4;//暴击次数4
			public int Crit_5;//暴击次数5
			public int Strong_max;//最大强化等级
			public int give_exp;//强化获得经验
		
			/// <summary>
			/// Leaves every int and float field at 0 and skill_icon at null.
			/// </summary>
			public equipment_info_data(){
			}
			
			/// <summary>
			/// Parameter order matches the order in which the read paths above pull the columns,
			/// and each argument is copied into the field with the same name.
			/// </summary>
			public equipment_info_data(int id, int name, int description, int pos, int type, string skill_icon, int ph_atk, int mg_atk, int ph_def, int mg_def, int hp, float ph_atk_enhance, float mg_atk_enhance, float ph_def_enhance, float mg_def_enhance, float hp_enhance, float skill_enhance, int ph_atk_up, int mg_atk_up, int ph_def_up, int mg_def_up, int hp_up, float ph_atk_enhance_up, float mg_atk_enhance_up, float ph_def_enhance_up, float mg_def_enhance_up, float hp_enhance_up, float skill_enhance_up, int quality, int rank, int build_consume, int build_consume_up, int set_id, int sell_consume, int sell_consume_up, int synthetic, int whole, int debris1, int debris2, int debris3, int debris4, int debris5, int debris6, int indiana_n_p, int indiana_p_p, int Crit_2, int Crit_3, int Crit_4, int Crit_5, int Strong_max, int give_exp){
				this.id = id;
				this.name = name;
				this.description = description;
				this.pos = pos;
				this.type = type;
				this.skill_icon = skill_icon;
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
				this.ph_atk_up = ph_atk_up;
				this.mg_atk_up = mg_atk_up;
				this.ph_def_up = ph_def_up;
				this.mg_def_up = mg_def_up;
				this.hp_up = hp_up;
				this.ph_atk_enhance_up = ph_atk_enhance_up;
				this.mg_atk_enhance_up = mg_atk_enhance_up;
				this.ph_def_enhance_up = ph_def_enhance_up;
				this.mg_def_enhance_up = mg_def_enhance_up;
				this.hp_enhance_up = hp_enhance_up;
				this.skill_enhance_up = skill_enhance_up;
				this.quality = quality;
				this.rank = rank;
				this.build_consume = build_consume;
				this.build_consume_up = build_consume_up;
				this.set_id = set_id;
				this.sell_consume = sell_consume;
				this.sell_consume_up = sell_consume_up;
				this.synthetic = synthetic;
				this.whole = whole;
				this.debris1 = debris1;
				this.debris2 = debris2;
				this.debris3 = debris3;
				this.debris4 = debris4;
				this.debris5 = debris5;
				this.debris6 = debris6;
				this.indiana_n_p = indiana_n_p;
				this.indiana_p_p = indiana_p_p;
				this.Crit_2 = Crit_2;
				this.Crit_3 = Crit_3;
				this.Crit_4 = Crit_4;
				this.Crit_5 = Crit_5;
				this.Strong_max = Strong_max;
				this.give_exp = give_exp;
			}
			
		}
	}
}
