/*
 * Maps rows of the item_info SQLite table onto item_info_data objects, 27 columns each, and caches
 * them in the static dataMap keyed by id. GetDataById answers from the cache and on a miss loads
 * one row through AddData; GetDataByQuery runs filtered, ordered or paged selects through
 * readData, which adds uncached ids and returns every row; LoadAllData clears and reloads the
 * whole table. The same column-by-name reading appears in AddData, readData and LoadAllData, so a
 * column added or renamed must be changed in all three, in the constructor and in the field list.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;

namespace Welvavex.Base.Db
{
	public class item_info
	{
		private const string tableName = "item_info";
		/// <summary>
		/// Holds at most one object per id; GetDataById hands out the stored instance, so edits to
		/// it persist until UnLoadAllData or LoadAllData empties the map.
		/// </summary>
		public static Dictionary<int,item_info_data> dataMap = new Dictionary<int, item_info_data>();
		/// <summary>
		/// One row as public fields; the parameterless constructor leaves all ints at zero and icon
		/// null.
		/// </summary>
		public class item_info_data
		{
			public int id;
			public int name;
			public int des;
			/// <summary>
			/// The only text column; it is read with GetString while all other fields use GetInt32.
			/// </summary>
			public string icon;
			public int type;
			public int sub_type;
			public int quality;
			public int use_level;
			public int use_item;
			public int use_num;
			public int max;
			public int stackable;
			public int buy_type;
			public int buy_num;
			public int sell_type;
			public int sell_num;
			public int reward;
			public int batch;
			public int space;
			/// <summary>
			/// Four item/num pairs, each pair read and stored as two separate ints; nothing here
			/// links or checks them.
			/// </summary>
			public int item1;
			public int num1;
			public int item2;
			public int num2;
			public int item3;
			public int num3;
			public int item4;
			public int num4;
 

			public item_info_data()
			{
			}


			/// <summary>
			/// All 27 arguments are positional, and 26 of them are ints, so two swapped int
			/// arguments compile without error; the order must match the reads in AddData, readData
			/// and LoadAllData.
			/// </summary>
			public item_info_data(int id, int name, int des, string icon, int type, int sub_type, int quality, int use_level, int use_item, int use_num, int max, int stackable, int buy_type, int buy_num, int sell_type, int sell_num, int reward, int batch, int space, int item1, int num1, int item2, int num2, int item3, int num3, int item4, int num4)
			{
				this.id = id;
				this.name = name;
				this.des = des;
				this.icon = icon;
				this.type = type;
				this.sub_type = sub_type;
				this.quality = quality;
				this.use_level = use_level;
				this.use_item = use_item;
				this.use_num = use_num;
				this.max = max;
				this.stackable = stackable;
				this.buy_type = buy_type;
				this.buy_num = buy_num;
				this.sell_type = sell_type;
				this.sell_num = sell_num;
				this.reward = reward;
				this.batch = batch;
				this.space = space;
				this.item1 = item1;
				this.num1 = num1;
				this.item2 = item2;
				this.num2 = num2;
				this.item3 = item3;
				this.num3 = num3;
				this.item4 = item4;
				this.num4 = num4;
 
			}


 
		}

 
		/// <summary>
		/// Counts table rows through staticDBA; the cache is not involved.
		/// </summary>
		public static int GetDataCount()
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
		}

		/// <summary>
		/// col, op and value are parallel arrays, one condition per index, handed on unchanged to
		/// GetRowCount.
		/// </summary>
		public static int GetDataCount(string[] col, string[] op, string[] value)
		{
			return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
		}

		private static bool AddData(int idParm)
		{
			// The id becomes a string condition value, e.g. 1001 becomes "1001", matched with
			// column "id" and operator "=".
			string where_ = System.Convert.ToString(idParm);
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{where_});
			
			// An id with no matching row closes the reader and returns false here.
			if(reader.Read() == false)
			{
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}

			// Values come only from the first row returned, each looked up by column name, so
			// these names must stay in step with the table's columns.
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int name = reader.GetInt32(reader.GetOrdinal("name"));
			int des = reader.GetInt32(reader.GetOrdinal("des"));
			string icon = reader.GetString(reader.GetOrdinal("icon"));
			int type = reader.GetInt32(reader.GetOrdinal("type"));
			int sub_type = reader.GetInt32(reader.GetOrdinal("sub_type"));
			int quality = reader.GetInt32(reader.GetOrdinal("quality"));
			int use_level = reader.GetInt32(reader.GetOrdinal("use_level"));
			int use_item = reader.GetInt32(reader.GetOrdinal("use_item"));
			int use_num = reader.GetInt32(reader.GetOrdinal("use_num"));
			int max = reader.GetInt32(reader.GetOrdinal("max"));
			int stackable = reader.GetInt32(reader.GetOrdinal("stackable"));
			int buy_type = reader.GetInt32(reader.GetOrdinal("buy_type"));
			int buy_num = reader.GetInt32(reader.GetOrdinal("buy_num"));
			int sell_type = reader.GetInt32(reader.GetOrdinal("sell_type"));
			int sell_num = reader.GetInt32(reader.GetOrdinal("sell_num"));
			int reward = reader.GetInt32(reader.GetOrdinal("reward"));
			int batch = reader.GetInt32(reader.GetOrdinal("batch"));
			int space = reader.GetInt32(reader.GetOrdinal("space"));
			int item1 = reader.GetInt32(reader.GetOrdinal("item1"));
			int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
			int item2 = reader.GetInt32(reader.GetOrdinal("item2"));
			int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
			int item3 = reader.GetInt32(reader.GetOrdinal("item3"));
			int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
			int item4 = reader.GetInt32(reader.GetOrdinal("item4"));
			int num4 = reader.GetInt32(reader.GetOrdinal("num4"));

			// Argument order here mirrors the read order above; the constructor assigns them
			// positionally, field by field.
			item_info_data _item_infoData = new item_info_data(id, name, des, icon, type, sub_type, quality, use_level, use_item, use_num, max, stackable, buy_type, buy_num, sell_type, sell_num, reward, batch, space, item1, num1, item2, num2, item3, num3, item4, num4);
			// Only reached after GetDataById saw no entry for this id, so Add does not meet a
			// duplicate key on that path.
			dataMap.Add(id, _item_infoData);

			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		public static item_info_data GetDataById(int id)
		{
			// Example: GetDataById(8) on an empty map queries, caches and returns the row; calling
			// it again returns the same cached object without a query. If no row has that id the
			// result is null and the map is left unchanged, so later calls repeat the query.
			if (dataMap.ContainsKey(id) == false)
			{
				if (AddData(id) == false)
				{
					return null;
				}
			}

			return dataMap[id];
		}

		private static List<item_info_data> readData(SqliteDataReader reader)
		{
			// Collects every row the reader yields; an empty result returns an empty list after
			// Close.
			List<item_info_data> ret = new List<item_info_data>();

			while (reader.Read())
			{
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int name = reader.GetInt32(reader.GetOrdinal("name"));
			int des = reader.GetInt32(reader.GetOrdinal("des"));
			string icon = reader.GetString(reader.GetOrdinal("icon"));
			int type = reader.GetInt32(reader.GetOrdinal("type"));
			int sub_type = reader.GetInt32(reader.GetOrdinal("sub_type"));
			int quality = reader.GetInt32(reader.GetOrdinal("quality"));
			int use_level = reader.GetInt32(reader.GetOrdinal("use_level"));
			int use_item = reader.GetInt32(reader.GetOrdinal("use_item"));
			int use_num = reader.GetInt32(reader.GetOrdinal("use_num"));
			int max = reader.GetInt32(reader.GetOrdinal("max"));
			int stackable = reader.GetInt32(reader.GetOrdinal("stackable"));
			int buy_type = reader.GetInt32(reader.GetOrdinal("buy_type"));
			int buy_num = reader.GetInt32(reader.GetOrdinal("buy_num"));
			int sell_type = reader.GetInt32(reader.GetOrdinal("sell_type"));
			int sell_num = reader.GetInt32(reader.GetOrdinal("sell_num"));
			int reward = reader.GetInt32(reader.GetOrdinal("reward"));
			int batch = reader.GetInt32(reader.GetOrdinal("batch"));
			int space = reader.GetInt32(reader.GetOrdinal("space"));
			int item1 = reader.GetInt32(reader.GetOrdinal("item1"));
			int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
			int item2 = reader.GetInt32(reader.GetOrdinal("item2"));
			int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
			int item3 = reader.GetInt32(reader.GetOrdinal("item3"));
			int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
			int item4 = reader.GetInt32(reader.GetOrdinal("item4"));
			int num4 = reader.GetInt32(reader.GetOrdinal("num4"));

				item_info_data _item_infoData = new item_info_data(id, name, des, icon, type, sub_type, quality, use_level, use_item, use_num, max, stackable, buy_type, buy_num, sell_type, sell_num, reward, batch, space, item1, num1, item2, num2, item3, num3, item4, num4);

				// An id already in the map keeps its older object; the list still receives the new
				// instance, so the two can differ for that id.
				if (dataMap.ContainsKey(id) == false)
				{
					dataMap.Add(id, _item_infoData);
				}
				// Added for every row, cached or not, so the list's length equals the number of
				// rows the query returned.
				ret.Add(_item_infoData);
			}

			DataBaseMgr.GetInstance().staticDBA.Close();
			return ret;
		}

		/// <summary>
		/// Plain filter: conditions only, with no ordering or paging passed to SelectWhere.
		/// </summary>
		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value);

			return readData(reader);
		}

		/// <summary>
		/// orderItem and orderOp are forwarded to SelectWhere unchanged, along with the filter
		/// arrays.
		/// </summary>
		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);

			return readData(reader);
		}

		/// <summary>
		/// start and count are forwarded unchanged to SelectWhere with the filter arrays; readData
		/// still adds any new ids to the cache.
		/// </summary>
		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, start, count);

			return readData(reader);
		}

		/// <summary>
		/// Combines ordering and paging arguments in one SelectWhere call; reading and closing are
		/// left to readData.
		/// </summary>
		public static List<item_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);

			return readData(reader);
		}

		public static void LoadAllData()
		{
			// Emptying the map first keeps Add below from hitting ids cached by earlier lookups.
			UnLoadAllData();

			// Reads every row of the table, unlike the id and query paths.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
			
			while (reader.Read())
			{
			int id = reader.GetInt32(reader.GetOrdinal("id"));
			int name = reader.GetInt32(reader.GetOrdinal("name"));
			int des = reader.GetInt32(reader.GetOrdinal("des"));
			string icon = reader.GetString(reader.GetOrdinal("icon"));
			int type = reader.GetInt32(reader.GetOrdinal("type"));
			int sub_type = reader.GetInt32(reader.GetOrdinal("sub_type"));
			int quality = reader.GetInt32(reader.GetOrdinal("quality"));
			int use_level = reader.GetInt32(reader.GetOrdinal("use_level"));
			int use_item = reader.GetInt32(reader.GetOrdinal("use_item"));
			int use_num = reader.GetInt32(reader.GetOrdinal("use_num"));
			int max = reader.GetInt32(reader.GetOrdinal("max"));
			int stackable = reader.GetInt32(reader.GetOrdinal("stackable"));
			int buy_type = reader.GetInt32(reader.GetOrdinal("buy_type"));
			int buy_num = reader.GetInt32(reader.GetOrdinal("buy_num"));
			int sell_type = reader.GetInt32(reader.GetOrdinal("sell_type"));
			int sell_num = reader.GetInt32(reader.GetOrdinal("sell_num"));
			int reward = reader.GetInt32(reader.GetOrdinal("reward"));
			int batch = reader.GetInt32(reader.GetOrdinal("batch"));
			int space = reader.GetInt32(reader.GetOrdinal("space"));
			int item1 = reader.GetInt32(reader.GetOrdinal("item1"));
			int num1 = reader.GetInt32(reader.GetOrdinal("num1"));
			int item2 = reader.GetInt32(reader.GetOrdinal("item2"));
			int num2 = reader.GetInt32(reader.GetOrdinal("num2"));
			int item3 = reader.GetInt32(reader.GetOrdinal("item3"));
			int num3 = reader.GetInt32(reader.GetOrdinal("num3"));
			int item4 = reader.GetInt32(reader.GetOrdinal("item4"));
			int num4 = reader.GetInt32(reader.GetOrdinal("num4"));

				item_info_data _item_infoData = new item_info_data(id, name, des, icon, type, sub_type, quality, use_level, use_item, use_num, max, stackable, buy_type, buy_num, sell_type, sell_num, reward, batch, space, item1, num1, item2, num2, item3, num3, item4, num4);
				// Unlike readData this uses Add without a ContainsKey check, so every id in the
				// table must be unique or Dictionary.Add throws.
				dataMap.Add(id, _item_infoData);
			}

			DataBaseMgr.GetInstance().staticDBA.Close();
		}
			 
		/// <summary>
		/// Clears only the in-memory map; later lookups reload rows from the database on demand.
		/// </summary>
		public static void UnLoadAllData()
		{
			dataMap.Clear();
		}
	};
}
