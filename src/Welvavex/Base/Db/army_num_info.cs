/*
 * Caches rows of the army_num_info SQLite table as army_num_info_data objects in the static
 * dataMap, keyed by army_num. GetDataById fills the cache one row at a time on a miss. The
 * GetDataByQuery overloads fetch filtered rows through readData and add only keys not yet cached.
 * LoadAllData empties the map and refills it from the whole table. Each reading path calls
 * staticDBA.Close once it has finished with the reader, and the count methods query the table
 * without touching the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;	
using Welvavex;
using Welvavex.Base;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
namespace Welvavex.Base.Db
{
public class army_num_info
{
	/// <summary>
	/// One table row; the parameterless constructor leaves all three fields at 0.
	/// </summary>
	public class army_num_info_data
	{
		public int army_num;
		public int army_card_num;
		public int gold;
		public army_num_info_data() {}

		public army_num_info_data (int army_num, int army_card_num, int gold)
		{
			this.army_num = army_num;
			this.army_card_num = army_card_num;
			this.gold = gold;
		}
	}


	private const string tableName = "army_num_info";
	
	/// <summary>
	/// Shared by GetDataById, readData and LoadAllData; an entry stays until UnLoadAllData or
	/// LoadAllData clears the map.
	/// </summary>
	public static Dictionary<int, army_num_info_data> dataMap = new Dictionary<int, army_num_info_data>();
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
		// The key column here is army_num, and the id becomes a string for the "=" condition, so
		// AddData(7) asks for army_num = "7".
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, new string[]{"army_num"}, new string[]{"="}, new string[]{idStr});
		// No row means false, and Close runs on this path too.
		if (!reader.Read ()) {
			DataBaseMgr.GetInstance().staticDBA.Close();
			return false;
		}
		int _army_num = reader.GetInt32(reader.GetOrdinal("army_num")); 
		int _army_card_num = reader.GetInt32(reader.GetOrdinal("army_card_num")); 
		int _gold = reader.GetInt32(reader.GetOrdinal("gold")); 

		army_num_info_data data = new army_num_info_data(_army_num, _army_card_num, _gold);
		// Keyed by the value read back from the row; GetDataById calls this only when the key is
		// absent, so Add meets no existing entry.
		dataMap.Add(_army_num, data);
		DataBaseMgr.GetInstance().staticDBA.Close();
		return true;
	}

	public static army_num_info_data GetDataById(int id)
	{
		// A miss that finds no row returns null and caches nothing, so asking for the same id
		// again queries the table again.
		if (!dataMap.ContainsKey(id) && !AddData (id)) {
			return null;
		}
		return dataMap[id];
	}

	//----------筛选查询----------
	private static List<army_num_info_data> readData(SqliteDataReader reader)
	{
		List<army_num_info_data> resultDataList = new List<army_num_info_data>();
		while ( reader.Read()) {
			int _army_num = reader.GetInt32(reader.GetOrdinal("army_num")); 
			int _army_card_num = reader.GetInt32(reader.GetOrdinal("army_card_num")); 
			int _gold = reader.GetInt32(reader.GetOrdinal("gold")); 

			army_num_info_data data = new army_num_info_data(_army_num, _army_card_num, _gold);
			// A key already cached keeps its earlier object, while the returned list holds the
			// object built from this row, so the two can be different instances.
			if (!dataMap.ContainsKey(_army_num)) {
				dataMap.Add(_army_num,data);
			}
			resultDataList.Add(data);
		}
		DataBaseMgr.GetInstance().staticDBA.Close();
		return resultDataList;
	}

	public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
	{
		// col, op and value are passed on as given, with "*" selecting every column; zero matching
		// rows give an empty list, not null.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value);
		return readData(reader);
	}

	//筛选方法 -> 排序筛选
	public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
	{
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, orderItem, orderOp);
		return readData(reader);	
	}

	//筛选方法 -> 分页筛选
	public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
	{
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, start,count);
		return readData(reader);		
	}

	//筛选方法 -> 排序分页筛选
	public static List<army_num_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
	{
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{ "*"}, col, op, value, orderItem, orderOp, start,count);
		return readData(reader);
	}

	//----------加载所有数据----------
	public static void LoadAllData()
	{
		// Clearing first means Add below meets only keys from this pass; a key repeated in the
		// table would make Add throw.
		UnLoadAllData();
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		while ( reader.Read()) {
			int _army_num = reader.GetInt32(reader.GetOrdinal("army_num")); 
			int _army_card_num = reader.GetInt32(reader.GetOrdinal("army_card_num")); 
			int _gold = reader.GetInt32(reader.GetOrdinal("gold")); 

			army_num_info_data data = new army_num_info_data(_army_num, _army_card_num, _gold);
			dataMap.Add(_army_num,data);
		}
		DataBaseMgr.GetInstance().staticDBA.Close();
	}

	public static void UnLoadAllData()
	{
		dataMap.Clear();
	}
}
}
