/*
 * Caches rows of the giftbag_info SQLite table as giftbag_info_data objects keyed by id, reading
 * through the shared staticDBA handle from DataBaseMgr. GetDataById checks the static dataMap
 * first and, on a miss, loads that one row with AddData. The GetDataByQuery overloads run
 * filtered, ordered or paged selects, and readData merges their rows into dataMap as well.
 * LoadAllData clears the cache and refills it from the full table, while UnLoadAllData only clears
 * it. Every read path calls staticDBA.Close once it is done with its reader.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db{

	public class giftbag_info
	{
		/// <summary>
		/// Every query and count in this class targets this name, so it must match the table in the
		/// static database exactly.
		/// </summary>
		private const string tableName = "giftbag_info";

		/// <summary>
		/// Holds one row, with each field filled from the column of the same name. GetDataById
		/// hands out the very object stored in dataMap, so changing a field changes what later
		/// callers of that id see.
		/// </summary>
		public class giftbag_info_data
		{
			public int id;		//礼包ID
			public int gift_type;		//礼包类型：0特殊礼包 1等级礼包
			public int sub_type;		//礼包子类型
			public string open_time;		//开启时间
			public string close_time;		//关闭时间
			public int id1;		//礼包物品ID1
			public int num1;		//礼包物品数量1
			public int id2;		//礼包物品ID2
			public int num2;		//礼包物品数量2
			public int id3;		//礼包物品ID3
			public int num3;		//礼包物品数量3
			public int id4;		//礼包物品ID4
			public int num4;		//礼包物品数量4
			public int gets;		//领取次数

			public giftbag_info_data() 
			{

			}
			
			/// <summary>
			/// The arguments are positional and mostly int, so the read methods must pass them in
			/// this exact order. Swapping two ints, such as id1 and num1, still compiles but stores
			/// the wrong values.
			/// </summary>
			public giftbag_info_data(int id, int gift_type, int sub_type, string open_time, string close_time, int id1, int num1, int id2, int num2, int id3, int num3, int id4, int num4, int gets) 
			{
				this.id = id;
				this.gift_type = gift_type;
				this.sub_type = sub_type;
				this.open_time = open_time;
				this.close_time = close_time;
				this.id1 = id1;
				this.num1 = num1;
				this.id2 = id2;
				this.num2 = num2;
				this.id3 = id3;
				this.num3 = num3;
				this.id4 = id4;
				this.num4 = num4;
				this.gets = gets;
			}
		}
		
		/// <summary>
		/// This is the shared cache keyed by the id column. AddData fills it lazily, readData
		/// merges into it and LoadAllData rebuilds it. Because it is public static, any caller can
		/// also change it.
		/// </summary>
		public static Dictionary<int, giftbag_info_data> dataMap = new Dictionary<int, giftbag_info_data>();

		/// <summary>
		/// 获取table的行数
		/// </summary>
		/// <returns></returns>
		public static int GetDataCount()
		{
			// Counts rows in the database itself, not in dataMap, so the result does not depend on
			// what has been loaded.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// 根据id查询数据
		/// </summary>
		/// <param name="idParm"></param>
		/// <returns></returns>
		private static bool AddData(int idParm)
		{
			// The DBA takes condition values as strings, so id 1005 is passed as "1005".
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			// When no row matches, the method closes and returns false without touching dataMap.
			// GetDataById then returns null, and a later call for the same id queries the database
			// again.
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			// Columns are looked up by name, so their order in the table does not matter, but each
			// name must exist.
			int idTemp = reader.GetInt32(reader.GetOrdinal("id"));
			int gift_type = reader.GetInt32(reader.GetOrdinal("gift_type"));
			int sub_type = reader.GetInt32(reader.GetOrdinal("sub_type"));
			string open_time = reader.GetString(reader.GetOrdinal("open_time"));
			string close_time = reader.GetString(reader.GetOrdinal("close_time"));
			int id1 = reader.GetInt32(reader.GetOrdinal("id1"));
			int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
			int id2 = reader.GetInt32(reader.GetOrdinal("id2"));
			int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
			int id3 = reader.GetInt32(reader.GetOrdinal("id3"));
			int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
			int id4 = reader.GetInt32(reader.GetOrdinal("id4"));
			int num4 = reader.GetInt32(reader.GetOrdinal("num4"));
			int gets = reader.GetInt32(reader.GetOrdinal("gets"));

			giftbag_info_data temp = new giftbag_info_data(idTemp, gift_type, sub_type, open_time, close_time, id1, num1, id2, num2, id3, num3, id4, num4, gets);
			// Add throws if the key is already present. GetDataById calls this method only after
			// ContainsKey has returned false.
			dataMap.Add(idTemp, temp);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}

		/// <summary>
		/// 返回查询数据
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static giftbag_info_data GetDataById(int id)
		{
			// Trace for id 7: the first call misses, AddData(7) selects where id = "7" and caches
			// the row, and the call returns it. A second call returns the same object straight
			// from dataMap.
			if (!dataMap.ContainsKey(id))
			{
				if(!AddData(id))
				{
					return null;
				}
			}
			return dataMap[id];
		}

		/// <summary>
		/// 读取查询结果
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		private static List<giftbag_info_data> readData(SqliteDataReader reader)
		{
			List<giftbag_info_data>  res = new List<giftbag_info_data>();
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int gift_type = reader.GetInt32(reader.GetOrdinal("gift_type"));
				int sub_type = reader.GetInt32(reader.GetOrdinal("sub_type"));
				string open_time = reader.GetString(reader.GetOrdinal("open_time"));
				string close_time = reader.GetString(reader.GetOrdinal("close_time"));
				int id1 = reader.GetInt32(reader.GetOrdinal("id1"));
				int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
				int id2 = reader.GetInt32(reader.GetOrdinal("id2"));
				int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
				int id3 = reader.GetInt32(reader.GetOrdinal("id3"));
				int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
				int id4 = reader.GetInt32(reader.GetOrdinal("id4"));
				int num4 = reader.GetInt32(reader.GetOrdinal("num4"));
				int gets = reader.GetInt32(reader.GetOrdinal("gets"));

				giftbag_info_data temp = new giftbag_info_data(id, gift_type, sub_type, open_time, close_time, id1, num1, id2, num2, id3, num3, id4, num4, gets);

				// An id that is already cached keeps its earlier object. If dataMap holds id 3 as
				// object A, the returned list gets the new object B while GetDataById(3) still
				// returns A.
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, temp);
				}
				res.Add(temp);
			}
			// When the select matches nothing, the result is an empty list, never null.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return res;
		}
		public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// col, op and value are parallel arrays forming the where clause, as AddData's own
			// call shows: {"id"}, {"="}, {id}.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}

		/// <summary>
		/// 带排序查询
		/// </summary>
		/// <param name="col"></param>
		/// <param name="op"></param>
		/// <param name="value"></param>
		/// <param name="orderItem"></param>
		/// <param name="orderOp"></param>
		/// <returns></returns>
		public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}

		/// <summary>
		/// 列表查询
		/// </summary>
		/// <param name="col"></param>
		/// <param name="op"></param>
		/// <param name="value"></param>
		/// <param name="start"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			// start and count go to SelectWhere unchanged, and only the rows of the returned page
			// are merged into dataMap.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// 带排序列表查询
		/// </summary>
		/// <param name="col"></param>
		/// <param name="op"></param>
		/// <param name="value"></param>
		/// <param name="orderItem"></param>
		/// <param name="orderOp"></param>
		/// <param name="start"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public static List<giftbag_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// 加载所有数据
		/// </summary>
		public static void LoadAllData()
		{
			// Clearing first is required, because ids cached earlier by GetDataById would
			// otherwise make dataMap.Add throw. It also means later lookups return new instances,
			// not the ones callers may still hold.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int gift_type = reader.GetInt32(reader.GetOrdinal("gift_type"));
				int sub_type = reader.GetInt32(reader.GetOrdinal("sub_type"));
				string open_time = reader.GetString(reader.GetOrdinal("open_time"));
				string close_time = reader.GetString(reader.GetOrdinal("close_time"));
				int id1 = reader.GetInt32(reader.GetOrdinal("id1"));
				int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
				int id2 = reader.GetInt32(reader.GetOrdinal("id2"));
				int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
				int id3 = reader.GetInt32(reader.GetOrdinal("id3"));
				int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
				int id4 = reader.GetInt32(reader.GetOrdinal("id4"));
				int num4 = reader.GetInt32(reader.GetOrdinal("num4"));
				int gets = reader.GetInt32(reader.GetOrdinal("gets"));

				giftbag_info_data temp = new giftbag_info_data(id, gift_type, sub_type, open_time, close_time, id1, num1, id2, num2, id3, num3, id4, num4, gets);
				// Unlike readData, this uses Add without a check, so each id must appear only once
				// in the table.
				dataMap.Add(id, temp);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// 卸载所有数据
		/// </summary>
		public static void UnLoadAllData()
		{
			// After clearing, GetDataById falls back to loading rows one at a time from the
			// database.
			dataMap.Clear();
		}
	}
}
