/*
 * Caches rows of the guide_info table, each an id and a next_id, in the static dataMap keyed by
 * id. Single lookups go through GetDataById and AddData. Filtered selects go through the
 * GetDataByQuery overloads and readData. Full loads go through LoadAllData, which must clear the
 * map first. All three share the cache and close through staticDBA after reading.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db {
	public class guide_info {
		public class guide_info_data {
			public int id; 
			public int next_id; 
			
			/// <summary>
			/// Leaves id and next_id at zero.
			/// </summary>
			public guide_info_data () {
			}
			
			public guide_info_data (int id, int next_id) {
				this.id = id;
				this.next_id = next_id;
			}
		}
		
		private const string tableName = "guide_info";
		
		/// <summary>
		/// An id missing here means only that its row has not been read yet; GetDataById then
		/// queries for it.
		/// </summary>
		public static Dictionary<int, guide_info.guide_info_data> dataMap = new Dictionary<int, guide_info.guide_info_data>();
		
		/// <summary>
		/// Delegates to staticDBA.GetRowCount, so the result does not depend on what dataMap holds.
		/// </summary>
		public static int GetDataCount () {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		public static int GetDataCount (string[] col, string[] op, string[] value) {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Uses only the first matching row. When the select yields nothing, it still calls Close
		/// and returns false without touching dataMap.
		/// </summary>
		static bool AddData (int idParm) {
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			
			if(!reader.Read()) {
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			int idReader = reader.GetInt32(reader.GetOrdinal("id"));
			int next_idReader = reader.GetInt32(reader.GetOrdinal("next_id"));
			
			guide_info.guide_info_data guide_info = new guide_info.guide_info_data(
				idReader, next_idReader
			);
			
			// Keyed by the id read back, which equals idParm through the = condition.
			dataMap.Add(idReader, guide_info);
			
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return true;
		}
		
		/// <summary>
		/// Returns the cached instance, which is shared with every caller asking for the same id,
		/// or null if the table lacks that id.
		/// </summary>
		public static guide_info.guide_info_data GetDataById (int id) {
			if(!dataMap.ContainsKey(id)) {
				if(!AddData(id)) {
					return null;
				}
			}
			
			return dataMap[id];
		}
		
		private static List<guide_info.guide_info_data> readData (SqliteDataReader reader) {
			List<guide_info.guide_info_data> dataList = new List<guide_info.guide_info_data>();
			while(reader.Read())
			{
				int idReader = reader.GetInt32(reader.GetOrdinal("id"));
				int next_idReader = reader.GetInt32(reader.GetOrdinal("next_id"));
				
				guide_info.guide_info_data guide_info = new guide_info.guide_info_data(
					idReader, next_idReader
				);
				
   				// For ids already cached, the returned objects are new instances, distinct from
   				// the ones held in dataMap.
   				if(!dataMap.ContainsKey(idReader)) {
					dataMap.Add(idReader, guide_info);
				}
				
				dataList.Add (guide_info);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return dataList;
		}
		
		public static List<guide_info.guide_info_data> GetDataByQuery (string[] col, string[] op, string[] value) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (
				tableName,     //table name
				new string[]{"*"}, //col
				col, //col
				op,       //col op
				value      //col op value
			);
			return readData(reader);
		}
		
		/// <summary>
		/// Also passes orderItem and orderOp on to SelectWhere; the list keeps the order in which
		/// the reader yields rows.
		/// </summary>
		public static List<guide_info.guide_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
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
		
		public static List<guide_info.guide_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count) {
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
		
		public static List<guide_info.guide_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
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
			// Without the clear, an id cached earlier would make the Add below throw.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int idReader = reader.GetInt32(reader.GetOrdinal("id"));
				int next_idReader = reader.GetInt32(reader.GetOrdinal("next_id"));
				
				guide_info.guide_info_data guide_info = new guide_info.guide_info_data(
					idReader, next_idReader
				);
				
				// Throws if the table holds two rows with the same id.
				dataMap.Add(idReader, guide_info);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData () {
			dataMap.Clear();
		}
	}
}
