/*
 * Loads rows of the vip_info table into vip_info_data objects and keeps them in the static dataMap
 * keyed by id, with all nineteen columns read as ints. There are three ways in. GetDataById checks
 * dataMap and calls AddData to fetch a missing id. The GetDataByQuery overloads send conditions,
 * ordering and paging to staticDBA.SelectWhere and hand the reader to readData. LoadAllData clears
 * dataMap and reads the full table. Each of these reading paths closes staticDBA after use, and
 * the returned objects are the cached instances themselves.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db{

	public class vip_info
	{
		/// <summary>
		/// The table name every statement in this class uses; it must match the table in the static
		/// database.
		/// </summary>
		private const string tableName = "vip_info";

		/// <summary>
		/// One row of the table. Every field is an int and is set from the column with exactly the
		/// same name, including poewr_count and the Boss_ columns.
		/// </summary>
		public class vip_info_data
		{
			public int id;		//TD_ID
			public int vip;		//vip等级x
			public int gem_num;		//达到该vip所需钻石
			public int des;		//描述
			public int ticket_num;		//扫荡片数量x
			public int poewr_count;		//体力上限x
			public int gold_count;		//金币购买上限x
			public int elite_count;		//精英副本次数x
			public int arena_count;		//竞技场次数x
			public int friend_num;		//最大好友数
			public int str_crit1;		//强化大成功倍数
			public int str_crit2;		//强化大成功倍数
			public int guard_tower;		//扫荡塔类型
			public int quick_gem;		//瞬间补充体力所需钻石
			public int arena_cd;		//竞技场CD
			public int quick_more;		//扫荡次数
			public int Boss_Attack;		//Boss攻击购买
			public int Boss_Inspire;		//Boss鼓舞购买
			public int Boss_relive;		//Boss复活购买

			/// <summary>
			/// All fields stay at 0 when this constructor is used.
			/// </summary>
			public vip_info_data() 
			{

			}
			
			/// <summary>
			/// All nineteen parameters are int, so the compiler cannot catch a swapped pair. The
			/// reads in AddData, readData and LoadAllData must follow this order, with str_crit1
			/// before str_crit2 and Boss_Attack, Boss_Inspire, Boss_relive last.
			/// </summary>
			public vip_info_data(int id, int vip, int gem_num, int des, int ticket_num, int poewr_count, int gold_count, int elite_count, int arena_count, int friend_num, int str_crit1, int str_crit2, int guard_tower, int quick_gem, int arena_cd, int quick_more, int Boss_Attack, int Boss_Inspire, int Boss_relive) 
			{
				this.id = id;
				this.vip = vip;
				this.gem_num = gem_num;
				this.des = des;
				this.ticket_num = ticket_num;
				this.poewr_count = poewr_count;
				this.gold_count = gold_count;
				this.elite_count = elite_count;
				this.arena_count = arena_count;
				this.friend_num = friend_num;
				this.str_crit1 = str_crit1;
				this.str_crit2 = str_crit2;
				this.guard_tower = guard_tower;
				this.quick_gem = quick_gem;
				this.arena_cd = arena_cd;
				this.quick_more = quick_more;
				this.Boss_Attack = Boss_Attack;
				this.Boss_Inspire = Boss_Inspire;
				this.Boss_relive = Boss_relive;
			}
		}
		
		/// <summary>
		/// Static and public, so it is shared by every caller in the process. Entries stay until
		/// UnLoadAllData or LoadAllData clears them, and callers receive references to the stored
		/// objects.
		/// </summary>
		public static Dictionary<int, vip_info_data> dataMap = new Dictionary<int, vip_info_data>();

		/// <summary>
		/// 获取table的行数
		/// </summary>
		/// <returns></returns>
		public static int GetDataCount()
		{
			// Asks the database, not dataMap, so the count reflects the table whether or not
			// LoadAllData has run.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			// Counts only rows meeting the col/op/value condition, given in the same
			// parallel-array form the selects use.
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}

		/// <summary>
		/// 根据id查询数据
		/// </summary>
		/// <param name="idParm"></param>
		/// <returns></returns>
		private static bool AddData(int idParm)
		{
			// Condition values go to SelectWhere as strings, so id 3 becomes "3" here.
			string id = Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
			// When nothing matches, the handle is closed and false is returned. Nothing is cached,
			// so GetDataById yields null now and will query again next time.
			if(!reader.Read())
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
			// Only the first matching row is used. Each column is located by name, so a renamed or
			// missing column in the table makes this read fail.
			int idTemp = reader.GetInt32(reader.GetOrdinal("id"));
			int vip = reader.GetInt32(reader.GetOrdinal("vip"));
			int gem_num = reader.GetInt32(reader.GetOrdinal("gem_num"));
			int des = reader.GetInt32(reader.GetOrdinal("des"));
			int ticket_num = reader.GetInt32(reader.GetOrdinal("ticket_num"));
			int poewr_count = reader.GetInt32(reader.GetOrdinal("poewr_count"));
			int gold_count = reader.GetInt32(reader.GetOrdinal("gold_count"));
			int elite_count = reader.GetInt32(reader.GetOrdinal("elite_count"));
			int arena_count = reader.GetInt32(reader.GetOrdinal("arena_count"));
			int friend_num = reader.GetInt32(reader.GetOrdinal("friend_num"));
			int str_crit1 = reader.GetInt32(reader.GetOrdinal("str_crit1"));
			int str_crit2 = reader.GetInt32(reader.GetOrdinal("str_crit2"));
			int guard_tower = reader.GetInt32(reader.GetOrdinal("guard_tower"));
			int quick_gem = reader.GetInt32(reader.GetOrdinal("quick_gem"));
			int arena_cd = reader.GetInt32(reader.GetOrdinal("arena_cd"));
			int quick_more = reader.GetInt32(reader.GetOrdinal("quick_more"));
			int Boss_Attack = reader.GetInt32(reader.GetOrdinal("Boss_Attack"));
			int Boss_Inspire = reader.GetInt32(reader.GetOrdinal("Boss_Inspire"));
			int Boss_relive = reader.GetInt32(reader.GetOrdinal("Boss_relive"));

			vip_info_data temp = new vip_info_data(idTemp, vip, gem_num, des, ticket_num, poewr_count, gold_count, elite_count, arena_count, friend_num, str_crit1, str_crit2, guard_tower, quick_gem, arena_cd, quick_more, Boss_Attack, Boss_Inspire, Boss_relive);
			// The caller has checked that this id is absent, which keeps this unchecked Add from
			// throwing.
			dataMap.Add(idTemp, temp);
			// Closing after the values are copied out keeps the object usable once the reader is
			// gone.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}

		/// <summary>
		/// 返回查询数据
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static vip_info_data GetDataById(int id)
		{
			// Trace for id 5: the first call misses, AddData selects id = "5", caches the row and
			// returns it. Every later call for 5 returns that same object without a query until
			// dataMap is cleared.
			if (!dataMap.ContainsKey(id))
			{
				if(!AddData(id))
				{
					// Null means the table has no row with this id.
					return null;
				}
			}
			return dataMap[id];
		}

		/// <summary>
		/// 读取查询结果
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		private static List<vip_info_data> readData(SqliteDataReader reader)
		{
			// The list is built fresh on each call, in the order the reader yields rows.
			List<vip_info_data>  res = new List<vip_info_data>();
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int vip = reader.GetInt32(reader.GetOrdinal("vip"));
				int gem_num = reader.GetInt32(reader.GetOrdinal("gem_num"));
				int des = reader.GetInt32(reader.GetOrdinal("des"));
				int ticket_num = reader.GetInt32(reader.GetOrdinal("ticket_num"));
				int poewr_count = reader.GetInt32(reader.GetOrdinal("poewr_count"));
				int gold_count = reader.GetInt32(reader.GetOrdinal("gold_count"));
				int elite_count = reader.GetInt32(reader.GetOrdinal("elite_count"));
				int arena_count = reader.GetInt32(reader.GetOrdinal("arena_count"));
				int friend_num = reader.GetInt32(reader.GetOrdinal("friend_num"));
				int str_crit1 = reader.GetInt32(reader.GetOrdinal("str_crit1"));
				int str_crit2 = reader.GetInt32(reader.GetOrdinal("str_crit2"));
				int guard_tower = reader.GetInt32(reader.GetOrdinal("guard_tower"));
				int quick_gem = reader.GetInt32(reader.GetOrdinal("quick_gem"));
				int arena_cd = reader.GetInt32(reader.GetOrdinal("arena_cd"));
				int quick_more = reader.GetInt32(reader.GetOrdinal("quick_more"));
				int Boss_Attack = reader.GetInt32(reader.GetOrdinal("Boss_Attack"));
				int Boss_Inspire = reader.GetInt32(reader.GetOrdinal("Boss_Inspire"));
				int Boss_relive = reader.GetInt32(reader.GetOrdinal("Boss_relive"));

				vip_info_data temp = new vip_info_data(id, vip, gem_num, des, ticket_num, poewr_count, gold_count, elite_count, arena_count, friend_num, str_crit1, str_crit2, guard_tower, quick_gem, arena_cd, quick_more, Boss_Attack, Boss_Inspire, Boss_relive);

				// Only ids not yet cached are stored. If dataMap already has id 2 as object A, the
				// list gets a new object B for that row while dataMap[2] stays A, so edits to B
				// are not seen through GetDataById.
				if(!dataMap.ContainsKey(id))
				{
					dataMap.Add(id, temp);
				}
				res.Add(temp);
			}
			// Reached after the last row has been read. A query that matches nothing still closes
			// the handle and returns an empty list.
			DataBaseMgr.GetInstance().staticDBA.Close();
			return res;
		}
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			// col, op and value are parallel arrays, each index giving one condition, as AddData's
			// {"id"}, {"="}, {id} shows.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);
			return readData(reader);
		}

		/// <summary>
		/// 带排序查询
		/// </summary>
		/// <param name="col"></param>
		/// <param name="op"></param>
		/// <param name="value"></param>
		/// <param name="orderItem"></param>
		/// <param name="orderOp"></param>
		/// <returns></returns>
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			// Sorting is passed through orderItem and orderOp. The list keeps the sorted order
			// even though dataMap does not.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);
			return readData(reader);
		}

		/// <summary>
		/// 列表查询
		/// </summary>
		/// <param name="col"></param>
		/// <param name="op"></param>
		/// <param name="value"></param>
		/// <param name="start"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			// start and count page the result, so only that page is cached by readData.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// 带排序列表查询
		/// </summary>
		/// <param name="col"></param>
		/// <param name="op"></param>
		/// <param name="value"></param>
		/// <param name="orderItem"></param>
		/// <param name="orderOp"></param>
		/// <param name="start"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public static List<vip_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			// Same row handling as the other overloads, with condition, ordering and paging in a
			// single select.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);
			return readData(reader);
		}
		
		/// <summary>
		/// 加载所有数据
		/// </summary>
		public static void LoadAllData()
		{
			// Without this clear, the unchecked Add below would throw for any id already cached by
			// an earlier lookup. It also means callers holding old objects keep stale instances
			// after a reload.
			UnLoadAllData();
			
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			while(reader.Read())
			{
				int id = reader.GetInt32(reader.GetOrdinal("id"));
				int vip = reader.GetInt32(reader.GetOrdinal("vip"));
				int gem_num = reader.GetInt32(reader.GetOrdinal("gem_num"));
				int des = reader.GetInt32(reader.GetOrdinal("des"));
				int ticket_num = reader.GetInt32(reader.GetOrdinal("ticket_num"));
				int poewr_count = reader.GetInt32(reader.GetOrdinal("poewr_count"));
				int gold_count = reader.GetInt32(reader.GetOrdinal("gold_count"));
				int elite_count = reader.GetInt32(reader.GetOrdinal("elite_count"));
				int arena_count = reader.GetInt32(reader.GetOrdinal("arena_count"));
				int friend_num = reader.GetInt32(reader.GetOrdinal("friend_num"));
				int str_crit1 = reader.GetInt32(reader.GetOrdinal("str_crit1"));
				int str_crit2 = reader.GetInt32(reader.GetOrdinal("str_crit2"));
				int guard_tower = reader.GetInt32(reader.GetOrdinal("guard_tower"));
				int quick_gem = reader.GetInt32(reader.GetOrdinal("quick_gem"));
				int arena_cd = reader.GetInt32(reader.GetOrdinal("arena_cd"));
				int quick_more = reader.GetInt32(reader.GetOrdinal("quick_more"));
				int Boss_Attack = reader.GetInt32(reader.GetOrdinal("Boss_Attack"));
				int Boss_Inspire = reader.GetInt32(reader.GetOrdinal("Boss_Inspire"));
				int Boss_relive = reader.GetInt32(reader.GetOrdinal("Boss_relive"));

				vip_info_data temp = new vip_info_data(id, vip, gem_num, des, ticket_num, poewr_count, gold_count, elite_count, arena_count, friend_num, str_crit1, str_crit2, guard_tower, quick_gem, arena_cd, quick_more, Boss_Attack, Boss_Inspire, Boss_relive);
				// Each id must occur once in the table, since a repeated id makes Add throw and
				// stops the load before Close.
				dataMap.Add(id, temp);
			}
			
			DataBaseMgr.GetInstance().staticDBA.Close();
		}
		
		/// <summary>
		/// 卸载所有数据
		/// </summary>
		public static void UnLoadAllData()
		{
			// Affects only the cache. Counts and queries still go to the database, and GetDataById
			// reloads rows one by one.
			dataMap.Clear();
		}
	}
}
