/*
 * Caches rows of the shop_info table as shop_info_data objects in the static dataMap, keyed by id.
 * Single lookups fill the cache lazily through AddData, filtered queries return lists built by
 * readData and cache only unseen ids, and LoadAllData swaps in the whole table. Every reading path
 * closes staticDBA after using its reader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;	
using Welvavex;
using Welvavex.Base;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
namespace Welvavex.Base.Db
{
public class shop_info
{
	/// <summary>
	/// One shop row; s_icon is the only string field, so the parameterless constructor leaves it
	/// null and every other field at 0.
	/// </summary>
	public class shop_info_data
	{
		public int id;
		public int tab;
		public int name;
		public string s_icon;
		public int description;
		public int num;
		public int gold;
		public int diamond;
		public int item;
		public shop_info_data() {}

		public shop_info_data (int id, int tab, int name, string s_icon, int description, int num, int gold, int diamond, int item)
		{
			this.id = id;
			this.tab = tab;
			this.name = name;
			this.s_icon = s_icon;
			this.description = description;
			this.num = num;
			this.gold = gold;
			this.diamond = diamond;
			this.item = item;
		}
	}


	private const string tableName = "shop_info";
	
	public static Dictionary<int, shop_info_data> dataMap = new Dictionary<int, shop_info_data>();
	//----------统计方法----------
	public static int GetDataCount()
	{
		return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
	}

	public static int GetDataCount(string[] col, string[] op, string[] value)
	{
		return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
	}

	//----------单条查询----------
	private static bool AddData(int idParm)
	{
		string idStr = Convert.ToString(idParm);
		// Matches one row by id with "=", the integer passed as a string.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, new string[]{"id"}, new string[]{"="}, new string[]{idStr});
		// A missing id calls Close and returns false.
		if (!reader.Read ()) {
			DataBaseMgr.GetInstance().staticDBA.Close();
			return false;
		}
		int _id = reader.GetInt32(reader.GetOrdinal("id")); 
		int _tab = reader.GetInt32(reader.GetOrdinal("tab")); 
		int _name = reader.GetInt32(reader.GetOrdinal("name")); 
		// s_icon is read with GetString while every other column is read with GetInt32.
		string _s_icon = reader.GetString(reader.GetOrdinal("s_icon")); 
		int _description = reader.GetInt32(reader.GetOrdinal("description")); 
		int _num = reader.GetInt32(reader.GetOrdinal("num")); 
		int _gold = reader.GetInt32(reader.GetOrdinal("gold")); 
		int _diamond = reader.GetInt32(reader.GetOrdinal("diamond")); 
		int _item = reader.GetInt32(reader.GetOrdinal("item")); 

		// Arguments go in constructor order; s_icon is the fourth, between name and description.
		shop_info_data data = new shop_info_data(_id, _tab, _name, _s_icon, _description, _num, _gold, _diamond, _item);
		dataMap.Add(_id, data);
		DataBaseMgr.GetInstance().staticDBA.Close();
		return true;
	}

	public static shop_info_data GetDataById(int id)
	{
		// A cache hit returns the stored object without querying; a miss with no matching row
		// returns null and caches nothing, so the next call for that id queries again.
		if (!dataMap.ContainsKey(id) && !AddData (id)) {
			return null;
		}
		return dataMap[id];
	}

	//----------筛选查询----------
	private static List<shop_info_data> readData(SqliteDataReader reader)
	{
		List<shop_info_data> resultDataList = new List<shop_info_data>();
		while ( reader.Read()) {
			int _id = reader.GetInt32(reader.GetOrdinal("id")); 
			int _tab = reader.GetInt32(reader.GetOrdinal("tab")); 
			int _name = reader.GetInt32(reader.GetOrdinal("name")); 
			string _s_icon = reader.GetString(reader.GetOrdinal("s_icon")); 
			int _description = reader.GetInt32(reader.GetOrdinal("description")); 
			int _num = reader.GetInt32(reader.GetOrdinal("num")); 
			int _gold = reader.GetInt32(reader.GetOrdinal("gold")); 
			int _diamond = reader.GetInt32(reader.GetOrdinal("diamond")); 
			int _item = reader.GetInt32(reader.GetOrdinal("item")); 

			shop_info_data data = new shop_info_data(_id, _tab, _name, _s_icon, _description, _num, _gold, _diamond, _item);
			// An id already cached keeps its earlier object, so the list and dataMap can hold
			// different instances for the same id.
			if (!dataMap.ContainsKey(_id)) {
				dataMap.Add(_id,data);
			}
			resultDataList.Add(data);
		}
		DataBaseMgr.GetInstance().staticDBA.Close();
		return resultDataList;
	}

	public static List<shop_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
	{
		// col, op and value are parallel arrays passed to SelectWhere unchanged; no match gives an
		// empty list.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value);
		return readData(reader);
	}

	//筛选方法 -> 排序筛选
	public static List<shop_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
	{
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, orderItem, orderOp);
		return readData(reader);	
	}

	//筛选方法 -> 分页筛选
	public static List<shop_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
	{
		// start and count go to SelectWhere for paging, and each returned row passes through the
		// same caching rule in readData.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, start,count);
		return readData(reader);		
	}

	//筛选方法 -> 排序分页筛选
	public static List<shop_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
	{
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, orderItem, orderOp, start,count);
		return readData(reader);
	}

	//----------加载所有数据----------
	public static void LoadAllData()
	{
		// Clearing first keeps the Add below from meeting entries cached earlier; an id repeated
		// in the table still makes Add throw.
		UnLoadAllData();
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		while ( reader.Read()) {
			int _id = reader.GetInt32(reader.GetOrdinal("id")); 
			int _tab = reader.GetInt32(reader.GetOrdinal("tab")); 
			int _name = reader.GetInt32(reader.GetOrdinal("name")); 
			string _s_icon = reader.GetString(reader.GetOrdinal("s_icon")); 
			int _description = reader.GetInt32(reader.GetOrdinal("description")); 
			int _num = reader.GetInt32(reader.GetOrdinal("num")); 
			int _gold = reader.GetInt32(reader.GetOrdinal("gold")); 
			int _diamond = reader.GetInt32(reader.GetOrdinal("diamond")); 
			int _item = reader.GetInt32(reader.GetOrdinal("item")); 

			shop_info_data data = new shop_info_data(_id, _tab, _name, _s_icon, _description, _num, _gold, _diamond, _item);
			dataMap.Add(_id,data);
		}
		DataBaseMgr.GetInstance().staticDBA.Close();
	}

	public static void UnLoadAllData()
	{
		// Only empties the cache; rows are read from the table again on the next lookup.
		dataMap.Clear();
	}
}
}
