/*
 * Maps rows of the daily_reward_info SQLite table to daily_reward_info_data objects and caches
 * them by id in the shared static dataMap. GetDataById fills the cache one row at a time through
 * AddData. The GetDataByQuery overloads run a filtered select and hand the reader to readData,
 * which caches rows not yet present. LoadAllData clears the cache and refills it from the whole
 * table, and UnLoadAllData only clears it. Every reading path calls staticDBA.Close() on the
 * DataBaseMgr instance once its reader is consumed, and the GetDataCount overloads ask for a row
 * count without touching the cache.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class daily_reward_info
    {
		/// <summary>
		/// Every count, select and full-table read in this class names this table, so the column
		/// names read below must match its schema.
		/// </summary>
		private const string tableName = "daily_reward_info";
		
		//defined begin
		public class daily_reward_info_data
		{
			/// <summary>
			/// One public field per table column, each named after its column; task_icon, open_time
			/// and close_time are the only strings.
			/// </summary>
			public int id;
			public int sort_id;
			public int task_name;
			public int task_obj;
			public string task_icon;
			public int follow_task;
			public int task_type;
			public int open_level;
			public string open_time;
			public string close_time;
			public int obj_type;
			public int done_num;
			public int obj_num;
			public int goto_ui;
			public int id1;
			public int num1;
			public int id2;
			public int num2;
			public int id3;
			public int num3;
			public int id4;
			public int num4;
			public int gets;

			/// <summary>
			/// Leaves every int field at 0 and the three string fields null.
			/// </summary>
			public daily_reward_info_data ()
			{
			}

			/// <summary>
			/// Takes the values in the table's column order. AddData, readData and LoadAllData all
			/// pass them in this order, so reordering same-typed parameters would silently move
			/// values between fields.
			/// </summary>
			public daily_reward_info_data (int id,int sort_id,int task_name,int task_obj,string task_icon,int follow_task,int task_type,int open_level,string open_time,string close_time,int obj_type,int done_num,int obj_num,int goto_ui,int id1,int num1,int id2,int num2,int id3,int num3,int id4,int num4,int gets)
			{
				this.id = id;
				this.sort_id = sort_id;
				this.task_name = task_name;
				this.task_obj = task_obj;
				this.task_icon = task_icon;
				this.follow_task = follow_task;
				this.task_type = task_type;
				this.open_level = open_level;
				this.open_time = open_time;
				this.close_time = close_time;
				this.obj_type = obj_type;
				this.done_num = done_num;
				this.obj_num = obj_num;
				this.goto_ui = goto_ui;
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
		//defined end
 
		public static Dictionary<int,daily_reward_info.daily_reward_info_data> dataMap = new Dictionary<int,daily_reward_info.daily_reward_info_data>();

		/// <summary>
		/// Returns the table's row count straight from the database; rows cached in dataMap play no
		/// part.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		
		/// <summary>
		/// Passes col, op and value to GetRowCount unchanged, so the count follows whatever filter
		/// those arrays describe; dataMap is neither read nor changed.
		/// </summary>
		public static int GetDataCount( string [] col, string [] op,string [] value )
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op , value);
		}
		
		/// <summary>
		/// Fetches the row whose id equals idParm and caches it, or returns false and caches
		/// nothing when the select yields no row. If several rows come back, only the first is
		/// used. GetDataById calls it only for ids missing from dataMap, which keeps the Add below
		/// from meeting an existing key.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// The id reaches SelectWhere as text, e.g. 42 becomes "42", compared with "=" on
			// column id.
			string id = Convert.ToString ( idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"},new string[]{"="}, new string[]{id});		
			
			if (!reader.Read())
			{
				// The connection is closed on the empty path too, so both returns leave it closed.
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// Locals are shifted by one name: id1 holds column id because id is already the string
			// parameter, and id2 to id5 hold columns id1 to id4.
			int id1 = reader.GetInt32(reader.GetOrdinal( "id"));
			int sort_id = reader.GetInt32(reader.GetOrdinal( "sort_id"));
			int task_name = reader.GetInt32(reader.GetOrdinal( "task_name"));
			int task_obj = reader.GetInt32(reader.GetOrdinal( "task_obj"));
			string task_icon = reader.GetString(reader.GetOrdinal( "task_icon"));
			int follow_task = reader.GetInt32(reader.GetOrdinal( "follow_task"));
			int task_type = reader.GetInt32(reader.GetOrdinal( "task_type"));
			int open_level = reader.GetInt32(reader.GetOrdinal( "open_level"));
			string open_time = reader.GetString(reader.GetOrdinal( "open_time"));
			string close_time = reader.GetString(reader.GetOrdinal( "close_time"));
			int obj_type = reader.GetInt32(reader.GetOrdinal( "obj_type"));
			int done_num = reader.GetInt32(reader.GetOrdinal( "done_num"));
			int obj_num = reader.GetInt32(reader.GetOrdinal( "obj_num"));
			int goto_ui = reader.GetInt32(reader.GetOrdinal( "goto_ui"));
			int id2 = reader.GetInt32(reader.GetOrdinal( "id1"));
			int num1 = reader.GetInt32(reader.GetOrdinal( "num1"));
			int id3 = reader.GetInt32(reader.GetOrdinal( "id2"));
			int num2 = reader.GetInt32(reader.GetOrdinal( "num2"));
			int id4 = reader.GetInt32(reader.GetOrdinal( "id3"));
			int num3 = reader.GetInt32(reader.GetOrdinal( "num3"));
			int id5 = reader.GetInt32(reader.GetOrdinal( "id4"));
			int num4 = reader.GetInt32(reader.GetOrdinal( "num4"));
			int gets = reader.GetInt32(reader.GetOrdinal( "gets"));
				
			// Passing id2, id3, id4 and id5 in the constructor's id1 to id4 slots puts each column
			// back into the field of its own name.
			daily_reward_info.daily_reward_info_data data = new daily_reward_info.daily_reward_info_data(id1,sort_id,task_name,task_obj,task_icon,follow_task,task_type,open_level,open_time,close_time,obj_type,done_num,obj_num,goto_ui,id2,num1,id3,num2,id4,num3,id5,num4,gets);
			
			dataMap.Add (id1, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}

		/// <summary>
		/// Cache-first lookup: a hit returns the cached object with no query. On a miss AddData
		/// reads the row. For example, GetDataById(7) with no id 7 in the table returns null and
		/// caches nothing, so each later call for 7 queries the table again.
		/// </summary>
		public static daily_reward_info.daily_reward_info_data GetDataById(int id)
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
		/// Reads every remaining row into a new list, then closes the connection; a select with no
		/// matches gives an empty list. An id already in dataMap keeps its cached object while the
		/// list receives the newly built one, so the two can be different instances.
		/// </summary>
		private static List<daily_reward_info.daily_reward_info_data> readData(SqliteDataReader reader)
		{
			List<daily_reward_info.daily_reward_info_data> ret = new List<daily_reward_info.daily_reward_info_data>();

			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal( "id"));
				int sort_id = reader.GetInt32(reader.GetOrdinal( "sort_id"));
				int task_name = reader.GetInt32(reader.GetOrdinal( "task_name"));
				int task_obj = reader.GetInt32(reader.GetOrdinal( "task_obj"));
				string task_icon = reader.GetString(reader.GetOrdinal( "task_icon"));
				int follow_task = reader.GetInt32(reader.GetOrdinal( "follow_task"));
				int task_type = reader.GetInt32(reader.GetOrdinal( "task_type"));
				int open_level = reader.GetInt32(reader.GetOrdinal( "open_level"));
				string open_time = reader.GetString(reader.GetOrdinal( "open_time"));
				string close_time = reader.GetString(reader.GetOrdinal( "close_time"));
				int obj_type = reader.GetInt32(reader.GetOrdinal( "obj_type"));
				int done_num = reader.GetInt32(reader.GetOrdinal( "done_num"));
				int obj_num = reader.GetInt32(reader.GetOrdinal( "obj_num"));
				int goto_ui = reader.GetInt32(reader.GetOrdinal( "goto_ui"));
				int id1 = reader.GetInt32(reader.GetOrdinal( "id1"));
				int num1 = reader.GetInt32(reader.GetOrdinal( "num1"));
				int id2 = reader.GetInt32(reader.GetOrdinal( "id2"));
				int num2 = reader.GetInt32(reader.GetOrdinal( "num2"));
				int id3 = reader.GetInt32(reader.GetOrdinal( "id3"));
				int num3 = reader.GetInt32(reader.GetOrdinal( "num3"));
				int id4 = reader.GetInt32(reader.GetOrdinal( "id4"));
				int num4 = reader.GetInt32(reader.GetOrdinal( "num4"));
				int gets = reader.GetInt32(reader.GetOrdinal( "gets"));
				
				daily_reward_info.daily_reward_info_data data = new daily_reward_info.daily_reward_info_data(id,sort_id,task_name,task_obj,task_icon,follow_task,task_type,open_level,open_time,close_time,obj_type,done_num,obj_num,goto_ui,id1,num1,id2,num2,id3,num3,id4,num4,gets);
				// The ContainsKey guard lets a result repeat a cached id, or hold the same id
				// twice, without Add throwing.
				if (!dataMap.ContainsKey (id)) {
					dataMap.Add (id, data);			
				}
				ret.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return ret;
		}

		/// <summary>
		/// Selects all columns under the col/op/value filter; readData returns every match and
		/// caches those not yet in dataMap.
		/// </summary>
		public static List<daily_reward_info.daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col ,op , value);
			return readData(reader);
		}

		/// <summary>
		/// Same as the three-array overload, with orderItem and orderOp also passed to SelectWhere;
		/// readData keeps the reader's row order in the list.
		/// </summary>
		public static List<daily_reward_info.daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value,string [] orderItem,string [] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col , op, value,orderItem,orderOp);
			return readData(reader);
		}

		/// <summary>
		/// Also passes start and count to SelectWhere unchanged; the list holds whatever rows that
		/// select returns.
		/// </summary>
		public static List<daily_reward_info.daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col ,op , value, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Combines the ordering arrays and start/count in one SelectWhere call.
		/// </summary>
		public static List<daily_reward_info.daily_reward_info_data> GetDataByQuery(string [] col, string [] op,string [] value,string [] orderItem,string [] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col , op, value, orderItem  , orderOp, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Clearing first matters because the loop below uses Add without a ContainsKey check, so
		/// any id cached earlier would throw ArgumentException. A table holding the same id twice
		/// still throws, leaving the cache with only the rows read before it.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal( "id"));
				int sort_id = reader.GetInt32(reader.GetOrdinal( "sort_id"));
				int task_name = reader.GetInt32(reader.GetOrdinal( "task_name"));
				int task_obj = reader.GetInt32(reader.GetOrdinal( "task_obj"));
				string task_icon = reader.GetString(reader.GetOrdinal( "task_icon"));
				int follow_task = reader.GetInt32(reader.GetOrdinal( "follow_task"));
				int task_type = reader.GetInt32(reader.GetOrdinal( "task_type"));
				int open_level = reader.GetInt32(reader.GetOrdinal( "open_level"));
				string open_time = reader.GetString(reader.GetOrdinal( "open_time"));
				string close_time = reader.GetString(reader.GetOrdinal( "close_time"));
				int obj_type = reader.GetInt32(reader.GetOrdinal( "obj_type"));
				int done_num = reader.GetInt32(reader.GetOrdinal( "done_num"));
				int obj_num = reader.GetInt32(reader.GetOrdinal( "obj_num"));
				int goto_ui = reader.GetInt32(reader.GetOrdinal( "goto_ui"));
				int id1 = reader.GetInt32(reader.GetOrdinal( "id1"));
				int num1 = reader.GetInt32(reader.GetOrdinal( "num1"));
				int id2 = reader.GetInt32(reader.GetOrdinal( "id2"));
				int num2 = reader.GetInt32(reader.GetOrdinal( "num2"));
				int id3 = reader.GetInt32(reader.GetOrdinal( "id3"));
				int num3 = reader.GetInt32(reader.GetOrdinal( "num3"));
				int id4 = reader.GetInt32(reader.GetOrdinal( "id4"));
				int num4 = reader.GetInt32(reader.GetOrdinal( "num4"));
				int gets = reader.GetInt32(reader.GetOrdinal( "gets"));
				
				daily_reward_info.daily_reward_info_data data = new daily_reward_info.daily_reward_info_data(id,sort_id,task_name,task_obj,task_icon,follow_task,task_type,open_level,open_time,close_time,obj_type,done_num,obj_num,goto_ui,id1,num1,id2,num2,id3,num3,id4,num4,gets);
				dataMap.Add (id, data);
            }
			// Closed only after the loop has consumed every row.
			DataBaseMgr.GetInstance().staticDBA.Close();
        }

		/// <summary>
		/// Empties the shared cache, after which GetDataById goes back to querying the table one id
		/// at a time.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}

	}
}
