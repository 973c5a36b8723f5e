/*
 * Caches rows of the skill_info table as skill_info_data objects in the static dataMap, keyed by
 * id. GetDataById serves cached rows and loads missing ones through AddData. The GetDataByQuery
 * overloads pass filter, order and start/count arrays to SelectWhere, then let readData build the
 * result list and cache unseen ids. LoadAllData refills the cache from the full table after
 * clearing it. Every reading path ends with staticDBA.Close(), and the counts come from the
 * database rather than the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class skill_info
    {
		private const string tableName = "skill_info";
		
		//defined begin
		public class skill_info_data
		{
			/// <summary>
			/// One field per column; eff_res_name is the only string. The seven-argument
			/// constructor and all three readers use this order.
			/// </summary>
			public int id;
			public int role_type;
			public int using_type;
			public int aim_type;
			public int atk_dist;
			public int eff_type;
			public string eff_res_name;
			
			/// <summary>
			/// Leaves the int fields at 0 and eff_res_name null.
			/// </summary>
			public skill_info_data ()
			{
			}

			public skill_info_data (int id,int role_type,int using_type,int aim_type,int atk_dist,int eff_type,string eff_res_name)
			{
				this.id = id;
				this.role_type = role_type;
				this.using_type = using_type;
				this.aim_type = aim_type;
				this.atk_dist = atk_dist;
				this.eff_type = eff_type;
				this.eff_res_name = eff_res_name;
			}
		}
		//defined end
 
		public static Dictionary<int,skill_info.skill_info_data> dataMap = new Dictionary<int,skill_info.skill_info_data>();

		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		public static int GetDataCount( string [] col, string [] op,string [] value )
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op , value);
		}
		
		/// <summary>
		/// Runs only after GetDataById has found no cached entry, so the Add below cannot collide.
		/// Returns false with nothing cached when no row has the id; with several matches, only the
		/// first row is read.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string id = Convert.ToString ( idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"},new string[]{"="}, new string[]{id});		
			
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// Named id1 since id is the string parameter; it holds column id.
			int id1 = reader.GetInt32(reader.GetOrdinal( "id"));
			int role_type = reader.GetInt32(reader.GetOrdinal( "role_type"));
			int using_type = reader.GetInt32(reader.GetOrdinal( "using_type"));
			int aim_type = reader.GetInt32(reader.GetOrdinal( "aim_type"));
			int atk_dist = reader.GetInt32(reader.GetOrdinal( "atk_dist"));
			int eff_type = reader.GetInt32(reader.GetOrdinal( "eff_type"));
			string eff_res_name = reader.GetString(reader.GetOrdinal( "eff_res_name"));
				
			skill_info.skill_info_data data = new skill_info.skill_info_data(id1,role_type,using_type,aim_type,atk_dist,eff_type,eff_res_name);
			
			dataMap.Add (id1, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}

		/// <summary>
		/// For example, GetDataById(10) misses the cache once, and AddData stores row 10. Every
		/// later call returns that same object with no query. A missing id yields null and is
		/// queried afresh on each call.
		/// </summary>
		public static skill_info.skill_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey (id))
			{
				if (!AddData(id))
				{
					return null;
				}				
			}
			return dataMap [id];
		}

		/// <summary>
		/// Reads all rows to the end, then closes the connection, giving an empty list when nothing
		/// matches. The ContainsKey check keeps repeated or already cached ids from throwing, but
		/// the list then holds a new object rather than the cached one.
		/// </summary>
		private static List<skill_info.skill_info_data> readData(SqliteDataReader reader)
		{
			List<skill_info.skill_info_data> ret = new List<skill_info.skill_info_data>();

			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal( "id"));
				int role_type = reader.GetInt32(reader.GetOrdinal( "role_type"));
				int using_type = reader.GetInt32(reader.GetOrdinal( "using_type"));
				int aim_type = reader.GetInt32(reader.GetOrdinal( "aim_type"));
				int atk_dist = reader.GetInt32(reader.GetOrdinal( "atk_dist"));
				int eff_type = reader.GetInt32(reader.GetOrdinal( "eff_type"));
				string eff_res_name = reader.GetString(reader.GetOrdinal( "eff_res_name"));
				
				skill_info.skill_info_data data = new skill_info.skill_info_data(id,role_type,using_type,aim_type,atk_dist,eff_type,eff_res_name);
				if (!dataMap.ContainsKey (id)) {
					dataMap.Add (id, data);			
				}
				ret.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return ret;
		}

		/// <summary>
		/// The GetDataByQuery overloads differ only in whether orderItem/orderOp and start/count
		/// are forwarded to SelectWhere; readData keeps the reader's row order.
		/// </summary>
		public static List<skill_info.skill_info_data> GetDataByQuery(string [] col, string [] op,string [] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col ,op , value);
			return readData(reader);
		}

		public static List<skill_info.skill_info_data> GetDataByQuery(string [] col, string [] op,string [] value,string [] orderItem,string [] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col , op, value,orderItem,orderOp);
			return readData(reader);
		}

		public static List<skill_info.skill_info_data> GetDataByQuery(string [] col, string [] op,string [] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col ,op , value, start, count);
			return readData(reader);
		}

		public static List<skill_info.skill_info_data> GetDataByQuery(string [] col, string [] op,string [] value,string [] orderItem,string [] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col , op, value, orderItem  , orderOp, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Clearing first keeps earlier cached ids from making the unguarded Add throw
		/// ArgumentException; a duplicate id within the table still throws partway through.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal( "id"));
				int role_type = reader.GetInt32(reader.GetOrdinal( "role_type"));
				int using_type = reader.GetInt32(reader.GetOrdinal( "using_type"));
				int aim_type = reader.GetInt32(reader.GetOrdinal( "aim_type"));
				int atk_dist = reader.GetInt32(reader.GetOrdinal( "atk_dist"));
				int eff_type = reader.GetInt32(reader.GetOrdinal( "eff_type"));
				string eff_res_name = reader.GetString(reader.GetOrdinal( "eff_res_name"));
				
				skill_info.skill_info_data data = new skill_info.skill_info_data(id,role_type,using_type,aim_type,atk_dist,eff_type,eff_res_name);
				dataMap.Add (id, data);
            }
			DataBaseMgr.GetInstance().staticDBA.Close();
        }

		/// <summary>
		/// Empties the cache, so later lookups go back to the database.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}

	}
}
