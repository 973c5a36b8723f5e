/*
 * Gives cached access to the skill_passive_info table, whose eight columns are all read as
 * integers into skill_passive_info_data. The dataMap cache, keyed by id, is filled lazily by
 * GetDataById. GetDataByQuery adds to the cache any rows not yet present, and LoadAllData replaces
 * it wholesale. Every read path calls Close on the shared staticDBA after using its reader.
 */
using Welvavex.Base.Util;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;
namespace Welvavex.Base.Db
{
	public class skill_passive_info
	{
		/// <summary>
		/// Table name passed to every staticDBA call in this class.
		/// </summary>
		private const string tableName = "skill_passive_info";
		/// <summary>
		/// One row of the table; all eight fields are int and are copied as read, with no scaling
		/// or checks.
		/// </summary>
		public class skill_passive_info_data
		{
			public int id;
			public int skill_name;
			public int skill_description;
			public int ph_atk_enhance;
			public int mg_atk_enhance;
			public int mg_def_enhance;
			public int ph_def_enhance;
			public int hp_enhance;
			public skill_passive_info_data(){}
			/// <summary>
			/// Arguments are positional and all int, so passing two of them in the wrong order
			/// compiles and goes unnoticed; the three read sites must follow this order.
			/// </summary>
			public skill_passive_info_data(int id,int skill_name,int skill_description,int ph_atk_enhance,int mg_atk_enhance,int mg_def_enhance,int ph_def_enhance,int hp_enhance)
			{
				this.id = id;
				this.skill_name = skill_name;
				this.skill_description = skill_description;
				this.ph_atk_enhance = ph_atk_enhance;
				this.mg_atk_enhance = mg_atk_enhance;
				this.mg_def_enhance = mg_def_enhance;
				this.ph_def_enhance = ph_def_enhance;
				this.hp_enhance = hp_enhance;
			}
		}
		/// <summary>
		/// Process-wide cache keyed by id, shared by every caller, and public, so outside code can
		/// change it.
		/// </summary>
		public static Dictionary<int,skill_passive_info.skill_passive_info_data> dataMap = new Dictionary<int,skill_passive_info.skill_passive_info_data>();
		/// <summary>
		/// Counts rows in the database on each call, independent of the cache.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		/// <summary>
		/// Filtered count; col, op and value go unchanged to GetRowCount.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		/// <summary>
		/// Loads one skill by id. Returns false when no row matches, and on that path there is a
		/// Close call.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// SelectWhere takes strings, so the id is sent in decimal, e.g. 301 becomes "301".
			string id = System.Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// Only the first matching row is read; other rows with the same id are ignored.
			int _id = reader.GetInt32(reader.GetOrdinal("id"));
			int _skill_name = reader.GetInt32(reader.GetOrdinal("skill_name"));
			int _skill_description = reader.GetInt32(reader.GetOrdinal("skill_description"));
			int _ph_atk_enhance = reader.GetInt32(reader.GetOrdinal("ph_atk_enhance"));
			int _mg_atk_enhance = reader.GetInt32(reader.GetOrdinal("mg_atk_enhance"));
			int _mg_def_enhance = reader.GetInt32(reader.GetOrdinal("mg_def_enhance"));
			int _ph_def_enhance = reader.GetInt32(reader.GetOrdinal("ph_def_enhance"));
			int _hp_enhance = reader.GetInt32(reader.GetOrdinal("hp_enhance"));
			
			skill_passive_info.skill_passive_info_data _skill_passive_info_data = new skill_passive_info.skill_passive_info_data(_id,_skill_name,_skill_description,_ph_atk_enhance,_mg_atk_enhance,_mg_def_enhance,_ph_def_enhance,_hp_enhance);
			// Reached only on a cache miss from GetDataById, with the key equal to idParm because
			// of the "=" filter.
			dataMap.Add(_id, _skill_passive_info_data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		public static skill_passive_info.skill_passive_info_data GetDataById(int id)
		{
			// The && means AddData runs only when the id is not cached; for example,
			// GetDataById(301) queries once and then returns the cached object on later calls.
			if(!dataMap.ContainsKey(id)&&!AddData(id))
			{
				return null;
			}
			return dataMap[id];
		}
		/// <summary>
		/// Builds an object for every row and returns them all in reader order, caching only ids
		/// not yet in dataMap.
		/// </summary>
		private static List<skill_passive_info.skill_passive_info_data>readData(SqliteDataReader reader)
		{
			List<skill_passive_info.skill_passive_info_data> _list = new List<skill_passive_info.skill_passive_info_data>();
			while(reader.Read())
			{
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _skill_name = reader.GetInt32(reader.GetOrdinal("skill_name"));
				int _skill_description = reader.GetInt32(reader.GetOrdinal("skill_description"));
				int _ph_atk_enhance = reader.GetInt32(reader.GetOrdinal("ph_atk_enhance"));
				int _mg_atk_enhance = reader.GetInt32(reader.GetOrdinal("mg_atk_enhance"));
				int _mg_def_enhance = reader.GetInt32(reader.GetOrdinal("mg_def_enhance"));
				int _ph_def_enhance = reader.GetInt32(reader.GetOrdinal("ph_def_enhance"));
				int _hp_enhance = reader.GetInt32(reader.GetOrdinal("hp_enhance"));
				skill_passive_info.skill_passive_info_data _skill_passive_info_data = new skill_passive_info.skill_passive_info_data(_id,_skill_name,_skill_description,_ph_atk_enhance,_mg_atk_enhance,_mg_def_enhance,_ph_def_enhance,_hp_enhance);
				// An id already cached keeps its earlier object in dataMap, while the list
				// receives the newly built one; without this check, Add would throw.
				if(!dataMap.ContainsKey(_id))
				{
				dataMap.Add(_id, _skill_passive_info_data);
				}
				_list.Add(_skill_passive_info_data);
			}
			// Also reached when the query matched nothing, so an empty list is returned rather
			// than null.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return _list;
		}
		public static List<skill_passive_info.skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// Every overload selects all columns and passes the filter, and optionally ordering
			// and start/count, straight to SelectWhere.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		public static List<skill_passive_info.skill_passive_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		public static List<skill_passive_info.skill_passive_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		public static List<skill_passive_info.skill_passive_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp,int start,int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		public static void LoadAllData()
		{
			// Emptying the cache first makes this a full replacement rather than a merge.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _skill_name = reader.GetInt32(reader.GetOrdinal("skill_name"));
				int _skill_description = reader.GetInt32(reader.GetOrdinal("skill_description"));
				int _ph_atk_enhance = reader.GetInt32(reader.GetOrdinal("ph_atk_enhance"));
				int _mg_atk_enhance = reader.GetInt32(reader.GetOrdinal("mg_atk_enhance"));
				int _mg_def_enhance = reader.GetInt32(reader.GetOrdinal("mg_def_enhance"));
				int _ph_def_enhance = reader.GetInt32(reader.GetOrdinal("ph_def_enhance"));
				int _hp_enhance = reader.GetInt32(reader.GetOrdinal("hp_enhance"));
				skill_passive_info.skill_passive_info_data _skill_passive_info_data = new skill_passive_info.skill_passive_info_data(_id,_skill_name,_skill_description,_ph_atk_enhance,_mg_atk_enhance,_mg_def_enhance,_ph_def_enhance,_hp_enhance);
				// No ContainsKey check here, so an id repeated in the table makes Dictionary.Add
				// throw.
				dataMap.Add(_id, _skill_passive_info_data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		/// <summary>
		/// Clears only the cache; rows are reloaded on demand by GetDataById.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
	}
}
