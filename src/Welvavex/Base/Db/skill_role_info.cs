/*
 * Caches rows of skill_role_info, six integer columns plus the string eff_res_name, in the static
 * dataMap keyed by id. GetDataById reads a missing row through AddData. The GetDataByQuery
 * overloads return every match and cache new ids through readData. LoadAllData empties the cache
 * and reads the full table. Each path closes through staticDBA once it has read its rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db {
	public class skill_role_info {
		/// <summary>
		/// Six int fields and one string, filled from the columns of the same names.
		/// </summary>
		public class skill_role_info_data {
			public int id; 
			public int role_type; 
			public int using_type; 
			public int aim_type; 
			public int atk_dist; 
			public int eff_type; 
			/// <summary>
			/// Read with GetString, unlike the other fields, which use GetInt32.
			/// </summary>
			public string eff_res_name; 
			
			/// <summary>
			/// Leaves the ints at zero and eff_res_name null.
			/// </summary>
			public skill_role_info_data () {
			}
			
			public skill_role_info_data (int id, int role_type, int using_type, int aim_type, int atk_dist, int eff_type, string eff_res_name) {
				this.id = id;
				this.role_type = role_type;
				this.using_type = using_type;
				this.aim_type = aim_type;
				this.atk_dist = atk_dist;
				this.eff_type = eff_type;
				this.eff_res_name = eff_res_name;
			}
		}
		
		private const string tableName = "skill_role_info";
		
		/// <summary>
		/// Entries stay until UnLoadAllData or LoadAllData clears them, so later changes to the
		/// table are not seen for ids already cached.
		/// </summary>
		public static Dictionary<int, skill_role_info.skill_role_info_data> dataMap = new Dictionary<int, skill_role_info.skill_role_info_data>();
		
		public static int GetDataCount () {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		/// <summary>
		/// col, op and value go straight to the row count without building objects or touching the
		/// cache.
		/// </summary>
		public static int GetDataCount (string[] col, string[] op, string[] value) {
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		
		/// <summary>
		/// Returns true after caching the first row with this id. Returns false, with dataMap
		/// unchanged, when there is none. Close runs on both paths.
		/// </summary>
		static bool AddData (int idParm) {
			// For example, idParm 301 becomes "301".
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			
			if(!reader.Read()) {
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			int idReader = reader.GetInt32(reader.GetOrdinal("id"));
			int role_typeReader = reader.GetInt32(reader.GetOrdinal("role_type"));
			int using_typeReader = reader.GetInt32(reader.GetOrdinal("using_type"));
			int aim_typeReader = reader.GetInt32(reader.GetOrdinal("aim_type"));
			int atk_distReader = reader.GetInt32(reader.GetOrdinal("atk_dist"));
			int eff_typeReader = reader.GetInt32(reader.GetOrdinal("eff_type"));
			// Read by name, like every column, so column order is not relied on.
			string eff_res_nameReader = reader.GetString(reader.GetOrdinal("eff_res_name"));
			
			skill_role_info.skill_role_info_data skill_role_info = new skill_role_info.skill_role_info_data(
				idReader, role_typeReader, using_typeReader, aim_typeReader, atk_distReader, eff_typeReader, eff_res_nameReader
			);
			
			dataMap.Add(idReader, skill_role_info);
			
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return true;
		}
		
		/// <summary>
		/// Repeated calls for one id return the same object. A missing id returns null and queries
		/// again each time.
		/// </summary>
		public static skill_role_info.skill_role_info_data GetDataById (int id) {
			if(!dataMap.ContainsKey(id)) {
				if(!AddData(id)) {
					return null;
				}
			}
			
			return dataMap[id];
		}
		
		/// <summary>
		/// Shared by the four GetDataByQuery overloads, which differ only in the arguments they
		/// pass to SelectWhere.
		/// </summary>
		private static List<skill_role_info.skill_role_info_data> readData (SqliteDataReader reader) {
			List<skill_role_info.skill_role_info_data> dataList = new List<skill_role_info.skill_role_info_data>();
			while(reader.Read())
			{
				int idReader = reader.GetInt32(reader.GetOrdinal("id"));
				int role_typeReader = reader.GetInt32(reader.GetOrdinal("role_type"));
				int using_typeReader = reader.GetInt32(reader.GetOrdinal("using_type"));
				int aim_typeReader = reader.GetInt32(reader.GetOrdinal("aim_type"));
				int atk_distReader = reader.GetInt32(reader.GetOrdinal("atk_dist"));
				int eff_typeReader = reader.GetInt32(reader.GetOrdinal("eff_type"));
				string eff_res_nameReader = reader.GetString(reader.GetOrdinal("eff_res_name"));
				
				skill_role_info.skill_role_info_data skill_role_info = new skill_role_info.skill_role_info_data(
					idReader, role_typeReader, using_typeReader, aim_typeReader, atk_distReader, eff_typeReader, eff_res_nameReader
				);
				
   				// Keeps the first object cached for each id. Ids already present stay as they
   				// were, while the list still gets the fresh object.
   				if(!dataMap.ContainsKey(idReader)) {
					dataMap.Add(idReader, skill_role_info);
				}
				
				dataList.Add (skill_role_info);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
			
			return dataList;
		}
		
		/// <summary>
		/// The three arrays are passed unchanged, in the form AddData uses for id = value.
		/// </summary>
		public static List<skill_role_info.skill_role_info_data> GetDataByQuery (string[] col, string[] op, string[] value) {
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
		/// orderItem and orderOp go on to SelectWhere; readData keeps the reader's order.
		/// </summary>
		public static List<skill_role_info.skill_role_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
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
		
		public static List<skill_role_info.skill_role_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count) {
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
		
		public static List<skill_role_info.skill_role_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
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
			// Must run before the loop, since the Add below throws on any id left in dataMap.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int idReader = reader.GetInt32(reader.GetOrdinal("id"));
				int role_typeReader = reader.GetInt32(reader.GetOrdinal("role_type"));
				int using_typeReader = reader.GetInt32(reader.GetOrdinal("using_type"));
				int aim_typeReader = reader.GetInt32(reader.GetOrdinal("aim_type"));
				int atk_distReader = reader.GetInt32(reader.GetOrdinal("atk_dist"));
				int eff_typeReader = reader.GetInt32(reader.GetOrdinal("eff_type"));
				string eff_res_nameReader = reader.GetString(reader.GetOrdinal("eff_res_name"));
				
				skill_role_info.skill_role_info_data skill_role_info = new skill_role_info.skill_role_info_data(
					idReader, role_typeReader, using_typeReader, aim_typeReader, atk_distReader, eff_typeReader, eff_res_nameReader
				);
				
				// Throws on a second row with the same id.
				dataMap.Add(idReader, skill_role_info);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		public static void UnLoadAllData () {
			// Lookups after this query the database again.
			dataMap.Clear();
		}
	}
}
