/*
 * Wraps one SQLite connection and builds SQL statements from string arrays. These cover table
 * reads, counts, inserts, updates, deletes, table creation and transactions. Every statement runs
 * through ExecuteQuery, which stores the command and the returned reader in fields. A caller
 * therefore reads the result and calls Close before the next statement on the same object.
 * Filtered queries join each column, operator and placeholder into a WHERE clause and bind the
 * matching values as parameters named @p plus their array index.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine;
using Welvavex.Base.Util;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Base.Db
{
	public class DbAccess
	{
		private SqliteConnection dbConnection;
		private SqliteCommand dbCommand;
		private SqliteDataReader reader;
		
		public DbAccess(string connectionString)
		{
			OpenDB(connectionString);
		}
		
		/// <summary>
		/// Leaves the connection null, so OpenDB must run before any query.
		/// </summary>
		public DbAccess ()
		{
		}

		public void OpenDB(string connectionString)
		{
			try
			{
				Logger.LogMsg(connectionString + "((--connectionString)))");
				dbConnection = new SqliteConnection(connectionString);
				dbConnection.Open();
				Debug.Log("Connected to db");
			}
			catch(Exception e)
			{  
				string message = e.ToString();
				Debug.Log(message);
				string stackTrace = e.StackTrace;
				Logger.LogMsg("))))***)))OpenException" + stackTrace + "###");
			}
		}
		
		/// <summary>
		/// Releases the current reader and command but keeps the connection open for further
		/// statements.
		/// </summary>
		public void Close()
		{
			if(reader != null)
			{
				reader.Close ();
				reader.Dispose();
				reader = null;
			}
			if(dbCommand != null)
			{
				dbCommand.Dispose ();
				dbCommand = null;
			}
		}
		
		/// <summary>
		/// Disposes command and reader before closing the connection and nulls each field, so a
		/// second call only logs.
		/// </summary>
		public void CloseSqlConnection()
		{
			if(dbCommand != null)
			{
				dbCommand.Dispose ();
			}
			dbCommand = null;
			if(reader != null)
			{
				reader.Dispose ();
			}
			reader = null;
			if(dbConnection != null)
			{
				dbConnection.Close ();
			}
			dbConnection = null;
			Debug.Log("Disconnected from db.");
		}
		
		public SqliteDataReader ExecuteQuery(string sqlQuery)
		{
			// Each call replaces the stored command and reader, so the previous result must
			// already be read and closed.
			dbCommand = dbConnection.CreateCommand();
			dbCommand.CommandText = sqlQuery;
			reader = dbCommand.ExecuteReader();
			return reader;
		}
		
		private SqliteDataReader ExecuteQuery(string sqlQuery, string[] values, int first)
		{
			dbCommand = dbConnection.CreateCommand();
			dbCommand.CommandText = sqlQuery;
			for(int i = first; i < values.Length; ++i)
			{
				// Binding starts at first so that each name equals its array index: with first 1
				// and four values it binds @p1, @p2 and @p3, and values[0] is not bound.
				dbCommand.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
			}
			reader = dbCommand.ExecuteReader();
			return reader;
		}

		public SqliteDataReader ReadFullTable(string tableName)
		{
			string query = "SELECT " + "*";
			query += " FROM " + tableName;
			return ExecuteQuery(query);
		}
		
		public int GetRowCount(string tableName) {
			string query = "SELECT COUNT(*) as count";
			query += " FROM " + tableName;
			
			SqliteDataReader reader = ExecuteQuery (query);
			// COUNT(*) without GROUP BY always yields one row, 0 for an empty table, so one Read
			// is enough; the alias count is how the value is looked up.
			reader.Read ();
			int count = reader.GetInt32 (reader.GetOrdinal ("count"));
			Close ();
			return count;
		}
		
		public int GetRowCount(string tableName, string[] col, string[] operation, string[] values) {
			string query = "SELECT COUNT(*) as count";
			query += " FROM " + tableName;
			
			// Conditions are column, operator and placeholder: col {id, level} with op {=, >}
			// gives WHERE id=@p0 AND level>@p1, bound from values[0] and values[1]. An empty col
			// throws at col[0].
			query += " WHERE " + col [0] + operation [0] + "@p0 ";
			for(int i = 1; i < col.Length; i++) {
				query += " AND " + col [i] + operation [i] + "@p" + i + " ";
			}
			
			SqliteDataReader reader = ExecuteQuery (query, values, 0);
			reader.Read ();
			int count = reader.GetInt32 (reader.GetOrdinal ("count"));
			Close ();
			return count;
		}
		
		public SqliteDataReader InsertInto(string tableName, string[] values)
		{
			// Values go into the SQL text exactly as given and in table column order, so text
			// values must already carry their quotes.
			string query = "INSERT INTO " + tableName + " VALUES (" + values[0];
				for(int i=1; i<values.Length; ++i)
			{
				query += ", "+ values[i];
			}
			query += ")";
			return ExecuteQuery(query);
		}
		
		/// <summary>
		/// Update into the specified tableName, cols, colsvalues, selectkey and selectvalue.
		/// </summary>
		/// <param name='tableName'>
		/// Table name.
		/// </param>
		/// <param name='cols'>
		/// Cols.
		/// </param>
		/// <param name='colsvalues'>
		/// Colsvalues.
		/// </param>
		/// <param name='selectkey'>
		/// Selectkey.
		/// </param>
		/// <param name='selectvalue'>
		/// Selectvalue.
		/// </param>
		public SqliteDataReader UpdateInto(string tableName, string[] cols, string[] colsvalues, string selectkey, string selectvalue)
		{
			
			// The first column's value is written into the SQL text, and columns from index 1 on
			// get @p placeholders that the call with first 1 binds. For example, cols {id, level},
			// values {5, 9}, key id and value 5 give UPDATE t SET id = 5, level = @p1 WHERE id =
			// 5, with @p1 = 9.
			string query = "UPDATE " + tableName + " SET " + cols[0] + " = " + colsvalues[0];
			for(int i = 1; i < colsvalues.Length; ++i)
			{
				query += ", "+ cols[i] + " = @p" + i;
			}
			query += " WHERE " + selectkey + " = " + selectvalue + " ";
			return ExecuteQuery(query, colsvalues, 1);
		}
		
		public SqliteDataReader Delete(string tableName, string[] cols, string[] colsvalues)
		{
			// Pairs are joined with or, so a row matching any one pair is removed; the length of
			// colsvalues sets how many pairs are used.
			string query = "DELETE FROM " + tableName + " WHERE " + cols[0] + " = " + colsvalues[0];
			for(int i = 1; i < colsvalues.Length; ++i)
			{
				query += " or " + cols[i] + " = " + colsvalues[i];
			}
			return ExecuteQuery(query);
		}
		
		public SqliteDataReader InsertIntoSpecific(string tableName, string[] cols, string[] values)
		{
			if(cols.Length != values.Length)
			{
				throw new SqliteException("columns.Length != values.Length");
			}
			string query = "INSERT INTO " + tableName + "(" + cols[0];
				for(int i=1; i<cols.Length; ++i)
			{
				query += ", "+ cols[i];
			}
			query += ") VALUES (" + values[0];
			for(int i=1; i<values.Length; ++i)
			{
				query += ", "+ values[i];
			}
			query += ")";
			return ExecuteQuery(query);
		}

		public SqliteDataReader DeleteContents(string tableName)
		{
			string query = "DELETE FROM " + tableName;
			return ExecuteQuery(query);
		}

		public SqliteDataReader CreateTable(string name, string[] col, string[] colType)
		{
			if(col.Length != colType.Length)
			{
				throw new SqliteException("columns.Length != colType.Length");
			}
			string query = "CREATE TABLE " + name + " (" + col[0] + " " + colType[0];
			for(int i=1; i<col.Length; ++i)
			{
				query += ", " + col[i] + " " + colType[i];
			}
			query += ")";
			return ExecuteQuery(query);
		}

		public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values)
		{
			// The three condition arrays must line up one to one; items lists the selected
			// columns, for example {*}.
			if(col.Length != operation.Length ||
			   operation.Length != values.Length)
			{
				throw new SqliteException("col.Length != operation.Length != values.Length");
			}
			string query = "SELECT " + items[0];
			for(int i=1; i<items.Length; ++i){
				query += ", " + items[i];
			}
			query += " FROM " + tableName + " WHERE " + col[0] + operation[0] + "@p0 ";
			for(int i=1; i<col.Length; ++i)
			{
				query += " AND " + col[i] + operation[i] + "@p" + i + " ";
			}
			return ExecuteQuery(query, values, 0);
		}
		
		public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values, string[] orderItems, string[] orderOp)
		{
			if(col.Length != operation.Length ||
			   operation.Length != values.Length || orderItems.Length != orderOp.Length)
			{
				throw new SqliteException("col.Length != operation.Length != values.Length");
			}
			string query = "SELECT " + items[0];
			
			for(int i=1; i<items.Length; ++i){
				query += ", " + items[i];
			}
			query += " FROM " + tableName + " WHERE " + col[0] + operation[0] + "@p0 ";
			for(int i=1; i<col.Length; ++i)
			{
				query += " AND " + col[i] + operation[i] + "@p" + i + " ";
			}
			// Each order item is paired with its direction: {level, id} with {DESC, ASC} gives
			// ORDER BY level DESC, id ASC.
			query += " ORDER BY " + orderItems[0] + " " +  orderOp[0];
			for(int i=1; i<orderItems.Length; ++i)
			{
				query += ", " + orderItems[i] + " " + orderOp[i];
			}
			return ExecuteQuery(query, values, 0);
		}
		
		public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values, string[] orderItems, string[] orderOp, int start, int count)
		{
			if(col.Length != operation.Length ||
			   operation.Length != values.Length || orderItems.Length != orderOp.Length)
			{
				throw new SqliteException("col.Length != operation.Length != values.Length");
			}
			string query = "SELECT " + items[0];
			
			for(int i=1; i<items.Length; ++i){
				query += ", " + items[i];
			}
			query += " FROM " + tableName + " WHERE " + col[0] + operation[0] + "@p0 ";
			for(int i=1; i<col.Length; ++i)
			{
				query += " AND " + col[i] + operation[i] + "@p" + i + " ";
			}
			query += " ORDER BY " + orderItems[0] + " " +  orderOp[0];
			for(int i=1; i<orderItems.Length; ++i)
			{
				query += ", " + orderItems[i] + " " + orderOp[i];
			}
			// SQLite reads "LIMIT a,b" as offset a and count b.
			query += " LIMIT " + start.ToString() + "," + count.ToString();
			return ExecuteQuery(query, values, 0);
		}
		
		public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values, int start, int count)
		{
			if(col.Length != operation.Length ||
			   operation.Length != values.Length)
			{
				throw new SqliteException("col.Length != operation.Length != values.Length");
			}
			string query = "SELECT " + items[0];
			for(int i=1; i<items.Length; ++i){
				query += ", " + items[i];
			}
			query += " FROM " + tableName + " WHERE " + col[0] + operation[0] + "@p0 ";
			for(int i=1; i<col.Length; ++i)
			{
				query += " AND " + col[i] + operation[i] + "@p" + i + " ";
			}
			// With start 20 and count 10 the query skips 20 matching rows and returns at most the
			// next 10; without ORDER BY, which rows those are is not fixed.
			query += " LIMIT " + start.ToString() + "," + count.ToString();
			return ExecuteQuery(query, values, 0);
		}

		/// <summary>
		/// Returns a reader like any other statement, so Close is needed before the next statement;
		/// COMMIT ends what this begins.
		/// </summary>
		public SqliteDataReader BEGIN_TRANSACTION() {
			string query = "BEGIN TRANSACTION";
			return ExecuteQuery(query);
		}

		public SqliteDataReader COMMIT() {
			string query = "COMMIT TRANSACTION";
			return ExecuteQuery(query);
		}
	}
}
