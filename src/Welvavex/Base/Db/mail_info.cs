/*
 * Reads rows of the mail_info SQLite table and keeps the rows it has read in a static dictionary
 * keyed by id. Every read goes through DataBaseMgr.GetInstance().staticDBA and asks for all
 * columns. Each row becomes a mail_info_data, with its columns looked up by name, and Close is
 * called on staticDBA once the reader has been used. GetDataById checks the dictionary first and
 * reads a single row only when the id is missing. The query overloads read all matching rows but
 * add only ids not yet cached, and LoadAllData empties the dictionary and then refills it from the
 * whole table.
 */
using UnityEngine;
using Welvavex.Base.Util;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	//生成的表
	public class mail_info {
		/// <summary>
		/// One row of mail_info held in memory: five leading int fields, then eight slots of three
		/// ints numbered 1 to 8. All fields are public and mutable. GetDataById hands out the very
		/// instance stored in dataMap, so a change a caller makes to it is seen by every later
		/// lookup of that id.
		/// </summary>
		public class mail_info_data {
            /// <summary>
            /// Key of the row; the same value becomes the dataMap key.
            /// </summary>
            public int id;
            public int title;
            public int from;
            public int contents;
            public int num;
            /// <summary>
            /// First of eight item slots; slot N is item_idN, item_typeN and item_numN, read from
            /// the columns of the same names.
            /// </summary>
            public int item_id1;
            public int item_type1;
            public int item_num1;
            public int item_id2;
            public int item_type2;
            public int item_num2;
            public int item_id3;
            public int item_type3;
            public int item_num3;
            public int item_id4;
            public int item_type4;
            public int item_num4;
            public int item_id5;
            public int item_type5;
            public int item_num5;
            public int item_id6;
            public int item_type6;
            public int item_num6;
            public int item_id7;
            public int item_type7;
            public int item_num7;
            public int item_id8;
            public int item_type8;
            public int item_num8;
			
			/// <summary>
			/// Leaves every field at 0; the read paths in this class always use the full
			/// constructor instead.
			/// </summary>
			public mail_info_data(){}
			/// <summary>
			/// The arguments are positional and all int, so their order must match the order of the
			/// values built in AddData, readData and LoadAllData. A swapped pair still compiles and
			/// silently stores values in the wrong fields.
			/// </summary>
			public mail_info_data(int id,int title,int from,int contents,int num,int item_id1,int item_type1,int item_num1,int item_id2,int item_type2,int item_num2,int item_id3,int item_type3,int item_num3,int item_id4,int item_type4,int item_num4,int item_id5,int item_type5,int item_num5,int item_id6,int item_type6,int item_num6,int item_id7,int item_type7,int item_num7,int item_id8,int item_type8,int item_num8) {
				this.id = id;
				this.title = title;
				this.from = from;
				this.contents = contents;
				this.num = num;
				this.item_id1 = item_id1;
				this.item_type1 = item_type1;
				this.item_num1 = item_num1;
				this.item_id2 = item_id2;
				this.item_type2 = item_type2;
				this.item_num2 = item_num2;
				this.item_id3 = item_id3;
				this.item_type3 = item_type3;
				this.item_num3 = item_num3;
				this.item_id4 = item_id4;
				this.item_type4 = item_type4;
				this.item_num4 = item_num4;
				this.item_id5 = item_id5;
				this.item_type5 = item_type5;
				this.item_num5 = item_num5;
				this.item_id6 = item_id6;
				this.item_type6 = item_type6;
				this.item_num6 = item_num6;
				this.item_id7 = item_id7;
				this.item_type7 = item_type7;
				this.item_num7 = item_num7;
				this.item_id8 = item_id8;
				this.item_type8 = item_type8;
				this.item_num8 = item_num8;
			}
		}

		/// <summary>
		/// Passed to every staticDBA call, so all queries in this class work on this one table.
		/// </summary>
		private const string tableName="mail_info";
		
		/// <summary>
		/// Shared cache of rows by id. AddData, readData and LoadAllData fill it, and UnLoadAllData
		/// empties it. It is public and static, so it lasts for the whole run and any code can read
		/// or change it; nothing here locks it.
		/// </summary>
		public static Dictionary<int,mail_info_data> dataMap = new Dictionary<int,mail_info_data>();
		
		//通过sqlite的register的count获取数据并返回一个count
		public static int GetDataCount()
		{
			// Counts rows through the database, so the result does not depend on what dataMap
			// holds.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		//通过指定查询条件获取数据
		public static int GetDataCount(string[] col,string[] op,string[] value)
		{
			// Counts only the rows that match; col, op and value are passed on unchanged, the same
			// shape GetDataByQuery takes.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName,col,op,value);
		}
		
		//根据id添加一个数据到map并在sqlite中查询，找不到返回false
		private static bool AddData(int idParm)
		{
			// The id reaches SelectWhere as text, for example 1001 becomes "1001", and is compared
			// with the id column by "=".
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},new string[]{"id"},new string[]{"="},new string[]{id});
			// Only the first row is read. With no row, the method closes staticDBA and returns
			// false, which GetDataById turns into null.
			if(!reader.Read()){
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}

            // Every column is located by name through GetOrdinal, so the column order in the table
            // does not matter here.
            int id_Value = reader.GetInt32(reader.GetOrdinal("id"));
            
            int title_Value = reader.GetInt32(reader.GetOrdinal("title"));
            
            int from_Value = reader.GetInt32(reader.GetOrdinal("from"));
            
            int contents_Value = reader.GetInt32(reader.GetOrdinal("contents"));
            
            int num_Value = reader.GetInt32(reader.GetOrdinal("num"));
            
            int item_id1_Value = reader.GetInt32(reader.GetOrdinal("item_id1"));
            
            int item_type1_Value = reader.GetInt32(reader.GetOrdinal("item_type1"));
            
            int item_num1_Value = reader.GetInt32(reader.GetOrdinal("item_num1"));
            
            int item_id2_Value = reader.GetInt32(reader.GetOrdinal("item_id2"));
            
            int item_type2_Value = reader.GetInt32(reader.GetOrdinal("item_type2"));
            
            int item_num2_Value = reader.GetInt32(reader.GetOrdinal("item_num2"));
            
            int item_id3_Value = reader.GetInt32(reader.GetOrdinal("item_id3"));
            
            int item_type3_Value = reader.GetInt32(reader.GetOrdinal("item_type3"));
            
            int item_num3_Value = reader.GetInt32(reader.GetOrdinal("item_num3"));
            
            int item_id4_Value = reader.GetInt32(reader.GetOrdinal("item_id4"));
            
            int item_type4_Value = reader.GetInt32(reader.GetOrdinal("item_type4"));
            
            int item_num4_Value = reader.GetInt32(reader.GetOrdinal("item_num4"));
            
            int item_id5_Value = reader.GetInt32(reader.GetOrdinal("item_id5"));
            
            int item_type5_Value = reader.GetInt32(reader.GetOrdinal("item_type5"));
            
            int item_num5_Value = reader.GetInt32(reader.GetOrdinal("item_num5"));
            
            int item_id6_Value = reader.GetInt32(reader.GetOrdinal("item_id6"));
            
            int item_type6_Value = reader.GetInt32(reader.GetOrdinal("item_type6"));
            
            int item_num6_Value = reader.GetInt32(reader.GetOrdinal("item_num6"));
            
            int item_id7_Value = reader.GetInt32(reader.GetOrdinal("item_id7"));
            
            int item_type7_Value = reader.GetInt32(reader.GetOrdinal("item_type7"));
            
            int item_num7_Value = reader.GetInt32(reader.GetOrdinal("item_num7"));
            
            int item_id8_Value = reader.GetInt32(reader.GetOrdinal("item_id8"));
            
            int item_type8_Value = reader.GetInt32(reader.GetOrdinal("item_type8"));
            
            int item_num8_Value = reader.GetInt32(reader.GetOrdinal("item_num8"));
				
			mail_info_data temp = new mail_info_data(id_Value,title_Value,from_Value,contents_Value,num_Value,item_id1_Value,item_type1_Value,item_num1_Value,item_id2_Value,item_type2_Value,item_num2_Value,item_id3_Value,item_type3_Value,item_num3_Value,item_id4_Value,item_type4_Value,item_num4_Value,item_id5_Value,item_type5_Value,item_num5_Value,item_id6_Value,item_type6_Value,item_num6_Value,item_id7_Value,item_type7_Value,item_num7_Value,item_id8_Value,item_type8_Value,item_num8_Value);
			// Keyed by the id read from the row, which equals idParm because the query matched on
			// id. Add throws if the key already exists; GetDataById prevents that by calling this
			// method only on a miss.
			dataMap.Add(id_Value,temp);
			
			// Both the found and not-found paths close staticDBA before returning.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		//根据指定id获取数据并返回一个data类,找不到返回null
		public static mail_info_data GetDataById (int id)
		{
			// Cache first: a hit returns without touching the database.
			if (!dataMap.ContainsKey (id)) {
				// On a miss the row is read and stored. An id with no row is not remembered, so
				// every later lookup of it queries again.
				bool add = AddData(id);
				if(!add){
					return null;
				}
			}
			
			// Returns the cached instance itself, not a copy.
			return dataMap [id];
		}

		//通过sqlite读取数据并返回list
		private static List<mail_info_data> readData (SqliteDataReader reader)
		{
			// The list is filled in reader order, so any sorting or paging comes from the query
			// that produced the reader. With no rows the result is an empty list, not null.
			List<mail_info_data> temp = new List<mail_info_data>();
			while (reader.Read())
			{
                int id_Value = reader.GetInt32(reader.GetOrdinal("id"));
                
                int title_Value = reader.GetInt32(reader.GetOrdinal("title"));
                
                int from_Value = reader.GetInt32(reader.GetOrdinal("from"));
                
                int contents_Value = reader.GetInt32(reader.GetOrdinal("contents"));
                
                int num_Value = reader.GetInt32(reader.GetOrdinal("num"));
                
                int item_id1_Value = reader.GetInt32(reader.GetOrdinal("item_id1"));
                
                int item_type1_Value = reader.GetInt32(reader.GetOrdinal("item_type1"));
                
                int item_num1_Value = reader.GetInt32(reader.GetOrdinal("item_num1"));
                
                int item_id2_Value = reader.GetInt32(reader.GetOrdinal("item_id2"));
                
                int item_type2_Value = reader.GetInt32(reader.GetOrdinal("item_type2"));
                
                int item_num2_Value = reader.GetInt32(reader.GetOrdinal("item_num2"));
                
                int item_id3_Value = reader.GetInt32(reader.GetOrdinal("item_id3"));
                
                int item_type3_Value = reader.GetInt32(reader.GetOrdinal("item_type3"));
                
                int item_num3_Value = reader.GetInt32(reader.GetOrdinal("item_num3"));
                
                int item_id4_Value = reader.GetInt32(reader.GetOrdinal("item_id4"));
                
                int item_type4_Value = reader.GetInt32(reader.GetOrdinal("item_type4"));
                
                int item_num4_Value = reader.GetInt32(reader.GetOrdinal("item_num4"));
                
                int item_id5_Value = reader.GetInt32(reader.GetOrdinal("item_id5"));
                
                int item_type5_Value = reader.GetInt32(reader.GetOrdinal("item_type5"));
                
                int item_num5_Value = reader.GetInt32(reader.GetOrdinal("item_num5"));
                
                int item_id6_Value = reader.GetInt32(reader.GetOrdinal("item_id6"));
                
                int item_type6_Value = reader.GetInt32(reader.GetOrdinal("item_type6"));
                
                int item_num6_Value = reader.GetInt32(reader.GetOrdinal("item_num6"));
                
                int item_id7_Value = reader.GetInt32(reader.GetOrdinal("item_id7"));
                
                int item_type7_Value = reader.GetInt32(reader.GetOrdinal("item_type7"));
                
                int item_num7_Value = reader.GetInt32(reader.GetOrdinal("item_num7"));
                
                int item_id8_Value = reader.GetInt32(reader.GetOrdinal("item_id8"));
                
                int item_type8_Value = reader.GetInt32(reader.GetOrdinal("item_type8"));
                
                int item_num8_Value = reader.GetInt32(reader.GetOrdinal("item_num8"));
					
				mail_info_data data = new mail_info_data(id_Value,title_Value,from_Value,contents_Value,num_Value,item_id1_Value,item_type1_Value,item_num1_Value,item_id2_Value,item_type2_Value,item_num2_Value,item_id3_Value,item_type3_Value,item_num3_Value,item_id4_Value,item_type4_Value,item_num4_Value,item_id5_Value,item_type5_Value,item_num5_Value,item_id6_Value,item_type6_Value,item_num6_Value,item_id7_Value,item_type7_Value,item_num7_Value,item_id8_Value,item_type8_Value,item_num8_Value);
				
				// An id that is already cached keeps its existing entry. The new object still goes
				// into the returned list, so for that id the list and dataMap can hold different
				// instances with equal values.
				if (!dataMap.ContainsKey (id_Value)) {
					dataMap.Add (id_Value, data);
				}
				
				temp.Add(data);
		   }
		
		   // staticDBA is closed only after every row has been read.
		   DataBaseMgr.GetInstance().staticDBA.Close();
		   
		   return temp;
		}
		
		//通过指定的Where查询条件查询数据并返回数据model列表，多个条件查询
		public static List<mail_info_data> GetDataByQuery(string[] col,string[] op,string[] value)
		{
			// Asks for all columns with "*" and hands the three condition arrays to SelectWhere
			// unchanged; readData then converts the rows and closes staticDBA.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},col,op,value);
			
			return readData(reader);
		}
		
		// 新增的orderBy参数
		public static List<mail_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
		{
			// orderItem and orderOp are passed on to SelectWhere, and readData keeps the resulting
			// row order in the list.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},col,op,value,orderItem,orderOp);
			
			return readData(reader);
		}
		
		//带有分页查询参数的方法 start开始的条数 count每页显示的数量
		public static List<mail_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
		{
			// Only the rows of the requested page are read, so only those rows can enter dataMap.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},col,op,value,start,count);
			
			return readData(reader);
		}
		
		// 新增的orderBy参数
		public static List<mail_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp,int start,int count)
		{
			// The order arrays and start/count go to SelectWhere together in one call.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (tableName,new string[]{"*"},col,op,value,orderItem,orderOp,start,count);
			
			return readData(reader);
		}
		
		// 读取整个表注意性能
		public static void LoadAllData()
		{
			// The cache is cleared first because the loop below uses Add, which throws on a key
			// already present. Without the clear, any id cached earlier by GetDataById or a query
			// would stop the load. Instances handed out before stay valid but are no longer the
			// ones in dataMap.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable (tableName);
		
			// Every row is converted by column name, the same way as in AddData and readData.
			while (reader.Read())
			{
                int id_Value = reader.GetInt32(reader.GetOrdinal("id"));
                
                int title_Value = reader.GetInt32(reader.GetOrdinal("title"));
                
                int from_Value = reader.GetInt32(reader.GetOrdinal("from"));
                
                int contents_Value = reader.GetInt32(reader.GetOrdinal("contents"));
                
                int num_Value = reader.GetInt32(reader.GetOrdinal("num"));
                
                int item_id1_Value = reader.GetInt32(reader.GetOrdinal("item_id1"));
                
                int item_type1_Value = reader.GetInt32(reader.GetOrdinal("item_type1"));
                
                int item_num1_Value = reader.GetInt32(reader.GetOrdinal("item_num1"));
                
                int item_id2_Value = reader.GetInt32(reader.GetOrdinal("item_id2"));
                
                int item_type2_Value = reader.GetInt32(reader.GetOrdinal("item_type2"));
                
                int item_num2_Value = reader.GetInt32(reader.GetOrdinal("item_num2"));
                
                int item_id3_Value = reader.GetInt32(reader.GetOrdinal("item_id3"));
                
                int item_type3_Value = reader.GetInt32(reader.GetOrdinal("item_type3"));
                
                int item_num3_Value = reader.GetInt32(reader.GetOrdinal("item_num3"));
                
                int item_id4_Value = reader.GetInt32(reader.GetOrdinal("item_id4"));
                
                int item_type4_Value = reader.GetInt32(reader.GetOrdinal("item_type4"));
                
                int item_num4_Value = reader.GetInt32(reader.GetOrdinal("item_num4"));
                
                int item_id5_Value = reader.GetInt32(reader.GetOrdinal("item_id5"));
                
                int item_type5_Value = reader.GetInt32(reader.GetOrdinal("item_type5"));
                
                int item_num5_Value = reader.GetInt32(reader.GetOrdinal("item_num5"));
                
                int item_id6_Value = reader.GetInt32(reader.GetOrdinal("item_id6"));
                
                int item_type6_Value = reader.GetInt32(reader.GetOrdinal("item_type6"));
                
                int item_num6_Value = reader.GetInt32(reader.GetOrdinal("item_num6"));
                
                int item_id7_Value = reader.GetInt32(reader.GetOrdinal("item_id7"));
                
                int item_type7_Value = reader.GetInt32(reader.GetOrdinal("item_type7"));
                
                int item_num7_Value = reader.GetInt32(reader.GetOrdinal("item_num7"));
                
                int item_id8_Value = reader.GetInt32(reader.GetOrdinal("item_id8"));
                
                int item_type8_Value = reader.GetInt32(reader.GetOrdinal("item_type8"));
                
                int item_num8_Value = reader.GetInt32(reader.GetOrdinal("item_num8"));
					
				mail_info_data data = new mail_info_data(id_Value,title_Value,from_Value,contents_Value,num_Value,item_id1_Value,item_type1_Value,item_num1_Value,item_id2_Value,item_type2_Value,item_num2_Value,item_id3_Value,item_type3_Value,item_num3_Value,item_id4_Value,item_type4_Value,item_num4_Value,item_id5_Value,item_type5_Value,item_num5_Value,item_id6_Value,item_type6_Value,item_num6_Value,item_id7_Value,item_type7_Value,item_num7_Value,item_id8_Value,item_type8_Value,item_num8_Value);
				
				// There is no ContainsKey check here, so two rows with the same id would make Add
				// throw part way through and leave dataMap partly filled.
				dataMap.Add(id_Value,data);
			}
		
		    // Closed once the whole table has been read.
		    DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		//释放已经缓存的整个数据
		public static void UnLoadAllData()
		{
			// After clearing, GetDataById reads rows from the database again one at a time, as
			// they are asked for.
			dataMap.Clear();
		}
	}
}
