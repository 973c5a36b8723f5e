/// <summary>
/// DBbattle_report_list.cs
/// 备注:本文件虽是C#但请使用utf-8无BOM格式编码
/// </summary>

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	/// <summary>
	/// Static cache over the "battle_report_list" table, keyed by the "id" column. Every member is
	/// static, so callers share the objects in dataMap until UnLoadAllData or ClearData empties it.
	/// </summary>
	public class battle_report_list
	{
		/// <summary>
		/// Table name passed to every DataBaseMgr call in this class.
		/// </summary>
		private const string tableName = "battle_report_list";
		/// <summary>
		/// Maps id to row object. Lookups, queries and loads add to it, and SaveData writes back
		/// the object stored here, so editing a returned object and then calling SaveData persists
		/// the change. It is public, so outside code can also add or remove entries directly.
		/// </summary>
		public static Dictionary<int, battle_report_list_data> dataMap = new Dictionary<int, battle_report_list_data>();

		/// <summary>
		/// Counts rows in the table itself, not in dataMap, so rows that are not yet cached are
		/// counted too.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
		}

		/// <summary>
		/// Takes the same condition arrays as GetDataByQuery. AddData shows their form: one column
		/// name, one operator and one value at the same index.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// Reads sixteen columns by name. GetInt32 and GetString throw on NULL, so every column
		/// must be set. An inserted row that holds only an id will fail here unless the schema
		/// gives defaults. The no-match path calls Close before returning.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);
			// The id goes to the database helper as a string, like every value in this class.
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, new string[] {"id" }, new string[] {"=" }, new string[] {id });
			// Only the first matching row is read.
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}
			int _id = reader.GetInt32(reader.GetOrdinal("id"));
			int _result = reader.GetInt32(reader.GetOrdinal("result"));
			string _player_id = reader.GetString(reader.GetOrdinal("player_id"));
			string _user_name = reader.GetString(reader.GetOrdinal("user_name"));
			string _self_status = reader.GetString(reader.GetOrdinal("self_status"));
			int _level = reader.GetInt32(reader.GetOrdinal("level"));
			int _quality = reader.GetInt32(reader.GetOrdinal("quality"));
			int _grade = reader.GetInt32(reader.GetOrdinal("grade"));
			int _show_card_id = reader.GetInt32(reader.GetOrdinal("show_card_id"));
			int _show_hero_id = reader.GetInt32(reader.GetOrdinal("show_hero_id"));
			int _show_army_id = reader.GetInt32(reader.GetOrdinal("show_army_id"));
			int _show_force = reader.GetInt32(reader.GetOrdinal("show_force"));
			int _battle_result = reader.GetInt32(reader.GetOrdinal("battle_result"));
			int _battle_time = reader.GetInt32(reader.GetOrdinal("battle_time"));
			int _battle_lost_type = reader.GetInt32(reader.GetOrdinal("battle_lost_type"));
			int _battle_lost = reader.GetInt32(reader.GetOrdinal("battle_lost"));
			battle_report_list_data tempData = new battle_report_list_data(_id, _result, _player_id, _user_name, _self_status, _level, _quality, _grade, _show_card_id, _show_hero_id, _show_army_id, _show_force, _battle_result, _battle_time, _battle_lost_type, _battle_lost);
			// Add throws ArgumentException if _id is already a key. GetDataById and InsertData
			// call this method only after checking the cache.
			dataMap.Add(_id, tempData);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}

		/// <summary>
		/// Returns the cached object when one is present. Otherwise it makes one database read
		/// through AddData and returns null when the table has no such id. Misses are not cached,
		/// so each call for a missing id queries the database again.
		/// </summary>
		public static battle_report_list_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id))
			{
				if (!AddData(id))
				{
					return null;
				}
			}
			return dataMap[id];
		}

		/// <summary>
		/// Cached objects win over freshly read rows. The returned list holds the same objects
		/// as dataMap, which are the ones written by SaveData.
		/// </summary>
		private static List<battle_report_list_data> readData(SqliteDataReader reader)
		{
			List<battle_report_list_data> list = new List<battle_report_list_data>();
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int result = reader.GetInt32(reader.GetOrdinal("result"));
				string player_id = reader.GetString(reader.GetOrdinal("player_id"));
				string user_name = reader.GetString(reader.GetOrdinal("user_name"));
				string self_status = reader.GetString(reader.GetOrdinal("self_status"));
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int quality = reader.GetInt32(reader.GetOrdinal("quality"));
				int grade = reader.GetInt32(reader.GetOrdinal("grade"));
				int show_card_id = reader.GetInt32(reader.GetOrdinal("show_card_id"));
				int show_hero_id = reader.GetInt32(reader.GetOrdinal("show_hero_id"));
				int show_army_id = reader.GetInt32(reader.GetOrdinal("show_army_id"));
				int show_force = reader.GetInt32(reader.GetOrdinal("show_force"));
				int battle_result = reader.GetInt32(reader.GetOrdinal("battle_result"));
				int battle_time = reader.GetInt32(reader.GetOrdinal("battle_time"));
				int battle_lost_type = reader.GetInt32(reader.GetOrdinal("battle_lost_type"));
				int battle_lost = reader.GetInt32(reader.GetOrdinal("battle_lost"));
				battle_report_list_data tempData = new battle_report_list_data(id, result, player_id, user_name, self_status, level, quality, grade, show_card_id, show_hero_id, show_army_id, show_force, battle_result, battle_time, battle_lost_type, battle_lost);
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, tempData);
				}
				list.Add(dataMap[id]);
			}
			// The reader is closed only after every row has been read.
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return list;
		}

		/// <summary>
		/// Runs a filtered query; readData merges the rows into dataMap. The list follows the order
		/// in which the reader returns rows.
		/// </summary>
		public static List<battle_report_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value);
			return readData(reader);
		}

		/// <summary>
		/// Passes orderItem and orderOp through to SelectWhere unchanged, along with the filter
		/// arrays.
		/// </summary>
		public static List<battle_report_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, orderItem, orderOp);
			return readData(reader);
		}

		/// <summary>
		/// Passes start and count through to SelectWhere unchanged.
		/// </summary>
		public static List<battle_report_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Combines ordering and start/count in one query. Results go through the same readData
		/// merge as the other overloads.
		/// </summary>
		public static List<battle_report_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Replaces the cache with the full table. Clearing first is required because the loop uses
		/// Add, which would throw for any id already cached. Objects handed out before this call
		/// are no longer the ones SaveData writes.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int result = reader.GetInt32(reader.GetOrdinal("result"));
				string player_id = reader.GetString(reader.GetOrdinal("player_id"));
				string user_name = reader.GetString(reader.GetOrdinal("user_name"));
				string self_status = reader.GetString(reader.GetOrdinal("self_status"));
				int level = reader.GetInt32(reader.GetOrdinal("level"));
				int quality = reader.GetInt32(reader.GetOrdinal("quality"));
				int grade = reader.GetInt32(reader.GetOrdinal("grade"));
				int show_card_id = reader.GetInt32(reader.GetOrdinal("show_card_id"));
				int show_hero_id = reader.GetInt32(reader.GetOrdinal("show_hero_id"));
				int show_army_id = reader.GetInt32(reader.GetOrdinal("show_army_id"));
				int show_force = reader.GetInt32(reader.GetOrdinal("show_force"));
				int battle_result = reader.GetInt32(reader.GetOrdinal("battle_result"));
				int battle_time = reader.GetInt32(reader.GetOrdinal("battle_time"));
				int battle_lost_type = reader.GetInt32(reader.GetOrdinal("battle_lost_type"));
				int battle_lost = reader.GetInt32(reader.GetOrdinal("battle_lost"));
				battle_report_list_data tempData = new battle_report_list_data(id, result, player_id, user_name, self_status, level, quality, grade, show_card_id, show_hero_id, show_army_id, show_force, battle_result, battle_time, battle_lost_type, battle_lost);
				dataMap.Add(id, tempData);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Empties only the cache. Rows in the table stay.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}

		/// <summary>
		/// If the id is already cached, nothing is written and the cached object is returned.
		/// Otherwise a row holding only the id is inserted and read back through AddData. If that
		/// read finds no row, dataMap has no entry and the final index throws KeyNotFoundException.
		/// </summary>
		public static battle_report_list_data InsertData(int idParm)
		{
			if (!dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[] {"id" }, new string[] {id });
				AddData(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap[idParm];
		}

		/// <summary>
		/// Removes the row from the table and from the cache only when the id is cached. An id that
		/// exists only in the table is left there. Close runs on both paths.
		/// </summary>
		public static void DeleteData(int idParm)
		{
			if (dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[] {"id" }, new string[] {id });
				dataMap.Remove(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Writes every field of the cached object back to the row whose id equals the argument.
		/// For SaveData(7), GetDataById(7) supplies the object, and the update sets all sixteen
		/// columns where id is "7". If the id is neither cached nor in the table, data is null and
		/// reading data.id throws NullReferenceException.
		/// </summary>
		public static void SaveData(int id)
		{
			battle_report_list_data data = GetDataById(id);
			string key = Convert.ToString(id);
			// The id column is also written from data.id. Changing that field moves the row to a
			// new id while dataMap keeps the object under the old key.
			string _id = Convert.ToString(data.id);
			string _result = Convert.ToString(data.result);
			string _player_id = Convert.ToString(data.player_id);
			string _user_name = Convert.ToString(data.user_name);
			string _self_status = Convert.ToString(data.self_status);
			string _level = Convert.ToString(data.level);
			string _quality = Convert.ToString(data.quality);
			string _grade = Convert.ToString(data.grade);
			string _show_card_id = Convert.ToString(data.show_card_id);
			string _show_hero_id = Convert.ToString(data.show_hero_id);
			string _show_army_id = Convert.ToString(data.show_army_id);
			string _show_force = Convert.ToString(data.show_force);
			string _battle_result = Convert.ToString(data.battle_result);
			string _battle_time = Convert.ToString(data.battle_time);
			string _battle_lost_type = Convert.ToString(data.battle_lost_type);
			string _battle_lost = Convert.ToString(data.battle_lost);
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[] {"id", "result", "player_id", "user_name", "self_status", "level", "quality", "grade", "show_card_id", "show_hero_id", "show_army_id", "show_force", "battle_result", "battle_time", "battle_lost_type", "battle_lost" }, new string[] {_id, _result, _player_id, _user_name, _self_status, _level, _quality, _grade, _show_card_id, _show_hero_id, _show_army_id, _show_force, _battle_result, _battle_time, _battle_lost_type, _battle_lost }, "id", key);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Deletes every row in the table, then empties the cache.
		/// </summary>
		public static void ClearData()
		{
			DataBaseMgr.GetInstance().dynamicDBA.DeleteContents(tableName);
			dataMap.Clear();
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Calls SaveData for each key. Every key is already in dataMap, so GetDataById finds it
		/// without calling AddData. The dictionary therefore is not modified during the foreach,
		/// which would throw InvalidOperationException.
		/// </summary>
		public static void SaveAllData()
		{
			foreach(KeyValuePair<int, battle_report_list_data> item in dataMap)
			{
				SaveData(item.Key);
			}
		}

		/// <summary>
		/// One row of the table. The field names match the column names read in AddData, readData
		/// and LoadAllData and written in SaveData.
		/// </summary>
		public class battle_report_list_data
		{
			public int id;
			public int result;
			public string player_id;
			public string user_name;
			public string self_status;
			public int level;
			public int quality;
			public int grade;
			public int show_card_id;
			public int show_hero_id;
			public int show_army_id;
			public int show_force;
			public int battle_result;
			public int battle_time;
			public int battle_lost_type;
			public int battle_lost;
			/// <summary>
			/// Leaves the int fields at 0 and the string fields null.
			/// </summary>
			public battle_report_list_data()
			{
			}

			/// <summary>
			/// Assigns each argument to the field of the same name. The parameter order matches the
			/// column order used by the readers.
			/// </summary>
			public battle_report_list_data(int id, int result, string player_id, string user_name, string self_status, int level, int quality, int grade, int show_card_id, int show_hero_id, int show_army_id, int show_force, int battle_result, int battle_time, int battle_lost_type, int battle_lost) 
			{
				this.id = id;
				this.result = result;
				this.player_id = player_id;
				this.user_name = user_name;
				this.self_status = self_status;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.show_card_id = show_card_id;
				this.show_hero_id = show_hero_id;
				this.show_army_id = show_army_id;
				this.show_force = show_force;
				this.battle_result = battle_result;
				this.battle_time = battle_time;
				this.battle_lost_type = battle_lost_type;
				this.battle_lost = battle_lost;
			}
		}
	}
}
