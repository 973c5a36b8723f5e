using System;
using System.Collections.Generic;

using UnityEngine;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{

/// <summary>
/// Provides functions to work with the buff_info table
/// </summary>
public class buff_info
{

	/// <summary>
	/// Every query in this class targets this table name, so it must match the table in the static
	/// database exactly.
	/// </summary>
	const string tableName = "buff_info";

	/// <summary>
	/// An in-memory (dictionary) storage of the data for faster retrieval
	/// </summary>
	 public static Dictionary<int, buff_info_data> dataMap = new Dictionary<int, buff_info_data>();

	// returns the numbers of data in the database
	public static int GetDataCount() {
		// The count comes from the database, not from dataMap, so it also counts rows that have
		// never been cached.
		return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
	}

	// returns the numbers of data resulting from the supplied query
    public static int GetDataCount(string[] col, string[] op, string[] value)
    {
        // The col, op and value arrays are passed through unchanged, so they are expected to line
        // up index by index: col[i] op[i] value[i].
        return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
    }
	
	// gets the data matching the supplied ID and adds it to the dictionary
	private static bool AddData(int idParm) {
		// The id goes to SelectWhere as text, together with the column name and operator in
		// parallel one-element arrays.
		string idStr = Convert.ToString(idParm);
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
		// No matching row means the caller gets false and dataMap is left unchanged.
		if(reader.Read() == false){
			DataBaseMgr.GetInstance().staticDBA.Close();
			return false;
		}

		// direct retrieval to avoid overhead of read()
		int idCol = reader.GetInt32(reader.GetOrdinal("id"));
		// Each column is read with GetInt32 or GetString, so the table must hold these types in
		// these columns.
		int buffTypeCol = reader.GetInt32(reader.GetOrdinal("buff_type"));
		int nameCol = reader.GetInt32(reader.GetOrdinal("name"));
		int desCol = reader.GetInt32(reader.GetOrdinal("des"));
		string iconCol = reader.GetString(reader.GetOrdinal("icon"));
		int groupCol = reader.GetInt32(reader.GetOrdinal("group"));
		int targetCol = reader.GetInt32(reader.GetOrdinal("target"));
		int hpCol = reader.GetInt32(reader.GetOrdinal("hp"));
		int phAtkCol = reader.GetInt32(reader.GetOrdinal("ph_atk"));
		int mgAtkCol = reader.GetInt32(reader.GetOrdinal("mg_atk"));
		int phDefCol = reader.GetInt32(reader.GetOrdinal("ph_def"));
		int mgDefCol = reader.GetInt32(reader.GetOrdinal("mg_def"));
		int speedCol = reader.GetInt32(reader.GetOrdinal("speed"));
		int itemIdCol = reader.GetInt32(reader.GetOrdinal("item_id"));
		int itemNumCol = reader.GetInt32(reader.GetOrdinal("item_num"));
		int numCol = reader.GetInt32(reader.GetOrdinal("num"));

		// The constructor takes its arguments by position, so this order must match the
		// constructor's parameter list.
		buff_info_data parm = new buff_info_data(idCol,buffTypeCol,nameCol,desCol,iconCol,groupCol,targetCol,hpCol,phAtkCol,mgAtkCol,phDefCol,mgDefCol,speedCol,itemIdCol,itemNumCol,numCol);

		// Dictionary.Add throws on a key that is already present. GetDataById only calls this
		// after checking that the key is missing.
		dataMap.Add(idCol, parm);
		DataBaseMgr.GetInstance().staticDBA.Close();
		return true;
		
	}

    public static buff_info_data GetDataById(int id)
    {
        // Lookups go to the cache first; the database is only queried when the id has not been
        // cached yet.
        if (!dataMap.ContainsKey(id) && !AddData(id))
        {
            return null;
        }

        // The same cached instance is returned on every call, so changes a caller makes to it are
        // seen by later callers.
        return dataMap[id];

    }

    /// <summary>
    /// Reads every row the reader yields into a new list and closes the database access afterwards.
    /// An empty result gives an empty list, not null.
    /// </summary>
    private static List<buff_info_data> readData(SqliteDataReader reader)
    {
        List<buff_info_data> list = new List<buff_info_data>();
        while (reader.Read())
        {
            
            // direct retrieval to avoid overhead of read()
            int idCol = reader.GetInt32(reader.GetOrdinal("id"));
            int buffTypeCol = reader.GetInt32(reader.GetOrdinal("buff_type"));
            int nameCol = reader.GetInt32(reader.GetOrdinal("name"));
            int desCol = reader.GetInt32(reader.GetOrdinal("des"));
            string iconCol = reader.GetString(reader.GetOrdinal("icon"));
            int groupCol = reader.GetInt32(reader.GetOrdinal("group"));
            int targetCol = reader.GetInt32(reader.GetOrdinal("target"));
            int hpCol = reader.GetInt32(reader.GetOrdinal("hp"));
            int phAtkCol = reader.GetInt32(reader.GetOrdinal("ph_atk"));
            int mgAtkCol = reader.GetInt32(reader.GetOrdinal("mg_atk"));
            int phDefCol = reader.GetInt32(reader.GetOrdinal("ph_def"));
            int mgDefCol = reader.GetInt32(reader.GetOrdinal("mg_def"));
            int speedCol = reader.GetInt32(reader.GetOrdinal("speed"));
            int itemIdCol = reader.GetInt32(reader.GetOrdinal("item_id"));
            int itemNumCol = reader.GetInt32(reader.GetOrdinal("item_num"));
            int numCol = reader.GetInt32(reader.GetOrdinal("num"));

            buff_info_data parm = new buff_info_data(idCol, buffTypeCol, nameCol, desCol, iconCol, groupCol, targetCol, hpCol, phAtkCol, mgAtkCol, phDefCol, mgDefCol, speedCol, itemIdCol, itemNumCol, numCol);
            // An id that is already cached keeps its existing object. The list still gets the
            // freshly built one, so list entries may be different instances from the dataMap
            // entries with the same id.
            if (!dataMap.ContainsKey(idCol))
            {
                dataMap.Add(idCol, parm);
            }

            list.Add(parm);
        }
        // Close runs only after the loop has read every row; closing earlier would cut the reader
        // off.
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
	public static List<buff_info_data> GetDataByQuery(string[] col, string[] op, string[] value) {
		// Query results also fill dataMap, so later GetDataById calls for these ids do not touch
		// the database.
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
	public static List<buff_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp) {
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
	public static List<buff_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count) {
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
	public static List<buff_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count) {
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

		// This reads the whole table in one pass. Because of the clear above, each id should
		// appear only once here.
		SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
		while(reader.Read())
		{

			// direct retrieval to avoid overhead of read()
			int idCol = reader.GetInt32(reader.GetOrdinal("id"));
			int buffTypeCol = reader.GetInt32(reader.GetOrdinal("buff_type"));
			int nameCol = reader.GetInt32(reader.GetOrdinal("name"));
			int desCol = reader.GetInt32(reader.GetOrdinal("des"));
			string iconCol = reader.GetString(reader.GetOrdinal("icon"));
			int groupCol = reader.GetInt32(reader.GetOrdinal("group"));
			int targetCol = reader.GetInt32(reader.GetOrdinal("target"));
			int hpCol = reader.GetInt32(reader.GetOrdinal("hp"));
			int phAtkCol = reader.GetInt32(reader.GetOrdinal("ph_atk"));
			int mgAtkCol = reader.GetInt32(reader.GetOrdinal("mg_atk"));
			int phDefCol = reader.GetInt32(reader.GetOrdinal("ph_def"));
			int mgDefCol = reader.GetInt32(reader.GetOrdinal("mg_def"));
			int speedCol = reader.GetInt32(reader.GetOrdinal("speed"));
			int itemIdCol = reader.GetInt32(reader.GetOrdinal("item_id"));
			int itemNumCol = reader.GetInt32(reader.GetOrdinal("item_num"));
			int numCol = reader.GetInt32(reader.GetOrdinal("num"));

			buff_info_data parm = new buff_info_data(idCol,buffTypeCol,nameCol,desCol,iconCol,groupCol,targetCol,hpCol,phAtkCol,mgAtkCol,phDefCol,mgDefCol,speedCol,itemIdCol,itemNumCol,numCol);

			// A duplicate id in the table would make Add throw and stop the load partway through.
			dataMap.Add(idCol, parm);
		}
		DataBaseMgr.GetInstance().staticDBA.Close();
	}

	/// <summary>
	/// Clear dictionary
	/// </summary>
	public static void UnLoadAllData() {
		
		// Only the in-memory cache is cleared; the database is not touched.
		dataMap.Clear();
	}

	/// <summary>
	/// Holds one buff_info row; each field has the name of its column.
	/// </summary>
	public class buff_info_data
	{
		public int id;
		public int buff_type;
		public int name;
		public int des;
		/// <summary>
		/// icon is the only text column; every other field is read as a 32-bit integer.
		/// </summary>
		public string icon;
		public int group;
		public int target;
		public int hp;
		public int ph_atk;
		public int mg_atk;
		public int ph_def;
		public int mg_def;
		public int speed;
		public int item_id;
		public int item_num;
		public int num;

		/// <summary>
		/// The parameterless constructor leaves every field at its default: 0, or null for icon.
		/// </summary>
		public buff_info_data(){}
		
		public buff_info_data(int id, int buff_type, int name, int des, string icon, int group, int target, int hp, int ph_atk, int mg_atk, int ph_def, int mg_def, int speed, int item_id, int item_num, int num) {
			this.id = id;
			this.buff_type = buff_type;
			this.name = name;
			this.des = des;
			this.icon = icon;
			this.group = group;
			this.target = target;
			this.hp = hp;
			this.ph_atk = ph_atk;
			this.mg_atk = mg_atk;
			this.ph_def = ph_def;
			this.mg_def = mg_def;
			this.speed = speed;
			this.item_id = item_id;
			this.item_num = item_num;
			this.num = num;
		}
		
	}
}
}
