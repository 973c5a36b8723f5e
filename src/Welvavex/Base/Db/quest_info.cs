/*
 * Gives cached access to the quest_info table, mapping each row to a quest_info_data with 26
 * fields. dataMap, keyed by id, is the shared cache. GetDataById loads one row on a cache miss.
 * GetDataByQuery runs a filtered, optionally ordered or paged select and adds rows not yet cached.
 * LoadAllData clears the cache and fills it from the full table. All three read paths repeat the
 * same column list and constructor call, so a schema change has to be made in each of them and in
 * the constructor.
 */
using Welvavex.Base.Util;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;
namespace Welvavex.Base.Db
{
	public class quest_info
	{
		/// <summary>
		/// Used as the table argument of every staticDBA call here.
		/// </summary>
		private const string tableName = "quest_info";
		/// <summary>
		/// One quest_info row; nineteen int fields and seven string fields, each copied as read,
		/// with no conversion or validation.
		/// </summary>
		public class quest_info_data
		{
			public int id;
			public int sort_id;
			public int task_name;
			public int task_obj;
			public string task_icon;
			public string pre_task;
			public string follow_task;
			public int task_type;
			public int open_level;
			public string open_time;
			public string close_time;
			public int obj_type;
			public int done_num;
			public int obj_length;
			public int obj_num;
			public int need_count;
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
			public quest_info_data(){}
			/// <summary>
			/// The 26 arguments bind by position, and most are int, so a misordered call still
			/// compiles and silently puts values in the wrong fields; AddData, readData and
			/// LoadAllData must pass them in this declared order.
			/// </summary>
			public quest_info_data(int id,int sort_id,int task_name,int task_obj,string task_icon,string pre_task,string follow_task,int task_type,int open_level,string open_time,string close_time,int obj_type,int done_num,int obj_length,int obj_num,int need_count,int goto_ui,int id1,int num1,int id2,int num2,int id3,int num3,int id4,int num4,int gets)
			{
				this.id = id;
				this.sort_id = sort_id;
				this.task_name = task_name;
				this.task_obj = task_obj;
				this.task_icon = task_icon;
				this.pre_task = pre_task;
				this.follow_task = follow_task;
				this.task_type = task_type;
				this.open_level = open_level;
				this.open_time = open_time;
				this.close_time = close_time;
				this.obj_type = obj_type;
				this.done_num = done_num;
				this.obj_length = obj_length;
				this.obj_num = obj_num;
				this.need_count = need_count;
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
		/// <summary>
		/// Shared cache keyed by the id column; it is public, so code outside this class can add to
		/// or clear it too.
		/// </summary>
		public static Dictionary<int,quest_info.quest_info_data> dataMap = new Dictionary<int,quest_info.quest_info_data>();
		/// <summary>
		/// Counts rows in the database on every call; cached entries play no part.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		/// <summary>
		/// The three arrays are handed unchanged to GetRowCount as the filter for the count.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		/// <summary>
		/// Looks up one quest by id and caches it. Returns false when no row matches, after calling
		/// Close on that path as well, so GetDataById can turn a miss into null.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// The id goes into the query as a decimal string, e.g. 2001 becomes "2001", since
			// SelectWhere takes string arrays.
			string id = System.Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			// Read advances to the first row; false here means the filter matched nothing.
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// Each column's index is looked up by name on every read, so the code depends on
			// column names, not on their order in the table.
			int _id = reader.GetInt32(reader.GetOrdinal("id"));
			int _sort_id = reader.GetInt32(reader.GetOrdinal("sort_id"));
			int _task_name = reader.GetInt32(reader.GetOrdinal("task_name"));
			int _task_obj = reader.GetInt32(reader.GetOrdinal("task_obj"));
			// task_icon, pre_task, follow_task, open_time and close_time are read with GetString;
			// the other 21 columns are read with GetInt32.
			string _task_icon = reader.GetString(reader.GetOrdinal("task_icon"));
			string _pre_task = reader.GetString(reader.GetOrdinal("pre_task"));
			string _follow_task = reader.GetString(reader.GetOrdinal("follow_task"));
			int _task_type = reader.GetInt32(reader.GetOrdinal("task_type"));
			int _open_level = reader.GetInt32(reader.GetOrdinal("open_level"));
			string _open_time = reader.GetString(reader.GetOrdinal("open_time"));
			string _close_time = reader.GetString(reader.GetOrdinal("close_time"));
			int _obj_type = reader.GetInt32(reader.GetOrdinal("obj_type"));
			int _done_num = reader.GetInt32(reader.GetOrdinal("done_num"));
			int _obj_length = reader.GetInt32(reader.GetOrdinal("obj_length"));
			int _obj_num = reader.GetInt32(reader.GetOrdinal("obj_num"));
			int _need_count = reader.GetInt32(reader.GetOrdinal("need_count"));
			int _goto_ui = reader.GetInt32(reader.GetOrdinal("goto_ui"));
			int _id1 = reader.GetInt32(reader.GetOrdinal("id1"));
			int _num1 = reader.GetInt32(reader.GetOrdinal("num1"));
			int _id2 = reader.GetInt32(reader.GetOrdinal("id2"));
			int _num2 = reader.GetInt32(reader.GetOrdinal("num2"));
			int _id3 = reader.GetInt32(reader.GetOrdinal("id3"));
			int _num3 = reader.GetInt32(reader.GetOrdinal("num3"));
			int _id4 = reader.GetInt32(reader.GetOrdinal("id4"));
			int _num4 = reader.GetInt32(reader.GetOrdinal("num4"));
			int _gets = reader.GetInt32(reader.GetOrdinal("gets"));
			
			// Only the first matching row is used; any further rows with the same id are not read.
			quest_info.quest_info_data _quest_info_data = new quest_info.quest_info_data(_id,_sort_id,_task_name,_task_obj,_task_icon,_pre_task,_follow_task,_task_type,_open_level,_open_time,_close_time,_obj_type,_done_num,_obj_length,_obj_num,_need_count,_goto_ui,_id1,_num1,_id2,_num2,_id3,_num3,_id4,_num4,_gets);
			// Only reached on a cache miss from GetDataById, and the key is the id read back,
			// which equals idParm under the "=" filter.
			dataMap.Add(_id, _quest_info_data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		public static quest_info.quest_info_data GetDataById(int id)
		{
			// Because && short-circuits, AddData runs only when the id is not cached. For example,
			// GetDataById(7) queries once, and a second GetDataById(7) returns the same object
			// from dataMap.
			if(!dataMap.ContainsKey(id)&&!AddData(id))
			{
				return null;
			}
			// When AddData returned true the entry now exists, so this index does not miss.
			return dataMap[id];
		}
		/// <summary>
		/// Turns every remaining row into an object, returns them in reader order and caches those
		/// whose id is new.
		/// </summary>
		private static List<quest_info.quest_info_data>readData(SqliteDataReader reader)
		{
			List<quest_info.quest_info_data> _list = new List<quest_info.quest_info_data>();
			while(reader.Read())
			{
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _sort_id = reader.GetInt32(reader.GetOrdinal("sort_id"));
				int _task_name = reader.GetInt32(reader.GetOrdinal("task_name"));
				int _task_obj = reader.GetInt32(reader.GetOrdinal("task_obj"));
				string _task_icon = reader.GetString(reader.GetOrdinal("task_icon"));
				string _pre_task = reader.GetString(reader.GetOrdinal("pre_task"));
				string _follow_task = reader.GetString(reader.GetOrdinal("follow_task"));
				int _task_type = reader.GetInt32(reader.GetOrdinal("task_type"));
				int _open_level = reader.GetInt32(reader.GetOrdinal("open_level"));
				string _open_time = reader.GetString(reader.GetOrdinal("open_time"));
				string _close_time = reader.GetString(reader.GetOrdinal("close_time"));
				int _obj_type = reader.GetInt32(reader.GetOrdinal("obj_type"));
				int _done_num = reader.GetInt32(reader.GetOrdinal("done_num"));
				int _obj_length = reader.GetInt32(reader.GetOrdinal("obj_length"));
				int _obj_num = reader.GetInt32(reader.GetOrdinal("obj_num"));
				int _need_count = reader.GetInt32(reader.GetOrdinal("need_count"));
				int _goto_ui = reader.GetInt32(reader.GetOrdinal("goto_ui"));
				int _id1 = reader.GetInt32(reader.GetOrdinal("id1"));
				int _num1 = reader.GetInt32(reader.GetOrdinal("num1"));
				int _id2 = reader.GetInt32(reader.GetOrdinal("id2"));
				int _num2 = reader.GetInt32(reader.GetOrdinal("num2"));
				int _id3 = reader.GetInt32(reader.GetOrdinal("id3"));
				int _num3 = reader.GetInt32(reader.GetOrdinal("num3"));
				int _id4 = reader.GetInt32(reader.GetOrdinal("id4"));
				int _num4 = reader.GetInt32(reader.GetOrdinal("num4"));
				int _gets = reader.GetInt32(reader.GetOrdinal("gets"));
				quest_info.quest_info_data _quest_info_data = new quest_info.quest_info_data(_id,_sort_id,_task_name,_task_obj,_task_icon,_pre_task,_follow_task,_task_type,_open_level,_open_time,_close_time,_obj_type,_done_num,_obj_length,_obj_num,_need_count,_goto_ui,_id1,_num1,_id2,_num2,_id3,_num3,_id4,_num4,_gets);
				// Without this check, a row already in the cache would make Add throw. With it,
				// the earlier cached object stays in dataMap while the list receives the new one.
				if(!dataMap.ContainsKey(_id))
				{
				dataMap.Add(_id, _quest_info_data);
				}
				// Every row goes into the list, whether or not it was cached, so the list matches
				// the query result.
				_list.Add(_quest_info_data);
			}
			// Reached even when no row was read, giving an empty list rather than null.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return _list;
		}
		/// <summary>
		/// Selects every column; col, op and value are passed through to SelectWhere as the filter.
		/// </summary>
		public static List<quest_info.quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		/// <summary>
		/// Adds orderItem and orderOp, handed on to SelectWhere to order the result.
		/// </summary>
		public static List<quest_info.quest_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		/// <summary>
		/// Adds start and count, handed on to SelectWhere to limit the rows returned.
		/// </summary>
		public static List<quest_info.quest_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		/// <summary>
		/// Combines the filter, ordering and start/count arguments in one SelectWhere call.
		/// </summary>
		public static List<quest_info.quest_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp,int start,int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		/// <summary>
		/// Replaces the whole cache with the table's current contents.
		/// </summary>
		public static void LoadAllData()
		{
			// Clearing first keeps stale rows from surviving a reload.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _sort_id = reader.GetInt32(reader.GetOrdinal("sort_id"));
				int _task_name = reader.GetInt32(reader.GetOrdinal("task_name"));
				int _task_obj = reader.GetInt32(reader.GetOrdinal("task_obj"));
				string _task_icon = reader.GetString(reader.GetOrdinal("task_icon"));
				string _pre_task = reader.GetString(reader.GetOrdinal("pre_task"));
				string _follow_task = reader.GetString(reader.GetOrdinal("follow_task"));
				int _task_type = reader.GetInt32(reader.GetOrdinal("task_type"));
				int _open_level = reader.GetInt32(reader.GetOrdinal("open_level"));
				string _open_time = reader.GetString(reader.GetOrdinal("open_time"));
				string _close_time = reader.GetString(reader.GetOrdinal("close_time"));
				int _obj_type = reader.GetInt32(reader.GetOrdinal("obj_type"));
				int _done_num = reader.GetInt32(reader.GetOrdinal("done_num"));
				int _obj_length = reader.GetInt32(reader.GetOrdinal("obj_length"));
				int _obj_num = reader.GetInt32(reader.GetOrdinal("obj_num"));
				int _need_count = reader.GetInt32(reader.GetOrdinal("need_count"));
				int _goto_ui = reader.GetInt32(reader.GetOrdinal("goto_ui"));
				int _id1 = reader.GetInt32(reader.GetOrdinal("id1"));
				int _num1 = reader.GetInt32(reader.GetOrdinal("num1"));
				int _id2 = reader.GetInt32(reader.GetOrdinal("id2"));
				int _num2 = reader.GetInt32(reader.GetOrdinal("num2"));
				int _id3 = reader.GetInt32(reader.GetOrdinal("id3"));
				int _num3 = reader.GetInt32(reader.GetOrdinal("num3"));
				int _id4 = reader.GetInt32(reader.GetOrdinal("id4"));
				int _num4 = reader.GetInt32(reader.GetOrdinal("num4"));
				int _gets = reader.GetInt32(reader.GetOrdinal("gets"));
				quest_info.quest_info_data _quest_info_data = new quest_info.quest_info_data(_id,_sort_id,_task_name,_task_obj,_task_icon,_pre_task,_follow_task,_task_type,_open_level,_open_time,_close_time,_obj_type,_done_num,_obj_length,_obj_num,_need_count,_goto_ui,_id1,_num1,_id2,_num2,_id3,_num3,_id4,_num4,_gets);
				// Add is used with no ContainsKey check, so an id repeated in the table makes
				// Dictionary.Add throw.
				dataMap.Add(_id, _quest_info_data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		/// <summary>
		/// Only dataMap is emptied; later GetDataById calls reload rows one at a time from the
		/// table.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
	}
}
