/*
 * Loads rows of the screen_scale_config SQLite table, each holding an id, a width, a height and a
 * factor, and caches them in a static dictionary keyed by id. GetDataById runs a single-row query
 * only for an id that is not yet cached. The query overloads build lists through readData, which
 * adds only unseen ids. LoadAllData clears the cache and reloads the whole table. The row objects
 * have readonly fields, so cached entries cannot be changed through the references callers
 * receive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db{
	/// <summary>
	/// Static members only, so the cache and the accessor calls are shared process-wide.
	/// </summary>
	public class screen_scale_config
	{
		private const string tableName = "screen_scale_config";

				/// <summary>
				/// Holds only found rows. Because the stored objects are read-only, sharing them
				/// between callers cannot alter a cached entry.
				/// </summary>
				public static Dictionary<int,screen_scale_config_data> dataMap = new Dictionary<int, screen_scale_config_data>();
		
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
            string idStr= Convert.ToString(idParm);

			// The condition compares the id column with the key converted to a string. For
			// example, 3 becomes "3".
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},new string[] { "id"}, new string[]{"=" }, new string[] { idStr });
            
            // A missing id calls Close and returns false.
            if(!reader.Read()){
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
                int id = reader.GetInt32(reader.GetOrdinal("id"));
				int width = reader.GetInt32(reader.GetOrdinal("width"));
				int height = reader.GetInt32(reader.GetOrdinal("height"));
				// factor is the only non-integer column and is read with GetFloat; id, width and
				// height use GetInt32.
				float factor = reader.GetFloat(reader.GetOrdinal("factor"));


                // Positional arguments: width and height are both int, so swapping them would
                // compile and silently store the values the other way round.
                screen_scale_config_data data = new screen_scale_config_data(
				id,width,height,factor 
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
        static public screen_scale_config_data GetDataById(int id)
        {
	        // A cached id returns without any query. An uncached id triggers AddData, and a false
	        // result yields null and leaves the cache unchanged.
	        if (!dataMap.ContainsKey(id) && !AddData(id))
	        {
		        return null;
	        }
            return dataMap[id];
        }

        /// <summary>
        /// 将数组解析成类列表
        /// </summary>
        /// <param name="reader"> 数据库读取对象</param>
        /// <returns>查询结果列表</returns>
        static private List<screen_scale_config_data> readData(SqliteDataReader reader)
        {
	        List<screen_scale_config_data> dataList = new List<screen_scale_config_data>();
			while (reader.Read())
			{
			            int id = reader.GetInt32(reader.GetOrdinal("id"));
				int width = reader.GetInt32(reader.GetOrdinal("width"));
				int height = reader.GetInt32(reader.GetOrdinal("height"));
				float factor = reader.GetFloat(reader.GetOrdinal("factor"));


				screen_scale_config_data data = new screen_scale_config_data(
				id,width,height,factor 
				);
				// An id that is already cached keeps its first object. The list still gets the
				// newly built one, so the two can be distinct instances with equal values.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, data);
				}
				dataList.Add(data);
			}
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
        static public List<screen_scale_config_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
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
        static public List<screen_scale_config_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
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
        static public List<screen_scale_config_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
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
        static public List<screen_scale_config_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
        	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp,start,count);
	        return readData(reader);
        }
		#endregion
		
		/// <summary>
		/// Clearing comes first, so Add below does not collide with earlier entries. A duplicate id
		/// within the table itself would still make Add throw.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData ();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable (tableName);
			while(reader.Read()){
			            int id = reader.GetInt32(reader.GetOrdinal("id"));
				int width = reader.GetInt32(reader.GetOrdinal("width"));
				int height = reader.GetInt32(reader.GetOrdinal("height"));
				float factor = reader.GetFloat(reader.GetOrdinal("factor"));
	

				screen_scale_config_data data = new screen_scale_config_data(
				id,width,height,factor 
				);
				// Unlike readData, there is no ContainsKey guard here.
				dataMap.Add (id,data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData()
		{
			dataMap.Clear ();
		}
		
        #region 表对应的数据结构
        /// <summary>
	    /// 该类是获取数据时用到的数据结构
	    /// 表中的所有属性都在该类里
	    /// </summary>
		public class screen_scale_config_data{
	  			/// <summary>
	  			/// readonly fields set only by the constructor below. With no parameterless
	  			/// constructor, every instance gets all four values at creation.
	  			/// </summary>
	  			public readonly int id;
				public readonly int width;
				public readonly int height;
				public readonly float factor;

			/// <summary>
			/// Stores the four arguments as given, with no range check on width, height or factor.
			/// </summary>
			public screen_scale_config_data(
			int id,int width,int height,float factor 
				){
	  			this.id = id;
				this.width = width;
				this.height = height;
				this.factor = factor;
				}
		}
		#endregion
	}
}
