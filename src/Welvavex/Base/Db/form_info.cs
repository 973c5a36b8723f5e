/*
 * Reads rows of the form_info SQLite table into form_info_data objects and caches them in the
 * static dataMap by id. GetDataById serves from the cache and, on a miss, runs a one-row query
 * through AddData. The GetDataByQuery overloads pull row sets through readData, which adds only
 * ids not yet cached. LoadAllData empties the cache and refills it from the whole table, and each
 * path calls Close on staticDBA after copying rows out.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace Welvavex.Base.Db
{
	public class form_info
	{
		private const string tableName = "form_info";
		/// <summary>
		/// Shared by all callers; GetDataById returns the stored instance itself, so a field a
		/// caller changes is what later lookups see, until UnLoadAllData or LoadAllData clears the
		/// map.
		/// </summary>
		public static Dictionary<int,form_info_data> dataMap = new Dictionary<int, form_info_data>();
		public class form_info_data
		{
			public int id;
			public int form_id;
			public int team_id;
			public int role_type;
			public int team_shape;
			public int member_number;
			public float pos_x;
			public float pos_y;
			public float pos_z;
 

			public form_info_data()
			{
			}


			public form_info_data(int id, int form_id, int team_id, int role_type, int team_shape, int member_number, float pos_x, float pos_y, float pos_z)
			{
				this.id = id;
				this.form_id = form_id;
				this.team_id = team_id;
				this.role_type = role_type;
				this.team_shape = team_shape;
				this.member_number = member_number;
				this.pos_x = pos_x;
				this.pos_y = pos_y;
				this.pos_z = pos_z;
 
			}


 
		}

 
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}

		/// <summary>
		/// col, op and value are parallel arrays, one condition per index, passed unchanged to
		/// GetRowCount.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}

		private static bool AddData(int idParm)
		{
			// The id goes in as text, e.g. 12 becomes "12", paired with column "id" and operator
			// "=" below.
			string where_ = System.Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{where_});
			
			// A miss closes the reader and returns false.
			if(reader.Read() == false)
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}

			// Only the first row is read, and every value is fetched by column name, so these
			// names must match the table's columns.
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
			int team_id = reader.GetInt32(reader.GetOrdinal("team_id"));
			int role_type = reader.GetInt32(reader.GetOrdinal("role_type"));
			int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
			int member_number = reader.GetInt32(reader.GetOrdinal("member_number"));
			float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
			float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
			float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));

			form_info_data _form_infoData = new form_info_data(id, form_id, team_id, role_type, team_shape, member_number, pos_x, pos_y, pos_z);
			// GetDataById calls this only after ContainsKey was false, which keeps Add from
			// meeting a duplicate key.
			dataMap.Add(id, _form_infoData);

			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		public static form_info_data GetDataById(int id)
		{
			// Example: the first GetDataById(3) queries and caches the row, and a second call
			// returns that same object with no query. An id with no row gives null and caches
			// nothing, so each later call queries again.
			if (dataMap.ContainsKey(id) == false)
			{
				if (AddData(id) == false)
				{
					return null;
				}
			}

			return dataMap[id];
		}

		private static List<form_info_data> readData(SqliteDataReader reader)
		{
			List<form_info_data> ret = new List<form_info_data>();

			while (reader.Read())
			{
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
			int team_id = reader.GetInt32(reader.GetOrdinal("team_id"));
			int role_type = reader.GetInt32(reader.GetOrdinal("role_type"));
			int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
			int member_number = reader.GetInt32(reader.GetOrdinal("member_number"));
			float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
			float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
			float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));

				form_info_data _form_infoData = new form_info_data(id, form_id, team_id, role_type, team_shape, member_number, pos_x, pos_y, pos_z);

				// An id already cached keeps its stored object, but the list gets the newly built
				// one, so for that id the list item and dataMap's item are separate instances.
				if (dataMap.ContainsKey(id) == false)
				{
					dataMap.Add(id, _form_infoData);
				}
				ret.Add(_form_infoData);
			}

			DataBaseMgr.GetInstance().staticDBA.Close();
			return ret;
		}

		/// <summary>
		/// Each overload only picks the SelectWhere variant; orderItem, orderOp, start and count
		/// are forwarded unchanged, and readData reads and closes.
		/// </summary>
		public static List<form_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);

			return readData(reader);
		}

		public static List<form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);

			return readData(reader);
		}

		public static List<form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);

			return readData(reader);
		}

		public static List<form_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);

			return readData(reader);
		}

		public static void LoadAllData()
		{
			// Clearing first means Add below never meets an id left by earlier lookups; ids within
			// the table must still be unique, as Dictionary.Add throws on a repeated key.
			UnLoadAllData();

			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			
			while (reader.Read())
			{
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
			int team_id = reader.GetInt32(reader.GetOrdinal("team_id"));
			int role_type = reader.GetInt32(reader.GetOrdinal("role_type"));
			int team_shape = reader.GetInt32(reader.GetOrdinal("team_shape"));
			int member_number = reader.GetInt32(reader.GetOrdinal("member_number"));
			float pos_x = reader.GetFloat(reader.GetOrdinal("pos_x"));
			float pos_y = reader.GetFloat(reader.GetOrdinal("pos_y"));
			float pos_z = reader.GetFloat(reader.GetOrdinal("pos_z"));

				form_info_data _form_infoData = new form_info_data(id, form_id, team_id, role_type, team_shape, member_number, pos_x, pos_y, pos_z);
				dataMap.Add(id, _form_infoData);
			}

			DataBaseMgr.GetInstance().staticDBA.Close();
		}
			 
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
	};
}
