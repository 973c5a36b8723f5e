/*
 * Reads rows of the tve_stage_info SQLite table and keeps the rows it has read in a static
 * dictionary keyed by id. Each row holds int fields, two string fields and ten reward slots whose
 * ratio is a float. Every read goes through DataBaseMgr.GetInstance().staticDBA with all columns
 * selected, turns rows into tve_stage_info_data by column name, and calls Close on staticDBA
 * afterwards. GetDataById fills the dictionary lazily one id at a time, the query overloads add
 * only unseen ids, and LoadAllData clears the dictionary and then loads every row. The count
 * methods go straight to the database.
 */
using UnityEngine;
using Welvavex.Base.Util;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	//生成的表
	public class tve_stage_info {
		/// <summary>
		/// One row of tve_stage_info in memory: eight leading fields, of which s_map_file and
		/// s_weather are strings and the rest ints, then four int reward totals, then ten reward
		/// slots of item, num and ratio. All fields are public and mutable, and callers of
		/// GetDataById receive the cached instance, so any change they make is seen by later
		/// lookups of that id.
		/// </summary>
		public class tve_stage_info_data {
            /// <summary>
            /// Key of the row and of its entry in dataMap.
            /// </summary>
            public int id;
            public int wave_id;
            public int type;
            public int goal;
            /// <summary>
            /// One of the only two string fields, read with GetString; every other field except the
            /// ratios is read with GetInt32.
            /// </summary>
            public string s_map_file;
            public string s_weather;
            public int enemy_power;
            public int form_id;
            public int reward_money;
            public int reward_gold;
            /// <summary>
            /// reward_money, reward_gold, reward_exp and reward_max are stored exactly as read; no
            /// range or limit is applied in this class.
            /// </summary>
            public int reward_exp;
            public int reward_max;
            /// <summary>
            /// Slot 1 of ten; slot N is reward_itemN, reward_numN and reward_ratioN, read from the
            /// columns of the same names.
            /// </summary>
            public int reward_item1;
            public int reward_num1;
            /// <summary>
            /// Read with GetFloat and kept as float, so a column value of 0.25 is stored as 0.25f;
            /// nothing in this class uses the ratio.
            /// </summary>
            public float reward_ratio1;
            public int reward_item2;
            public int reward_num2;
            public float reward_ratio2;
            public int reward_item3;
            public int reward_num3;
            public float reward_ratio3;
            public int reward_item4;
            public int reward_num4;
            public float reward_ratio4;
            public int reward_item5;
            public int reward_num5;
            public float reward_ratio5;
            public int reward_item6;
            public int reward_num6;
            public float reward_ratio6;
            public int reward_item7;
            public int reward_num7;
            public float reward_ratio7;
            public int reward_item8;
            public int reward_num8;
            public float reward_ratio8;
            public int reward_item9;
            public int reward_num9;
            public float reward_ratio9;
            public int reward_item10;
            public int reward_num10;
            public float reward_ratio10;
			
			/// <summary>
			/// Leaves ints and floats at 0 and both strings null; the read paths here always use
			/// the full constructor.
			/// </summary>
			public tve_stage_info_data(){}
			/// <summary>
			/// The arguments are positional and their order must match the order of values built in
			/// AddData, readData and LoadAllData. Swapping an int with a string or a float fails to
			/// compile, but swapping two ints or two floats compiles and silently misplaces the
			/// values.
			/// </summary>
			public tve_stage_info_data(int id,int wave_id,int type,int goal,string s_map_file,string s_weather,int enemy_power,int form_id,int reward_money,int reward_gold,int reward_exp,int reward_max,int reward_item1,int reward_num1,float reward_ratio1,int reward_item2,int reward_num2,float reward_ratio2,int reward_item3,int reward_num3,float reward_ratio3,int reward_item4,int reward_num4,float reward_ratio4,int reward_item5,int reward_num5,float reward_ratio5,int reward_item6,int reward_num6,float reward_ratio6,int reward_item7,int reward_num7,float reward_ratio7,int reward_item8,int reward_num8,float reward_ratio8,int reward_item9,int reward_num9,float reward_ratio9,int reward_item10,int reward_num10,float reward_ratio10) {
				this.id = id;
				this.wave_id = wave_id;
				this.type = type;
				this.goal = goal;
				this.s_map_file = s_map_file;
				this.s_weather = s_weather;
				this.enemy_power = enemy_power;
				this.form_id = form_id;
				this.reward_money = reward_money;
				this.reward_gold = reward_gold;
				this.reward_exp = reward_exp;
				this.reward_max = reward_max;
				this.reward_item1 = reward_item1;
				this.reward_num1 = reward_num1;
				this.reward_ratio1 = reward_ratio1;
				this.reward_item2 = reward_item2;
				this.reward_num2 = reward_num2;
				this.reward_ratio2 = reward_ratio2;
				this.reward_item3 = reward_item3;
				this.reward_num3 = reward_num3;
				this.reward_ratio3 = reward_ratio3;
				this.reward_item4 = reward_item4;
				this.reward_num4 = reward_num4;
				this.reward_ratio4 = reward_ratio4;
				this.reward_item5 = reward_item5;
				this.reward_num5 = reward_num5;
				this.reward_ratio5 = reward_ratio5;
				this.reward_item6 = reward_item6;
				this.reward_num6 = reward_num6;
				this.reward_ratio6 = reward_ratio6;
				this.reward_item7 = reward_item7;
				this.reward_num7 = reward_num7;
				this.reward_ratio7 = reward_ratio7;
				this.reward_item8 = reward_item8;
				this.reward_num8 = reward_num8;
				this.reward_ratio8 = reward_ratio8;
				this.reward_item9 = reward_item9;
				this.reward_num9 = reward_num9;
				this.reward_ratio9 = reward_ratio9;
				this.reward_item10 = reward_item10;
				this.reward_num10 = reward_num10;
				this.reward_ratio10 = reward_ratio10;
			}
		}

		/// <summary>
		/// Passed to every staticDBA call, so each query in this class targets this table only.
		/// </summary>
		private const string tableName="tve_stage_info";
		
		/// <summary>
		/// Shared cache of rows by id. It is filled by AddData, readData and LoadAllData and
		/// emptied by UnLoadAllData. Being public and static, it persists for the whole run and any
		/// code can change it; nothing here locks it.
		/// </summary>
		public static Dictionary<int,tve_stage_info_data> dataMap = new Dictionary<int,tve_stage_info_data>();
		
		//通过sqlite的register的count获取数据并返回一个count
		public static int GetDataCount()
		{
			// Counts rows in the database, not in dataMap, so the result is the same whether or
			// not anything is cached.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		//通过指定查询条件获取数据
		public static int GetDataCount(string[] col,string[] op,string[] value)
		{
			// Counts only matching rows; col, op and value reach GetRowCount unchanged, as they
			// reach SelectWhere in GetDataByQuery.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName,col,op,value);
		}
		
		//根据id添加一个数据到map并在sqlite中查询，找不到返回false
		private static bool AddData(int idParm)
		{
			// The numeric id becomes text for the query, for example 5 becomes "5", matched with
			// "=" against the id column.
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},new string[]{"id"},new string[]{"="},new string[]{id});
			// Only the first row is used. With no match, staticDBA is closed and false is
			// returned, which GetDataById turns into null.
			if(!reader.Read()){
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}

            // Columns are looked up by name through GetOrdinal, so their order in the table does
            // not matter here.
            int id_Value = reader.GetInt32(reader.GetOrdinal("id"));
            
            int wave_id_Value = reader.GetInt32(reader.GetOrdinal("wave_id"));
            
            int type_Value = reader.GetInt32(reader.GetOrdinal("type"));
            
            int goal_Value = reader.GetInt32(reader.GetOrdinal("goal"));
            
            // The two s_ columns are read with GetString and the ratio columns with GetFloat,
            // matching the field types of tve_stage_info_data.
            string s_map_file_Value = reader.GetString(reader.GetOrdinal("s_map_file"));
            
            string s_weather_Value = reader.GetString(reader.GetOrdinal("s_weather"));
            
            int enemy_power_Value = reader.GetInt32(reader.GetOrdinal("enemy_power"));
            
            int form_id_Value = reader.GetInt32(reader.GetOrdinal("form_id"));
            
            int reward_money_Value = reader.GetInt32(reader.GetOrdinal("reward_money"));
            
            int reward_gold_Value = reader.GetInt32(reader.GetOrdinal("reward_gold"));
            
            int reward_exp_Value = reader.GetInt32(reader.GetOrdinal("reward_exp"));
            
            int reward_max_Value = reader.GetInt32(reader.GetOrdinal("reward_max"));
            
            int reward_item1_Value = reader.GetInt32(reader.GetOrdinal("reward_item1"));
            
            int reward_num1_Value = reader.GetInt32(reader.GetOrdinal("reward_num1"));
            
            // The first of ten float reads; each slot reads item, then num, then ratio, the same
            // order the constructor expects.
            float reward_ratio1_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio1"));
            
            int reward_item2_Value = reader.GetInt32(reader.GetOrdinal("reward_item2"));
            
            int reward_num2_Value = reader.GetInt32(reader.GetOrdinal("reward_num2"));
            
            float reward_ratio2_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio2"));
            
            int reward_item3_Value = reader.GetInt32(reader.GetOrdinal("reward_item3"));
            
            int reward_num3_Value = reader.GetInt32(reader.GetOrdinal("reward_num3"));
            
            float reward_ratio3_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio3"));
            
            int reward_item4_Value = reader.GetInt32(reader.GetOrdinal("reward_item4"));
            
            int reward_num4_Value = reader.GetInt32(reader.GetOrdinal("reward_num4"));
            
            float reward_ratio4_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio4"));
            
            int reward_item5_Value = reader.GetInt32(reader.GetOrdinal("reward_item5"));
            
            int reward_num5_Value = reader.GetInt32(reader.GetOrdinal("reward_num5"));
            
            float reward_ratio5_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio5"));
            
            int reward_item6_Value = reader.GetInt32(reader.GetOrdinal("reward_item6"));
            
            int reward_num6_Value = reader.GetInt32(reader.GetOrdinal("reward_num6"));
            
            float reward_ratio6_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio6"));
            
            int reward_item7_Value = reader.GetInt32(reader.GetOrdinal("reward_item7"));
            
            int reward_num7_Value = reader.GetInt32(reader.GetOrdinal("reward_num7"));
            
            float reward_ratio7_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio7"));
            
            int reward_item8_Value = reader.GetInt32(reader.GetOrdinal("reward_item8"));
            
            int reward_num8_Value = reader.GetInt32(reader.GetOrdinal("reward_num8"));
            
            float reward_ratio8_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio8"));
            
            int reward_item9_Value = reader.GetInt32(reader.GetOrdinal("reward_item9"));
            
            int reward_num9_Value = reader.GetInt32(reader.GetOrdinal("reward_num9"));
            
            float reward_ratio9_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio9"));
            
            int reward_item10_Value = reader.GetInt32(reader.GetOrdinal("reward_item10"));
            
            int reward_num10_Value = reader.GetInt32(reader.GetOrdinal("reward_num10"));
            
            float reward_ratio10_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio10"));
				
			tve_stage_info_data temp = new tve_stage_info_data(id_Value,wave_id_Value,type_Value,goal_Value,s_map_file_Value,s_weather_Value,enemy_power_Value,form_id_Value,reward_money_Value,reward_gold_Value,reward_exp_Value,reward_max_Value,reward_item1_Value,reward_num1_Value,reward_ratio1_Value,reward_item2_Value,reward_num2_Value,reward_ratio2_Value,reward_item3_Value,reward_num3_Value,reward_ratio3_Value,reward_item4_Value,reward_num4_Value,reward_ratio4_Value,reward_item5_Value,reward_num5_Value,reward_ratio5_Value,reward_item6_Value,reward_num6_Value,reward_ratio6_Value,reward_item7_Value,reward_num7_Value,reward_ratio7_Value,reward_item8_Value,reward_num8_Value,reward_ratio8_Value,reward_item9_Value,reward_num9_Value,reward_ratio9_Value,reward_item10_Value,reward_num10_Value,reward_ratio10_Value);
			// Keyed by the id read from the row, which equals idParm because the query matched on
			// it. Add throws on an existing key, which GetDataById prevents by calling this method
			// only on a miss.
			dataMap.Add(id_Value,temp);
			
			// The found path closes staticDBA here and the not-found path closes it above, so both
			// paths close before returning.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		//根据指定id获取数据并返回一个data类,找不到返回null
		public static tve_stage_info_data GetDataById (int id)
		{
			// Cache first: a hit returns at once with no database access.
			if (!dataMap.ContainsKey (id)) {
				// For example, GetDataById(5) on an empty cache runs one query for "5" and stores
				// the row; a second GetDataById(5) is served from dataMap with no query. An id
				// with no row is not remembered, so each lookup of it queries again.
				bool add = AddData(id);
				if(!add){
					return null;
				}
			}
			
			// Returns the stored instance itself, not a copy.
			return dataMap [id];
		}

		//通过sqlite读取数据并返回list
		private static List<tve_stage_info_data> readData (SqliteDataReader reader)
		{
			// Rows are added in reader order, so any sorting or paging comes from the SelectWhere
			// call that made the reader. No rows gives an empty list, never null.
			List<tve_stage_info_data> temp = new List<tve_stage_info_data>();
			while (reader.Read())
			{
                int id_Value = reader.GetInt32(reader.GetOrdinal("id"));
                
                int wave_id_Value = reader.GetInt32(reader.GetOrdinal("wave_id"));
                
                int type_Value = reader.GetInt32(reader.GetOrdinal("type"));
                
                int goal_Value = reader.GetInt32(reader.GetOrdinal("goal"));
                
                // String columns are read the same way here as in AddData and LoadAllData.
                string s_map_file_Value = reader.GetString(reader.GetOrdinal("s_map_file"));
                
                string s_weather_Value = reader.GetString(reader.GetOrdinal("s_weather"));
                
                int enemy_power_Value = reader.GetInt32(reader.GetOrdinal("enemy_power"));
                
                int form_id_Value = reader.GetInt32(reader.GetOrdinal("form_id"));
                
                int reward_money_Value = reader.GetInt32(reader.GetOrdinal("reward_money"));
                
                int reward_gold_Value = reader.GetInt32(reader.GetOrdinal("reward_gold"));
                
                int reward_exp_Value = reader.GetInt32(reader.GetOrdinal("reward_exp"));
                
                int reward_max_Value = reader.GetInt32(reader.GetOrdinal("reward_max"));
                
                int reward_item1_Value = reader.GetInt32(reader.GetOrdinal("reward_item1"));
                
                int reward_num1_Value = reader.GetInt32(reader.GetOrdinal("reward_num1"));
                
                float reward_ratio1_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio1"));
                
                int reward_item2_Value = reader.GetInt32(reader.GetOrdinal("reward_item2"));
                
                int reward_num2_Value = reader.GetInt32(reader.GetOrdinal("reward_num2"));
                
                float reward_ratio2_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio2"));
                
                int reward_item3_Value = reader.GetInt32(reader.GetOrdinal("reward_item3"));
                
                int reward_num3_Value = reader.GetInt32(reader.GetOrdinal("reward_num3"));
                
                float reward_ratio3_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio3"));
                
                int reward_item4_Value = reader.GetInt32(reader.GetOrdinal("reward_item4"));
                
                int reward_num4_Value = reader.GetInt32(reader.GetOrdinal("reward_num4"));
                
                float reward_ratio4_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio4"));
                
                int reward_item5_Value = reader.GetInt32(reader.GetOrdinal("reward_item5"));
                
                int reward_num5_Value = reader.GetInt32(reader.GetOrdinal("reward_num5"));
                
                float reward_ratio5_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio5"));
                
                int reward_item6_Value = reader.GetInt32(reader.GetOrdinal("reward_item6"));
                
                int reward_num6_Value = reader.GetInt32(reader.GetOrdinal("reward_num6"));
                
                float reward_ratio6_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio6"));
                
                int reward_item7_Value = reader.GetInt32(reader.GetOrdinal("reward_item7"));
                
                int reward_num7_Value = reader.GetInt32(reader.GetOrdinal("reward_num7"));
                
                float reward_ratio7_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio7"));
                
                int reward_item8_Value = reader.GetInt32(reader.GetOrdinal("reward_item8"));
                
                int reward_num8_Value = reader.GetInt32(reader.GetOrdinal("reward_num8"));
                
                float reward_ratio8_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio8"));
                
                int reward_item9_Value = reader.GetInt32(reader.GetOrdinal("reward_item9"));
                
                int reward_num9_Value = reader.GetInt32(reader.GetOrdinal("reward_num9"));
                
                float reward_ratio9_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio9"));
                
                int reward_item10_Value = reader.GetInt32(reader.GetOrdinal("reward_item10"));
                
                int reward_num10_Value = reader.GetInt32(reader.GetOrdinal("reward_num10"));
                
                float reward_ratio10_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio10"));
					
				tve_stage_info_data data = new tve_stage_info_data(id_Value,wave_id_Value,type_Value,goal_Value,s_map_file_Value,s_weather_Value,enemy_power_Value,form_id_Value,reward_money_Value,reward_gold_Value,reward_exp_Value,reward_max_Value,reward_item1_Value,reward_num1_Value,reward_ratio1_Value,reward_item2_Value,reward_num2_Value,reward_ratio2_Value,reward_item3_Value,reward_num3_Value,reward_ratio3_Value,reward_item4_Value,reward_num4_Value,reward_ratio4_Value,reward_item5_Value,reward_num5_Value,reward_ratio5_Value,reward_item6_Value,reward_num6_Value,reward_ratio6_Value,reward_item7_Value,reward_num7_Value,reward_ratio7_Value,reward_item8_Value,reward_num8_Value,reward_ratio8_Value,reward_item9_Value,reward_num9_Value,reward_ratio9_Value,reward_item10_Value,reward_num10_Value,reward_ratio10_Value);
				
				// A cached id keeps its existing entry, but the freshly built object still goes
				// into the returned list, so the list and dataMap may hold different instances for
				// that id.
				if (!dataMap.ContainsKey (id_Value)) {
					dataMap.Add (id_Value, data);
				}
				
				temp.Add(data);
		   }
		
		   // staticDBA is closed only after the loop has read every row.
		   DataBaseMgr.GetInstance().staticDBA.Close();
		   
		   return temp;
		}
		
		//通过指定的Where查询条件查询数据并返回数据model列表，多个条件查询
		public static List<tve_stage_info_data> GetDataByQuery(string[] col,string[] op,string[] value)
		{
			// Asks for all columns with "*" and passes the three condition arrays to SelectWhere
			// unchanged; readData then builds the rows and closes staticDBA.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},col,op,value);
			
			return readData(reader);
		}
		
		// 新增的orderBy参数
		public static List<tve_stage_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
		{
			// orderItem and orderOp go to SelectWhere as well, and readData keeps the resulting
			// row order in the list.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
			
			return readData(reader);
		}
		
		//带有分页查询参数的方法 start开始的条数 count每页显示的数量
		public static List<tve_stage_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
		{
			// start and count go to SelectWhere, so only that page of rows is read and only those
			// rows can enter dataMap.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},col,op,value,start,count);
			
			return readData(reader);
		}
		
		// 新增的orderBy参数
		public static List<tve_stage_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count)
		{
			// Ordering and paging arrive in a single SelectWhere call, and the list keeps the
			// order of the rows returned.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},col,op,value,orderItem,orderOp,start,count);
			
			return readData(reader);
		}
		
		// 读取整个表注意性能
		public static void LoadAllData()
		{
			// Clearing first is required because the loop below uses Add, which throws on any key
			// already present. Without it, a stage cached earlier by GetDataById or a query would
			// stop the load. Objects handed out earlier remain usable but are no longer the ones
			// in dataMap.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable (tableName);
		
			// Every row of the table is converted by column name, the same way as in AddData and
			// readData.
			while (reader.Read())
			{
                int id_Value = reader.GetInt32(reader.GetOrdinal("id"));
                
                int wave_id_Value = reader.GetInt32(reader.GetOrdinal("wave_id"));
                
                int type_Value = reader.GetInt32(reader.GetOrdinal("type"));
                
                int goal_Value = reader.GetInt32(reader.GetOrdinal("goal"));
                
                // Both string columns and the ten ratio columns use the same readers as in the
                // other two paths.
                string s_map_file_Value = reader.GetString(reader.GetOrdinal("s_map_file"));
                
                string s_weather_Value = reader.GetString(reader.GetOrdinal("s_weather"));
                
                int enemy_power_Value = reader.GetInt32(reader.GetOrdinal("enemy_power"));
                
                int form_id_Value = reader.GetInt32(reader.GetOrdinal("form_id"));
                
                int reward_money_Value = reader.GetInt32(reader.GetOrdinal("reward_money"));
                
                int reward_gold_Value = reader.GetInt32(reader.GetOrdinal("reward_gold"));
                
                int reward_exp_Value = reader.GetInt32(reader.GetOrdinal("reward_exp"));
                
                int reward_max_Value = reader.GetInt32(reader.GetOrdinal("reward_max"));
                
                int reward_item1_Value = reader.GetInt32(reader.GetOrdinal("reward_item1"));
                
                int reward_num1_Value = reader.GetInt32(reader.GetOrdinal("reward_num1"));
                
                float reward_ratio1_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio1"));
                
                int reward_item2_Value = reader.GetInt32(reader.GetOrdinal("reward_item2"));
                
                int reward_num2_Value = reader.GetInt32(reader.GetOrdinal("reward_num2"));
                
                float reward_ratio2_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio2"));
                
                int reward_item3_Value = reader.GetInt32(reader.GetOrdinal("reward_item3"));
                
                int reward_num3_Value = reader.GetInt32(reader.GetOrdinal("reward_num3"));
                
                float reward_ratio3_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio3"));
                
                int reward_item4_Value = reader.GetInt32(reader.GetOrdinal("reward_item4"));
                
                int reward_num4_Value = reader.GetInt32(reader.GetOrdinal("reward_num4"));
                
                float reward_ratio4_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio4"));
                
                int reward_item5_Value = reader.GetInt32(reader.GetOrdinal("reward_item5"));
                
                int reward_num5_Value = reader.GetInt32(reader.GetOrdinal("reward_num5"));
                
                float reward_ratio5_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio5"));
                
                int reward_item6_Value = reader.GetInt32(reader.GetOrdinal("reward_item6"));
                
                int reward_num6_Value = reader.GetInt32(reader.GetOrdinal("reward_num6"));
                
                float reward_ratio6_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio6"));
                
                int reward_item7_Value = reader.GetInt32(reader.GetOrdinal("reward_item7"));
                
                int reward_num7_Value = reader.GetInt32(reader.GetOrdinal("reward_num7"));
                
                float reward_ratio7_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio7"));
                
                int reward_item8_Value = reader.GetInt32(reader.GetOrdinal("reward_item8"));
                
                int reward_num8_Value = reader.GetInt32(reader.GetOrdinal("reward_num8"));
                
                float reward_ratio8_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio8"));
                
                int reward_item9_Value = reader.GetInt32(reader.GetOrdinal("reward_item9"));
                
                int reward_num9_Value = reader.GetInt32(reader.GetOrdinal("reward_num9"));
                
                float reward_ratio9_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio9"));
                
                int reward_item10_Value = reader.GetInt32(reader.GetOrdinal("reward_item10"));
                
                int reward_num10_Value = reader.GetInt32(reader.GetOrdinal("reward_num10"));
                
                float reward_ratio10_Value = reader.GetFloat(reader.GetOrdinal("reward_ratio10"));
					
				tve_stage_info_data data = new tve_stage_info_data(id_Value,wave_id_Value,type_Value,goal_Value,s_map_file_Value,s_weather_Value,enemy_power_Value,form_id_Value,reward_money_Value,reward_gold_Value,reward_exp_Value,reward_max_Value,reward_item1_Value,reward_num1_Value,reward_ratio1_Value,reward_item2_Value,reward_num2_Value,reward_ratio2_Value,reward_item3_Value,reward_num3_Value,reward_ratio3_Value,reward_item4_Value,reward_num4_Value,reward_ratio4_Value,reward_item5_Value,reward_num5_Value,reward_ratio5_Value,reward_item6_Value,reward_num6_Value,reward_ratio6_Value,reward_item7_Value,reward_num7_Value,reward_ratio7_Value,reward_item8_Value,reward_num8_Value,reward_ratio8_Value,reward_item9_Value,reward_num9_Value,reward_ratio9_Value,reward_item10_Value,reward_num10_Value,reward_ratio10_Value);
				
				// There is no ContainsKey check here, so two rows with the same id would make Add
				// throw part way through and leave dataMap partly filled.
				dataMap.Add(id_Value,data);
			}
		
		    // Closed only after the whole table has been read.
		    DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		//释放已经缓存的整个数据
		public static void UnLoadAllData()
		{
			// After clearing, GetDataById reloads rows from the database one at a time, as they
			// are requested.
			dataMap.Clear();
		}
	}
}
