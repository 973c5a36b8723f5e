/*
 * Gives cached access to the id_info table through static members. Rows become id_info_data
 * objects held in dataMap, keyed by id_start. GetDataById fills the cache one row at a time on a
 * miss. GetDataByQuery runs a filtered select and caches any rows not yet present. LoadAllData
 * empties the cache and refills it from the whole table. Each path that obtains a reader from the
 * shared staticDBA ends with a Close call on it.
 */
using Welvavex.Base.Util;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;
namespace Welvavex.Base.Db
{
	public class id_info
	{
		/// <summary>
		/// Every staticDBA call in this class targets this one table name.
		/// </summary>
		private const string tableName = "id_info";
		/// <summary>
		/// Holds one row; each field is filled from the column whose name appears as a string
		/// literal in the GetOrdinal calls below.
		/// </summary>
		public class id_info_data
		{
			public int id_start;
			public int id_end;
			public int item_type;
			public string table_name;
			public string filed_name;
			public id_info_data(){}
			/// <summary>
			/// Arguments bind by position, so the three read sites must keep this order; swapping
			/// two int arguments still compiles.
			/// </summary>
			public id_info_data(int id_start,int id_end,int item_type,string table_name,string filed_name)
			{
				this.id_start = id_start;
				this.id_end = id_end;
				this.item_type = item_type;
				this.table_name = table_name;
				this.filed_name = filed_name;
			}
		}
		/// <summary>
		/// A cache shared by all callers, keyed by id_start; UnLoadAllData empties it for everyone.
		/// </summary>
		public static Dictionary<int,id_info.id_info_data> dataMap = new Dictionary<int,id_info.id_info_data>();
		/// <summary>
		/// Asks the database each time and ignores the cache, so the result can differ from
		/// dataMap.Count.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		/// <summary>
		/// Loads the row whose id_start equals idParm into the cache. It returns false when no row
		/// matches, and it closes the reader on that path too.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// SelectWhere takes string arrays, so the id is sent as its decimal string, e.g. 1001
			// becomes "1001".
			string id = System.Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id_start"}, new string[]{"="}, new string[]{id});
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// Only the first matching row is read; any later row with the same id_start is
			// ignored.
			int _id_start = reader.GetInt32(reader.GetOrdinal("id_start"));
			int _id_end = reader.GetInt32(reader.GetOrdinal("id_end"));
			int _item_type = reader.GetInt32(reader.GetOrdinal("item_type"));
			string _table_name = reader.GetString(reader.GetOrdinal("table_name"));
			string _filed_name = reader.GetString(reader.GetOrdinal("filed_name"));
			
			id_info.id_info_data _id_info_data = new id_info.id_info_data(_id_start,_id_end,_item_type,_table_name,_filed_name);
			// Keyed by the id_start read back, which equals idParm under the "=" filter;
			// GetDataById calls this only on a miss.
			dataMap.Add(_id_start, _id_info_data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		public static id_info.id_info_data GetDataById(int id)
		{
			// The && short-circuits, so the table is queried only for an uncached id: the first
			// GetDataById(5) loads row 5, and later calls return that same object with no query.
			if(!dataMap.ContainsKey(id)&&!AddData(id))
			{
				return null;
			}
			return dataMap[id];
		}
		/// <summary>
		/// Drains the reader into a list and caches only ids not already present; for an id already
		/// cached, the list gets a newly built object while dataMap keeps the earlier one.
		/// </summary>
		private static List<id_info.id_info_data>readData(SqliteDataReader reader)
		{
			List<id_info.id_info_data> _list = new List<id_info.id_info_data>();
			while(reader.Read())
			{
				int _id_start = reader.GetInt32(reader.GetOrdinal("id_start"));
				int _id_end = reader.GetInt32(reader.GetOrdinal("id_end"));
				int _item_type = reader.GetInt32(reader.GetOrdinal("item_type"));
				string _table_name = reader.GetString(reader.GetOrdinal("table_name"));
				string _filed_name = reader.GetString(reader.GetOrdinal("filed_name"));
				id_info.id_info_data _id_info_data = new id_info.id_info_data(_id_start,_id_end,_item_type,_table_name,_filed_name);
				if(!dataMap.ContainsKey(_id_start))
				{
				dataMap.Add(_id_start, _id_info_data);
				}
				_list.Add(_id_info_data);
			}
			// Reached after the loop even when no rows matched, so the caller gets an empty list
			// rather than null.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return _list;
		}
		public static List<id_info.id_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// Selects all columns with the filter arrays passed straight through; the other
			// overloads add order and start/count arguments in the same way.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		public static List<id_info.id_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		public static List<id_info.id_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		public static List<id_info.id_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp,int start,int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		public static void LoadAllData()
		{
			// Clearing first means a reload replaces the cache instead of merging into it.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int _id_start = reader.GetInt32(reader.GetOrdinal("id_start"));
				int _id_end = reader.GetInt32(reader.GetOrdinal("id_end"));
				int _item_type = reader.GetInt32(reader.GetOrdinal("item_type"));
				string _table_name = reader.GetString(reader.GetOrdinal("table_name"));
				string _filed_name = reader.GetString(reader.GetOrdinal("filed_name"));
				id_info.id_info_data _id_info_data = new id_info.id_info_data(_id_start,_id_end,_item_type,_table_name,_filed_name);
				// There is no ContainsKey check here, so a repeated id_start in the table makes
				// Dictionary.Add throw.
				dataMap.Add(_id_start, _id_info_data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
	}
}
