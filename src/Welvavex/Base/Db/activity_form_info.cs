/*
 * Gives read access to the activity_form_info table of the static database and turns its rows into
 * activity_form_info_data objects. Rows are cached in the shared static dataMap, keyed by id.
 * GetDataById reads a single row only when the cache misses. All four GetDataByQuery overloads
 * pass their reader to readData, which also fills the cache. LoadAllData empties the cache and
 * refills it from the whole table. Each path that reads rows ends by calling Close on the same
 * staticDBA that produced the reader.
 */
using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
	public class activity_form_info
	{
		private const String tableName = "activity_form_info";
		
		/// <summary>
		/// One table row, with one public field per column. The field names match the column names
		/// that AddData, readData and LoadAllData look up with GetOrdinal.
		/// </summary>
		public class activity_form_info_data
		{
			public int id;
			public int level_id;
			public int hero_id;
			public float hero_pos_x;
			public float hero_pos_y;
			public float hero_pos_z;
			public int army_id;
			public int team_shape;
			public int member_num;
			public float pos_x;
			public float pos_y;
			public float pos_z;
			public int team_type;
			public int card_id;
			public int suits;
			public int num;
			public int level;
			public int quality;
			public int grade;
			public int star;
			public int status;
			public int wave;
			public int show_type;
			public int skill_order;
		
			/// <summary>
			/// Leaves every field at its default: zero for the numbers.
			/// </summary>
			public activity_form_info_data(){}
			public activity_form_info_data(int id, int level_id, int hero_id, float hero_pos_x, float hero_pos_y, float hero_pos_z, int army_id, int team_shape, int member_num, float pos_x, float pos_y, float pos_z, int team_type, int card_id, int suits, int num, int level, int quality, int grade, int star, int status, int wave, int show_type, int skill_order )
			{
				this.id = id;
				this.level_id = level_id;
				this.hero_id = hero_id;
				this.hero_pos_x = hero_pos_x;
				this.hero_pos_y = hero_pos_y;
				this.hero_pos_z = hero_pos_z;
				this.army_id = army_id;
				this.team_shape = team_shape;
				this.member_num = member_num;
				this.pos_x = pos_x;
				this.pos_y = pos_y;
				this.pos_z = pos_z;
				this.team_type = team_type;
				this.card_id = card_id;
				this.suits = suits;
				this.num = num;
				this.level = level;
				this.quality = quality;
				this.grade = grade;
				this.star = star;
				this.status = status;
				this.wave = wave;
				this.show_type = show_type;
				this.skill_order = skill_order;
			}
		}
		
		/// <summary>
		/// Cache shared by every method in this class, keyed by the row's id column. It is public
		/// and mutable, so outside code can change it, and GetDataById returns whatever entry is
		/// present without checking the database again.
		/// </summary>
		public static Dictionary<int, activity_form_info_data> dataMap = new Dictionary<int, activity_form_info_data>();
		/// <summary>
		/// Counts rows in the database table, not entries in dataMap, so the result does not depend
		/// on what has been cached so far.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		/// <summary>
		/// 	基于条件查询的数据条数
		/// </summary>
		/// <returns>
		/// 数据条数
		/// </returns>
		/// <param name='col'>
		/// 列数组
		/// </param>
		/// <param name='value'>
		/// 比较值数组
		/// </param>
		/// <param name='op'>
		/// 比较符号数组
		/// </param>
		public static int GetDataCount(String[] col, String[] op, String[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}
		/// <summary>
		/// Reads the one row whose id equals idParm and adds it to dataMap. It is only called from
		/// GetDataById after ContainsKey has failed; calling it for an id already cached would make
		/// dataMap.Add throw ArgumentException.
		/// </summary>
		private static bool AddData(int idParm)
		{
			// The id goes into the string-array condition as text; for example, 42 becomes "42".
			string idStr = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, new String[]{"id"}, new String[]{"="}, new String[]{idStr});
			
			
			// When no row matches, Close is still called before returning false, and GetDataById
			// turns that into null. Only the first row is read, so any further rows with the same
			// id are ignored.
			if (!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
		
			// Columns are found by name through GetOrdinal, so their order in the table does not
			// matter, but every name read here must exist in the table.
			int 		id 		= reader.GetInt32(reader.GetOrdinal("id"));
			int 		level_id 		= reader.GetInt32(reader.GetOrdinal("level_id"));
			int 		hero_id 		= reader.GetInt32(reader.GetOrdinal("hero_id"));
			float 		hero_pos_x 		= reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
			float 		hero_pos_y 		= reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
			float 		hero_pos_z 		= reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
			int 		army_id 		= reader.GetInt32(reader.GetOrdinal("army_id"));
			int 		team_shape 		= reader.GetInt32(reader.GetOrdinal("team_shape"));
			int 		member_num 		= reader.GetInt32(reader.GetOrdinal("member_num"));
			float 		pos_x 		= reader.GetFloat(reader.GetOrdinal("pos_x"));
			float 		pos_y 		= reader.GetFloat(reader.GetOrdinal("pos_y"));
			float 		pos_z 		= reader.GetFloat(reader.GetOrdinal("pos_z"));
			int 		team_type 		= reader.GetInt32(reader.GetOrdinal("team_type"));
			int 		card_id 		= reader.GetInt32(reader.GetOrdinal("card_id"));
			int 		suits 		= reader.GetInt32(reader.GetOrdinal("suits"));
			int 		num 		= reader.GetInt32(reader.GetOrdinal("num"));
			int 		level 		= reader.GetInt32(reader.GetOrdinal("level"));
			int 		quality 		= reader.GetInt32(reader.GetOrdinal("quality"));
			int 		grade 		= reader.GetInt32(reader.GetOrdinal("grade"));
			int 		star 		= reader.GetInt32(reader.GetOrdinal("star"));
			int 		status 		= reader.GetInt32(reader.GetOrdinal("status"));
			int 		wave 		= reader.GetInt32(reader.GetOrdinal("wave"));
			int 		show_type 		= reader.GetInt32(reader.GetOrdinal("show_type"));
			int 		skill_order 		= reader.GetInt32(reader.GetOrdinal("skill_order"));
			activity_form_info_data data = new activity_form_info_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order);
			// The key is the id read back from the row, which equals idParm because of the where
			// condition.
			dataMap.Add(id, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Returns the cached row and loads it on a miss; because &amp;&amp; short-circuits,
		/// AddData runs only when the id is absent. Example: the first GetDataById(7) queries the
		/// table and caches the row, and a second call returns that same object without touching
		/// the database. An id with no row returns null and is not cached, so every such call
		/// queries again.
		/// </summary>
		public static activity_form_info_data GetDataById(int id)
		{
			if (!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
				
			return dataMap[id];
		}
		
		/// <summary>
		/// Builds one data object per reader row, in reader order, then closes. An empty reader
		/// gives an empty list, not null.
		/// </summary>
		private static List<activity_form_info_data> readData(SqliteDataReader reader)
		{
			List<activity_form_info_data> list = new List<activity_form_info_data>();
	
			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		level_id		 = reader.GetInt32(reader.GetOrdinal("level_id"));
				int		hero_id		 = reader.GetInt32(reader.GetOrdinal("hero_id"));
				float		hero_pos_x		 = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
				float		hero_pos_y		 = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
				float		hero_pos_z		 = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
				int		army_id		 = reader.GetInt32(reader.GetOrdinal("army_id"));
				int		team_shape		 = reader.GetInt32(reader.GetOrdinal("team_shape"));
				int		member_num		 = reader.GetInt32(reader.GetOrdinal("member_num"));
				float		pos_x		 = reader.GetFloat(reader.GetOrdinal("pos_x"));
				float		pos_y		 = reader.GetFloat(reader.GetOrdinal("pos_y"));
				float		pos_z		 = reader.GetFloat(reader.GetOrdinal("pos_z"));
				int		team_type		 = reader.GetInt32(reader.GetOrdinal("team_type"));
				int		card_id		 = reader.GetInt32(reader.GetOrdinal("card_id"));
				int		suits		 = reader.GetInt32(reader.GetOrdinal("suits"));
				int		num		 = reader.GetInt32(reader.GetOrdinal("num"));
				int		level		 = reader.GetInt32(reader.GetOrdinal("level"));
				int		quality		 = reader.GetInt32(reader.GetOrdinal("quality"));
				int		grade		 = reader.GetInt32(reader.GetOrdinal("grade"));
				int		star		 = reader.GetInt32(reader.GetOrdinal("star"));
				int		status		 = reader.GetInt32(reader.GetOrdinal("status"));
				int		wave		 = reader.GetInt32(reader.GetOrdinal("wave"));
				int		show_type		 = reader.GetInt32(reader.GetOrdinal("show_type"));
				int		skill_order		 = reader.GetInt32(reader.GetOrdinal("skill_order"));
				activity_form_info_data data = new activity_form_info_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order);
				// A row whose id is already cached does not replace the cached entry. The returned
				// list may then hold a fresh object while dataMap keeps the older one for the same
				// id, and changes to one are not seen through the other.
				if (!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, data);
				}
				
				list.Add(data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
			return list;
		}
		
		/// <summary>
		/// 条件查询
		/// </summary>
		/// <returns>
		/// The data by query.
		/// </returns>
		public static List<activity_form_info_data> GetDataByQuery(String[] col, String[] op, String[] value)
		{
			// {"*"} selects every column, which readData needs because it reads all of them by
			// name.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value);
			return readData(reader);
		}
		/// <summary>
		/// 条件排序查询
		/// </summary>
		/// <param name="col">
		/// A <see cref="String[]"/>
		/// </param>
		/// <param name="op">
		/// A <see cref="String[]"/>
		/// </param>
		/// <param name="value">
		/// A <see cref="String[]"/>
		/// </param>
		/// <param name="orderItem">
		/// A <see cref="String[]"/>
		/// </param>
		/// <param name="orderOp">
		/// A <see cref="String[]"/>
		/// </param>
		/// <returns>
		/// The data by query.
		/// </returns>
		public static List<activity_form_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp)
		{
			// orderItem and orderOp are passed to SelectWhere along with the filter, and the list
			// keeps whatever order the reader yields.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}
		/// <summary>
		/// 分页条件查询
		/// </summary>
		/// <returns>
		/// The data by query.
		/// </returns>
		/// <param name='col'>
		/// Col.
		/// </param>
		/// <param name='op'>
		/// Op.
		/// </param>
		/// <param name='value'>
		/// Value.
		/// </param>
		/// <param name='start'>
		/// Start.
		/// </param>
		/// <param name='count'>
		/// Count.
		/// </param>
		public static List<activity_form_info_data> GetDataByQuery(String[] col, String[] op, String[] value, int start, int count)
		{
			// start and count are passed to SelectWhere for paging, and the page's rows are cached
			// by readData like any other query result.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, 
				col, op, value, start, count);
			return readData(reader);
		}
		/// <summary>
		/// 分页条件排序查询
		/// </summary>
		/// <returns>
		/// The data by query.
		/// </returns>
		/// <param name='col'>
		/// Col.
		/// </param>
		/// <param name='op'>
		/// Op.
		/// </param>
		/// <param name='value'>
		/// Value.
		/// </param>
		/// <param name='orderItem'>
		/// Order item.
		/// </param>
		/// <param name='orderOp'>
		/// Order op.
		/// </param>
		/// <param name='start'>
		/// Start.
		/// </param>
		/// <param name='count'>
		/// Count.
		/// </param>
		public static List<activity_form_info_data> GetDataByQuery(String[] col, String[] op, String[] value, String[] orderItem, String[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"},
				col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		public static void LoadAllData()
		{
			// The clear must come first. Add below throws ArgumentException for a key already
			// present, so any id cached earlier by GetDataById or a query would stop the load.
			// Objects handed out before this call stay with their holders but are no longer in the
			// map.
			UnLoadAllData();
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);

			while (reader.Read())
			{
				int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
				int		level_id		 = reader.GetInt32(reader.GetOrdinal("level_id"));
				int		hero_id		 = reader.GetInt32(reader.GetOrdinal("hero_id"));
				float		hero_pos_x		 = reader.GetFloat(reader.GetOrdinal("hero_pos_x"));
				float		hero_pos_y		 = reader.GetFloat(reader.GetOrdinal("hero_pos_y"));
				float		hero_pos_z		 = reader.GetFloat(reader.GetOrdinal("hero_pos_z"));
				int		army_id		 = reader.GetInt32(reader.GetOrdinal("army_id"));
				int		team_shape		 = reader.GetInt32(reader.GetOrdinal("team_shape"));
				int		member_num		 = reader.GetInt32(reader.GetOrdinal("member_num"));
				float		pos_x		 = reader.GetFloat(reader.GetOrdinal("pos_x"));
				float		pos_y		 = reader.GetFloat(reader.GetOrdinal("pos_y"));
				float		pos_z		 = reader.GetFloat(reader.GetOrdinal("pos_z"));
				int		team_type		 = reader.GetInt32(reader.GetOrdinal("team_type"));
				int		card_id		 = reader.GetInt32(reader.GetOrdinal("card_id"));
				int		suits		 = reader.GetInt32(reader.GetOrdinal("suits"));
				int		num		 = reader.GetInt32(reader.GetOrdinal("num"));
				int		level		 = reader.GetInt32(reader.GetOrdinal("level"));
				int		quality		 = reader.GetInt32(reader.GetOrdinal("quality"));
				int		grade		 = reader.GetInt32(reader.GetOrdinal("grade"));
				int		star		 = reader.GetInt32(reader.GetOrdinal("star"));
				int		status		 = reader.GetInt32(reader.GetOrdinal("status"));
				int		wave		 = reader.GetInt32(reader.GetOrdinal("wave"));
				int		show_type		 = reader.GetInt32(reader.GetOrdinal("show_type"));
				int		skill_order		 = reader.GetInt32(reader.GetOrdinal("skill_order"));
				activity_form_info_data data = new activity_form_info_data(id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, status, wave, show_type, skill_order);	
				// There is no ContainsKey guard here, unlike readData. The load relies on the map
				// just cleared and on ids being unique in the table; a repeated id makes Add
				// throw.
				dataMap.Add(id, data);
			}
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// Empties only the in-memory cache. Later GetDataById calls reload rows one at a time from
		/// the database.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
		
	}
}
