/*
 * Loads rows of the pve_stage_info SQLite table into pve_stage_info_data objects and caches them
 * in a static dictionary keyed by id. GetDataById fills that cache lazily, one row per missing id.
 * The query methods return new lists and add any ids not yet cached. LoadAllData empties the cache
 * and refills it from the whole table. AddData, readData and LoadAllData each read their rows from
 * the reader before calling staticDBA.Close, and all three map the same columns in the same order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db{
	/// <summary>
	/// Every member is static, so the cache and the table access are shared by all callers in the
	/// process and no instance is ever needed.
	/// </summary>
	public class pve_stage_info
	{
		/// <summary>
		/// Table name that every staticDBA call in this class passes, so all counts and selects
		/// here target the same table.
		/// </summary>
		private const string tableName = "pve_stage_info";

				/// <summary>
				/// Cache shared by GetDataById, readData and LoadAllData. Entries are references,
				/// so a field changed on an object returned by GetDataById is seen by later lookups
				/// of that id until UnLoadAllData or LoadAllData replaces it. Ids with no row are
				/// never stored here.
				/// </summary>
				public static Dictionary<int,pve_stage_info_data> dataMap = new Dictionary<int, pve_stage_info_data>();
		
		#region 基本操作定义
		/// <summary>
        /// 获取数据条数
        /// </summary>
        /// <returns>数据条数</returns>
        public static int GetDataCount()
        {
            // Counts the table through staticDBA and never reads dataMap, so the result does not
            // depend on how much has been cached.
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
            // col, op and value are forwarded as-is. AddData uses the same shape with one-element
            // arrays, so entry i of each array appears to form one condition.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// 根据主键查询数据，并放进dataMap里
        /// </summary>
        /// <param name="idParm"> 主键</param>
        /// <returns>是否成功，不成功在说明这条数据不存在</returns>
        static private bool AddData(int idParm)
        {
            // The condition values that SelectWhere takes are string arrays, so the key is
            // converted first. For example, idParm 12 gives the single condition: column "id",
            // operator "=", value "12".
            string idStr= Convert.ToString(idParm);

			// Selecting "*" returns every column that the GetOrdinal lookups below ask for by
			// name.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},new string[] { "id"}, new string[]{"=" }, new string[] { idStr });
            
            // No row means the id does not exist. The method closes the reader and returns
            // at this point.
            if(!reader.Read()){
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
                // Only the first row of the result is used. Each value is fetched through
                // GetOrdinal by column name, so the physical column order in the table does not
                // affect the mapping.
                int id = reader.GetInt32(reader.GetOrdinal("id"));
				int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
				int pos_id = reader.GetInt32(reader.GetOrdinal("pos_id"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				int description = reader.GetInt32(reader.GetOrdinal("description"));
				int type = reader.GetInt32(reader.GetOrdinal("type"));
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int unlock_stage = reader.GetInt32(reader.GetOrdinal("unlock_stage"));
				int energy = reader.GetInt32(reader.GetOrdinal("energy"));
				int limits = reader.GetInt32(reader.GetOrdinal("limits"));
				// s_map_file and s_fog_file are the only columns read as strings; every other
				// column of the row is read with GetInt32.
				string s_map_file = reader.GetString(reader.GetOrdinal("s_map_file"));
				string s_fog_file = reader.GetString(reader.GetOrdinal("s_fog_file"));
				int enemy_role_id = reader.GetInt32(reader.GetOrdinal("enemy_role_id"));
				int enemy_power = reader.GetInt32(reader.GetOrdinal("enemy_power"));
				int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
				int story_id1 = reader.GetInt32(reader.GetOrdinal("story_id1"));
				int story_id2 = reader.GetInt32(reader.GetOrdinal("story_id2"));
				int story_id3 = reader.GetInt32(reader.GetOrdinal("story_id3"));
				int reward_gold = reader.GetInt32(reader.GetOrdinal("reward_gold"));
				int reward_exp = reader.GetInt32(reader.GetOrdinal("reward_exp"));
				int output_type = reader.GetInt32(reader.GetOrdinal("output_type"));
				int output_capacity = reader.GetInt32(reader.GetOrdinal("output_capacity"));
				int output_num = reader.GetInt32(reader.GetOrdinal("output_num"));
				int output_period = reader.GetInt32(reader.GetOrdinal("output_period"));
				int box_type = reader.GetInt32(reader.GetOrdinal("box_type"));
				int box_item_id = reader.GetInt32(reader.GetOrdinal("box_item_id"));
				int box_item_num = reader.GetInt32(reader.GetOrdinal("box_item_num"));
				int box_star_num = reader.GetInt32(reader.GetOrdinal("box_star_num"));
				int reward_item1 = reader.GetInt32(reader.GetOrdinal("reward_item1"));
				int reward_ratio1 = reader.GetInt32(reader.GetOrdinal("reward_ratio1"));
				int reward_item2 = reader.GetInt32(reader.GetOrdinal("reward_item2"));
				int reward_ratio2 = reader.GetInt32(reader.GetOrdinal("reward_ratio2"));
				int reward_item3 = reader.GetInt32(reader.GetOrdinal("reward_item3"));
				int reward_ratio3 = reader.GetInt32(reader.GetOrdinal("reward_ratio3"));
				int reward_item4 = reader.GetInt32(reader.GetOrdinal("reward_item4"));
				int reward_ratio4 = reader.GetInt32(reader.GetOrdinal("reward_ratio4"));
				int goal = reader.GetInt32(reader.GetOrdinal("goal"));


                // The arguments are positional and almost all int. Their order must match the
                // constructor's parameter list exactly, because swapping two of them still
                // compiles but stores the values in the wrong fields.
                pve_stage_info_data data = new pve_stage_info_data(
				id,map_id,pos_id,name,description,type,level,unlock_stage,energy,limits,s_map_file,s_fog_file,enemy_role_id,enemy_power,form_id,story_id1,story_id2,story_id3,reward_gold,reward_exp,output_type,output_capacity,output_num,output_period,box_type,box_item_id,box_item_num,box_star_num,reward_item1,reward_ratio1,reward_item2,reward_ratio2,reward_item3,reward_ratio3,reward_item4,reward_ratio4,goal 
                );

                // The key is the id read from the row. Add cannot meet an existing key here,
                // because GetDataById calls this method only when the id is not yet cached.
                dataMap.Add(id, data);
            // Close comes only after the row has been copied into data, matching the order on the
            // early-return path.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;

        }

        /// <summary>
        /// 根据主键查询数据
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>查询出来的对象</returns>
        static public pve_stage_info_data GetDataById(int id)
        {
	        // The && short-circuits, so a cached id never reaches AddData and runs no query.
	        // Example: the first GetDataById(7) finds no key, AddData(7) loads and caches the row,
	        // and dataMap[7] is returned. A second call returns that same object straight from the
	        // cache.
	        if (!dataMap.ContainsKey(id) && !AddData(id))
	        {
		        // A missing id is not cached, so every later lookup of it queries the table again
		        // and again returns null.
		        return null;
	        }
            // This line is reached only when the key was already present or AddData has just added
            // it, so the indexer does not throw KeyNotFoundException here.
            return dataMap[id];
        }

        /// <summary>
        /// 将数组解析成类列表
        /// </summary>
        /// <param name="reader"> 数据库读取对象</param>
        /// <returns>查询结果列表</returns>
        static private List<pve_stage_info_data> readData(SqliteDataReader reader)
        {
	        // A new list is built on each call, so callers can change the list itself. The row
	        // objects in it may be the same instances other readers later get from dataMap.
	        List<pve_stage_info_data> dataList = new List<pve_stage_info_data>();
			// Reads the reader to its end. A result with no rows yields an empty list, never null.
			while (reader.Read())
			{
			            int id = reader.GetInt32(reader.GetOrdinal("id"));
				int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
				int pos_id = reader.GetInt32(reader.GetOrdinal("pos_id"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				int description = reader.GetInt32(reader.GetOrdinal("description"));
				int type = reader.GetInt32(reader.GetOrdinal("type"));
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int unlock_stage = reader.GetInt32(reader.GetOrdinal("unlock_stage"));
				int energy = reader.GetInt32(reader.GetOrdinal("energy"));
				int limits = reader.GetInt32(reader.GetOrdinal("limits"));
				string s_map_file = reader.GetString(reader.GetOrdinal("s_map_file"));
				string s_fog_file = reader.GetString(reader.GetOrdinal("s_fog_file"));
				int enemy_role_id = reader.GetInt32(reader.GetOrdinal("enemy_role_id"));
				int enemy_power = reader.GetInt32(reader.GetOrdinal("enemy_power"));
				int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
				int story_id1 = reader.GetInt32(reader.GetOrdinal("story_id1"));
				int story_id2 = reader.GetInt32(reader.GetOrdinal("story_id2"));
				int story_id3 = reader.GetInt32(reader.GetOrdinal("story_id3"));
				int reward_gold = reader.GetInt32(reader.GetOrdinal("reward_gold"));
				int reward_exp = reader.GetInt32(reader.GetOrdinal("reward_exp"));
				int output_type = reader.GetInt32(reader.GetOrdinal("output_type"));
				int output_capacity = reader.GetInt32(reader.GetOrdinal("output_capacity"));
				int output_num = reader.GetInt32(reader.GetOrdinal("output_num"));
				int output_period = reader.GetInt32(reader.GetOrdinal("output_period"));
				int box_type = reader.GetInt32(reader.GetOrdinal("box_type"));
				int box_item_id = reader.GetInt32(reader.GetOrdinal("box_item_id"));
				int box_item_num = reader.GetInt32(reader.GetOrdinal("box_item_num"));
				int box_star_num = reader.GetInt32(reader.GetOrdinal("box_star_num"));
				int reward_item1 = reader.GetInt32(reader.GetOrdinal("reward_item1"));
				int reward_ratio1 = reader.GetInt32(reader.GetOrdinal("reward_ratio1"));
				int reward_item2 = reader.GetInt32(reader.GetOrdinal("reward_item2"));
				int reward_ratio2 = reader.GetInt32(reader.GetOrdinal("reward_ratio2"));
				int reward_item3 = reader.GetInt32(reader.GetOrdinal("reward_item3"));
				int reward_ratio3 = reader.GetInt32(reader.GetOrdinal("reward_ratio3"));
				int reward_item4 = reader.GetInt32(reader.GetOrdinal("reward_item4"));
				int reward_ratio4 = reader.GetInt32(reader.GetOrdinal("reward_ratio4"));
				int goal = reader.GetInt32(reader.GetOrdinal("goal"));



				pve_stage_info_data data = new pve_stage_info_data(
				id,map_id,pos_id,name,description,type,level,unlock_stage,energy,limits,s_map_file,s_fog_file,enemy_role_id,enemy_power,form_id,story_id1,story_id2,story_id3,reward_gold,reward_exp,output_type,output_capacity,output_num,output_period,box_type,box_item_id,box_item_num,box_star_num,reward_item1,reward_ratio1,reward_item2,reward_ratio2,reward_item3,reward_ratio3,reward_item4,reward_ratio4,goal 
				);
				// An existing cache entry is kept. When the id is already cached, the new object
				// goes only into the list. Example: with id 3 cached and rows 3 and 4 returned,
				// dataMap gains only 4, and the list's id-3 object is a different instance from
				// dataMap[3].
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, data);
				}
				dataList.Add(data);
			}
			// Runs once the loop has copied every row.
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
        static public List<pve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
        	// The four overloads differ only in what they forward to SelectWhere: the ordering
        	// arrays, start and count, or both. Each hands the reader to readData, which builds
        	// the list, updates dataMap and calls Close.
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
        static public List<pve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
        	// orderItem and orderOp are forwarded together, as a pair of arrays, along with the
        	// condition arrays.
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
        static public List<pve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
        	// start and count are passed through unchanged, with no range check in this method.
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
        static public List<pve_stage_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
        	SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,new string[]{"*"},col,op,value,orderItem,orderOp,start,count);
	        return readData(reader);
        }
		#endregion
		
		/// <summary>
		/// Full reload. The cache is emptied, then every row of the table is added. Unlike
		/// readData, it calls Add without a ContainsKey check, so it relies on id being unique in
		/// the table. Dictionary.Add throws ArgumentException on a repeated key.
		/// </summary>
		public static void LoadAllData()
		{
			// Clearing first is what lets a second LoadAllData succeed. Without it, every id
			// cached earlier would make Add throw.
			UnLoadAllData ();
			// Reads every row of the table, with no conditions, ordering or paging.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable (tableName);
			while(reader.Read()){
			            int id = reader.GetInt32(reader.GetOrdinal("id"));
				int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
				int pos_id = reader.GetInt32(reader.GetOrdinal("pos_id"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				int description = reader.GetInt32(reader.GetOrdinal("description"));
				int type = reader.GetInt32(reader.GetOrdinal("type"));
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int unlock_stage = reader.GetInt32(reader.GetOrdinal("unlock_stage"));
				int energy = reader.GetInt32(reader.GetOrdinal("energy"));
				int limits = reader.GetInt32(reader.GetOrdinal("limits"));
				string s_map_file = reader.GetString(reader.GetOrdinal("s_map_file"));
				string s_fog_file = reader.GetString(reader.GetOrdinal("s_fog_file"));
				int enemy_role_id = reader.GetInt32(reader.GetOrdinal("enemy_role_id"));
				int enemy_power = reader.GetInt32(reader.GetOrdinal("enemy_power"));
				int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
				int story_id1 = reader.GetInt32(reader.GetOrdinal("story_id1"));
				int story_id2 = reader.GetInt32(reader.GetOrdinal("story_id2"));
				int story_id3 = reader.GetInt32(reader.GetOrdinal("story_id3"));
				int reward_gold = reader.GetInt32(reader.GetOrdinal("reward_gold"));
				int reward_exp = reader.GetInt32(reader.GetOrdinal("reward_exp"));
				int output_type = reader.GetInt32(reader.GetOrdinal("output_type"));
				int output_capacity = reader.GetInt32(reader.GetOrdinal("output_capacity"));
				int output_num = reader.GetInt32(reader.GetOrdinal("output_num"));
				int output_period = reader.GetInt32(reader.GetOrdinal("output_period"));
				int box_type = reader.GetInt32(reader.GetOrdinal("box_type"));
				int box_item_id = reader.GetInt32(reader.GetOrdinal("box_item_id"));
				int box_item_num = reader.GetInt32(reader.GetOrdinal("box_item_num"));
				int box_star_num = reader.GetInt32(reader.GetOrdinal("box_star_num"));
				int reward_item1 = reader.GetInt32(reader.GetOrdinal("reward_item1"));
				int reward_ratio1 = reader.GetInt32(reader.GetOrdinal("reward_ratio1"));
				int reward_item2 = reader.GetInt32(reader.GetOrdinal("reward_item2"));
				int reward_ratio2 = reader.GetInt32(reader.GetOrdinal("reward_ratio2"));
				int reward_item3 = reader.GetInt32(reader.GetOrdinal("reward_item3"));
				int reward_ratio3 = reader.GetInt32(reader.GetOrdinal("reward_ratio3"));
				int reward_item4 = reader.GetInt32(reader.GetOrdinal("reward_item4"));
				int reward_ratio4 = reader.GetInt32(reader.GetOrdinal("reward_ratio4"));
				int goal = reader.GetInt32(reader.GetOrdinal("goal"));
	

				pve_stage_info_data data = new pve_stage_info_data(
				id,map_id,pos_id,name,description,type,level,unlock_stage,energy,limits,s_map_file,s_fog_file,enemy_role_id,enemy_power,form_id,story_id1,story_id2,story_id3,reward_gold,reward_exp,output_type,output_capacity,output_num,output_period,box_type,box_item_id,box_item_num,box_star_num,reward_item1,reward_ratio1,reward_item2,reward_ratio2,reward_item3,reward_ratio3,reward_item4,reward_ratio4,goal 
				);
				dataMap.Add (id,data);
			}
			// Reached only when the loop ends normally. An exception from a column read or from
			// Add leaves the method before this Close call.
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// Empties only the in-memory cache; the table is untouched. Later GetDataById calls reload
		/// rows one at a time.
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
		public class pve_stage_info_data{
	  			/// <summary>
	  			/// Public mutable fields, one per table column, filled from the column of the same
	  			/// name. With the parameterless constructor every int stays 0 and both strings stay
	  			/// null.
	  			/// </summary>
	  			public int id;
				public int map_id;
				public int pos_id;
				public int name;
				public int description;
				public int type;
				public int level;
				public int unlock_stage;
				public int energy;
				public int limits;
				public string s_map_file;
				public string s_fog_file;
				public int enemy_role_id;
				public int enemy_power;
				public int form_id;
				public int story_id1;
				public int story_id2;
				public int story_id3;
				public int reward_gold;
				public int reward_exp;
				public int output_type;
				public int output_capacity;
				public int output_num;
				public int output_period;
				public int box_type;
				public int box_item_id;
				public int box_item_num;
				public int box_star_num;
				public int reward_item1;
				public int reward_ratio1;
				public int reward_item2;
				public int reward_ratio2;
				public int reward_item3;
				public int reward_ratio3;
				public int reward_item4;
				public int reward_ratio4;
				public int goal;

				public pve_stage_info_data(){
			}
			/// <summary>
			/// Copies each argument into the field of the same name, with no validation or
			/// conversion.
			/// </summary>
			public pve_stage_info_data(
			int id,int map_id,int pos_id,int name,int description,int type,int level,int unlock_stage,int energy,int limits,string s_map_file,string s_fog_file,int enemy_role_id,int enemy_power,int form_id,int story_id1,int story_id2,int story_id3,int reward_gold,int reward_exp,int output_type,int output_capacity,int output_num,int output_period,int box_type,int box_item_id,int box_item_num,int box_star_num,int reward_item1,int reward_ratio1,int reward_item2,int reward_ratio2,int reward_item3,int reward_ratio3,int reward_item4,int reward_ratio4,int goal 
				){
	  			this.id = id;
				this.map_id = map_id;
				this.pos_id = pos_id;
				this.name = name;
				this.description = description;
				this.type = type;
				this.level = level;
				this.unlock_stage = unlock_stage;
				this.energy = energy;
				this.limits = limits;
				this.s_map_file = s_map_file;
				this.s_fog_file = s_fog_file;
				this.enemy_role_id = enemy_role_id;
				this.enemy_power = enemy_power;
				this.form_id = form_id;
				this.story_id1 = story_id1;
				this.story_id2 = story_id2;
				this.story_id3 = story_id3;
				this.reward_gold = reward_gold;
				this.reward_exp = reward_exp;
				this.output_type = output_type;
				this.output_capacity = output_capacity;
				this.output_num = output_num;
				this.output_period = output_period;
				this.box_type = box_type;
				this.box_item_id = box_item_id;
				this.box_item_num = box_item_num;
				this.box_star_num = box_star_num;
				this.reward_item1 = reward_item1;
				this.reward_ratio1 = reward_ratio1;
				this.reward_item2 = reward_item2;
				this.reward_ratio2 = reward_ratio2;
				this.reward_item3 = reward_item3;
				this.reward_ratio3 = reward_ratio3;
				this.reward_item4 = reward_item4;
				this.reward_ratio4 = reward_ratio4;
				this.goal = goal;
				}
		}
		#endregion
	}
}
