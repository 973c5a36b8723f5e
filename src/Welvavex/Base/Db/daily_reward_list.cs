/*
 * Keeps an in-memory cache of daily_reward_list rows, keyed by id, in front of the shared
 * dynamicDBA connection from DataBaseMgr. Reads fill the cache one row at a time (GetDataById
 * through AddData), all at once (LoadAllData), or as a side effect of filtered queries
 * (GetDataByQuery through readData). Writes change the table and the cache together: InsertData
 * adds an id-only row and reads it back, DeleteData and ClearData remove from both, and SaveData
 * and SaveAllData copy cached objects back with an update keyed on id. Apart from GetDataCount,
 * each method that queries or changes the table calls dynamicDBA.Close() when it is done.
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using System;

namespace Welvavex.Base.Db
{    
	public class daily_reward_list
	{
		/// <summary>
		/// All members are static, so instances of this class carry no state.
		/// </summary>
		public daily_reward_list (){}
		private const string tableName = "daily_reward_list";
		/// <summary>
		/// Shared cache from id to row object. GetDataById hands out these same references, so
		/// editing a returned object changes what SaveData later writes.
		/// </summary>
		public static Dictionary<int , daily_reward_list_data> dataMap = new Dictionary<int , daily_reward_list_data>();

		public static int GetDataCount()
		{
			// Counts rows in the table itself, not entries in dataMap, and does not call Close
			// afterward.
			return DataBaseMgr.GetInstance ().dynamicDBA.GetRowCount (tableName);
		}

		/// <summary>
		/// col, op and value are parallel arrays with one condition per index, in the same form
		/// AddData passes to SelectWhere: {"id"}, {"="}, {"7"} matches rows whose id is 7.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// Fetches the row whose id equals idParm, caches it and returns true, or returns false
		/// when no row matches. Callers must check the cache first, because dataMap.Add throws if
		/// idParm is already a key.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// The id goes into the query as text, so 42 becomes "42".
			string idStr  = Convert.ToString(idParm);		
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{ "id" },new string[]{ "=" }, new string[]{ idStr } );
			// On a miss this calls Close() before returning.
			if (! reader.Read ()) {
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}

			// Columns are looked up by name, so their order in the table does not matter, but each
			// name must exist and each integer column must hold a value GetInt32 can read.
			int _id = reader.GetInt32 (reader.GetOrdinal ("id"));
			int _task_name = reader.GetInt32 (reader.GetOrdinal ("task_name"));
			int _task_obj = reader.GetInt32 (reader.GetOrdinal ("task_obj"));
			int _task_icon = reader.GetInt32 (reader.GetOrdinal ("task_icon"));
			int _follow_task = reader.GetInt32 (reader.GetOrdinal ("follow_task"));
			int _task_type = reader.GetInt32 (reader.GetOrdinal ("task_type"));
			int _open_level = reader.GetInt32 (reader.GetOrdinal ("open_level"));
			// open_time and close_time are the only text columns, and they are kept exactly as
			// read.
			string _open_time = reader.GetString (reader.GetOrdinal ("open_time"));
			string _close_time = reader.GetString (reader.GetOrdinal ("close_time"));
			int _obj_type = reader.GetInt32 (reader.GetOrdinal ("obj_type"));
			int _done_num = reader.GetInt32 (reader.GetOrdinal ("done_num"));
			int _obj_num = reader.GetInt32 (reader.GetOrdinal ("obj_num"));
			int _goto_ui = reader.GetInt32 (reader.GetOrdinal ("goto_ui"));
			int _id1 = reader.GetInt32 (reader.GetOrdinal ("id1"));
			int _type1 = reader.GetInt32 (reader.GetOrdinal ("type1"));
			int _num1 = reader.GetInt32 (reader.GetOrdinal ("num1"));
			int _id2 = reader.GetInt32 (reader.GetOrdinal ("id2"));
			int _type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
			int _num2 = reader.GetInt32 (reader.GetOrdinal ("num2"));
			int _id3 = reader.GetInt32 (reader.GetOrdinal ("id3"));
			int _type3 = reader.GetInt32 (reader.GetOrdinal ("type3"));
			int _num3 = reader.GetInt32 (reader.GetOrdinal ("num3"));
			int _id4 = reader.GetInt32 (reader.GetOrdinal ("id4"));
			int _type4 = reader.GetInt32 (reader.GetOrdinal ("type4"));
			int _num4 = reader.GetInt32 (reader.GetOrdinal ("num4"));
			int _gets = reader.GetInt32 (reader.GetOrdinal ("gets"));
			 
			// Arguments follow the constructor's positional order. Swapping two ints here would
			// still compile but would store values in the wrong fields.
			daily_reward_list_data temp = new daily_reward_list_data (
                                               _id,
                                               _task_name,
                                               _task_obj,
                                               _task_icon,
                                               _follow_task,
                                               _task_type,
                                               _open_level,
                                               _open_time,
                                               _close_time,
                                               _obj_type,
                                               _done_num,
                                               _obj_num,
                                               _goto_ui,
                                               _id1,
                                               _type1,
                                               _num1,
                                               _id2,
                                               _type2,
                                               _num2,
                                               _id3,
                                               _type3,
                                               _num3,
                                               _id4,
                                               _type4,
                                               _num4,
                                               _gets                                                               );
						
			// Only the first matching row is read, so any further rows with the same id are
			// ignored.
			dataMap.Add (_id, temp);

			// Close comes only after every column is read, because the values are taken from the
			// open reader.
			DataBaseMgr.GetInstance().dynamicDBA.Close();

			return true;
		}

		/// <summary>
		/// 读取成功则返回daily_reward_list_data(引用) 失败则返回null
		/// </summary>
		public static daily_reward_list_data GetDataById(int id)
		{
			 // AddData runs only on a cache miss, so a cached id never touches the database. An id
			 // with no row is not cached, so each later call for it queries the table again.
			 if( (!dataMap.ContainsKey (id)) && (! AddData (id)))
				{
					return null;
				}

			 return dataMap[id];
		}

		/// <summary>
		/// Turns every remaining row of reader into an object, caches ids that are not yet cached,
		/// and returns all of the objects in reader order. It calls Close once the rows run out,
		/// and an empty result gives an empty list.
		/// </summary>
		private static List<daily_reward_list_data> readData(SqliteDataReader reader)
		{
			 List<daily_reward_list_data> retList = new List<daily_reward_list_data >();

			while (reader.Read ()) {
				int _id = reader.GetInt32 (reader.GetOrdinal ("id"));
				int _task_name = reader.GetInt32 (reader.GetOrdinal ("task_name"));
				int _task_obj = reader.GetInt32 (reader.GetOrdinal ("task_obj"));
				int _task_icon = reader.GetInt32 (reader.GetOrdinal ("task_icon"));
				int _follow_task = reader.GetInt32 (reader.GetOrdinal ("follow_task"));
				int _task_type = reader.GetInt32 (reader.GetOrdinal ("task_type"));
				int _open_level = reader.GetInt32 (reader.GetOrdinal ("open_level"));
				string _open_time = reader.GetString (reader.GetOrdinal ("open_time"));
				string _close_time = reader.GetString (reader.GetOrdinal ("close_time"));
				int _obj_type = reader.GetInt32 (reader.GetOrdinal ("obj_type"));
				int _done_num = reader.GetInt32 (reader.GetOrdinal ("done_num"));
				int _obj_num = reader.GetInt32 (reader.GetOrdinal ("obj_num"));
				int _goto_ui = reader.GetInt32 (reader.GetOrdinal ("goto_ui"));
				int _id1 = reader.GetInt32 (reader.GetOrdinal ("id1"));
				int _type1 = reader.GetInt32 (reader.GetOrdinal ("type1"));
				int _num1 = reader.GetInt32 (reader.GetOrdinal ("num1"));
				int _id2 = reader.GetInt32 (reader.GetOrdinal ("id2"));
				int _type2 = reader.GetInt32 (reader.GetOrdinal ("type2"));
				int _num2 = reader.GetInt32 (reader.GetOrdinal ("num2"));
				int _id3 = reader.GetInt32 (reader.GetOrdinal ("id3"));
				int _type3 = reader.GetInt32 (reader.GetOrdinal ("type3"));
				int _num3 = reader.GetInt32 (reader.GetOrdinal ("num3"));
				int _id4 = reader.GetInt32 (reader.GetOrdinal ("id4"));
				int _type4 = reader.GetInt32 (reader.GetOrdinal ("type4"));
				int _num4 = reader.GetInt32 (reader.GetOrdinal ("num4"));
				int _gets = reader.GetInt32 (reader.GetOrdinal ("gets"));
				 
				  daily_reward_list_data temp = new daily_reward_list_data (
                                                    _id,
                                                    _task_name,
                                                    _task_obj,
                                                    _task_icon,
                                                    _follow_task,
                                                    _task_type,
                                                    _open_level,
                                                    _open_time,
                                                    _close_time,
                                                    _obj_type,
                                                    _done_num,
                                                    _obj_num,
                                                    _goto_ui,
                                                    _id1,
                                                    _type1,
                                                    _num1,
                                                    _id2,
                                                    _type2,
                                                    _num2,
                                                    _id3,
                                                    _type3,
                                                    _num3,
                                                    _id4,
                                                    _type4,
                                                    _num4,
                                                    _gets                                                                    );

				// An id that is already cached keeps its older object in dataMap. The check also
				// stops duplicate ids within one result from making Add throw.
				if (!dataMap.ContainsKey (_id)) {
					dataMap.Add (_id, temp);
				}
				// The list gets the new object even when dataMap already holds one for the same
				// id. For such ids the list entry and the cached entry are separate objects, and
				// edits made through the list are not what SaveData writes.
				retList.Add (temp);
			}

			DataBaseMgr.GetInstance ().dynamicDBA.Close ();
			return retList;
		}

		/// <summary>
		/// Selects all columns, passing the parallel condition arrays straight to SelectWhere.
		/// </summary>
		public static List<daily_reward_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col,op, value);
			return readData (reader);
		}
			
		/// <summary>
		/// Adds ordering: orderItem and orderOp are passed through to SelectWhere along with the
		/// conditions.
		/// </summary>
		public static List<daily_reward_list_data> GetDataByQuery(string[] col, string[] op, string[] value , string[] orderItem , string[] orderOp )
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData (reader);
		}

		/// <summary>
		/// Adds a start and count window, passed through to SelectWhere unchanged.
		/// </summary>
		public static List<daily_reward_list_data> GetDataByQuery(string[] col, string[] op, string[] value , int start , int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData (reader);
		}

		/// <summary>
		/// Combines ordering and the start and count window in a single SelectWhere call.
		/// </summary>
		public static List<daily_reward_list_data> GetDataByQuery(string[] col, string[] op, string[] value , string[] orderItem , string[] orderOp , int start , int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance ().dynamicDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData (reader);
		}


		/// <summary>
		/// Replaces the cache with the whole table. Clearing first drops objects for rows that no
		/// longer exist and lets dataMap.Add run without meeting old keys. References handed out
		/// earlier stay usable, but they are no longer the cached objects.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData (); 
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			 
			while(reader.Read())
			{
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _task_name = reader.GetInt32(reader.GetOrdinal("task_name"));
				int _task_obj = reader.GetInt32(reader.GetOrdinal("task_obj"));
				int _task_icon = reader.GetInt32(reader.GetOrdinal("task_icon"));
				int _follow_task = reader.GetInt32(reader.GetOrdinal("follow_task"));
				int _task_type = reader.GetInt32(reader.GetOrdinal("task_type"));
				int _open_level = reader.GetInt32(reader.GetOrdinal("open_level"));
				string _open_time = reader.GetString(reader.GetOrdinal("open_time"));
				string _close_time = reader.GetString(reader.GetOrdinal("close_time"));
				int _obj_type = reader.GetInt32(reader.GetOrdinal("obj_type"));
				int _done_num = reader.GetInt32(reader.GetOrdinal("done_num"));
				int _obj_num = reader.GetInt32(reader.GetOrdinal("obj_num"));
				int _goto_ui = reader.GetInt32(reader.GetOrdinal("goto_ui"));
				int _id1 = reader.GetInt32(reader.GetOrdinal("id1"));
				int _type1 = reader.GetInt32(reader.GetOrdinal("type1"));
				int _num1 = reader.GetInt32(reader.GetOrdinal("num1"));
				int _id2 = reader.GetInt32(reader.GetOrdinal("id2"));
				int _type2 = reader.GetInt32(reader.GetOrdinal("type2"));
				int _num2 = reader.GetInt32(reader.GetOrdinal("num2"));
				int _id3 = reader.GetInt32(reader.GetOrdinal("id3"));
				int _type3 = reader.GetInt32(reader.GetOrdinal("type3"));
				int _num3 = reader.GetInt32(reader.GetOrdinal("num3"));
				int _id4 = reader.GetInt32(reader.GetOrdinal("id4"));
				int _type4 = reader.GetInt32(reader.GetOrdinal("type4"));
				int _num4 = reader.GetInt32(reader.GetOrdinal("num4"));
				int _gets = reader.GetInt32(reader.GetOrdinal("gets"));
								 
				daily_reward_list_data temp = new daily_reward_list_data (
                                              _id,
                                              _task_name,
                                              _task_obj,
                                              _task_icon,
                                              _follow_task,
                                              _task_type,
                                              _open_level,
                                              _open_time,
                                              _close_time,
                                              _obj_type,
                                              _done_num,
                                              _obj_num,
                                              _goto_ui,
                                              _id1,
                                              _type1,
                                              _num1,
                                              _id2,
                                              _type2,
                                              _num2,
                                              _id3,
                                              _type3,
                                              _num3,
                                              _id4,
                                              _type4,
                                              _num4,
                                              _gets                                              );
								
				// This is a plain Add, so two rows sharing an id make it throw ArgumentException.
				dataMap.Add(_id,temp);
			}

			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}  	
              
		/// <summary>
		/// Empties only the cache and leaves the table untouched. Later GetDataById calls reload
		/// rows one at a time.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}

		/// <summary>
		/// Makes sure idParm is cached and returns its object. On a miss it inserts a row holding
		/// only id and reads it back with AddData, so the object carries whatever values the table
		/// gives the other columns. On a hit it writes nothing and returns the cached object.
		/// </summary>
		public static daily_reward_list_data InsertData(int idParm)
		{
			if (! (dataMap.ContainsKey (idParm))) {
				string idStr = Convert.ToString(idParm);
				DataBaseMgr.GetInstance ().dynamicDBA.InsertIntoSpecific (tableName, new string[]{ "id" },new string[]{ idStr });
				// The result of AddData is not checked. If the read-back finds no row,
				// dataMap[idParm] below throws KeyNotFoundException.
				AddData (idParm);
			}
			// Close is called on both branches, including a cache hit where nothing was sent to
			// the table.
			DataBaseMgr.GetInstance().dynamicDBA.Close();

			return dataMap [idParm];
		}

		/// <summary>
		/// Deletes only ids present in dataMap. An id that exists in the table but was never loaded
		/// stays in the table.
		/// </summary>
		public static void DeleteData(int idParm)
		{
			if (dataMap.ContainsKey (idParm)) {
				string idStr = Convert.ToString(idParm);
				DataBaseMgr.GetInstance ().dynamicDBA.Delete (tableName, new string[]{"id"}, new string[]{idStr});
				dataMap.Remove (idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Writes every field of the cached object back to the row whose id equals id. GetDataById
		/// loads the row first if it is not cached. If no row exists, it returns null and the field
		/// reads below throw NullReferenceException.
		/// </summary>
		public static void SaveData(int id)
		{
             daily_reward_list_data data = GetDataById(id);
			// idString is the key for the row match, while idStr below comes from data.id and is
			// written into the id column. If data.id was changed in memory, the row's id changes
			// while dataMap keeps the old key.
			string idString = Convert.ToString (id);
			string idStr = Convert.ToString(data.id) ;
			string task_nameStr = Convert.ToString(data.task_name) ;
			string task_objStr = Convert.ToString(data.task_obj) ;
			string task_iconStr = Convert.ToString(data.task_icon) ;
			string follow_taskStr = Convert.ToString(data.follow_task) ;
			string task_typeStr = Convert.ToString(data.task_type) ;
			string open_levelStr = Convert.ToString(data.open_level) ;
			string open_timeStr = Convert.ToString(data.open_time) ;
			string close_timeStr = Convert.ToString(data.close_time) ;
			string obj_typeStr = Convert.ToString(data.obj_type) ;
			string done_numStr = Convert.ToString(data.done_num) ;
			string obj_numStr = Convert.ToString(data.obj_num) ;
			string goto_uiStr = Convert.ToString(data.goto_ui) ;
			string id1Str = Convert.ToString(data.id1) ;
			string type1Str = Convert.ToString(data.type1) ;
			string num1Str = Convert.ToString(data.num1) ;
			string id2Str = Convert.ToString(data.id2) ;
			string type2Str = Convert.ToString(data.type2) ;
			string num2Str = Convert.ToString(data.num2) ;
			string id3Str = Convert.ToString(data.id3) ;
			string type3Str = Convert.ToString(data.type3) ;
			string num3Str = Convert.ToString(data.num3) ;
			string id4Str = Convert.ToString(data.id4) ;
			string type4Str = Convert.ToString(data.type4) ;
			string num4Str = Convert.ToString(data.num4) ;
			string getsStr = Convert.ToString(data.gets) ;
 
			// Column names and values are paired by position across the two arrays, 26 entries
			// each, so both arrays must keep the same order.
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[]{"id", "task_name", "task_obj", "task_icon", "follow_task", "task_type", "open_level", "open_time", "close_time", "obj_type", "done_num", "obj_num", "goto_ui", "id1", "type1", "num1", "id2", "type2", "num2", "id3", "type3", "num3", "id4", "type4", "num4", "gets"},
																			new string[]{idStr, task_nameStr, task_objStr, task_iconStr, follow_taskStr, task_typeStr, open_levelStr, open_timeStr, close_timeStr, obj_typeStr, done_numStr, obj_numStr, goto_uiStr, id1Str, type1Str, num1Str, id2Str, type2Str, num2Str, id3Str, type3Str, num3Str, id4Str, type4Str, num4Str, getsStr}, "id", idString);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Empties the table and the cache together. Objects already handed out remain in memory
		/// but no longer match any row.
		/// </summary>
		public static void ClearData()
		{
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
			dataMap.Clear();
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Saves each cached object through SaveData. Each key is already cached, so GetDataById
		/// inside SaveData never adds to dataMap during the loop, which would break the foreach
		/// enumeration. Rows that were never loaded are not touched.
		/// </summary>
		public static void SaveAllData()
		{
			foreach (KeyValuePair<int, daily_reward_list_data> pair in dataMap) {
				SaveData (pair.Key);
			}
		}

		/// <summary>
		/// Holds one table row as public fields, one per column with the same name. open_time and
		/// close_time are strings, and every other field is an int.
		/// </summary>
		public class daily_reward_list_data
		{
			public int id;
			public int task_name;
			public int task_obj;
			public int task_icon;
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
			public int type1;
			public int num1;
			public int id2;
			public int type2;
			public int num2;
			public int id3;
			public int type3;
			public int num3;
			public int id4;
			public int type4;
			public int num4;
			public int gets;
 
			/// <summary>
			/// Leaves every int at 0 and both strings null.
			/// </summary>
			public daily_reward_list_data(){}
			/// <summary>
			/// Assigns each argument to the field with the same name. Every constructor call in
			/// this class relies on this parameter order.
			/// </summary>
			public daily_reward_list_data(int id, int task_name, int task_obj, int task_icon, int follow_task, int task_type, int open_level, string open_time, string close_time, int obj_type, int done_num, int obj_num, int goto_ui, int id1, int type1, int num1, int id2, int type2, int num2, int id3, int type3, int num3, int id4, int type4, int num4, int gets)
			{
				this.id = id;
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
				this.type1 = type1;
				this.num1 = num1;
				this.id2 = id2;
				this.type2 = type2;
				this.num2 = num2;
				this.id3 = id3;
				this.type3 = type3;
				this.num3 = num3;
				this.id4 = id4;
				this.type4 = type4;
				this.num4 = num4;
				this.gets = gets;
			}
		} 
	}
}
