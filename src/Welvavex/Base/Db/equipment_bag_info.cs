/*
 * Caches rows of the equipment_bag_info table as objects keyed by id in the static dataMap.
 * GetDataById fills the cache one row at a time through AddData. The GetDataByQuery overloads add
 * rows not yet cached through readData. LoadAllData replaces the cache with the full table. Each
 * path that reads rows calls staticDBA.Close before returning.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db {
	public class equipment_bag_info {
		/// <summary>
		/// Callers receive the same instance that is stored in dataMap. Changing its public fields
		/// therefore changes what later GetDataById calls return for that id.
		/// </summary>
		public class equipment_bag_info_data {
			public int id; 
			public int pkg_limit; 
			public int diamond; 
			
			public equipment_bag_info_data () {
			}
			
			public equipment_bag_info_data (int id, int pkg_limit, int diamond) {
				this.id = id;
				this.pkg_limit = pkg_limit;
				this.diamond = diamond;
			}
		}
		
		private const string tableName = "equipment_bag_info";
		
		public static Dictionary<int, equipment_bag_info.equipment_bag_info_data> dataMap = new Dictionary<int, equipment_bag_info.equipment_bag_info_data>();
		
		public static int GetDataCount () {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		public static int GetDataCount (string[] col, string[] op, string[] value) {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Loads the row whose id equals idParm into dataMap, or returns false and leaves the cache
		/// unchanged when no row matches. Add throws if the id is already cached, so callers must
		/// check first.
		/// </summary>
		static bool AddData (int idParm) {
			// For example, 12 is sent as "12".
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			
			if(!reader.Read()) {
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			int idReader = reader.GetInt32(reader.GetOrdinal("id"));
			int pkg_limitReader = reader.GetInt32(reader.GetOrdinal("pkg_limit"));
			int diamondReader = reader.GetInt32(reader.GetOrdinal("diamond"));
			
			equipment_bag_info.equipment_bag_info_data equipment_bag_info = new equipment_bag_info.equipment_bag_info_data(
				idReader, pkg_limitReader, diamondReader
			);
			
			dataMap.Add(idReader, equipment_bag_info);
			
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return true;
		}
		
		/// <summary>
		/// Null means the table has no such id. For example, a first call with 5 queries the table
		/// once, and later calls with 5 read only dataMap.
		/// </summary>
		public static equipment_bag_info.equipment_bag_info_data GetDataById (int id) {
			if(!dataMap.ContainsKey(id)) {
				if(!AddData(id)) {
					return null;
				}
			}
			
			return dataMap[id];
		}
		
		/// <summary>
		/// Turns every remaining row into an object, keeping reader order, and closes through
		/// staticDBA once the rows run out.
		/// </summary>
		private static List<equipment_bag_info.equipment_bag_info_data> readData (SqliteDataReader reader) {
			List<equipment_bag_info.equipment_bag_info_data> dataList = new List<equipment_bag_info.equipment_bag_info_data>();
			while(reader.Read())
			{
				int idReader = reader.GetInt32(reader.GetOrdinal("id"));
				int pkg_limitReader = reader.GetInt32(reader.GetOrdinal("pkg_limit"));
				int diamondReader = reader.GetInt32(reader.GetOrdinal("diamond"));
				
				equipment_bag_info.equipment_bag_info_data equipment_bag_info = new equipment_bag_info.equipment_bag_info_data(
					idReader, pkg_limitReader, diamondReader
				);
				
   				// An id that is already cached keeps its earlier object, so the list holds a
   				// separate object with the same values. Without this check, Add would throw.
   				if(!dataMap.ContainsKey(idReader)) {
					dataMap.Add(idReader, equipment_bag_info);
				}
				
				dataList.Add (equipment_bag_info);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return dataList;
		}
		
		/// <summary>
		/// The arrays go unchanged to SelectWhere, in the same form AddData uses for its id =
		/// condition.
		/// </summary>
		public static List<equipment_bag_info.equipment_bag_info_data> GetDataByQuery (string[] col, string[] op, string[] value) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (
				tableName,     //table name
				new string[]{"*"}, //col
				col, //col
				op,       //col op
				value      //col op value
			);
			return readData(reader);
		}
		
		public static List<equipment_bag_info.equipment_bag_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (
				tableName,     //table name
				new string[]{"*"}, //col
				col, //Where col
				op,       //Where col op
				value,      //Where col op value
				orderItem,      //Order col
				orderOp       //Order col op
			);
			return readData(reader);
		}
		
		/// <summary>
		/// Also passes start and count along with the filter.
		/// </summary>
		public static List<equipment_bag_info.equipment_bag_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (
				tableName,     //table name
				new string[]{"*"}, //col
				col, //col
				op,       //col op
				value,     //col op value
				start, //start
				count      //count
			);
			return readData(reader);
		}
		
		public static List<equipment_bag_info.equipment_bag_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (
				tableName,     //table name
				new string[]{"*"}, //col
				col, //Where col
				op,       //Where col op
				value,      //Where col op value
				orderItem,      //Order col
				orderOp,      //Order col op
				start, //start
				count      //count
			);
			return readData(reader);
		}
		
		public static void LoadAllData () {
			// Needed because Add below throws on any id already cached, such as one loaded earlier
			// by GetDataById.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int idReader = reader.GetInt32(reader.GetOrdinal("id"));
				int pkg_limitReader = reader.GetInt32(reader.GetOrdinal("pkg_limit"));
				int diamondReader = reader.GetInt32(reader.GetOrdinal("diamond"));
				
				equipment_bag_info.equipment_bag_info_data equipment_bag_info = new equipment_bag_info.equipment_bag_info_data(
					idReader, pkg_limitReader, diamondReader
				);
				
				dataMap.Add(idReader, equipment_bag_info);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// Only clears the cache; later lookups query the database again.
		/// </summary>
		public static void UnLoadAllData () {
			dataMap.Clear();
		}
	}
}
