/*
 * Caches rows of the skill_active_level_info table as skill_active_level_info_data objects in the
 * static dataMap, keyed by id. GetDataById loads single rows on demand through AddData, the
 * GetDataByQuery overloads read filtered, sorted or paged results through readData, and
 * LoadAllData clears the cache and reloads it with the whole table. Each read maps columns by name
 * and ends with staticDBA.Close, while UnLoadAllData only empties the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
namespace Welvavex.Base.Db{
	public class skill_active_level_info {
		/// <summary>
		/// Table name shared by every count and select in this class.
		/// </summary>
		private const string tableName = "skill_active_level_info";
		//填充所有数据
		public static Dictionary<int,skill_active_level_info_data> dataMap = new Dictionary<int, skill_active_level_info_data>();
		//返回数据总条数
		public static int GetDataCount() //获取数据总数
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		//返回按条件查询的结果条数
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		//单条数据查询
		private static bool AddData(int idParm)
		{
			// The id becomes text because SelectWhere takes conditions as string arrays, e.g. 12
			// becomes "12".
			string sqlQuery = System.Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{sqlQuery});
			// A missing id calls Close and returns false without caching anything.
			if(!reader.Read()) 
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			// Columns are found by name, so all four must be present in the "*" result.
			int _id			= reader.GetInt32(reader.GetOrdinal("id"));
			int _skill_id			= reader.GetInt32(reader.GetOrdinal("skill_id"));
			int _skill_lv			= reader.GetInt32(reader.GetOrdinal("skill_lv"));
			int _skill_up			= reader.GetInt32(reader.GetOrdinal("skill_up"));
			skill_active_level_info_data value = new skill_active_level_info_data( _id, _skill_id, _skill_lv, _skill_up );
			// Add cannot collide here because GetDataById calls AddData only for ids it has not
			// cached.
			dataMap.Add(_id, value);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		//通过id来取数据
		public static skill_active_level_info_data GetDataById(int id)
		{
			// The first request for an id hits the database, and later requests reuse the cached
			// object. A missing id returns null and is looked up again on each call.
			if (!dataMap.ContainsKey(id))
			{
				if (!AddData(id))
				{
					return null;
				}
			}
			return dataMap[id];
		}
		
		
		
		
		#region 读取数据
		/// <summary>
		/// 根据查询语句把符合条件的数据读进内存
		/// </summary>
		private static List<skill_active_level_info_data> readData(SqliteDataReader reader) {
			
			List<skill_active_level_info_data> list = new List<skill_active_level_info_data>();
			while(reader.Read())
			{
				int _id			= reader.GetInt32(reader.GetOrdinal("id"));
				int _skill_id			= reader.GetInt32(reader.GetOrdinal("skill_id"));
				int _skill_lv			= reader.GetInt32(reader.GetOrdinal("skill_lv"));
				int _skill_up			= reader.GetInt32(reader.GetOrdinal("skill_up"));
				skill_active_level_info_data value = new skill_active_level_info_data( _id, _skill_id, _skill_lv, _skill_up );
				// If the id is already cached, the cached object is kept while the list gets the
				// new one, so the two can be different instances.
				if (!dataMap.ContainsKey(_id))
				{
					dataMap.Add(_id, value);
				}
				list.Add(value);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}
		
		/// 根据查询语句把符合条件的数据读进内存
		public static List<skill_active_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		
		/// 根据查询语句把符合条件的数据读进内存并排序
		public static List<skill_active_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		
		/// 根据查询语句把符合条件的数据读进内存,指定起始索引和返回数量
		public static List<skill_active_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		/// 根据查询语句把符合条件的数据读进内存并排序,指定起始索引和返回数量
		public static List<skill_active_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		#endregion
		
		//加载全部数据
		public static void LoadAllData()
		{
			// Clearing first keeps the Add calls below from colliding with ids cached earlier. A
			// repeated id within the table itself would still make Add throw.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read()) 
			{
				int _id			= reader.GetInt32(reader.GetOrdinal("id"));
				int _skill_id			= reader.GetInt32(reader.GetOrdinal("skill_id"));
				int _skill_lv			= reader.GetInt32(reader.GetOrdinal("skill_lv"));
				int _skill_up			= reader.GetInt32(reader.GetOrdinal("skill_up"));
				skill_active_level_info_data value = new skill_active_level_info_data( _id, _skill_id, _skill_lv, _skill_up );
				dataMap.Add(_id, value);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		//释放数据
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
		
		
		/// <summary>
		/// One row of the table. Fields share the column names and are public and mutable, and
		/// cached instances are shared by all callers.
		/// </summary>
		public class skill_active_level_info_data {
			public int id;//识别号
			public int skill_id;//主动技能技等id
			public int skill_lv;//当前技能等级
			public int skill_up;//升级所需金币
		
			public skill_active_level_info_data(){
			}
			
			public skill_active_level_info_data(int id, int skill_id, int skill_lv, int skill_up){
				this.id = id;
				this.skill_id = skill_id;
				this.skill_lv = skill_lv;
				this.skill_up = skill_up;
			}
			
		}
	}
}
