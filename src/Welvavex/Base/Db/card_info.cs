/*
 * Keeps an in-memory cache of rows from the card_info SQLite table, keyed by id, and fills it in
 * three ways: one row at a time on demand, from filtered or paged queries, or from the whole table
 * at once. Every read goes through the staticDBA accessor returned by DataBaseMgr.GetInstance().
 * Each row's 83 integer columns are read by name into a card_info_data object whose constructor
 * takes them in a fixed order. GetDataById checks the static dataMap before touching the database,
 * the query methods add any rows they read that are not yet cached, and LoadAllData clears the
 * cache before refilling it. The row-count methods only ask the database and never read or change
 * the cache.
 */
using UnityEngine;
using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using Welvavex.Base.Db;
namespace Welvavex.Base.Db
{
	   /// <summary>
	   /// All members are static, so the cache and the loading helpers are shared across the whole
	   /// program and nothing here needs an instance of card_info.
	   /// </summary>
	   public class card_info
	   {
	       /// <summary>
	       /// Table name used by every query in this class. Each column read below is looked up by
	       /// name with GetOrdinal, so every such column must exist in this table.
	       /// </summary>
	       private const string tableName = "card_info";
	       /// <summary>
	       /// One table row held as 83 plain public int fields, with no validation or derived
	       /// values. GetDataById returns the same instance that sits in dataMap, so a caller that
	       /// changes a field changes the cached copy seen by every later lookup of that id.
	       /// </summary>
	       public class card_info_data
	       {
	           /// <summary>
	           /// This is the dataMap key and the column AddData filters on with "=". It has to be
	           /// unique in the table, because LoadAllData adds with no duplicate check and fails
	           /// on a repeated id.
	           /// </summary>
	           public int id;
	           public int suits;
	           public int number;
	           /// <summary>
	           /// Stored as an int like every other column, so the table column must hold integer
	           /// values that GetInt32 can read.
	           /// </summary>
	           public int name;
	           public int description;
	           /// <summary>
	           /// Five numbered fields, property_up1 to property_up5, each read and stored as its
	           /// own column rather than as an array.
	           /// </summary>
	           public int property_up1;
	           public int property_up2;
	           public int property_up3;
	           public int property_up4;
	           public int property_up5;
	           public int split_num;
	           public int soul_value;
	           public int soul_gold;
	           /// <summary>
	           /// Thirty rune_grade fields are named by two digits: the first runs 1 to 5 and the
	           /// second 0 to 5, giving six per first digit (rune_grade10 to rune_grade15, then 20
	           /// to 25, and so on). A new column has to be added in the field list, the
	           /// constructor and all three readers.
	           /// </summary>
	           public int rune_grade10;
	           public int rune_grade11;
	           public int rune_grade12;
	           public int rune_grade13;
	           public int rune_grade14;
	           public int rune_grade15;
	           public int rune_grade20;
	           public int rune_grade21;
	           public int rune_grade22;
	           public int rune_grade23;
	           public int rune_grade24;
	           public int rune_grade25;
	           public int rune_grade30;
	           public int rune_grade31;
	           public int rune_grade32;
	           public int rune_grade33;
	           public int rune_grade34;
	           public int rune_grade35;
	           public int rune_grade40;
	           public int rune_grade41;
	           public int rune_grade42;
	           public int rune_grade43;
	           public int rune_grade44;
	           public int rune_grade45;
	           public int rune_grade50;
	           public int rune_grade51;
	           public int rune_grade52;
	           public int rune_grade53;
	           public int rune_grade54;
	           public int rune_grade55;
	           /// <summary>
	           /// The gold_grade block uses the same 30 two-digit names and the same order as the
	           /// rune_grade block: 10–15, 20–25, 30–35, 40–45, 50–55.
	           /// </summary>
	           public int gold_grade10;
	           public int gold_grade11;
	           public int gold_grade12;
	           public int gold_grade13;
	           public int gold_grade14;
	           public int gold_grade15;
	           public int gold_grade20;
	           public int gold_grade21;
	           public int gold_grade22;
	           public int gold_grade23;
	           public int gold_grade24;
	           public int gold_grade25;
	           public int gold_grade30;
	           public int gold_grade31;
	           public int gold_grade32;
	           public int gold_grade33;
	           public int gold_grade34;
	           public int gold_grade35;
	           public int gold_grade40;
	           public int gold_grade41;
	           public int gold_grade42;
	           public int gold_grade43;
	           public int gold_grade44;
	           public int gold_grade45;
	           public int gold_grade50;
	           public int gold_grade51;
	           public int gold_grade52;
	           public int gold_grade53;
	           public int gold_grade54;
	           public int gold_grade55;
	           /// <summary>
	           /// Five soul_star and five gold_star fields close the row; they are also the last
	           /// ten constructor arguments.
	           /// </summary>
	           public int soul_star1;
	           public int soul_star2;
	           public int soul_star3;
	           public int soul_star4;
	           public int soul_star5;
	           public int gold_star1;
	           public int gold_star2;
	           public int gold_star3;
	           public int gold_star4;
	           public int gold_star5;
	           /// <summary>
	           /// Leaves every field at 0. The loaders in this class never use it; they always go
	           /// through the full constructor.
	           /// </summary>
	           public card_info_data() {}
	           /// <summary>
	           /// Takes all 83 values by position, in the order the fields are declared. Every
	           /// parameter is an int, so the compiler cannot catch two arguments swapped at a call
	           /// site; a swap would silently store one column's value in another field. The three
	           /// call sites below must keep exactly this order.
	           /// </summary>
	           public card_info_data(int id,int suits,int number,int name,int description,int property_up1,int property_up2,int property_up3,int property_up4,int property_up5,int split_num,int soul_value,int soul_gold,int rune_grade10,int rune_grade11,int rune_grade12,int rune_grade13,int rune_grade14,int rune_grade15,int rune_grade20,int rune_grade21,int rune_grade22,int rune_grade23,int rune_grade24,int rune_grade25,int rune_grade30,int rune_grade31,int rune_grade32,int rune_grade33,int rune_grade34,int rune_grade35,int rune_grade40,int rune_grade41,int rune_grade42,int rune_grade43,int rune_grade44,int rune_grade45,int rune_grade50,int rune_grade51,int rune_grade52,int rune_grade53,int rune_grade54,int rune_grade55,int gold_grade10,int gold_grade11,int gold_grade12,int gold_grade13,int gold_grade14,int gold_grade15,int gold_grade20,int gold_grade21,int gold_grade22,int gold_grade23,int gold_grade24,int gold_grade25,int gold_grade30,int gold_grade31,int gold_grade32,int gold_grade33,int gold_grade34,int gold_grade35,int gold_grade40,int gold_grade41,int gold_grade42,int gold_grade43,int gold_grade44,int gold_grade45,int gold_grade50,int gold_grade51,int gold_grade52,int gold_grade53,int gold_grade54,int gold_grade55,int soul_star1,int soul_star2,int soul_star3,int soul_star4,int soul_star5,int gold_star1,int gold_star2,int gold_star3,int gold_star4,int gold_star5)
	           {
	                   // Copies each argument into the field of the same name. The this. prefix is
	                   // needed because the parameters shadow the fields.
	                   this.id = id;
	                   this.suits = suits;
	                   this.number = number;
	                   this.name = name;
	                   this.description = description;
	                   this.property_up1 = property_up1;
	                   this.property_up2 = property_up2;
	                   this.property_up3 = property_up3;
	                   this.property_up4 = property_up4;
	                   this.property_up5 = property_up5;
	                   this.split_num = split_num;
	                   this.soul_value = soul_value;
	                   this.soul_gold = soul_gold;
	                   // Rune block assignments, 30 in the 10–55 pattern, in parameter order.
	                   this.rune_grade10 = rune_grade10;
	                   this.rune_grade11 = rune_grade11;
	                   this.rune_grade12 = rune_grade12;
	                   this.rune_grade13 = rune_grade13;
	                   this.rune_grade14 = rune_grade14;
	                   this.rune_grade15 = rune_grade15;
	                   this.rune_grade20 = rune_grade20;
	                   this.rune_grade21 = rune_grade21;
	                   this.rune_grade22 = rune_grade22;
	                   this.rune_grade23 = rune_grade23;
	                   this.rune_grade24 = rune_grade24;
	                   this.rune_grade25 = rune_grade25;
	                   this.rune_grade30 = rune_grade30;
	                   this.rune_grade31 = rune_grade31;
	                   this.rune_grade32 = rune_grade32;
	                   this.rune_grade33 = rune_grade33;
	                   this.rune_grade34 = rune_grade34;
	                   this.rune_grade35 = rune_grade35;
	                   this.rune_grade40 = rune_grade40;
	                   this.rune_grade41 = rune_grade41;
	                   this.rune_grade42 = rune_grade42;
	                   this.rune_grade43 = rune_grade43;
	                   this.rune_grade44 = rune_grade44;
	                   this.rune_grade45 = rune_grade45;
	                   this.rune_grade50 = rune_grade50;
	                   this.rune_grade51 = rune_grade51;
	                   this.rune_grade52 = rune_grade52;
	                   this.rune_grade53 = rune_grade53;
	                   this.rune_grade54 = rune_grade54;
	                   this.rune_grade55 = rune_grade55;
	                   // Gold block assignments, in the same pattern and order as the rune block
	                   // above.
	                   this.gold_grade10 = gold_grade10;
	                   this.gold_grade11 = gold_grade11;
	                   this.gold_grade12 = gold_grade12;
	                   this.gold_grade13 = gold_grade13;
	                   this.gold_grade14 = gold_grade14;
	                   this.gold_grade15 = gold_grade15;
	                   this.gold_grade20 = gold_grade20;
	                   this.gold_grade21 = gold_grade21;
	                   this.gold_grade22 = gold_grade22;
	                   this.gold_grade23 = gold_grade23;
	                   this.gold_grade24 = gold_grade24;
	                   this.gold_grade25 = gold_grade25;
	                   this.gold_grade30 = gold_grade30;
	                   this.gold_grade31 = gold_grade31;
	                   this.gold_grade32 = gold_grade32;
	                   this.gold_grade33 = gold_grade33;
	                   this.gold_grade34 = gold_grade34;
	                   this.gold_grade35 = gold_grade35;
	                   this.gold_grade40 = gold_grade40;
	                   this.gold_grade41 = gold_grade41;
	                   this.gold_grade42 = gold_grade42;
	                   this.gold_grade43 = gold_grade43;
	                   this.gold_grade44 = gold_grade44;
	                   this.gold_grade45 = gold_grade45;
	                   this.gold_grade50 = gold_grade50;
	                   this.gold_grade51 = gold_grade51;
	                   this.gold_grade52 = gold_grade52;
	                   this.gold_grade53 = gold_grade53;
	                   this.gold_grade54 = gold_grade54;
	                   this.gold_grade55 = gold_grade55;
	                   // Star fields last, mirroring the tail of the parameter list.
	                   this.soul_star1 = soul_star1;
	                   this.soul_star2 = soul_star2;
	                   this.soul_star3 = soul_star3;
	                   this.soul_star4 = soul_star4;
	                   this.soul_star5 = soul_star5;
	                   this.gold_star1 = gold_star1;
	                   this.gold_star2 = gold_star2;
	                   this.gold_star3 = gold_star3;
	                   this.gold_star4 = gold_star4;
	                   this.gold_star5 = gold_star5;
	           }
	       }

	       /// <summary>
	       /// Cache shared by all callers, keyed by id. GetDataById fills it one row at a time,
	       /// readData adds rows it has not yet seen, LoadAllData replaces its contents and
	       /// UnLoadAllData empties it. Because it is public, outside code can also change it
	       /// directly; an entry removed that way is fetched again from the database on the next
	       /// GetDataById for that id.
	       /// </summary>
	       public static Dictionary<int, card_info_data> dataMap = new Dictionary<int, card_info_data>();

	       /// <summary>
	       /// Counts rows in the table through the database, whatever the cache holds: a table of
	       /// 500 rows gives 500 even if dataMap holds 3.
	       /// </summary>
	       public static int GetDataCount()
	       {
	           // GetInstance is called on each use rather than kept in a field, so the count uses
	           // whatever accessor the manager returns at call time.
	           return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
	       }

	       /// <summary>
	       /// Counts rows that match the conditions, given as three arrays in the same shape
	       /// AddData builds for its lookup: col {"id"}, op {"="}, value {"1001"}.
	       /// </summary>
	       public static int GetDataCount(string[] col, string[] op, string[] value)
	       {
	           // The arrays are passed on unchanged and dataMap is not consulted, so the result
	           // does not depend on what has been cached.
	           return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
	       }

	       /// <summary>
	       /// Loads one row by id into dataMap and reports whether a row was found. Its only caller
	       /// is GetDataById after a cache miss, so it does not check for an existing entry; if it
	       /// were called for an id already cached, dataMap.Add would throw.
	       /// </summary>
	       private static bool AddData(int idParm)
	       {
	           // SelectWhere takes condition values as strings, so the id is turned into text
	           // here: 1001 becomes "1001".
	           string idStr = Convert.ToString(idParm);
	           // Asks for every column ("*") of the rows whose id column equals idStr, using one
	           // condition built from three single-element arrays.
	           SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, new string[]{ "id" }, new string[]{ "=" }, new string[]{ idStr });

	           // Read moves to the first result row and returns false when there is none. In that
	           // case the accessor is closed before returning false, which makes GetDataById
	           // return null.
	           if (!reader.Read())
				{
					DataBaseMgr.GetInstance().staticDBA.Close();
					return false;
				}

	           // Only the first matching row is read. Each column is found by name with
	           // GetOrdinal, so the column order in the table does not matter, but every name must
	           // exist and GetInt32 expects an integer value in it.
	           int id = reader.GetInt32(reader.GetOrdinal("id"));
	           int suits = reader.GetInt32(reader.GetOrdinal("suits"));
	           int number = reader.GetInt32(reader.GetOrdinal("number"));
	           int name = reader.GetInt32(reader.GetOrdinal("name"));
	           int description = reader.GetInt32(reader.GetOrdinal("description"));
	           int property_up1 = reader.GetInt32(reader.GetOrdinal("property_up1"));
	           int property_up2 = reader.GetInt32(reader.GetOrdinal("property_up2"));
	           int property_up3 = reader.GetInt32(reader.GetOrdinal("property_up3"));
	           int property_up4 = reader.GetInt32(reader.GetOrdinal("property_up4"));
	           int property_up5 = reader.GetInt32(reader.GetOrdinal("property_up5"));
	           int split_num = reader.GetInt32(reader.GetOrdinal("split_num"));
	           int soul_value = reader.GetInt32(reader.GetOrdinal("soul_value"));
	           int soul_gold = reader.GetInt32(reader.GetOrdinal("soul_gold"));
	           // The 30 rune_grade columns, read in the 10–55 order the constructor expects.
	           int rune_grade10 = reader.GetInt32(reader.GetOrdinal("rune_grade10"));
	           int rune_grade11 = reader.GetInt32(reader.GetOrdinal("rune_grade11"));
	           int rune_grade12 = reader.GetInt32(reader.GetOrdinal("rune_grade12"));
	           int rune_grade13 = reader.GetInt32(reader.GetOrdinal("rune_grade13"));
	           int rune_grade14 = reader.GetInt32(reader.GetOrdinal("rune_grade14"));
	           int rune_grade15 = reader.GetInt32(reader.GetOrdinal("rune_grade15"));
	           int rune_grade20 = reader.GetInt32(reader.GetOrdinal("rune_grade20"));
	           int rune_grade21 = reader.GetInt32(reader.GetOrdinal("rune_grade21"));
	           int rune_grade22 = reader.GetInt32(reader.GetOrdinal("rune_grade22"));
	           int rune_grade23 = reader.GetInt32(reader.GetOrdinal("rune_grade23"));
	           int rune_grade24 = reader.GetInt32(reader.GetOrdinal("rune_grade24"));
	           int rune_grade25 = reader.GetInt32(reader.GetOrdinal("rune_grade25"));
	           int rune_grade30 = reader.GetInt32(reader.GetOrdinal("rune_grade30"));
	           int rune_grade31 = reader.GetInt32(reader.GetOrdinal("rune_grade31"));
	           int rune_grade32 = reader.GetInt32(reader.GetOrdinal("rune_grade32"));
	           int rune_grade33 = reader.GetInt32(reader.GetOrdinal("rune_grade33"));
	           int rune_grade34 = reader.GetInt32(reader.GetOrdinal("rune_grade34"));
	           int rune_grade35 = reader.GetInt32(reader.GetOrdinal("rune_grade35"));
	           int rune_grade40 = reader.GetInt32(reader.GetOrdinal("rune_grade40"));
	           int rune_grade41 = reader.GetInt32(reader.GetOrdinal("rune_grade41"));
	           int rune_grade42 = reader.GetInt32(reader.GetOrdinal("rune_grade42"));
	           int rune_grade43 = reader.GetInt32(reader.GetOrdinal("rune_grade43"));
	           int rune_grade44 = reader.GetInt32(reader.GetOrdinal("rune_grade44"));
	           int rune_grade45 = reader.GetInt32(reader.GetOrdinal("rune_grade45"));
	           int rune_grade50 = reader.GetInt32(reader.GetOrdinal("rune_grade50"));
	           int rune_grade51 = reader.GetInt32(reader.GetOrdinal("rune_grade51"));
	           int rune_grade52 = reader.GetInt32(reader.GetOrdinal("rune_grade52"));
	           int rune_grade53 = reader.GetInt32(reader.GetOrdinal("rune_grade53"));
	           int rune_grade54 = reader.GetInt32(reader.GetOrdinal("rune_grade54"));
	           int rune_grade55 = reader.GetInt32(reader.GetOrdinal("rune_grade55"));
	           // The 30 gold_grade columns, in the same order as the rune block.
	           int gold_grade10 = reader.GetInt32(reader.GetOrdinal("gold_grade10"));
	           int gold_grade11 = reader.GetInt32(reader.GetOrdinal("gold_grade11"));
	           int gold_grade12 = reader.GetInt32(reader.GetOrdinal("gold_grade12"));
	           int gold_grade13 = reader.GetInt32(reader.GetOrdinal("gold_grade13"));
	           int gold_grade14 = reader.GetInt32(reader.GetOrdinal("gold_grade14"));
	           int gold_grade15 = reader.GetInt32(reader.GetOrdinal("gold_grade15"));
	           int gold_grade20 = reader.GetInt32(reader.GetOrdinal("gold_grade20"));
	           int gold_grade21 = reader.GetInt32(reader.GetOrdinal("gold_grade21"));
	           int gold_grade22 = reader.GetInt32(reader.GetOrdinal("gold_grade22"));
	           int gold_grade23 = reader.GetInt32(reader.GetOrdinal("gold_grade23"));
	           int gold_grade24 = reader.GetInt32(reader.GetOrdinal("gold_grade24"));
	           int gold_grade25 = reader.GetInt32(reader.GetOrdinal("gold_grade25"));
	           int gold_grade30 = reader.GetInt32(reader.GetOrdinal("gold_grade30"));
	           int gold_grade31 = reader.GetInt32(reader.GetOrdinal("gold_grade31"));
	           int gold_grade32 = reader.GetInt32(reader.GetOrdinal("gold_grade32"));
	           int gold_grade33 = reader.GetInt32(reader.GetOrdinal("gold_grade33"));
	           int gold_grade34 = reader.GetInt32(reader.GetOrdinal("gold_grade34"));
	           int gold_grade35 = reader.GetInt32(reader.GetOrdinal("gold_grade35"));
	           int gold_grade40 = reader.GetInt32(reader.GetOrdinal("gold_grade40"));
	           int gold_grade41 = reader.GetInt32(reader.GetOrdinal("gold_grade41"));
	           int gold_grade42 = reader.GetInt32(reader.GetOrdinal("gold_grade42"));
	           int gold_grade43 = reader.GetInt32(reader.GetOrdinal("gold_grade43"));
	           int gold_grade44 = reader.GetInt32(reader.GetOrdinal("gold_grade44"));
	           int gold_grade45 = reader.GetInt32(reader.GetOrdinal("gold_grade45"));
	           int gold_grade50 = reader.GetInt32(reader.GetOrdinal("gold_grade50"));
	           int gold_grade51 = reader.GetInt32(reader.GetOrdinal("gold_grade51"));
	           int gold_grade52 = reader.GetInt32(reader.GetOrdinal("gold_grade52"));
	           int gold_grade53 = reader.GetInt32(reader.GetOrdinal("gold_grade53"));
	           int gold_grade54 = reader.GetInt32(reader.GetOrdinal("gold_grade54"));
	           int gold_grade55 = reader.GetInt32(reader.GetOrdinal("gold_grade55"));
	           // The ten star columns that end the constructor's argument list.
	           int soul_star1 = reader.GetInt32(reader.GetOrdinal("soul_star1"));
	           int soul_star2 = reader.GetInt32(reader.GetOrdinal("soul_star2"));
	           int soul_star3 = reader.GetInt32(reader.GetOrdinal("soul_star3"));
	           int soul_star4 = reader.GetInt32(reader.GetOrdinal("soul_star4"));
	           int soul_star5 = reader.GetInt32(reader.GetOrdinal("soul_star5"));
	           int gold_star1 = reader.GetInt32(reader.GetOrdinal("gold_star1"));
	           int gold_star2 = reader.GetInt32(reader.GetOrdinal("gold_star2"));
	           int gold_star3 = reader.GetInt32(reader.GetOrdinal("gold_star3"));
	           int gold_star4 = reader.GetInt32(reader.GetOrdinal("gold_star4"));
	           int gold_star5 = reader.GetInt32(reader.GetOrdinal("gold_star5"));
	           // Builds the row object with its arguments in constructor order. The key added next
	           // is the id read from the row, not idParm, though the query's condition makes the
	           // two equal.
	           card_info_data elem = new card_info_data(id, suits, number, name, description, property_up1, property_up2, property_up3, property_up4, property_up5, split_num, soul_value, soul_gold, rune_grade10, rune_grade11, rune_grade12, rune_grade13, rune_grade14, rune_grade15, rune_grade20, rune_grade21, rune_grade22, rune_grade23, rune_grade24, rune_grade25, rune_grade30, rune_grade31, rune_grade32, rune_grade33, rune_grade34, rune_grade35, rune_grade40, rune_grade41, rune_grade42, rune_grade43, rune_grade44, rune_grade45, rune_grade50, rune_grade51, rune_grade52, rune_grade53, rune_grade54, rune_grade55, gold_grade10, gold_grade11, gold_grade12, gold_grade13, gold_grade14, gold_grade15, gold_grade20, gold_grade21, gold_grade22, gold_grade23, gold_grade24, gold_grade25, gold_grade30, gold_grade31, gold_grade32, gold_grade33, gold_grade34, gold_grade35, gold_grade40, gold_grade41, gold_grade42, gold_grade43, gold_grade44, gold_grade45, gold_grade50, gold_grade51, gold_grade52, gold_grade53, gold_grade54, gold_grade55, soul_star1, soul_star2, soul_star3, soul_star4, soul_star5, gold_star1, gold_star2, gold_star3, gold_star4, gold_star5);
	           // Add throws on an existing key. This line is reached only after ContainsKey
	           // returned false for this id.
	           dataMap.Add(id, elem);
	           // The accessor is closed on the success path too, after every column has been
	           // copied out of the reader, and nothing after this uses the reader.
	           DataBaseMgr.GetInstance().staticDBA.Close();
	           return true;
	       }

	       /// <summary>
	       /// Cache-first lookup. If id 1001 is not cached, AddData runs; when it finds the row, it
	       /// caches it and the method returns dataMap[1001], and a later call for 1001 returns
	       /// that same object without a query. If AddData finds no row, the method returns null
	       /// and caches nothing, so every later call for that id queries again.
	       /// </summary>
	       public static card_info_data GetDataById(int id)
	       {
	           // The && short-circuits: AddData runs only on a cache miss, and null is returned
	           // only when the database cannot fill that miss.
	           if (!dataMap.ContainsKey(id) && !AddData(id))
	               return null;
	           return dataMap[id];
	       }

	       /// <summary>
	       /// Shared row reader for the GetDataByQuery overloads. It turns every row of a query
	       /// that has already run into a card_info_data, returns them in reader order, and adds to
	       /// dataMap any ids it does not yet hold. An empty result gives an empty list, not null.
	       /// </summary>
	       private static List<card_info_data> readData(SqliteDataReader reader)
	       {
	           List<card_info_data> list = new List<card_info_data>();
	           // Loops until Read returns false, so each result row is visited once. A query that
	           // returns 0 rows skips the loop and only closes the accessor.
	           while (reader.Read())
				{
					// The same by-name column reads as in AddData, repeated for every row.
					int id = reader.GetInt32(reader.GetOrdinal("id"));
	           int suits = reader.GetInt32(reader.GetOrdinal("suits"));
	           int number = reader.GetInt32(reader.GetOrdinal("number"));
	           int name = reader.GetInt32(reader.GetOrdinal("name"));
	           int description = reader.GetInt32(reader.GetOrdinal("description"));
	           int property_up1 = reader.GetInt32(reader.GetOrdinal("property_up1"));
	           int property_up2 = reader.GetInt32(reader.GetOrdinal("property_up2"));
	           int property_up3 = reader.GetInt32(reader.GetOrdinal("property_up3"));
	           int property_up4 = reader.GetInt32(reader.GetOrdinal("property_up4"));
	           int property_up5 = reader.GetInt32(reader.GetOrdinal("property_up5"));
	           int split_num = reader.GetInt32(reader.GetOrdinal("split_num"));
	           int soul_value = reader.GetInt32(reader.GetOrdinal("soul_value"));
	           int soul_gold = reader.GetInt32(reader.GetOrdinal("soul_gold"));
	           int rune_grade10 = reader.GetInt32(reader.GetOrdinal("rune_grade10"));
	           int rune_grade11 = reader.GetInt32(reader.GetOrdinal("rune_grade11"));
	           int rune_grade12 = reader.GetInt32(reader.GetOrdinal("rune_grade12"));
	           int rune_grade13 = reader.GetInt32(reader.GetOrdinal("rune_grade13"));
	           int rune_grade14 = reader.GetInt32(reader.GetOrdinal("rune_grade14"));
	           int rune_grade15 = reader.GetInt32(reader.GetOrdinal("rune_grade15"));
	           int rune_grade20 = reader.GetInt32(reader.GetOrdinal("rune_grade20"));
	           int rune_grade21 = reader.GetInt32(reader.GetOrdinal("rune_grade21"));
	           int rune_grade22 = reader.GetInt32(reader.GetOrdinal("rune_grade22"));
	           int rune_grade23 = reader.GetInt32(reader.GetOrdinal("rune_grade23"));
	           int rune_grade24 = reader.GetInt32(reader.GetOrdinal("rune_grade24"));
	           int rune_grade25 = reader.GetInt32(reader.GetOrdinal("rune_grade25"));
	           int rune_grade30 = reader.GetInt32(reader.GetOrdinal("rune_grade30"));
	           int rune_grade31 = reader.GetInt32(reader.GetOrdinal("rune_grade31"));
	           int rune_grade32 = reader.GetInt32(reader.GetOrdinal("rune_grade32"));
	           int rune_grade33 = reader.GetInt32(reader.GetOrdinal("rune_grade33"));
	           int rune_grade34 = reader.GetInt32(reader.GetOrdinal("rune_grade34"));
	           int rune_grade35 = reader.GetInt32(reader.GetOrdinal("rune_grade35"));
	           int rune_grade40 = reader.GetInt32(reader.GetOrdinal("rune_grade40"));
	           int rune_grade41 = reader.GetInt32(reader.GetOrdinal("rune_grade41"));
	           int rune_grade42 = reader.GetInt32(reader.GetOrdinal("rune_grade42"));
	           int rune_grade43 = reader.GetInt32(reader.GetOrdinal("rune_grade43"));
	           int rune_grade44 = reader.GetInt32(reader.GetOrdinal("rune_grade44"));
	           int rune_grade45 = reader.GetInt32(reader.GetOrdinal("rune_grade45"));
	           int rune_grade50 = reader.GetInt32(reader.GetOrdinal("rune_grade50"));
	           int rune_grade51 = reader.GetInt32(reader.GetOrdinal("rune_grade51"));
	           int rune_grade52 = reader.GetInt32(reader.GetOrdinal("rune_grade52"));
	           int rune_grade53 = reader.GetInt32(reader.GetOrdinal("rune_grade53"));
	           int rune_grade54 = reader.GetInt32(reader.GetOrdinal("rune_grade54"));
	           int rune_grade55 = reader.GetInt32(reader.GetOrdinal("rune_grade55"));
	           int gold_grade10 = reader.GetInt32(reader.GetOrdinal("gold_grade10"));
	           int gold_grade11 = reader.GetInt32(reader.GetOrdinal("gold_grade11"));
	           int gold_grade12 = reader.GetInt32(reader.GetOrdinal("gold_grade12"));
	           int gold_grade13 = reader.GetInt32(reader.GetOrdinal("gold_grade13"));
	           int gold_grade14 = reader.GetInt32(reader.GetOrdinal("gold_grade14"));
	           int gold_grade15 = reader.GetInt32(reader.GetOrdinal("gold_grade15"));
	           int gold_grade20 = reader.GetInt32(reader.GetOrdinal("gold_grade20"));
	           int gold_grade21 = reader.GetInt32(reader.GetOrdinal("gold_grade21"));
	           int gold_grade22 = reader.GetInt32(reader.GetOrdinal("gold_grade22"));
	           int gold_grade23 = reader.GetInt32(reader.GetOrdinal("gold_grade23"));
	           int gold_grade24 = reader.GetInt32(reader.GetOrdinal("gold_grade24"));
	           int gold_grade25 = reader.GetInt32(reader.GetOrdinal("gold_grade25"));
	           int gold_grade30 = reader.GetInt32(reader.GetOrdinal("gold_grade30"));
	           int gold_grade31 = reader.GetInt32(reader.GetOrdinal("gold_grade31"));
	           int gold_grade32 = reader.GetInt32(reader.GetOrdinal("gold_grade32"));
	           int gold_grade33 = reader.GetInt32(reader.GetOrdinal("gold_grade33"));
	           int gold_grade34 = reader.GetInt32(reader.GetOrdinal("gold_grade34"));
	           int gold_grade35 = reader.GetInt32(reader.GetOrdinal("gold_grade35"));
	           int gold_grade40 = reader.GetInt32(reader.GetOrdinal("gold_grade40"));
	           int gold_grade41 = reader.GetInt32(reader.GetOrdinal("gold_grade41"));
	           int gold_grade42 = reader.GetInt32(reader.GetOrdinal("gold_grade42"));
	           int gold_grade43 = reader.GetInt32(reader.GetOrdinal("gold_grade43"));
	           int gold_grade44 = reader.GetInt32(reader.GetOrdinal("gold_grade44"));
	           int gold_grade45 = reader.GetInt32(reader.GetOrdinal("gold_grade45"));
	           int gold_grade50 = reader.GetInt32(reader.GetOrdinal("gold_grade50"));
	           int gold_grade51 = reader.GetInt32(reader.GetOrdinal("gold_grade51"));
	           int gold_grade52 = reader.GetInt32(reader.GetOrdinal("gold_grade52"));
	           int gold_grade53 = reader.GetInt32(reader.GetOrdinal("gold_grade53"));
	           int gold_grade54 = reader.GetInt32(reader.GetOrdinal("gold_grade54"));
	           int gold_grade55 = reader.GetInt32(reader.GetOrdinal("gold_grade55"));
	           int soul_star1 = reader.GetInt32(reader.GetOrdinal("soul_star1"));
	           int soul_star2 = reader.GetInt32(reader.GetOrdinal("soul_star2"));
	           int soul_star3 = reader.GetInt32(reader.GetOrdinal("soul_star3"));
	           int soul_star4 = reader.GetInt32(reader.GetOrdinal("soul_star4"));
	           int soul_star5 = reader.GetInt32(reader.GetOrdinal("soul_star5"));
	           int gold_star1 = reader.GetInt32(reader.GetOrdinal("gold_star1"));
	           int gold_star2 = reader.GetInt32(reader.GetOrdinal("gold_star2"));
	           int gold_star3 = reader.GetInt32(reader.GetOrdinal("gold_star3"));
	           int gold_star4 = reader.GetInt32(reader.GetOrdinal("gold_star4"));
	           int gold_star5 = reader.GetInt32(reader.GetOrdinal("gold_star5"));
		           // A new object is built for every row, in constructor argument order, even when
		           // its id is already cached.
		           card_info_data elem = new card_info_data(id, suits, number, name, description, property_up1, property_up2, property_up3, property_up4, property_up5, split_num, soul_value, soul_gold, rune_grade10, rune_grade11, rune_grade12, rune_grade13, rune_grade14, rune_grade15, rune_grade20, rune_grade21, rune_grade22, rune_grade23, rune_grade24, rune_grade25, rune_grade30, rune_grade31, rune_grade32, rune_grade33, rune_grade34, rune_grade35, rune_grade40, rune_grade41, rune_grade42, rune_grade43, rune_grade44, rune_grade45, rune_grade50, rune_grade51, rune_grade52, rune_grade53, rune_grade54, rune_grade55, gold_grade10, gold_grade11, gold_grade12, gold_grade13, gold_grade14, gold_grade15, gold_grade20, gold_grade21, gold_grade22, gold_grade23, gold_grade24, gold_grade25, gold_grade30, gold_grade31, gold_grade32, gold_grade33, gold_grade34, gold_grade35, gold_grade40, gold_grade41, gold_grade42, gold_grade43, gold_grade44, gold_grade45, gold_grade50, gold_grade51, gold_grade52, gold_grade53, gold_grade54, gold_grade55, soul_star1, soul_star2, soul_star3, soul_star4, soul_star5, gold_star1, gold_star2, gold_star3, gold_star4, gold_star5);
	               // Existing cache entries are kept. If id 7 was cached earlier, the list gets
	               // the freshly read object while dataMap keeps the older one, so the two are
	               // different instances. This check also stops an id that appears twice in one
	               // result from making Add throw.
	               if (!dataMap.ContainsKey(id))
	               {
	                   dataMap.Add(id, elem);
	               }
	               // Every row goes into the returned list, including rows whose id was already
	               // cached or appears more than once.
	               list.Add(elem);
				}
	           // Closed once, after the loop, when the reader has been read to the end.
	           DataBaseMgr.GetInstance().staticDBA.Close();
	           return list;
	       }

	       /// <summary>
	       /// Filtered query over all columns. The three condition arrays go to SelectWhere
	       /// unchanged, and readData reads and caches the rows.
	       /// </summary>
	       public static List<card_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
	       {
	           // Always selects "*", because readData reads all 83 columns by name and would fail
	           // on a narrower column list.
	           SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, col, op, value);
	           return readData(reader);
	       }

	       /// <summary>
	       /// Adds ordering: orderItem and orderOp are passed to SelectWhere after the conditions,
	       /// and readData keeps the reader's row order in the returned list.
	       /// </summary>
	       public static List<card_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
	       {
	           // The same all-column selection as the plain overload, with the two ordering arrays
	           // appended.
	           SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, col, op, value, orderItem, orderOp);
	           return readData(reader);
	       }

	       /// <summary>
	       /// Adds start and count, passed through after the conditions. readData returns exactly
	       /// the rows the reader produces for them, and rows read across several calls build up in
	       /// dataMap.
	       /// </summary>
	       public static List<card_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
	       {
	           SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, col, op, value, start , count);
	           return readData(reader);
	       }

	       /// <summary>
	       /// Combines the ordering and paging arguments of the two overloads above and passes all
	       /// of them to SelectWhere in that order.
	       /// </summary>
	       public static List<card_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
	       {
	           SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {"*"}, col, op, value, orderItem, orderOp, start, count);
	           return readData(reader);
	       }

	       /// <summary>
	       /// Replaces the cache with every row of the table. Entries added earlier by GetDataById
	       /// or the queries are discarded and rebuilt from the database, so objects a caller still
	       /// holds from before are no longer the ones stored in dataMap.
	       /// </summary>
	       public static void LoadAllData() 
	       {
				// Must come before the reads: without clearing, the first id that was already
				// cached would make dataMap.Add below throw.
				UnLoadAllData();
				// Reads the whole table with no conditions, unlike the query methods.
				SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
				// One iteration per table row; an empty table leaves dataMap empty.
				while(reader.Read())
				{
					// The column reads match readData and AddData. A column missing from the table
					// stops the load partway, leaving dataMap holding only the rows read before
					// it.
					int id = reader.GetInt32(reader.GetOrdinal("id"));
	           int suits = reader.GetInt32(reader.GetOrdinal("suits"));
	           int number = reader.GetInt32(reader.GetOrdinal("number"));
	           int name = reader.GetInt32(reader.GetOrdinal("name"));
	           int description = reader.GetInt32(reader.GetOrdinal("description"));
	           int property_up1 = reader.GetInt32(reader.GetOrdinal("property_up1"));
	           int property_up2 = reader.GetInt32(reader.GetOrdinal("property_up2"));
	           int property_up3 = reader.GetInt32(reader.GetOrdinal("property_up3"));
	           int property_up4 = reader.GetInt32(reader.GetOrdinal("property_up4"));
	           int property_up5 = reader.GetInt32(reader.GetOrdinal("property_up5"));
	           int split_num = reader.GetInt32(reader.GetOrdinal("split_num"));
	           int soul_value = reader.GetInt32(reader.GetOrdinal("soul_value"));
	           int soul_gold = reader.GetInt32(reader.GetOrdinal("soul_gold"));
	           int rune_grade10 = reader.GetInt32(reader.GetOrdinal("rune_grade10"));
	           int rune_grade11 = reader.GetInt32(reader.GetOrdinal("rune_grade11"));
	           int rune_grade12 = reader.GetInt32(reader.GetOrdinal("rune_grade12"));
	           int rune_grade13 = reader.GetInt32(reader.GetOrdinal("rune_grade13"));
	           int rune_grade14 = reader.GetInt32(reader.GetOrdinal("rune_grade14"));
	           int rune_grade15 = reader.GetInt32(reader.GetOrdinal("rune_grade15"));
	           int rune_grade20 = reader.GetInt32(reader.GetOrdinal("rune_grade20"));
	           int rune_grade21 = reader.GetInt32(reader.GetOrdinal("rune_grade21"));
	           int rune_grade22 = reader.GetInt32(reader.GetOrdinal("rune_grade22"));
	           int rune_grade23 = reader.GetInt32(reader.GetOrdinal("rune_grade23"));
	           int rune_grade24 = reader.GetInt32(reader.GetOrdinal("rune_grade24"));
	           int rune_grade25 = reader.GetInt32(reader.GetOrdinal("rune_grade25"));
	           int rune_grade30 = reader.GetInt32(reader.GetOrdinal("rune_grade30"));
	           int rune_grade31 = reader.GetInt32(reader.GetOrdinal("rune_grade31"));
	           int rune_grade32 = reader.GetInt32(reader.GetOrdinal("rune_grade32"));
	           int rune_grade33 = reader.GetInt32(reader.GetOrdinal("rune_grade33"));
	           int rune_grade34 = reader.GetInt32(reader.GetOrdinal("rune_grade34"));
	           int rune_grade35 = reader.GetInt32(reader.GetOrdinal("rune_grade35"));
	           int rune_grade40 = reader.GetInt32(reader.GetOrdinal("rune_grade40"));
	           int rune_grade41 = reader.GetInt32(reader.GetOrdinal("rune_grade41"));
	           int rune_grade42 = reader.GetInt32(reader.GetOrdinal("rune_grade42"));
	           int rune_grade43 = reader.GetInt32(reader.GetOrdinal("rune_grade43"));
	           int rune_grade44 = reader.GetInt32(reader.GetOrdinal("rune_grade44"));
	           int rune_grade45 = reader.GetInt32(reader.GetOrdinal("rune_grade45"));
	           int rune_grade50 = reader.GetInt32(reader.GetOrdinal("rune_grade50"));
	           int rune_grade51 = reader.GetInt32(reader.GetOrdinal("rune_grade51"));
	           int rune_grade52 = reader.GetInt32(reader.GetOrdinal("rune_grade52"));
	           int rune_grade53 = reader.GetInt32(reader.GetOrdinal("rune_grade53"));
	           int rune_grade54 = reader.GetInt32(reader.GetOrdinal("rune_grade54"));
	           int rune_grade55 = reader.GetInt32(reader.GetOrdinal("rune_grade55"));
	           int gold_grade10 = reader.GetInt32(reader.GetOrdinal("gold_grade10"));
	           int gold_grade11 = reader.GetInt32(reader.GetOrdinal("gold_grade11"));
	           int gold_grade12 = reader.GetInt32(reader.GetOrdinal("gold_grade12"));
	           int gold_grade13 = reader.GetInt32(reader.GetOrdinal("gold_grade13"));
	           int gold_grade14 = reader.GetInt32(reader.GetOrdinal("gold_grade14"));
	           int gold_grade15 = reader.GetInt32(reader.GetOrdinal("gold_grade15"));
	           int gold_grade20 = reader.GetInt32(reader.GetOrdinal("gold_grade20"));
	           int gold_grade21 = reader.GetInt32(reader.GetOrdinal("gold_grade21"));
	           int gold_grade22 = reader.GetInt32(reader.GetOrdinal("gold_grade22"));
	           int gold_grade23 = reader.GetInt32(reader.GetOrdinal("gold_grade23"));
	           int gold_grade24 = reader.GetInt32(reader.GetOrdinal("gold_grade24"));
	           int gold_grade25 = reader.GetInt32(reader.GetOrdinal("gold_grade25"));
	           int gold_grade30 = reader.GetInt32(reader.GetOrdinal("gold_grade30"));
	           int gold_grade31 = reader.GetInt32(reader.GetOrdinal("gold_grade31"));
	           int gold_grade32 = reader.GetInt32(reader.GetOrdinal("gold_grade32"));
	           int gold_grade33 = reader.GetInt32(reader.GetOrdinal("gold_grade33"));
	           int gold_grade34 = reader.GetInt32(reader.GetOrdinal("gold_grade34"));
	           int gold_grade35 = reader.GetInt32(reader.GetOrdinal("gold_grade35"));
	           int gold_grade40 = reader.GetInt32(reader.GetOrdinal("gold_grade40"));
	           int gold_grade41 = reader.GetInt32(reader.GetOrdinal("gold_grade41"));
	           int gold_grade42 = reader.GetInt32(reader.GetOrdinal("gold_grade42"));
	           int gold_grade43 = reader.GetInt32(reader.GetOrdinal("gold_grade43"));
	           int gold_grade44 = reader.GetInt32(reader.GetOrdinal("gold_grade44"));
	           int gold_grade45 = reader.GetInt32(reader.GetOrdinal("gold_grade45"));
	           int gold_grade50 = reader.GetInt32(reader.GetOrdinal("gold_grade50"));
	           int gold_grade51 = reader.GetInt32(reader.GetOrdinal("gold_grade51"));
	           int gold_grade52 = reader.GetInt32(reader.GetOrdinal("gold_grade52"));
	           int gold_grade53 = reader.GetInt32(reader.GetOrdinal("gold_grade53"));
	           int gold_grade54 = reader.GetInt32(reader.GetOrdinal("gold_grade54"));
	           int gold_grade55 = reader.GetInt32(reader.GetOrdinal("gold_grade55"));
	           int soul_star1 = reader.GetInt32(reader.GetOrdinal("soul_star1"));
	           int soul_star2 = reader.GetInt32(reader.GetOrdinal("soul_star2"));
	           int soul_star3 = reader.GetInt32(reader.GetOrdinal("soul_star3"));
	           int soul_star4 = reader.GetInt32(reader.GetOrdinal("soul_star4"));
	           int soul_star5 = reader.GetInt32(reader.GetOrdinal("soul_star5"));
	           int gold_star1 = reader.GetInt32(reader.GetOrdinal("gold_star1"));
	           int gold_star2 = reader.GetInt32(reader.GetOrdinal("gold_star2"));
	           int gold_star3 = reader.GetInt32(reader.GetOrdinal("gold_star3"));
	           int gold_star4 = reader.GetInt32(reader.GetOrdinal("gold_star4"));
	           int gold_star5 = reader.GetInt32(reader.GetOrdinal("gold_star5"));
		           // Same constructor argument order as the other two readers.
		           card_info_data elem = new card_info_data(id, suits, number, name, description, property_up1, property_up2, property_up3, property_up4, property_up5, split_num, soul_value, soul_gold, rune_grade10, rune_grade11, rune_grade12, rune_grade13, rune_grade14, rune_grade15, rune_grade20, rune_grade21, rune_grade22, rune_grade23, rune_grade24, rune_grade25, rune_grade30, rune_grade31, rune_grade32, rune_grade33, rune_grade34, rune_grade35, rune_grade40, rune_grade41, rune_grade42, rune_grade43, rune_grade44, rune_grade45, rune_grade50, rune_grade51, rune_grade52, rune_grade53, rune_grade54, rune_grade55, gold_grade10, gold_grade11, gold_grade12, gold_grade13, gold_grade14, gold_grade15, gold_grade20, gold_grade21, gold_grade22, gold_grade23, gold_grade24, gold_grade25, gold_grade30, gold_grade31, gold_grade32, gold_grade33, gold_grade34, gold_grade35, gold_grade40, gold_grade41, gold_grade42, gold_grade43, gold_grade44, gold_grade45, gold_grade50, gold_grade51, gold_grade52, gold_grade53, gold_grade54, gold_grade55, soul_star1, soul_star2, soul_star3, soul_star4, soul_star5, gold_star1, gold_star2, gold_star3, gold_star4, gold_star5);
				
					// Plain Add with no ContainsKey check, so the table's ids must be unique: a
					// repeated id throws ArgumentException and ends the load with a partly filled
					// cache.
					dataMap.Add(id, elem);
				}
				   // Closed after the loop, once every row is in the cache.
				   DataBaseMgr.GetInstance().staticDBA.Close();
		   }
	       /// <summary>
	       /// Empties only the cache and leaves the database untouched. Later GetDataById calls
	       /// reload rows one at a time, and the query methods cache the rows they read again.
	       /// </summary>
	       public static void UnLoadAllData()
	       {
				dataMap.Clear();
		   }
	   }
}
