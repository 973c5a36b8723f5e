using System;
using System.IO;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
	/// <summary>
	/// Makes the database file that DataBaseMgr opens (static_client.bytes under the resource path
	/// kResPath_DataProj) from the SQL text shipped beside the code, data/
	/// static_client.sql, which the build copies to data/ beside the assembly. The host's install
	/// step calls Build before DataBaseMgr.Start.
	/// </summary>
	public class StaticDbBuilder
	{
		public const string SQL_FILE = "static_client.sql";

		/// <summary>
		/// The SQL file as the build ships it, in data/ beside the assembly.
		/// </summary>
		public static string ShippedSqlPath()
		{
			return Path.Combine(AppContext.BaseDirectory, "data", SQL_FILE);
		}

		/// <summary>
		/// Writes a new database file at dbPath, replacing any file there, and runs every
		/// statement of the SQL file in one transaction.
		/// </summary>
		public static void Build(string sqlPath, string dbPath)
		{
			string sql = File.ReadAllText(sqlPath);
			if (File.Exists(dbPath))
			{
				File.Delete(dbPath);
			}
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + dbPath))
			{
				conn.Open();
				using (SqliteTransaction trans = conn.BeginTransaction())
				{
					using (SqliteCommand cmd = conn.CreateCommand())
					{
						cmd.Transaction = trans;
						cmd.CommandText = sql;
						cmd.ExecuteNonQuery();
					}
					trans.Commit();
				}
			}
		}
	}
}
