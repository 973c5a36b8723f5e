/*
 * Caches rows of pve_role_info, each eleven integer columns (id, kind, four gem ids, five levels),
 * in the static dataMap keyed by id. Three loaders share that cache. GetDataById reads one missing
 * row through AddData, the GetDataByQuery overloads return matching rows and add uncached ones
 * through readData, and LoadAllData clears the cache and reloads the whole table. The same eleven
 * columns are read by name in all three loaders, so a new column must be added to each of them and
 * to the constructor. Each loader closes through staticDBA after its reads.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db {
	public class pve_role_info {
		/// <summary>
		/// Fields hold the column values as read, with no range checks; the parameterless
		/// constructor leaves them all at zero.
		/// </summary>
		public class pve_role_info_data {
			public int id; 
			public int kind; 
			public int gem_id1; 
			public int gem_id2; 
			public int gem_id3; 
			public int gem_id4; 
			public int level1; 
			public int level2; 
			public int level3; 
			public int level4; 
			public int level5; 
			
			public pve_role_info_data () {
			}
			
			/// <summary>
			/// Argument order matches the column reads in the loaders. Swapping two ints still
			/// compiles but stores the values in the wrong fields.
			/// </summary>
			public pve_role_info_data (int id, int kind, int gem_id1, int gem_id2, int gem_id3, int gem_id4, int level1, int level2, int level3, int level4, int level5) {
				this.id = id;
				this.kind = kind;
				this.gem_id1 = gem_id1;
				this.gem_id2 = gem_id2;
				this.gem_id3 = gem_id3;
				this.gem_id4 = gem_id4;
				this.level1 = level1;
				this.level2 = level2;
				this.level3 = level3;
				this.level4 = level4;
				this.level5 = level5;
			}
		}
		
		private const string tableName = "pve_role_info";
		
		/// <summary>
		/// Public, so code elsewhere can also read or clear it. GetDataById uses any entry found
		/// here without querying.
		/// </summary>
		public static Dictionary<int, pve_role_info.pve_role_info_data> dataMap = new Dictionary<int, pve_role_info.pve_role_info_data>();
		
		public static int GetDataCount () {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		/// <summary>
		/// Counts through staticDBA with the same col, op and value arrays that GetDataByQuery
		/// takes.
		/// </summary>
		public static int GetDataCount (string[] col, string[] op, string[] value) {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Selects by id, then caches the first row if there is one. With no row it closes and
		/// returns false, so GetDataById can return null. dataMap.Add throws if the id is already
		/// present.
		/// </summary>
		static bool AddData (int idParm) {
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			
			if(!reader.Read()) {
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// GetOrdinal finds each column by name, so the table's column order does not matter.
			int idReader = reader.GetInt32(reader.GetOrdinal("id"));
			int kindReader = reader.GetInt32(reader.GetOrdinal("kind"));
			int gem_id1Reader = reader.GetInt32(reader.GetOrdinal("gem_id1"));
			int gem_id2Reader = reader.GetInt32(reader.GetOrdinal("gem_id2"));
			int gem_id3Reader = reader.GetInt32(reader.GetOrdinal("gem_id3"));
			int gem_id4Reader = reader.GetInt32(reader.GetOrdinal("gem_id4"));
			int level1Reader = reader.GetInt32(reader.GetOrdinal("level1"));
			int level2Reader = reader.GetInt32(reader.GetOrdinal("level2"));
			int level3Reader = reader.GetInt32(reader.GetOrdinal("level3"));
			int level4Reader = reader.GetInt32(reader.GetOrdinal("level4"));
			int level5Reader = reader.GetInt32(reader.GetOrdinal("level5"));
			
			// Built from the eleven values in the order the constructor declares.
			pve_role_info.pve_role_info_data pve_role_info = new pve_role_info.pve_role_info_data(
				idReader, kindReader, gem_id1Reader, gem_id2Reader, gem_id3Reader, gem_id4Reader, level1Reader, level2Reader, level3Reader, level4Reader, level5Reader
			);
			
			dataMap.Add(idReader, pve_role_info);
			
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return true;
		}
		
		/// <summary>
		/// For example, GetDataById(7) on an empty cache runs one select. If row 7 exists, the
		/// object is cached and returned. Otherwise it returns null and caches nothing, so the next
		/// call selects again.
		/// </summary>
		public static pve_role_info.pve_role_info_data GetDataById (int id) {
			if(!dataMap.ContainsKey(id)) {
				if(!AddData(id)) {
					return null;
				}
			}
			
			return dataMap[id];
		}
		
		/// <summary>
		/// Collects every row left in the reader, caches those whose id is new, then closes through
		/// staticDBA.
		/// </summary>
		private static List<pve_role_info.pve_role_info_data> readData (SqliteDataReader reader) {
			List<pve_role_info.pve_role_info_data> dataList = new List<pve_role_info.pve_role_info_data>();
			while(reader.Read())
			{
				int idReader = reader.GetInt32(reader.GetOrdinal("id"));
				int kindReader = reader.GetInt32(reader.GetOrdinal("kind"));
				int gem_id1Reader = reader.GetInt32(reader.GetOrdinal("gem_id1"));
				int gem_id2Reader = reader.GetInt32(reader.GetOrdinal("gem_id2"));
				int gem_id3Reader = reader.GetInt32(reader.GetOrdinal("gem_id3"));
				int gem_id4Reader = reader.GetInt32(reader.GetOrdinal("gem_id4"));
				int level1Reader = reader.GetInt32(reader.GetOrdinal("level1"));
				int level2Reader = reader.GetInt32(reader.GetOrdinal("level2"));
				int level3Reader = reader.GetInt32(reader.GetOrdinal("level3"));
				int level4Reader = reader.GetInt32(reader.GetOrdinal("level4"));
				int level5Reader = reader.GetInt32(reader.GetOrdinal("level5"));
				
				pve_role_info.pve_role_info_data pve_role_info = new pve_role_info.pve_role_info_data(
					idReader, kindReader, gem_id1Reader, gem_id2Reader, gem_id3Reader, gem_id4Reader, level1Reader, level2Reader, level3Reader, level4Reader, level5Reader
				);
				
   				// A row whose id is already cached is still returned in the list as a new object,
   				// while dataMap keeps the older one.
   				if(!dataMap.ContainsKey(idReader)) {
					dataMap.Add(idReader, pve_role_info);
				}
				
				dataList.Add (pve_role_info);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return dataList;
		}
		
		public static List<pve_role_info.pve_role_info_data> GetDataByQuery (string[] col, string[] op, string[] value) {
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere (
				tableName,     //table name
				new string[]{"*"}, //col
				col, //col
				op,       //col op
				value      //col op value
			);
			return readData(reader);
		}
		
		public static List<pve_role_info.pve_role_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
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
		/// start and count are passed on to SelectWhere alongside the filter arrays.
		/// </summary>
		public static List<pve_role_info.pve_role_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count) {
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
		
		/// <summary>
		/// Combines the filter, order and range arguments of the other overloads.
		/// </summary>
		public static List<pve_role_info.pve_role_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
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
			// Clearing first keeps the Add below from throwing on ids cached by earlier lookups.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int idReader = reader.GetInt32(reader.GetOrdinal("id"));
				int kindReader = reader.GetInt32(reader.GetOrdinal("kind"));
				int gem_id1Reader = reader.GetInt32(reader.GetOrdinal("gem_id1"));
				int gem_id2Reader = reader.GetInt32(reader.GetOrdinal("gem_id2"));
				int gem_id3Reader = reader.GetInt32(reader.GetOrdinal("gem_id3"));
				int gem_id4Reader = reader.GetInt32(reader.GetOrdinal("gem_id4"));
				int level1Reader = reader.GetInt32(reader.GetOrdinal("level1"));
				int level2Reader = reader.GetInt32(reader.GetOrdinal("level2"));
				int level3Reader = reader.GetInt32(reader.GetOrdinal("level3"));
				int level4Reader = reader.GetInt32(reader.GetOrdinal("level4"));
				int level5Reader = reader.GetInt32(reader.GetOrdinal("level5"));
				
				pve_role_info.pve_role_info_data pve_role_info = new pve_role_info.pve_role_info_data(
					idReader, kindReader, gem_id1Reader, gem_id2Reader, gem_id3Reader, gem_id4Reader, level1Reader, level2Reader, level3Reader, level4Reader, level5Reader
				);
				
				// If two rows share an id, this Add throws and leaves the cache partly filled.
				dataMap.Add(idReader, pve_role_info);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// After this, the next GetDataById for any id queries the database again.
		/// </summary>
		public static void UnLoadAllData () {
			dataMap.Clear();
		}
	}
}
