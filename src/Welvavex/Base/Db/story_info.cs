/*
 * Gives cached access to the story_info table, turning each row into a story_info_data with one
 * string column, avatar, and six int columns. dataMap, keyed by id, holds the cached objects.
 * GetDataById loads single rows into it on demand, GetDataByQuery caches rows it sees for the
 * first time, and LoadAllData rebuilds it from the entire table. Each read path calls Close on the
 * shared staticDBA when done with its reader.
 */
using Welvavex.Base.Util;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;
namespace Welvavex.Base.Db
{
	public class story_info
	{
		/// <summary>
		/// Every staticDBA call below uses this table name.
		/// </summary>
		private const string tableName = "story_info";
		/// <summary>
		/// One story_info row, copied field by field from the reader with no conversion.
		/// </summary>
		public class story_info_data
		{
			public int id;
			public int session_id;
			public int session_type;
			public string avatar;
			public int name;
			public int avatar_position;
			public int info_describe;
			public story_info_data(){}
			/// <summary>
			/// Arguments bind by position, and six of the seven are int, so the read sites must
			/// keep this order; a swap still compiles.
			/// </summary>
			public story_info_data(int id,int session_id,int session_type,string avatar,int name,int avatar_position,int info_describe)
			{
				this.id = id;
				this.session_id = session_id;
				this.session_type = session_type;
				this.avatar = avatar;
				this.name = name;
				this.avatar_position = avatar_position;
				this.info_describe = info_describe;
			}
		}
		/// <summary>
		/// Shared, public cache keyed by id; UnLoadAllData clears it for all callers.
		/// </summary>
		public static Dictionary<int,story_info.story_info_data> dataMap = new Dictionary<int,story_info.story_info_data>();
		/// <summary>
		/// Counts rows in the table on each call; the cache is not consulted.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		/// <summary>
		/// Queries the row with a matching id and caches it. It returns false when the table has no
		/// such row; that early return makes the same Close call as
		/// success.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// The id travels as a decimal string, e.g. 12 becomes "12", since SelectWhere takes
			// string arrays.
			string id = System.Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			
			// Only the first matching row is read.
			int _id = reader.GetInt32(reader.GetOrdinal("id"));
			int _session_id = reader.GetInt32(reader.GetOrdinal("session_id"));
			int _session_type = reader.GetInt32(reader.GetOrdinal("session_type"));
			string _avatar = reader.GetString(reader.GetOrdinal("avatar"));
			int _name = reader.GetInt32(reader.GetOrdinal("name"));
			int _avatar_position = reader.GetInt32(reader.GetOrdinal("avatar_position"));
			int _info_describe = reader.GetInt32(reader.GetOrdinal("info_describe"));
			
			story_info.story_info_data _story_info_data = new story_info.story_info_data(_id,_session_id,_session_type,_avatar,_name,_avatar_position,_info_describe);
			// Runs only on a cache miss from GetDataById, and the key equals idParm under the "="
			// filter.
			dataMap.Add(_id, _story_info_data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		public static story_info.story_info_data GetDataById(int id)
		{
			// Short-circuit &&: the database is hit only for an uncached id, e.g. GetDataById(12)
			// queries once, then later calls return the same cached object.
			if(!dataMap.ContainsKey(id)&&!AddData(id))
			{
				return null;
			}
			return dataMap[id];
		}
		/// <summary>
		/// Returns an object for every row in reader order and caches those whose id is new to
		/// dataMap.
		/// </summary>
		private static List<story_info.story_info_data>readData(SqliteDataReader reader)
		{
			List<story_info.story_info_data> _list = new List<story_info.story_info_data>();
			while(reader.Read())
			{
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _session_id = reader.GetInt32(reader.GetOrdinal("session_id"));
				int _session_type = reader.GetInt32(reader.GetOrdinal("session_type"));
				string _avatar = reader.GetString(reader.GetOrdinal("avatar"));
				int _name = reader.GetInt32(reader.GetOrdinal("name"));
				int _avatar_position = reader.GetInt32(reader.GetOrdinal("avatar_position"));
				int _info_describe = reader.GetInt32(reader.GetOrdinal("info_describe"));
				story_info.story_info_data _story_info_data = new story_info.story_info_data(_id,_session_id,_session_type,_avatar,_name,_avatar_position,_info_describe);
				// If the id is already cached, dataMap keeps the earlier object while the list
				// gets this new one; the check keeps Add from throwing.
				if(!dataMap.ContainsKey(_id))
				{
				dataMap.Add(_id, _story_info_data);
				}
				_list.Add(_story_info_data);
			}
			// Reached when the query matched nothing too, yielding an empty list rather than null.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return _list;
		}
		public static List<story_info.story_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// The overloads select all columns and forward the filter, and optionally ordering and
			// start/count, to SelectWhere.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}
		public static List<story_info.story_info_data> GetDataByQuery(string[] col,string[] op,string[] value,string[] orderItem,string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		public static List<story_info.story_info_data> GetDataByQuery(string[] col,string[] op,string[] value,int start,int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		public static List<story_info.story_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp,int start,int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		public static void LoadAllData()
		{
			// Clearing first means the reload replaces stale entries instead of merging with them.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int _id = reader.GetInt32(reader.GetOrdinal("id"));
				int _session_id = reader.GetInt32(reader.GetOrdinal("session_id"));
				int _session_type = reader.GetInt32(reader.GetOrdinal("session_type"));
				string _avatar = reader.GetString(reader.GetOrdinal("avatar"));
				int _name = reader.GetInt32(reader.GetOrdinal("name"));
				int _avatar_position = reader.GetInt32(reader.GetOrdinal("avatar_position"));
				int _info_describe = reader.GetInt32(reader.GetOrdinal("info_describe"));
				story_info.story_info_data _story_info_data = new story_info.story_info_data(_id,_session_id,_session_type,_avatar,_name,_avatar_position,_info_describe);
				// Add has no ContainsKey check here, so an id repeated in the table makes
				// Dictionary.Add throw.
				dataMap.Add(_id, _story_info_data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
	}
}
