/*
 * Loads rows of the quests_info SQLite table into quests_info_data objects, with a static
 * dictionary keyed by id as a cache. GetDataById consults the cache first and loads a missing id
 * with a single-row query. The query overloads pass their conditions to SelectWhere and let
 * readData build the list and add unseen ids to the cache. LoadAllData clears the cache and
 * refills it from the whole table. After each reader has been read, staticDBA.Close is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db{
	/// <summary>
	/// All members are static, so one cache serves the whole process.
	/// </summary>
	public class quests_info
	{
		private const string tableName = "quests_info";

				/// <summary>
				/// Lookups by id go to this cache first. It holds only rows that were found, and
				/// the objects are shared references, so a change made to one by a caller is
				/// visible to later lookups of that id.
				/// </summary>
				public static Dictionary<int,quests_info_data> dataMap = new Dictionary<int, quests_info_data>();
		
		#region 基本操作定义
		/// <summary>
        /// 获取数据条数
        /// </summary>
        /// <returns>数据条数</returns>
        public static int GetDataCount()
        {
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// 根据查询条件获取数据条数
        /// </summary>
        /// <param name="col">要查询列的名称数组</param>
        /// <param name="op">查询操作数组,支持大于（>），小于（<），等于（=），不等于（!=）,类似(%%)的操作</param>
        /// <param name="value">查询参数数组</param>
        /// <returns>数据条数</returns>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// 根据主键查询数据，并放进dataMap里
        /// </summary>
        /// <param name="idParm"> 主键</param>
        /// <returns>是否成功，不成功在说明这条数据不存在</returns>
        static private bool AddData(int idParm)
        {
            // The key becomes a string for SelectWhere. idParm 40 gives the condition id = "40".
            string idStr= Convert.ToString(idParm);

			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},new string[] { "id"}, new string[]{"=" }, new string[] { idStr });
            
            // An absent id returns false, which GetDataById turns into null, after
            // the Close call.
            if(!reader.Read()){
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
                // Each column is located by name through GetOrdinal on the first row only. avatar
                // is the sole string column; the rest are read with GetInt32.
                int id = reader.GetInt32(reader.GetOrdinal("id"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				string avatar = reader.GetString(reader.GetOrdinal("avatar"));
				int quest_receive_describe = reader.GetInt32(reader.GetOrdinal("quest_receive_describe"));
				int mission_target_describe = reader.GetInt32(reader.GetOrdinal("mission_target_describe"));
				int type_id = reader.GetInt32(reader.GetOrdinal("type_id"));
				int exp = reader.GetInt32(reader.GetOrdinal("exp"));
				int gold = reader.GetInt32(reader.GetOrdinal("gold"));
				int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
				int item = reader.GetInt32(reader.GetOrdinal("item"));


                // The arguments are positional, and nine of the ten are int. Their order must
                // match the constructor's parameter list, or values land in the wrong fields
                // without any compile error.
                quests_info_data data = new quests_info_data(
				id,name,avatar,quest_receive_describe,mission_target_describe,type_id,exp,gold,diamond,item 
                );

                dataMap.Add(id, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;

        }

        /// <summary>
        /// 根据主键查询数据
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>查询出来的对象</returns>
        static public quests_info_data GetDataById(int id)
        {
	        // If the id is cached, AddData is skipped entirely. Otherwise AddData runs, and a
	        // false result means no row, so null is returned without caching anything.
	        if (!dataMap.ContainsKey(id) && !AddData(id))
	        {
		        return null;
	        }
            // The key is certain to exist at this point, because it was cached before the check or
            // added by AddData.
            return dataMap[id];
        }

        /// <summary>
        /// 将数组解析成类列表
        /// </summary>
        /// <param name="reader"> 数据库读取对象</param>
        /// <returns>查询结果列表</returns>
        static private List<quests_info_data> readData(SqliteDataReader reader)
        {
	        // A fresh list on each call. An empty result gives an empty list.
	        List<quests_info_data> dataList = new List<quests_info_data>();
			while (reader.Read())
			{
			            int id = reader.GetInt32(reader.GetOrdinal("id"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				string avatar = reader.GetString(reader.GetOrdinal("avatar"));
				int quest_receive_describe = reader.GetInt32(reader.GetOrdinal("quest_receive_describe"));
				int mission_target_describe = reader.GetInt32(reader.GetOrdinal("mission_target_describe"));
				int type_id = reader.GetInt32(reader.GetOrdinal("type_id"));
				int exp = reader.GetInt32(reader.GetOrdinal("exp"));
				int gold = reader.GetInt32(reader.GetOrdinal("gold"));
				int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
				int item = reader.GetInt32(reader.GetOrdinal("item"));


				quests_info_data data = new quests_info_data(
				id,name,avatar,quest_receive_describe,mission_target_describe,type_id,exp,gold,diamond,item 
				);
				// A cached entry is never replaced. For an id already present, only the list
				// receives the newly built object, so the list and dataMap can hold different
				// instances for the same id.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, data);
				}
				dataList.Add(data);
			}
			// Close follows the loop, after every row has been copied.
			DataBaseMgr.GetInstance().staticDBA.Close();
	        return dataList;
        }
		
		/// <summary>
        /// 根据查询条件查询符合条件的数据列表
        /// </summary>
        /// <param name="col">要查询列的名称数组</param>
        /// <param name="op">查询操作数组,支持大于（>），小于（<），等于（=），不等于（!=）,类似(%%)的操作</param>
        /// <param name="value">查询参数数组</param>
        /// <returns>查询结果列表</returns>
        static public List<quests_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
        	// Each GetDataByQuery overload only chooses which SelectWhere variant to call. The
        	// reader is always handed to readData, which fills the cache and closes.
        	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value);
	        return readData(reader);
        }
        /// <summary>
        /// 根据查询条件查询符合条件的数据列表
        /// </summary>
        /// <param name="col">要查询列的名称数组</param>
        /// <param name="op">查询操作数组,支持大于（>），小于（<），等于（=），不等于（!=）,类似(%%)的操作</param>
        /// <param name="value">查询参数数组</param>
        /// <param name="orderItem">要排序列的名称数组</param>
        /// <param name="orderOp">排序操作数组,DESC降序,ASC升序</param>
        /// <returns>查询结果列表</returns>
        static public List<quests_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
        	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
	        return readData(reader);
        }
        /// <summary>
        /// 根据查询条件查询符合条件的数据列表
        /// </summary>
        /// <param name="col">要查询列的名称数组</param>
        /// <param name="op">查询操作数组,支持大于（>），小于（<），等于（=），不等于（!=）,类似(%%)的操作</param>
        /// <param name="value">查询参数数组</param>
        /// <param name="start">从第几行开始（0开始）</param>
        /// <param name="count">要查询多少行</param>
        /// <returns>查询结果列表</returns>
        static public List<quests_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
        	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,start,count);
	        return readData(reader);
        }
        /// <summary>
        /// 根据查询条件查询符合条件的数据列表
        /// </summary>
        /// <param name="col">要查询列的名称数组</param>
        /// <param name="op">查询操作数组,支持大于（>），小于（<），等于（=），不等于（!=）,类似(%%)的操作</param>
        /// <param name="value">查询参数数组</param>
        /// <param name="orderItem">要排序列的名称数组</param>
        /// <param name="orderOp">排序操作数组,DESC降序,ASC升序</param>
        /// <param name="start">从第几行开始（0开始）</param>
        /// <param name="count">要查询多少行</param>
        /// <returns>查询结果列表</returns>
        static public List<quests_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
        	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp,start,count);
	        return readData(reader);
        }
		#endregion
		
		/// <summary>
		/// Clears the cache and then adds each row of the full table with Add. A repeated id in the
		/// table would make Add throw ArgumentException before Close is reached.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData ();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable (tableName);
			while(reader.Read()){
			            int id = reader.GetInt32(reader.GetOrdinal("id"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				string avatar = reader.GetString(reader.GetOrdinal("avatar"));
				int quest_receive_describe = reader.GetInt32(reader.GetOrdinal("quest_receive_describe"));
				int mission_target_describe = reader.GetInt32(reader.GetOrdinal("mission_target_describe"));
				int type_id = reader.GetInt32(reader.GetOrdinal("type_id"));
				int exp = reader.GetInt32(reader.GetOrdinal("exp"));
				int gold = reader.GetInt32(reader.GetOrdinal("gold"));
				int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
				int item = reader.GetInt32(reader.GetOrdinal("item"));
	

				quests_info_data data = new quests_info_data(
				id,name,avatar,quest_receive_describe,mission_target_describe,type_id,exp,gold,diamond,item 
				);
				// Add, not a guarded insert, is safe here only because the cache was cleared at
				// the start of this method.
				dataMap.Add (id,data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// Clears the cache only. Rows come back one by one through GetDataById, or all at once
		/// through LoadAllData.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear ();
		}
		
        #region 表对应的数据结构
        /// <summary>
	    /// 该类是获取数据时用到的数据结构
	    /// 表中的所有属性都在该类里
	    /// </summary>
		public class quests_info_data{
	  			/// <summary>
	  			/// Public fields that can be changed after construction. The parameterless
	  			/// constructor leaves the ints at 0 and avatar null.
	  			/// </summary>
	  			public int id;
				public int name;
				public string avatar;
				public int quest_receive_describe;
				public int mission_target_describe;
				public int type_id;
				public int exp;
				public int gold;
				public int diamond;
				public int item;

				public quests_info_data(){
			}
			/// <summary>
			/// Assigns the arguments to the fields of the same names, in order, without checks.
			/// </summary>
			public quests_info_data(
			int id,int name,string avatar,int quest_receive_describe,int mission_target_describe,int type_id,int exp,int gold,int diamond,int item 
				){
	  			this.id = id;
				this.name = name;
				this.avatar = avatar;
				this.quest_receive_describe = quest_receive_describe;
				this.mission_target_describe = mission_target_describe;
				this.type_id = type_id;
				this.exp = exp;
				this.gold = gold;
				this.diamond = diamond;
				this.item = item;
				}
		}
		#endregion
	}
}
