/*
 * Gives cached, read-only access to the shop_info_ios table: each row becomes a shop_info_ios_data
 * object stored in the static dataMap under its id. A lookup by id is served from dataMap when
 * present. Otherwise AddData selects that single row, caches it and returns it, or returns null
 * when no row exists. Query overloads pass a where clause, optional ordering and optional paging
 * to staticDBA.SelectWhere, and readData turns the reader into a list while adding new ids to the
 * cache. LoadAllData replaces the cache with the whole table, and UnLoadAllData empties it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db{

	public class shop_info_ios
	{
		/// <summary>
		/// Shared by every select, count and full-table read in this class.
		/// </summary>
		private const string tableName = "shop_info_ios";

		/// <summary>
		/// Seventeen fields, one per column. Five of them are strings read with GetString (s_icon,
		/// product_id, first_num, first_description, app_goods_version), and the rest are ints read
		/// with GetInt32.
		/// </summary>
		public class shop_info_ios_data
		{
			public int id;		//TD_ID
			public int tab;		//分页
			public int type;		//2锁3钻石
			public int name;		//名称
			public string s_icon;		//icon
			public int description;		//描述
			public int num;		//物品数量
			public int money;		//人民币
			public int currency;		//消耗
			public int gold;		//金币
			public int diamond;		//钻石
			public string product_id;		//buyid
			public string first_num;		//首次购买领取ID
			public string first_description;		//首次数量描述
			public int goods_id;		//道具id
			public int app_id;		//aapp ID
			public string app_goods_version;		//aapp版本号

			/// <summary>
			/// Leaves the int fields at 0 and the string fields null.
			/// </summary>
			public shop_info_ios_data() 
			{

			}
			
			/// <summary>
			/// Parameter order is the only link between the reader calls and the fields. Among the
			/// ints, a swap such as gold and diamond compiles unnoticed, so keep all three read
			/// loops in this order.
			/// </summary>
			public shop_info_ios_data(int id, int tab, int type, int name, string s_icon, int description, int num, int money, int currency, int gold, int diamond, string product_id, string first_num, string first_description, int goods_id, int app_id, string app_goods_version) 
			{
				this.id = id;
				this.tab = tab;
				this.type = type;
				this.name = name;
				this.s_icon = s_icon;
				this.description = description;
				this.num = num;
				this.money = money;
				this.currency = currency;
				this.gold = gold;
				this.diamond = diamond;
				this.product_id = product_id;
				this.first_num = first_num;
				this.first_description = first_description;
				this.goods_id = goods_id;
				this.app_id = app_id;
				this.app_goods_version = app_goods_version;
			}
		}
		
		/// <summary>
		/// Public static cache shared by all lookups. Objects in it are returned by reference, and
		/// it persists until UnLoadAllData or LoadAllData clears it.
		/// </summary>
		public static Dictionary<int, shop_info_ios_data> dataMap = new Dictionary<int, shop_info_ios_data>();

		/// <summary>
		/// 获取table的行数
		/// </summary>
		/// <returns></returns>
		public static int GetDataCount()
		{
			// Reads the count from the table, so rows not yet cached are counted too.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			// Applies the same col/op/value condition format as the select methods before
			// counting.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// 根据id查询数据
		/// </summary>
		/// <param name="idParm"></param>
		/// <returns></returns>
		private static bool AddData(int idParm)
		{
			// SelectWhere takes its conditions as string arrays, so the int id is converted to
			// text first: 42 becomes "42".
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			// On a miss, the handle is still closed before returning false, so this path leaves
			// staticDBA closed just as the success path does.
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			// The stored key is the id read back from the row, which matches idParm because the
			// select filtered on id = idParm.
			int idTemp = reader.GetInt32(reader.GetOrdinal("id"));
			int tab = reader.GetInt32(reader.GetOrdinal("tab"));
			int type = reader.GetInt32(reader.GetOrdinal("type"));
			int name = reader.GetInt32(reader.GetOrdinal("name"));
			string s_icon = reader.GetString(reader.GetOrdinal("s_icon"));
			int description = reader.GetInt32(reader.GetOrdinal("description"));
			int num = reader.GetInt32(reader.GetOrdinal("num"));
			int money = reader.GetInt32(reader.GetOrdinal("money"));
			int currency = reader.GetInt32(reader.GetOrdinal("currency"));
			int gold = reader.GetInt32(reader.GetOrdinal("gold"));
			int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
			string product_id = reader.GetString(reader.GetOrdinal("product_id"));
			string first_num = reader.GetString(reader.GetOrdinal("first_num"));
			string first_description = reader.GetString(reader.GetOrdinal("first_description"));
			int goods_id = reader.GetInt32(reader.GetOrdinal("goods_id"));
			int app_id = reader.GetInt32(reader.GetOrdinal("app_id"));
			string app_goods_version = reader.GetString(reader.GetOrdinal("app_goods_version"));

			shop_info_ios_data temp = new shop_info_ios_data(idTemp, tab, type, name, s_icon, description, num, money, currency, gold, diamond, product_id, first_num, first_description, goods_id, app_id, app_goods_version);
			// Safe to Add here only because the caller, GetDataById, has already checked that the
			// id is not in dataMap.
			dataMap.Add(idTemp, temp);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}

		/// <summary>
		/// 返回查询数据
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static shop_info_ios_data GetDataById(int id)
		{
			// A null result is never cached, so asking again for an id with no row repeats the
			// select each time.
			if (!dataMap.ContainsKey(id))
			{
				if(!AddData(id))
				{
					return null;
				}
			}
			// Either the id was already present or AddData has just inserted it, so the indexer
			// cannot miss here.
			return dataMap[id];
		}

		/// <summary>
		/// 读取查询结果
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		private static List<shop_info_ios_data> readData(SqliteDataReader reader)
		{
			// The list holds every row in reader order, including ids that were already cached.
			List<shop_info_ios_data>  res = new List<shop_info_ios_data>();
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int tab = reader.GetInt32(reader.GetOrdinal("tab"));
				int type = reader.GetInt32(reader.GetOrdinal("type"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				string s_icon = reader.GetString(reader.GetOrdinal("s_icon"));
				int description = reader.GetInt32(reader.GetOrdinal("description"));
				int num = reader.GetInt32(reader.GetOrdinal("num"));
				int money = reader.GetInt32(reader.GetOrdinal("money"));
				int currency = reader.GetInt32(reader.GetOrdinal("currency"));
				int gold = reader.GetInt32(reader.GetOrdinal("gold"));
				int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
				string product_id = reader.GetString(reader.GetOrdinal("product_id"));
				string first_num = reader.GetString(reader.GetOrdinal("first_num"));
				string first_description = reader.GetString(reader.GetOrdinal("first_description"));
				int goods_id = reader.GetInt32(reader.GetOrdinal("goods_id"));
				int app_id = reader.GetInt32(reader.GetOrdinal("app_id"));
				string app_goods_version = reader.GetString(reader.GetOrdinal("app_goods_version"));

				shop_info_ios_data temp = new shop_info_ios_data(id, tab, type, name, s_icon, description, num, money, currency, gold, diamond, product_id, first_num, first_description, goods_id, app_id, app_goods_version);

				// A row whose id is already cached is still returned, but as a new object. The
				// cache keeps the earlier instance, so the list entry and dataMap[id] can be
				// different objects.
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, temp);
				}
				res.Add(temp);
			}
			// Runs after the loop has consumed every row. An empty result skips the loop and
			// returns an empty list.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return res;
		}
		public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// Selects every column ("*") because readData reads all seventeen by name; a narrower
			// column list would make GetOrdinal fail.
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
		public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			// orderItem and orderOp are passed through to SelectWhere for sorting. readData keeps
			// that order in the returned list.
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
		public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			// Only the page selected by start and count is read, so only those rows reach dataMap.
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
		public static List<shop_info_ios_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			// Condition, ordering and paging together in one select, with rows handled exactly as
			// in the other overloads.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// 加载所有数据
		/// </summary>
		public static void LoadAllData()
		{
			// Emptying the map first lets the unchecked Add below work on a reload. Without it,
			// any id already cached by GetDataById or readData would throw.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int tab = reader.GetInt32(reader.GetOrdinal("tab"));
				int type = reader.GetInt32(reader.GetOrdinal("type"));
				int name = reader.GetInt32(reader.GetOrdinal("name"));
				string s_icon = reader.GetString(reader.GetOrdinal("s_icon"));
				int description = reader.GetInt32(reader.GetOrdinal("description"));
				int num = reader.GetInt32(reader.GetOrdinal("num"));
				int money = reader.GetInt32(reader.GetOrdinal("money"));
				int currency = reader.GetInt32(reader.GetOrdinal("currency"));
				int gold = reader.GetInt32(reader.GetOrdinal("gold"));
				int diamond = reader.GetInt32(reader.GetOrdinal("diamond"));
				string product_id = reader.GetString(reader.GetOrdinal("product_id"));
				string first_num = reader.GetString(reader.GetOrdinal("first_num"));
				string first_description = reader.GetString(reader.GetOrdinal("first_description"));
				int goods_id = reader.GetInt32(reader.GetOrdinal("goods_id"));
				int app_id = reader.GetInt32(reader.GetOrdinal("app_id"));
				string app_goods_version = reader.GetString(reader.GetOrdinal("app_goods_version"));

				shop_info_ios_data temp = new shop_info_ios_data(id, tab, type, name, s_icon, description, num, money, currency, gold, diamond, product_id, first_num, first_description, goods_id, app_id, app_goods_version);
				// A table containing the same id twice makes Add throw part way through the load,
				// so ids must be unique.
				dataMap.Add(id, temp);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// 卸载所有数据
		/// </summary>
		public static void UnLoadAllData()
		{
			// Only the in-memory map is cleared, and the database is not touched. Later calls to
			// GetDataById reload rows on demand.
			dataMap.Clear();
		}
	}
}
