/// <summary>
/// DBpve_stage_list.cs
/// 备注:本文件虽是C#但请使用utf-8无BOM格式编码
/// </summary>

using UnityEngine;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	/// <summary>
	/// Static cache over "pve_stage_list". Its dictionary key is stage_id, and every lookup,
	/// insert, delete and update filters on the "stage_id" column.
	/// </summary>
	public class pve_stage_list
	{
		/// <summary>
		/// Table name passed to every DataBaseMgr call in this class.
		/// </summary>
		private const string tableName = "pve_stage_list";
		/// <summary>
		/// Maps stage_id to row object. It is public and shared by all callers, and SaveData writes
		/// back whatever object is stored here.
		/// </summary>
		public static Dictionary<int, pve_stage_list_data> dataMap = new Dictionary<int, pve_stage_list_data>();

		/// <summary>
		/// Counts rows in the table, including rows that are not cached.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
		}

		/// <summary>
		/// The condition arrays follow the form AddData uses: one column, one operator and one
		/// value at the same index.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// Filters on the "stage_id" column and caches under the stage_id read from the row. It
		/// throws from Add if that stage_id is already cached.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);
			// Only the first row matching the stage_id is read.
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, new string[] {"stage_id" }, new string[] {"=" }, new string[] {id });
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}
			int _stage_id = reader.GetInt32(reader.GetOrdinal("stage_id"));
			int _map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
			int _difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
			int _star = reader.GetInt32(reader.GetOrdinal("star"));
			int _times = reader.GetInt32(reader.GetOrdinal("times"));
			int _end1 = reader.GetInt32(reader.GetOrdinal("end1"));
			int _end2 = reader.GetInt32(reader.GetOrdinal("end2"));
			int _end3 = reader.GetInt32(reader.GetOrdinal("end3"));
			int _reset = reader.GetInt32(reader.GetOrdinal("reset"));
			int _resetcost = reader.GetInt32(reader.GetOrdinal("resetcost"));
			pve_stage_list_data tempData = new pve_stage_list_data(_stage_id, _map_id, _difficulty, _star, _times, _end1, _end2, _end3, _reset, _resetcost);
			dataMap.Add(_stage_id, tempData);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}

		/// <summary>
		/// Returns the cached object, or makes one database read through AddData. Returns null when
		/// no row has this stage_id. Misses are not cached, so each call for a missing stage_id
		/// queries the database again.
		/// </summary>
		public static pve_stage_list_data GetDataById(int id)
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
		/// Adds to dataMap any stage_id it does not yet hold, and closes the reader after the last
		/// row.
		/// </summary>
		private static List<pve_stage_list_data> readData(SqliteDataReader reader)
		{
			List<pve_stage_list_data> list = new List<pve_stage_list_data>();
			while (reader.Read())
			{
				int stage_id = reader.GetInt32(reader.GetOrdinal("stage_id"));
				int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
				int difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
				int star = reader.GetInt32(reader.GetOrdinal("star"));
				int times = reader.GetInt32(reader.GetOrdinal("times"));
				int end1 = reader.GetInt32(reader.GetOrdinal("end1"));
				int end2 = reader.GetInt32(reader.GetOrdinal("end2"));
				int end3 = reader.GetInt32(reader.GetOrdinal("end3"));
				int reset = reader.GetInt32(reader.GetOrdinal("reset"));
				int resetcost = reader.GetInt32(reader.GetOrdinal("resetcost"));
				pve_stage_list_data tempData = new pve_stage_list_data(stage_id, map_id, difficulty, star, times, end1, end2, end3, reset, resetcost);
				if (!dataMap.ContainsKey(stage_id))
				{
					dataMap.Add(stage_id, tempData);
				}
				// The list gets the freshly read object. When the stage_id was already cached,
				// dataMap keeps its existing object, and the list item is a separate one that
				// SaveData does not write.
				list.Add(tempData);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return list;
		}

		/// <summary>
		/// Filtered query whose rows are merged into the cache by readData.
		/// </summary>
		public static List<pve_stage_list_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value);
			return readData(reader);
		}

		/// <summary>
		/// Passes orderItem and orderOp through to SelectWhere unchanged.
		/// </summary>
		public static List<pve_stage_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, orderItem, orderOp);
			return readData(reader);
		}

		/// <summary>
		/// Passes start and count through to SelectWhere unchanged.
		/// </summary>
		public static List<pve_stage_list_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Combines ordering and start/count. Results go through readData like the other overloads.
		/// </summary>
		public static List<pve_stage_list_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Clears the cache first because the loop uses Add, which throws on a stage_id that is
		/// already a key. Objects handed out earlier are no longer the ones SaveData writes.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			while (reader.Read())
			{
				int stage_id = reader.GetInt32(reader.GetOrdinal("stage_id"));
				int map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
				int difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
				int star = reader.GetInt32(reader.GetOrdinal("star"));
				int times = reader.GetInt32(reader.GetOrdinal("times"));
				int end1 = reader.GetInt32(reader.GetOrdinal("end1"));
				int end2 = reader.GetInt32(reader.GetOrdinal("end2"));
				int end3 = reader.GetInt32(reader.GetOrdinal("end3"));
				int reset = reader.GetInt32(reader.GetOrdinal("reset"));
				int resetcost = reader.GetInt32(reader.GetOrdinal("resetcost"));
				pve_stage_list_data tempData = new pve_stage_list_data(stage_id, map_id, difficulty, star, times, end1, end2, end3, reset, resetcost);
				dataMap.Add(stage_id, tempData);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// Empties only the cache. The table is unchanged.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}

		/// <summary>
		/// Only "stage_id" is written; the other columns take their defaults.
		/// </summary>
		public static pve_stage_list_data InsertData(int idParm)
		{
			// A cached stage_id causes no insert, and the cached object is returned. If AddData
			// cannot read the new row back, dataMap has no entry and the final index throws
			// KeyNotFoundException.
			if (!dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.InsertIntoSpecific(tableName, new string[] {"stage_id" }, new string[] {id });
				AddData(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return dataMap[idParm];
		}

		/// <summary>
		/// Deletes by the "stage_id" column, and the cache is checked and pruned by the argument as a
		/// stage_id.
		/// </summary>
		public static void DeleteData(int idParm)
		{
			// A stage_id that is only in the table and not cached is not deleted. Close runs on
			// both paths.
			if (dataMap.ContainsKey(idParm))
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[] {"stage_id" }, new string[] {id });
				dataMap.Remove(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		/// <summary>
		/// The SET list does not include "id". The row is found by the argument as a stage_id while
		/// its stage_id column is written from the cache.
		/// </summary>
		public static void SaveData(int id)
		{
			// GetDataById returns null for a stage_id that is neither cached nor in the table, and
			// the next field read then throws NullReferenceException.
			pve_stage_list_data data = GetDataById(id);
			string key = Convert.ToString(id);
			// For SaveData(3), all ten columns are set from the cached object where stage_id is
			// "3". Changing data.stage_id moves the row while dataMap keeps the old key.
			string _stage_id = Convert.ToString(data.stage_id);
			string _map_id = Convert.ToString(data.map_id);
			string _difficulty = Convert.ToString(data.difficulty);
			string _star = Convert.ToString(data.star);
			string _times = Convert.ToString(data.times);
			string _end1 = Convert.ToString(data.end1);
			string _end2 = Convert.ToString(data.end2);
			string _end3 = Convert.ToString(data.end3);
			string _reset = Convert.ToString(data.reset);
			string _resetcost = Convert.ToString(data.resetcost);
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[] {"stage_id", "map_id", "difficulty", "star", "times", "end1", "end2", "end3", "reset", "resetcost" }, new string[] {_stage_id, _map_id, _difficulty, _star, _times, _end1, _end2, _end3, _reset, _resetcost }, "stage_id", key);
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
		/// Every key is already cached, so GetDataById never calls AddData here. The foreach
		/// therefore does not modify dataMap while iterating it.
		/// </summary>
		public static void SaveAllData()
		{
			foreach(KeyValuePair<int, pve_stage_list_data> item in dataMap)
			{
				SaveData(item.Key);
			}
		}

		/// <summary>
		/// One row of the table. The field names match the column names read and written in this
		/// class.
		/// </summary>
		public class pve_stage_list_data
		{
			public int stage_id;
			public int map_id;
			public int difficulty;
			public int star;
			public int times;
			public int end1;
			public int end2;
			public int end3;
			public int reset;
			public int resetcost;
			/// <summary>
			/// Leaves every field at 0.
			/// </summary>
			public pve_stage_list_data()
			{
			}

			/// <summary>
			/// Assigns each argument to the field of the same name, in the column order used by the
			/// readers.
			/// </summary>
			public pve_stage_list_data(int stage_id, int map_id, int difficulty, int star, int times, int end1, int end2, int end3, int reset, int resetcost) 
			{
				this.stage_id = stage_id;
				this.map_id = map_id;
				this.difficulty = difficulty;
				this.star = star;
				this.times = times;
				this.end1 = end1;
				this.end2 = end2;
				this.end3 = end3;
				this.reset = reset;
				this.resetcost = resetcost;
			}
		}
	}
}
