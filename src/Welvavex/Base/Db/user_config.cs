/// <summary>
/// DBuser_config.cs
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
	/// Static cache over the "user_config" table, keyed by the "id" column. Its rows have an id
	/// plus two string columns, "user_id" and "token".
	/// </summary>
	public class user_config
	{
		/// <summary>
		/// Table name passed to every DataBaseMgr call in this class.
		/// </summary>
		private const string tableName = "user_config";
		/// <summary>
		/// Maps id to row object, shared by all callers. SaveData writes back the object stored
		/// here.
		/// </summary>
		public static Dictionary<int, user_config_data> dataMap = new Dictionary<int, user_config_data>();

		/// <summary>
		/// Counts rows in the table, including uncached ones.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName);
		}

		/// <summary>
		/// The condition arrays follow AddData's form: one column, one operator and one value at
		/// the same index.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().dynamicDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// Fetches one row by id and adds it to dataMap. If no row matches, it closes the reader and
		/// returns false. Dictionary.Add throws if the id is already
		/// cached, so callers must check the cache first.
		/// </summary>
		private static bool AddData(int idParm)
		{
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, new string[] {"id" }, new string[] {"=" }, new string[] {id });
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().dynamicDBA.Close();
				return false;
			}
			int _id = reader.GetInt32(reader.GetOrdinal("id"));
			string _user_id = reader.GetString(reader.GetOrdinal("user_id"));
			string _token = reader.GetString(reader.GetOrdinal("token"));
			user_config_data tempData = new user_config_data(_id, _user_id, _token);
			dataMap.Add(_id, tempData);
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return true;
		}

		/// <summary>
		/// Returns the cached object, or makes one database read through AddData. Returns null when
		/// the table has no such id, and that miss is not cached.
		/// </summary>
		public static user_config_data GetDataById(int id)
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
		/// A row that is already cached keeps its existing object, and the list gets that same object.
		/// Edits made to list items are therefore seen by SaveData.
		/// </summary>
		private static List<user_config_data> readData(SqliteDataReader reader)
		{
			List<user_config_data> list = new List<user_config_data>();
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				string user_id = reader.GetString(reader.GetOrdinal("user_id"));
				string token = reader.GetString(reader.GetOrdinal("token"));
				user_config_data tempData = new user_config_data(id, user_id, token);
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, tempData);
				}
				else
				{
					tempData = dataMap[id];
				}
				list.Add(tempData);
			}
			// The reader is closed only after every row has been read.
			DataBaseMgr.GetInstance().dynamicDBA.Close();
			return list;
		}

		/// <summary>
		/// Filtered query whose rows are merged into the cache by readData.
		/// </summary>
		public static List<user_config_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value);
			return readData(reader);
		}

		/// <summary>
		/// Passes orderItem and orderOp through to SelectWhere unchanged.
		/// </summary>
		public static List<user_config_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, orderItem, orderOp);
			return readData(reader);
		}

		/// <summary>
		/// Passes start and count through to SelectWhere unchanged.
		/// </summary>
		public static List<user_config_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, start, count);
			return readData(reader);
		}

		public static List<user_config_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.SelectWhere(tableName, new string[] {"*" }, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}

		/// <summary>
		/// Clears the cache first because Add throws on an id that is already a key. Objects handed
		/// out earlier stop being the ones SaveData writes.
		/// </summary>
		public static void LoadAllData()
		{
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().dynamicDBA.ReadFullTable(tableName);
			while (reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				string user_id = reader.GetString(reader.GetOrdinal("user_id"));
				string token = reader.GetString(reader.GetOrdinal("token"));
				user_config_data tempData = new user_config_data(id, user_id, token);
				dataMap.Add(id, tempData);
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

		public static user_config_data InsertData(int idParm)
		{
			// A cached id causes no insert. A new row gets only its id, and if AddData cannot read
			// it back, the final index throws KeyNotFoundException.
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
		/// An id that is not cached is loaded first, so a row that exists in the table is deleted too.
		/// </summary>
		public static void DeleteData(int idParm)
		{
			// The || short-circuits, so a cached id skips the database lookup. A missing id causes
			// no delete, only Close.
			if (dataMap.ContainsKey(idParm) || GetDataById(idParm) != null)
			{
				string id = Convert.ToString(idParm);
				DataBaseMgr.GetInstance().dynamicDBA.Delete(tableName, new string[] {"id" }, new string[] {id });
				dataMap.Remove(idParm);
			}
			DataBaseMgr.GetInstance().dynamicDBA.Close();
		}

		public static void SaveData(int id)
		{
			// For an id that is neither cached nor in the table, data is null and reading data.id
			// throws NullReferenceException.
			user_config_data data = GetDataById(id);
			string key = Convert.ToString(id);
			string _id = Convert.ToString(data.id);
			string _user_id = Convert.ToString(data.user_id);
			string _token = Convert.ToString(data.token);
			// For SaveData(2), id, user_id and token are set from the cached object where id is
			// "2". Changing data.id moves the row while dataMap keeps the old key.
			DataBaseMgr.GetInstance().dynamicDBA.UpdateInto(tableName, new string[] {"id", "user_id", "token" }, new string[] {_id, _user_id, _token }, "id", key);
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
		/// Every key is already cached, so GetDataById adds nothing and dataMap is not changed
		/// during the foreach.
		/// </summary>
		public static void SaveAllData()
		{
			foreach(KeyValuePair<int, user_config_data> item in dataMap)
			{
				SaveData(item.Key);
			}
		}

		/// <summary>
		/// One row of the table. The field names match the column names read and written in this
		/// class.
		/// </summary>
		public class user_config_data
		{
			public int id;
			public string user_id;
			public string token;
			/// <summary>
			/// Leaves id at 0 and both strings null.
			/// </summary>
			public user_config_data()
			{
			}

			/// <summary>
			/// Assigns each argument to the field of the same name.
			/// </summary>
			public user_config_data(int id, string user_id, string token) 
			{
				this.id = id;
				this.user_id = user_id;
				this.token = token;
			}
		}
	}
}
