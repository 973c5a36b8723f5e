/*
 * Loads rows of the config_info table, each holding an id and twelve text columns, through
 * staticDBA and caches them by id in dataMap. A caller can fetch one row lazily with GetDataById,
 * run a filtered, ordered or paged select with GetDataByQuery, or reload the whole table with
 * LoadAllData. All three paths build config_info_data through the same thirteen-argument
 * constructor and share one dictionary. Every reader-based method calls staticDBA.Close after its
 * last read, including when the select finds nothing.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Welvavex.Base.Db
{
    public class config_info
    {
        private const string tableName = "config_info";

        /// <summary>
        /// One config_info row. Every field except id is read with GetString, so each of these
        /// columns must hold text.
        /// </summary>
        public class config_info_data
        {
            public int id;
            public string game_state;
            public string Language;
            public string ios_http_server_url;
            public string android_http_server_url;
            public string res_server_url;
            public string news_url_cn;
            public string help_faq_url;
            public string appstrore_url;
            public string appstore_rate_url;
            public string android_google_play_url;
            public string shaderModel;
            public string systemMemorySize;
            public config_info_data()
            {
            }

            /// <summary>
            /// All parameters after id are strings and are matched by position. If two arguments
            /// are swapped in one of the three calls below, the code still compiles and the values
            /// land in the wrong fields.
            /// </summary>
            public config_info_data(int id, string game_state, string Language, string ios_http_server_url, string android_http_server_url, string res_server_url, string news_url_cn, string help_faq_url, string appstrore_url, string appstore_rate_url, string android_google_play_url, string shaderModel, string systemMemorySize)
            {
                this.id = id;
                this.game_state = game_state;
                this.Language = Language;
                this.ios_http_server_url = ios_http_server_url;
                this.android_http_server_url = android_http_server_url;
                this.res_server_url = res_server_url;
                this.news_url_cn = news_url_cn;
                this.help_faq_url = help_faq_url;
                this.appstrore_url = appstrore_url;
                this.appstore_rate_url = appstore_rate_url;
                this.android_google_play_url = android_google_play_url;
                this.shaderModel = shaderModel;
                this.systemMemorySize = systemMemorySize;
            }
        }

        /// <summary>
        /// The id-keyed cache shared by GetDataById, readData and LoadAllData. Because it is public
        /// and static, any code can read or change it between calls.
        /// </summary>
        public static Dictionary<int, config_info_data> dataMap = new Dictionary<int, config_info_data>();

        /// <summary>
        /// Counts rows in the table, not entries in dataMap. The result can differ from
        /// dataMap.Count whenever the cache holds only part of the table.
        /// </summary>
        public static int GetDataCount()
        {
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// Takes the same col, op and value arrays as GetDataByQuery and passes them to
        /// GetRowCount. It does not read or change the cache.
        /// </summary>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        private static bool AddData(int idParm)
        {
            // The id is passed to SelectWhere as text. For example, 3 becomes "3", giving the
            // filter id = "3".
            string sql = System.Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, new string[] { "id" }, new string[] { "=" }, new string[] { sql });
            // If no row has this id, the method returns false without caching anything, after
            // calling Close.
            if (!reader.Read()) {
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            // Only the first row of the reader is used. Columns are looked up by name, so the
            // names here must match the table's columns as written, Language included.
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            string game_state = reader.GetString(reader.GetOrdinal("game_state"));
            string Language = reader.GetString(reader.GetOrdinal("Language"));
            string ios_http_server_url = reader.GetString(reader.GetOrdinal("ios_http_server_url"));
            string android_http_server_url = reader.GetString(reader.GetOrdinal("android_http_server_url"));
            string res_server_url = reader.GetString(reader.GetOrdinal("res_server_url"));
            string news_url_cn = reader.GetString(reader.GetOrdinal("news_url_cn"));
            string help_faq_url = reader.GetString(reader.GetOrdinal("help_faq_url"));
            string appstrore_url = reader.GetString(reader.GetOrdinal("appstrore_url"));
            string appstore_rate_url = reader.GetString(reader.GetOrdinal("appstore_rate_url"));
            string android_google_play_url = reader.GetString(reader.GetOrdinal("android_google_play_url"));
            string shaderModel = reader.GetString(reader.GetOrdinal("shaderModel"));
            string systemMemorySize = reader.GetString(reader.GetOrdinal("systemMemorySize"));
            config_info_data data = new config_info_data(id, game_state, Language, ios_http_server_url, android_http_server_url, res_server_url, news_url_cn, help_faq_url, appstrore_url, appstore_rate_url, android_google_play_url, shaderModel, systemMemorySize);
            // This Add cannot meet an existing key on the GetDataById path, because that method
            // calls AddData only when the id is not cached.
            dataMap.Add(id, data);
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        /// <summary>
        /// A cached id returns without touching the database. Otherwise AddData runs one select.
        /// For example, a first call with id 1 queries, caches and returns that row, and a second
        /// call with id 1 returns the same object. An id that has no row returns null.
        /// </summary>
        public static config_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id))
            {
                if (!AddData(id))
                {
                    return null;
                }
            }
            return dataMap[id];
        }

        /// <summary>
        /// Builds one config_info_data for each row the reader yields, in reader order, and returns
        /// them all in a list. A select with no rows gives an empty list.
        /// </summary>
        private static List<config_info_data> readData(SqliteDataReader reader)
        {
            List<config_info_data> result = new List<config_info_data>();
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                string game_state = reader.GetString(reader.GetOrdinal("game_state"));
                string Language = reader.GetString(reader.GetOrdinal("Language"));
                string ios_http_server_url = reader.GetString(reader.GetOrdinal("ios_http_server_url"));
                string android_http_server_url = reader.GetString(reader.GetOrdinal("android_http_server_url"));
                string res_server_url = reader.GetString(reader.GetOrdinal("res_server_url"));
                string news_url_cn = reader.GetString(reader.GetOrdinal("news_url_cn"));
                string help_faq_url = reader.GetString(reader.GetOrdinal("help_faq_url"));
                string appstrore_url = reader.GetString(reader.GetOrdinal("appstrore_url"));
                string appstore_rate_url = reader.GetString(reader.GetOrdinal("appstore_rate_url"));
                string android_google_play_url = reader.GetString(reader.GetOrdinal("android_google_play_url"));
                string shaderModel = reader.GetString(reader.GetOrdinal("shaderModel"));
                string systemMemorySize = reader.GetString(reader.GetOrdinal("systemMemorySize"));
                config_info_data data = new config_info_data(id, game_state, Language, ios_http_server_url, android_http_server_url, res_server_url, news_url_cn, help_faq_url, appstrore_url, appstore_rate_url, android_google_play_url, shaderModel, systemMemorySize);
                // The first object cached for an id stays in dataMap. Later queries still return
                // their own newly built copies in the list, so changing a listed object does not
                // change the cached one when the id was already present.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, data);
                }
                result.Add(data);
            }
            // Close runs only after the loop has drained the reader, so all rows are read before
            // staticDBA is closed.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return result;
        }

        /// <summary>
        /// Every overload selects "*", because readData reads all thirteen columns by name.
        /// </summary>
        public static List<config_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value);
            return readData(reader);
        }

        public static List<config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
            return readData(reader);
        }

        /// <summary>
        /// start and count are forwarded unchanged to SelectWhere together with the filter arrays.
        /// The rows then pass through readData like the other overloads.
        /// </summary>
        public static List<config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, start, count);
            return readData(reader);
        }

        public static List<config_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp, start, count);
            return readData(reader);
        }

        /// <summary>
        /// Rebuilds the cache from the whole table. Because the cache is cleared first, any object
        /// handed out earlier is no longer in dataMap afterwards.
        /// </summary>
        public static void LoadAllData()
        {
            UnLoadAllData();
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                string game_state = reader.GetString(reader.GetOrdinal("game_state"));
                string Language = reader.GetString(reader.GetOrdinal("Language"));
                string ios_http_server_url = reader.GetString(reader.GetOrdinal("ios_http_server_url"));
                string android_http_server_url = reader.GetString(reader.GetOrdinal("android_http_server_url"));
                string res_server_url = reader.GetString(reader.GetOrdinal("res_server_url"));
                string news_url_cn = reader.GetString(reader.GetOrdinal("news_url_cn"));
                string help_faq_url = reader.GetString(reader.GetOrdinal("help_faq_url"));
                string appstrore_url = reader.GetString(reader.GetOrdinal("appstrore_url"));
                string appstore_rate_url = reader.GetString(reader.GetOrdinal("appstore_rate_url"));
                string android_google_play_url = reader.GetString(reader.GetOrdinal("android_google_play_url"));
                string shaderModel = reader.GetString(reader.GetOrdinal("shaderModel"));
                string systemMemorySize = reader.GetString(reader.GetOrdinal("systemMemorySize"));
                config_info_data data = new config_info_data(id, game_state, Language, ios_http_server_url, android_http_server_url, res_server_url, news_url_cn, help_faq_url, appstrore_url, appstore_rate_url, android_google_play_url, shaderModel, systemMemorySize);
                // This uses a plain Add, so a table with two rows sharing one id throws here.
                dataMap.Add(id, data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// This leaves the table untouched. Later GetDataById calls fill the cache again one id at
        /// a time.
        /// </summary>
        public static void UnLoadAllData()
        {
            dataMap.Clear();
        }
    }
}
