/*
 * Maps rows of the card_grade_info table to card_grade_info_data objects and keeps them in a
 * shared static dictionary keyed by id. GetDataById serves from that dictionary and, on a miss,
 * falls back to AddData, which selects the single row with that id and caches it. The
 * GetDataByQuery overloads forward their filter, ordering and paging arrays to SelectWhere and
 * hand the reader to readData, which builds a fresh list and caches only ids not yet present.
 * LoadAllData empties the dictionary and refills it from the whole table, while UnLoadAllData only
 * empties it. Each path that reads rows calls Close on the same staticDBA once it is done with the
 * reader.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{

    /// <summary>
    /// Provides functions to work with the card_grade_info table
    /// </summary>
    public class card_grade_info
    {

        /// <summary>
        /// Table name passed to every row count, select and full-table read in this class, so
        /// pointing the class at a renamed table only needs this one value changed.
        /// </summary>
        const string tableName = "card_grade_info";

        /// <summary>
        /// An in-memory (dictionary) storage of the data for faster retrieval
        /// </summary>
        public static Dictionary<int, card_grade_info_data> dataMap = new Dictionary<int, card_grade_info_data>();

        // returns the numbers of data in the database
        public static int GetDataCount()
        {
            // Counts rows over the whole table regardless of dataMap, so the result can differ
            // from dataMap.Count while only some rows have been cached through GetDataById or the
            // queries.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        // returns the numbers of data resulting from the supplied query
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            // The col, op and value arrays go to GetRowCount unchanged, in the same parallel form
            // that GetDataByQuery passes to SelectWhere, one entry per condition at matching
            // indexes.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        // gets the data matching the supplied ID and adds it to the dictionary
        private static bool AddData(int idParm)
        {
            // The id is turned into its decimal text because the select call takes every match
            // value as a string; for example 12 becomes "12".
            string idStr = Convert.ToString(idParm);
            // Builds a select of all columns with exactly one condition, id = idStr; the column,
            // operator and value arrays are parallel and hold one entry each.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,
                                                                                      new string[] {
                                                                                      "*"
            }, new string[] {
                                                                                      "id"
            }, new string[] {
                                                                                      "="
            }, new string[] {
                                                                                          idStr
            });
            // No row means the id is not in the table; the reader is still closed through
            // staticDBA before false is returned, and GetDataById then answers null.
            if (reader.Read() == false)
            {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }

            // direct retrieval to avoid overhead of read()
            int idCol = reader.GetInt32(reader.GetOrdinal("id"));
            // Each column is found by name rather than position, so the column order in the table
            // does not matter, but every name read here has to exist in the result or GetOrdinal
            // fails.
            int limit_1Col = reader.GetInt32(reader.GetOrdinal("limit_1"));
            int limit_2Col = reader.GetInt32(reader.GetOrdinal("limit_2"));
            int limit_3Col = reader.GetInt32(reader.GetOrdinal("limit_3"));
            int limit_4Col = reader.GetInt32(reader.GetOrdinal("limit_4"));
            int limit_5Col = reader.GetInt32(reader.GetOrdinal("limit_5"));
            // The army_limit names carry their number without an underscore, unlike limit_1 to
            // limit_5; each string must match the table's column name exactly.
            int army_limit1Col = reader.GetInt32(reader.GetOrdinal("army_limit1"));
            int army_limit2Col = reader.GetInt32(reader.GetOrdinal("army_limit2"));
            int army_limit3Col = reader.GetInt32(reader.GetOrdinal("army_limit3"));
            int army_limit4Col = reader.GetInt32(reader.GetOrdinal("army_limit4"));
            int army_limit5Col = reader.GetInt32(reader.GetOrdinal("army_limit5"));
            int grade_num1Col = reader.GetInt32(reader.GetOrdinal("grade_num1"));
            int grade_num2Col = reader.GetInt32(reader.GetOrdinal("grade_num2"));
            int grade_num3Col = reader.GetInt32(reader.GetOrdinal("grade_num3"));
            int grade_num4Col = reader.GetInt32(reader.GetOrdinal("grade_num4"));
            int grade_num5Col = reader.GetInt32(reader.GetOrdinal("grade_num5"));
            // The base_up columns come in groups of six, 10 to 15, 20 to 25 and so on up to 50 to
            // 55, thirty columns in total; numbers such as 16 or 26 are not read.
            int base_up10Col = reader.GetInt32(reader.GetOrdinal("base_up10"));
            int base_up11Col = reader.GetInt32(reader.GetOrdinal("base_up11"));
            int base_up12Col = reader.GetInt32(reader.GetOrdinal("base_up12"));
            int base_up13Col = reader.GetInt32(reader.GetOrdinal("base_up13"));
            int base_up14Col = reader.GetInt32(reader.GetOrdinal("base_up14"));
            int base_up15Col = reader.GetInt32(reader.GetOrdinal("base_up15"));
            int base_up20Col = reader.GetInt32(reader.GetOrdinal("base_up20"));
            int base_up21Col = reader.GetInt32(reader.GetOrdinal("base_up21"));
            int base_up22Col = reader.GetInt32(reader.GetOrdinal("base_up22"));
            int base_up23Col = reader.GetInt32(reader.GetOrdinal("base_up23"));
            int base_up24Col = reader.GetInt32(reader.GetOrdinal("base_up24"));
            int base_up25Col = reader.GetInt32(reader.GetOrdinal("base_up25"));
            int base_up30Col = reader.GetInt32(reader.GetOrdinal("base_up30"));
            int base_up31Col = reader.GetInt32(reader.GetOrdinal("base_up31"));
            int base_up32Col = reader.GetInt32(reader.GetOrdinal("base_up32"));
            int base_up33Col = reader.GetInt32(reader.GetOrdinal("base_up33"));
            int base_up34Col = reader.GetInt32(reader.GetOrdinal("base_up34"));
            int base_up35Col = reader.GetInt32(reader.GetOrdinal("base_up35"));
            int base_up40Col = reader.GetInt32(reader.GetOrdinal("base_up40"));
            int base_up41Col = reader.GetInt32(reader.GetOrdinal("base_up41"));
            int base_up42Col = reader.GetInt32(reader.GetOrdinal("base_up42"));
            int base_up43Col = reader.GetInt32(reader.GetOrdinal("base_up43"));
            int base_up44Col = reader.GetInt32(reader.GetOrdinal("base_up44"));
            int base_up45Col = reader.GetInt32(reader.GetOrdinal("base_up45"));
            int base_up50Col = reader.GetInt32(reader.GetOrdinal("base_up50"));
            int base_up51Col = reader.GetInt32(reader.GetOrdinal("base_up51"));
            int base_up52Col = reader.GetInt32(reader.GetOrdinal("base_up52"));
            int base_up53Col = reader.GetInt32(reader.GetOrdinal("base_up53"));
            int base_up54Col = reader.GetInt32(reader.GetOrdinal("base_up54"));
            int base_up55Col = reader.GetInt32(reader.GetOrdinal("base_up55"));

            // The constructor takes all 46 values by position, so the argument order here must
            // match its parameter order; because every value is an int, swapping neighbours such
            // as base_up14Col and base_up15Col would compile and silently store each in the
            // other's field.
            card_grade_info_data parm = new card_grade_info_data(idCol, limit_1Col, limit_2Col, limit_3Col, limit_4Col, limit_5Col, army_limit1Col, army_limit2Col, army_limit3Col, army_limit4Col, army_limit5Col, grade_num1Col, grade_num2Col, grade_num3Col, grade_num4Col, grade_num5Col, base_up10Col, base_up11Col, base_up12Col, base_up13Col, base_up14Col, base_up15Col, base_up20Col, base_up21Col, base_up22Col, base_up23Col, base_up24Col, base_up25Col, base_up30Col, base_up31Col, base_up32Col, base_up33Col, base_up34Col, base_up35Col, base_up40Col, base_up41Col, base_up42Col, base_up43Col, base_up44Col, base_up45Col, base_up50Col, base_up51Col, base_up52Col, base_up53Col, base_up54Col, base_up55Col);

            // When reached through GetDataById the key is known to be absent, since AddData only
            // runs after ContainsKey returned false; calling AddData for an id already cached
            // would make Dictionary.Add throw ArgumentException.
            dataMap.Add(idCol, parm);
            // Close comes after every column has been copied into locals and the object has been
            // cached, so nothing reads from the reader after this point.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;

        }

        public static card_grade_info_data GetDataById(int id)
        {
            // The order of the two checks matters: AddData runs only on a cache miss. For example,
            // the first call for id 7 finds no key, AddData(7) selects that row and stores it, and
            // a second call for 7 returns the stored object without a database read. If the table
            // has no row 7, AddData returns false and the caller gets null.
            if (!dataMap.ContainsKey(id) && !AddData(id))
            {
                return null;
            }

            // Reached only when the id was already cached or was just added by AddData, so the
            // indexer finds the key; repeated calls hand back the same object, and field changes
            // made by one caller are seen by later callers.
            return dataMap[id];

        }

        /// <summary>
        /// Shared by all four GetDataByQuery overloads: it reads every row the reader yields, in
        /// the reader's order, and closes through staticDBA when done. A query with no matches
        /// gives an empty list, not null.
        /// </summary>
        private static List<card_grade_info_data> readData(SqliteDataReader reader)
        {
            List<card_grade_info_data> list = new List<card_grade_info_data>();
            while (reader.Read())
            {

                // direct retrieval to avoid overhead of read()
                int idCol = reader.GetInt32(reader.GetOrdinal("id"));
                // Same column mapping as AddData and LoadAllData; a column added to the table and
                // to card_grade_info_data has to be read in all three places and passed to the
                // constructor in each.
                int limit_1Col = reader.GetInt32(reader.GetOrdinal("limit_1"));
                int limit_2Col = reader.GetInt32(reader.GetOrdinal("limit_2"));
                int limit_3Col = reader.GetInt32(reader.GetOrdinal("limit_3"));
                int limit_4Col = reader.GetInt32(reader.GetOrdinal("limit_4"));
                int limit_5Col = reader.GetInt32(reader.GetOrdinal("limit_5"));
                int army_limit1Col = reader.GetInt32(reader.GetOrdinal("army_limit1"));
                int army_limit2Col = reader.GetInt32(reader.GetOrdinal("army_limit2"));
                int army_limit3Col = reader.GetInt32(reader.GetOrdinal("army_limit3"));
                int army_limit4Col = reader.GetInt32(reader.GetOrdinal("army_limit4"));
                int army_limit5Col = reader.GetInt32(reader.GetOrdinal("army_limit5"));
                int grade_num1Col = reader.GetInt32(reader.GetOrdinal("grade_num1"));
                int grade_num2Col = reader.GetInt32(reader.GetOrdinal("grade_num2"));
                int grade_num3Col = reader.GetInt32(reader.GetOrdinal("grade_num3"));
                int grade_num4Col = reader.GetInt32(reader.GetOrdinal("grade_num4"));
                int grade_num5Col = reader.GetInt32(reader.GetOrdinal("grade_num5"));
                int base_up10Col = reader.GetInt32(reader.GetOrdinal("base_up10"));
                int base_up11Col = reader.GetInt32(reader.GetOrdinal("base_up11"));
                int base_up12Col = reader.GetInt32(reader.GetOrdinal("base_up12"));
                int base_up13Col = reader.GetInt32(reader.GetOrdinal("base_up13"));
                int base_up14Col = reader.GetInt32(reader.GetOrdinal("base_up14"));
                int base_up15Col = reader.GetInt32(reader.GetOrdinal("base_up15"));
                int base_up20Col = reader.GetInt32(reader.GetOrdinal("base_up20"));
                int base_up21Col = reader.GetInt32(reader.GetOrdinal("base_up21"));
                int base_up22Col = reader.GetInt32(reader.GetOrdinal("base_up22"));
                int base_up23Col = reader.GetInt32(reader.GetOrdinal("base_up23"));
                int base_up24Col = reader.GetInt32(reader.GetOrdinal("base_up24"));
                int base_up25Col = reader.GetInt32(reader.GetOrdinal("base_up25"));
                int base_up30Col = reader.GetInt32(reader.GetOrdinal("base_up30"));
                int base_up31Col = reader.GetInt32(reader.GetOrdinal("base_up31"));
                int base_up32Col = reader.GetInt32(reader.GetOrdinal("base_up32"));
                int base_up33Col = reader.GetInt32(reader.GetOrdinal("base_up33"));
                int base_up34Col = reader.GetInt32(reader.GetOrdinal("base_up34"));
                int base_up35Col = reader.GetInt32(reader.GetOrdinal("base_up35"));
                int base_up40Col = reader.GetInt32(reader.GetOrdinal("base_up40"));
                int base_up41Col = reader.GetInt32(reader.GetOrdinal("base_up41"));
                int base_up42Col = reader.GetInt32(reader.GetOrdinal("base_up42"));
                int base_up43Col = reader.GetInt32(reader.GetOrdinal("base_up43"));
                int base_up44Col = reader.GetInt32(reader.GetOrdinal("base_up44"));
                int base_up45Col = reader.GetInt32(reader.GetOrdinal("base_up45"));
                int base_up50Col = reader.GetInt32(reader.GetOrdinal("base_up50"));
                int base_up51Col = reader.GetInt32(reader.GetOrdinal("base_up51"));
                int base_up52Col = reader.GetInt32(reader.GetOrdinal("base_up52"));
                int base_up53Col = reader.GetInt32(reader.GetOrdinal("base_up53"));
                int base_up54Col = reader.GetInt32(reader.GetOrdinal("base_up54"));
                int base_up55Col = reader.GetInt32(reader.GetOrdinal("base_up55"));

                card_grade_info_data parm = new card_grade_info_data(idCol, limit_1Col, limit_2Col, limit_3Col, limit_4Col, limit_5Col, army_limit1Col, army_limit2Col, army_limit3Col, army_limit4Col, army_limit5Col, grade_num1Col, grade_num2Col, grade_num3Col, grade_num4Col, grade_num5Col, base_up10Col, base_up11Col, base_up12Col, base_up13Col, base_up14Col, base_up15Col, base_up20Col, base_up21Col, base_up22Col, base_up23Col, base_up24Col, base_up25Col, base_up30Col, base_up31Col, base_up32Col, base_up33Col, base_up34Col, base_up35Col, base_up40Col, base_up41Col, base_up42Col, base_up43Col, base_up44Col, base_up45Col, base_up50Col, base_up51Col, base_up52Col, base_up53Col, base_up54Col, base_up55Col);
                // Entries already in the cache are kept: if id 5 is cached, the new object goes
                // into the returned list but not into dataMap, so the list item and GetDataById(5)
                // are two distinct objects.
                if (!dataMap.ContainsKey(idCol))
                {
                    dataMap.Add(idCol, parm);
                }

                // Every row read is returned, cached or not, so the list length equals the number
                // of rows the reader produced; if a query returns the same id twice, both objects
                // appear in the list and only the first is cached.
                list.Add(parm);
            }
            // Runs once per call, after the loop ends when Read returns false.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return list;
        }


        /// <summary>
        /// Finds the data resulting from the supplied query.
        /// </summary>
        /// <returns>
        /// The data items.
        /// </returns>
        /// <param name="col">
        /// Columns to match
        /// </param>
        /// <param name="op">
        /// Operators corresponding to the columns
        /// </param>
        /// <param name="value">
        /// Values to match
        /// </param>
        public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            // Selects all columns with the parallel arrays as the filter; for example col {"id"},
            // op {">"}, value {"3"} builds one condition in the same form AddData uses with "=".
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {
            "*"
        }, col, op, value);

            return readData(reader);

        }

        /// <summary>
        /// Finds the data resulting from the supplied query sorted by order.
        /// </summary>
        /// <returns>
        /// The data items.
        /// </returns>
        /// <param name="col">
        /// Columns to match
        /// </param>
        /// <param name="op">
        /// Operators corresponding to the columns
        /// </param>
        /// <param name="value">
        /// Values to match
        /// </param> 
        /// <param name="orderItem">
        /// Columns to be ordered
        /// </param>
        /// <param name="orderOp">
        /// Order operators corresponding to Columns to be ordered
        /// </param>
        public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            // Adds orderItem and orderOp, parallel arrays passed through for sorting; readData
            // appends rows in the order read, so the returned list keeps the sort.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {
            "*"
        }, col, op, value, orderItem, orderOp);

            return readData(reader);

        }

        /// <summary>
        /// Finds the data resulting from the supplied query at the start row and count.
        /// </summary>
        /// <returns>
        /// The data items.
        /// </returns>
        /// <param name="col">
        /// Columns to match
        /// </param>
        /// <param name="op">
        /// Operators corresponding to the columns
        /// </param>
        /// <param name="value">
        /// Values to match
        /// </param> 
        /// <param name="start">
        /// The index of the row to start fetching from
        /// </param>
        /// <param name="count">
        /// The numbers of rows to be fetched
        /// </param>
        public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            // start and count go to SelectWhere unchanged for paging; readData returns however
            // many rows the reader yields, which can be fewer than count near the end of the
            // result.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] {
            "*"
        }, col, op, value, start, count);

            return readData(reader);

        }

        /// <summary>
        /// Finds the data resulting from the supplied query at the start row with count sorted by order.
        /// </summary>
        /// <returns>
        /// The data items.
        /// </returns>
        /// <param name="col">
        /// Columns to match
        /// </param>
        /// <param name="op">
        /// Operators corresponding to the columns
        /// </param>
        /// <param name="value">
        /// Values to match
        /// </param> 
        /// <param name="start">
        /// The index of the row to start fetching from
        /// </param>
        /// <param name="count">
        /// The numbers of rows to be fetched
        /// </param>
        /// <param name="orderItem">
        /// Columns to be ordered
        /// </param>
        /// <param name="orderOp">
        /// Order operators corresponding to Columns to be ordered
        /// </param>
        public static List<card_grade_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            // Takes filter, ordering and paging together, forwarding ordering before paging just
            // as the parameters are declared; results pass through readData, so any new ids also
            // enter the cache.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);

            return readData(reader);

        }

        /// <summary>
        /// Loads all data into dictionary
        /// </summary>
        public static void LoadAllData()
        {
            // clear first
            UnLoadAllData();

            // Because the cache was emptied just before, dataMap ends up holding the table's rows
            // only; objects handed out earlier stay with their callers but are no longer the
            // cached instances.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {

                // direct retrieval to avoid overhead of read()
                int idCol = reader.GetInt32(reader.GetOrdinal("id"));
                int limit_1Col = reader.GetInt32(reader.GetOrdinal("limit_1"));
                int limit_2Col = reader.GetInt32(reader.GetOrdinal("limit_2"));
                int limit_3Col = reader.GetInt32(reader.GetOrdinal("limit_3"));
                int limit_4Col = reader.GetInt32(reader.GetOrdinal("limit_4"));
                int limit_5Col = reader.GetInt32(reader.GetOrdinal("limit_5"));
                int army_limit1Col = reader.GetInt32(reader.GetOrdinal("army_limit1"));
                int army_limit2Col = reader.GetInt32(reader.GetOrdinal("army_limit2"));
                int army_limit3Col = reader.GetInt32(reader.GetOrdinal("army_limit3"));
                int army_limit4Col = reader.GetInt32(reader.GetOrdinal("army_limit4"));
                int army_limit5Col = reader.GetInt32(reader.GetOrdinal("army_limit5"));
                int grade_num1Col = reader.GetInt32(reader.GetOrdinal("grade_num1"));
                int grade_num2Col = reader.GetInt32(reader.GetOrdinal("grade_num2"));
                int grade_num3Col = reader.GetInt32(reader.GetOrdinal("grade_num3"));
                int grade_num4Col = reader.GetInt32(reader.GetOrdinal("grade_num4"));
                int grade_num5Col = reader.GetInt32(reader.GetOrdinal("grade_num5"));
                int base_up10Col = reader.GetInt32(reader.GetOrdinal("base_up10"));
                int base_up11Col = reader.GetInt32(reader.GetOrdinal("base_up11"));
                int base_up12Col = reader.GetInt32(reader.GetOrdinal("base_up12"));
                int base_up13Col = reader.GetInt32(reader.GetOrdinal("base_up13"));
                int base_up14Col = reader.GetInt32(reader.GetOrdinal("base_up14"));
                int base_up15Col = reader.GetInt32(reader.GetOrdinal("base_up15"));
                int base_up20Col = reader.GetInt32(reader.GetOrdinal("base_up20"));
                int base_up21Col = reader.GetInt32(reader.GetOrdinal("base_up21"));
                int base_up22Col = reader.GetInt32(reader.GetOrdinal("base_up22"));
                int base_up23Col = reader.GetInt32(reader.GetOrdinal("base_up23"));
                int base_up24Col = reader.GetInt32(reader.GetOrdinal("base_up24"));
                int base_up25Col = reader.GetInt32(reader.GetOrdinal("base_up25"));
                int base_up30Col = reader.GetInt32(reader.GetOrdinal("base_up30"));
                int base_up31Col = reader.GetInt32(reader.GetOrdinal("base_up31"));
                int base_up32Col = reader.GetInt32(reader.GetOrdinal("base_up32"));
                int base_up33Col = reader.GetInt32(reader.GetOrdinal("base_up33"));
                int base_up34Col = reader.GetInt32(reader.GetOrdinal("base_up34"));
                int base_up35Col = reader.GetInt32(reader.GetOrdinal("base_up35"));
                int base_up40Col = reader.GetInt32(reader.GetOrdinal("base_up40"));
                int base_up41Col = reader.GetInt32(reader.GetOrdinal("base_up41"));
                int base_up42Col = reader.GetInt32(reader.GetOrdinal("base_up42"));
                int base_up43Col = reader.GetInt32(reader.GetOrdinal("base_up43"));
                int base_up44Col = reader.GetInt32(reader.GetOrdinal("base_up44"));
                int base_up45Col = reader.GetInt32(reader.GetOrdinal("base_up45"));
                int base_up50Col = reader.GetInt32(reader.GetOrdinal("base_up50"));
                int base_up51Col = reader.GetInt32(reader.GetOrdinal("base_up51"));
                int base_up52Col = reader.GetInt32(reader.GetOrdinal("base_up52"));
                int base_up53Col = reader.GetInt32(reader.GetOrdinal("base_up53"));
                int base_up54Col = reader.GetInt32(reader.GetOrdinal("base_up54"));
                int base_up55Col = reader.GetInt32(reader.GetOrdinal("base_up55"));

                card_grade_info_data parm = new card_grade_info_data(idCol, limit_1Col, limit_2Col, limit_3Col, limit_4Col, limit_5Col, army_limit1Col, army_limit2Col, army_limit3Col, army_limit4Col, army_limit5Col, grade_num1Col, grade_num2Col, grade_num3Col, grade_num4Col, grade_num5Col, base_up10Col, base_up11Col, base_up12Col, base_up13Col, base_up14Col, base_up15Col, base_up20Col, base_up21Col, base_up22Col, base_up23Col, base_up24Col, base_up25Col, base_up30Col, base_up31Col, base_up32Col, base_up33Col, base_up34Col, base_up35Col, base_up40Col, base_up41Col, base_up42Col, base_up43Col, base_up44Col, base_up45Col, base_up50Col, base_up51Col, base_up52Col, base_up53Col, base_up54Col, base_up55Col);

                // Unlike readData there is no ContainsKey check, so two rows sharing an id make
                // Dictionary.Add throw ArgumentException and leave dataMap holding only the rows
                // read up to that point.
                dataMap.Add(idCol, parm);
            }
            // Runs once after the last row has been read.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Clear dictionary
        /// </summary>
        public static void UnLoadAllData()
        {

            // Only the cache is emptied; no database call is made. Later GetDataById calls refill
            // it one row at a time through AddData, and queries add the ids they return.
            dataMap.Clear();
        }

        /// <summary>
        /// Holder for one row: every field is a public int named after its column, filled by the
        /// constructor and not tied to the table after that, so later table changes are not
        /// reflected until the row is read again into a new object.
        /// </summary>
        public class card_grade_info_data
        {
            /// <summary>
            /// Key under which the object is stored in dataMap and the value AddData matches with
            /// the id = condition.
            /// </summary>
            public int id;
            public int limit_1;
            public int limit_2;
            public int limit_3;
            public int limit_4;
            public int limit_5;
            public int army_limit1;
            public int army_limit2;
            public int army_limit3;
            public int army_limit4;
            public int army_limit5;
            public int grade_num1;
            public int grade_num2;
            public int grade_num3;
            public int grade_num4;
            public int grade_num5;
            public int base_up10;
            public int base_up11;
            public int base_up12;
            public int base_up13;
            public int base_up14;
            public int base_up15;
            public int base_up20;
            public int base_up21;
            public int base_up22;
            public int base_up23;
            public int base_up24;
            public int base_up25;
            public int base_up30;
            public int base_up31;
            public int base_up32;
            public int base_up33;
            public int base_up34;
            public int base_up35;
            public int base_up40;
            public int base_up41;
            public int base_up42;
            public int base_up43;
            public int base_up44;
            public int base_up45;
            public int base_up50;
            public int base_up51;
            public int base_up52;
            public int base_up53;
            public int base_up54;
            public int base_up55;

            /// <summary>
            /// Leaves every field at 0; the loaders in this class use only the full constructor.
            /// </summary>
            public card_grade_info_data() { }

            /// <summary>
            /// Parameters follow the field declarations and the column reads above one to one, and
            /// each is copied as given with no range checks or conversion.
            /// </summary>
            public card_grade_info_data(int id, int limit_1, int limit_2, int limit_3, int limit_4, int limit_5, int army_limit1, int army_limit2, int army_limit3, int army_limit4, int army_limit5, int grade_num1, int grade_num2, int grade_num3, int grade_num4, int grade_num5, int base_up10, int base_up11, int base_up12, int base_up13, int base_up14, int base_up15, int base_up20, int base_up21, int base_up22, int base_up23, int base_up24, int base_up25, int base_up30, int base_up31, int base_up32, int base_up33, int base_up34, int base_up35, int base_up40, int base_up41, int base_up42, int base_up43, int base_up44, int base_up45, int base_up50, int base_up51, int base_up52, int base_up53, int base_up54, int base_up55)
            {
                this.id = id;
                this.limit_1 = limit_1;
                this.limit_2 = limit_2;
                this.limit_3 = limit_3;
                this.limit_4 = limit_4;
                this.limit_5 = limit_5;
                this.army_limit1 = army_limit1;
                this.army_limit2 = army_limit2;
                this.army_limit3 = army_limit3;
                this.army_limit4 = army_limit4;
                this.army_limit5 = army_limit5;
                this.grade_num1 = grade_num1;
                this.grade_num2 = grade_num2;
                this.grade_num3 = grade_num3;
                this.grade_num4 = grade_num4;
                this.grade_num5 = grade_num5;
                this.base_up10 = base_up10;
                this.base_up11 = base_up11;
                this.base_up12 = base_up12;
                this.base_up13 = base_up13;
                this.base_up14 = base_up14;
                this.base_up15 = base_up15;
                this.base_up20 = base_up20;
                this.base_up21 = base_up21;
                this.base_up22 = base_up22;
                this.base_up23 = base_up23;
                this.base_up24 = base_up24;
                this.base_up25 = base_up25;
                this.base_up30 = base_up30;
                this.base_up31 = base_up31;
                this.base_up32 = base_up32;
                this.base_up33 = base_up33;
                this.base_up34 = base_up34;
                this.base_up35 = base_up35;
                this.base_up40 = base_up40;
                this.base_up41 = base_up41;
                this.base_up42 = base_up42;
                this.base_up43 = base_up43;
                this.base_up44 = base_up44;
                this.base_up45 = base_up45;
                this.base_up50 = base_up50;
                this.base_up51 = base_up51;
                this.base_up52 = base_up52;
                this.base_up53 = base_up53;
                this.base_up54 = base_up54;
                this.base_up55 = base_up55;
            }

        }
    }
}
