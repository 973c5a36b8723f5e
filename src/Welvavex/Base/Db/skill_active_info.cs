/*
 * Gives cached, read-only access to rows of three SQLite tables, one class per table, each pairing
 * a public static dictionary keyed by id with helpers that call the shared staticDBA accessor
 * obtained from DataBaseMgr. GetDataById looks in the dictionary first and, on a miss, selects the
 * single row with that id and stores it. The GetDataByQuery overloads pass column, operator and
 * value arrays to SelectWhere, turn every returned row into a new data object and add ids not yet
 * cached. LoadAllData empties the dictionary and refills it from a full-table read, while
 * UnLoadAllData only empties it. Every path that walks a reader calls Close on the accessor when
 * done, and skill_active_info also fills four resource fields per row through ReadResLists.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;

namespace Welvavex.Base.Db
{
    /// <summary>
    /// 技能主动表
    /// </summary>
    public class skill_active_info
    {
        /// <summary>
        /// Table that every query in this class targets; each column name read below must exist in
        /// it, because columns are located by name rather than by position.
        /// </summary>
        private const string tableName = "skill_active_info";
        /// <summary>
        /// Cache of built rows keyed by the id column, with at most one object per id. GetDataById
        /// and readData fill it lazily and LoadAllData fills it eagerly; GetDataById hands out the
        /// same stored instance on every hit. Because it is public and static, any code can read or
        /// change it, and those changes are what later lookups return.
        /// </summary>
        public static Dictionary<int, skill_active_info_data> dataMap = new Dictionary<int, skill_active_info_data>();

        /// <summary>
        /// 获取数据条目数
        /// </summary>
        /// <returns></returns>
        public static int GetDataCount()
        {
            // Counts rows in the table itself, not entries in dataMap, so the result is the same
            // whether or not the cache has been loaded or cleared.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// 获取数据条目数
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <returns></returns>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            // The filter arrays go on unchanged to GetRowCount, in the same shape AddData uses for
            // its own lookup, where {"id"}, {"="} and {"1203"} describe one condition; values are
            // passed as text whatever the column type.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// Loads one row by id into dataMap and reports whether such a row exists. Only GetDataById
        /// calls it, and only after finding the id missing from the cache, which is what keeps the
        /// Add near the end from meeting a key already present.
        /// </summary>
        private static bool AddData(int idParm)
        {
            // The filter value is passed as text, so the integer is converted first: 1203 becomes
            // "1203" and -5 becomes "-5".
            string str_id = System.Convert.ToString(idParm);
            // Selects all columns of the rows whose id equals the given value; only the first row
            // the reader returns is used, since ids key the cache.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, new[] { "id" }, new[] { "=" }, new[] { str_id });

            // Read moves to the first row and returns false when the select matched nothing; then
            // nothing is cached, so a later GetDataById for the same id runs the select again.
            if (!reader.Read())
            {
                // Close is called on this early exit too, so it runs on both ways out of the
                // method.
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }

            // Each column is found with GetOrdinal, so the physical column order does not matter,
            // but every name must match a column and the GetInt32 or GetString call must suit what
            // is stored there. The same name list appears in readData and LoadAllData, so adding
            // or renaming a column means changing all three read paths, the constructor and the
            // data class together.
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            int skill_name = reader.GetInt32(reader.GetOrdinal("skill_name"));
            int skill_description = reader.GetInt32(reader.GetOrdinal("skill_description"));
            int skill_desc_short = reader.GetInt32(reader.GetOrdinal("skill_desc_short"));
            int skill_description2 = reader.GetInt32(reader.GetOrdinal("skill_description2"));
            int skill_priority = reader.GetInt32(reader.GetOrdinal("skill_priority"));
            int skill_type = reader.GetInt32(reader.GetOrdinal("skill_type"));
            int skill_target = reader.GetInt32(reader.GetOrdinal("skill_target"));
            int skill_atk_type = reader.GetInt32(reader.GetOrdinal("skill_atk_type"));
            int hero_ratio = reader.GetInt32(reader.GetOrdinal("hero_ratio"));
            int army_ratio = reader.GetInt32(reader.GetOrdinal("army_ratio"));
            int harm_num = reader.GetInt32(reader.GetOrdinal("harm_num"));
            int add_to = reader.GetInt32(reader.GetOrdinal("add_to"));
            int duration = reader.GetInt32(reader.GetOrdinal("duration"));
            int ph_atk_enhance = reader.GetInt32(reader.GetOrdinal("ph_atk_enhance"));
            int mg_atk_enhance = reader.GetInt32(reader.GetOrdinal("mg_atk_enhance"));
            int ph_def_enhance = reader.GetInt32(reader.GetOrdinal("ph_def_enhance"));
            int mg_def_enhance = reader.GetInt32(reader.GetOrdinal("mg_def_enhance"));
            int speed_enhance = reader.GetInt32(reader.GetOrdinal("speed_enhance"));
            int skill_point1 = reader.GetInt32(reader.GetOrdinal("skill_point1"));
            int skill_point2 = reader.GetInt32(reader.GetOrdinal("skill_point2"));
            int skill_point3 = reader.GetInt32(reader.GetOrdinal("skill_point3"));
            int skill_point4 = reader.GetInt32(reader.GetOrdinal("skill_point4"));
            int skill_point5 = reader.GetInt32(reader.GetOrdinal("skill_point5"));
            int effect_num1 = reader.GetInt32(reader.GetOrdinal("effect_num1"));
            int effect_num2 = reader.GetInt32(reader.GetOrdinal("effect_num2"));
            int effect_num3 = reader.GetInt32(reader.GetOrdinal("effect_num3"));
            int effect_num4 = reader.GetInt32(reader.GetOrdinal("effect_num4"));
            int effect_num5 = reader.GetInt32(reader.GetOrdinal("effect_num5"));
            int duration1 = reader.GetInt32(reader.GetOrdinal("duration1"));
            int duration2 = reader.GetInt32(reader.GetOrdinal("duration2"));
            int duration3 = reader.GetInt32(reader.GetOrdinal("duration3"));
            int duration4 = reader.GetInt32(reader.GetOrdinal("duration4"));
            int duration5 = reader.GetInt32(reader.GetOrdinal("duration5"));
            int aim_suit = reader.GetInt32(reader.GetOrdinal("aim_suit"));
            int atk_range = reader.GetInt32(reader.GetOrdinal("atk_range"));
            // Text columns are read with GetString and interleaved with the remaining int columns,
            // keeping the order the constructor's parameters expect.
            string skill_icon = reader.GetString(reader.GetOrdinal("skill_icon"));
            string eff_res_prepare = reader.GetString(reader.GetOrdinal("eff_res_prepare"));
            string eff_res_execute = reader.GetString(reader.GetOrdinal("eff_res_execute"));
            string eff_res_hit = reader.GetString(reader.GetOrdinal("eff_res_hit"));
            int se_play_time = reader.GetInt32(reader.GetOrdinal("se_play_time"));
            string se_res_name = reader.GetString(reader.GetOrdinal("se_res_name"));
            int show_type = reader.GetInt32(reader.GetOrdinal("show_type"));
            // Arguments follow the constructor's 43 parameters position by position; most
            // neighbours are int, so two swapped values would still compile and land in the wrong
            // fields.
            skill_active_info_data newData = new skill_active_info_data(id, skill_name, skill_description, skill_desc_short, skill_description2, skill_priority, skill_type, skill_target, skill_atk_type, hero_ratio, army_ratio, harm_num, add_to, duration, ph_atk_enhance, mg_atk_enhance, ph_def_enhance, mg_def_enhance, speed_enhance, skill_point1, skill_point2, skill_point3, skill_point4, skill_point5, effect_num1, effect_num2, effect_num3, effect_num4, effect_num5, duration1, duration2, duration3, duration4, duration5, aim_suit, atk_range, skill_icon, eff_res_prepare, eff_res_execute, eff_res_hit, se_play_time, se_res_name, show_type);
            // The four resource fields are not constructor parameters, so they are read from this
            // same current row afterwards; the call must come before the reader advances.
            ReadResLists(reader, newData);
            // The key is the id read back from the row, which equals idParm because the select
            // filtered on it.
            dataMap.Add(id, newData);
            // Close runs only after every column, including the resource lists, has been read from
            // the reader.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        /// <summary>
        /// The four resource columns that CacheBattScene registers. The list columns hold names
        /// separated by commas, e.g. "fx_a,fx_b"; an empty column gives an empty list.
        /// </summary>
        private static void ReadResLists(SqliteDataReader reader, skill_active_info_data data)
        {
            // Only the comma separates entries and RemoveEmptyEntries drops empty pieces, so
            // "fx_a,,fx_b," yields two entries, fx_a and fx_b. Spaces are not trimmed: "fx_a,
            // fx_b" yields fx_a and " fx_b" with its leading space.
            char[] sep = new char[] { ',' };
            // act_icon is copied as one string and is not split, unlike the three list columns
            // that follow.
            data.act_icon = reader.GetString(reader.GetOrdinal("act_icon"));
            data.effect_act = reader.GetString(reader.GetOrdinal("effect_act")).Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
            data.ab_list = reader.GetString(reader.GetOrdinal("ab_list")).Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
            data.eff_list = reader.GetString(reader.GetOrdinal("eff_list")).Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Returns the cached object, loading it on a miss. The &amp;&amp; short-circuits: a cached
        /// id never reaches AddData; a missing id whose select finds no row returns null; otherwise
        /// AddData has just stored the row, so the indexer below cannot miss. For example, a first
        /// call with 1203 runs one select and caches the row, and a second call returns that same
        /// instance with no query.
        /// </summary>
        public static skill_active_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id) && !AddData(id))
                return null;
            return dataMap[id];
        }

        /// <summary>
        /// Turns every row of an already opened reader into a new data object, keeps the reader's
        /// order and returns them as a list; a select with no matches gives an empty list, not
        /// null. All four GetDataByQuery overloads share it and differ only in how they build the
        /// reader.
        /// </summary>
        private static List<skill_active_info_data> readData(SqliteDataReader reader)
        {
            List<skill_active_info_data> retList = new List<skill_active_info_data>();
            // Each Read advances one row and the loop ends when the rows run out, so the list
            // gains exactly one entry per row.
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int skill_name = reader.GetInt32(reader.GetOrdinal("skill_name"));
                int skill_description = reader.GetInt32(reader.GetOrdinal("skill_description"));
                int skill_desc_short = reader.GetInt32(reader.GetOrdinal("skill_desc_short"));
                int skill_description2 = reader.GetInt32(reader.GetOrdinal("skill_description2"));
                int skill_priority = reader.GetInt32(reader.GetOrdinal("skill_priority"));
                int skill_type = reader.GetInt32(reader.GetOrdinal("skill_type"));
                int skill_target = reader.GetInt32(reader.GetOrdinal("skill_target"));
                int skill_atk_type = reader.GetInt32(reader.GetOrdinal("skill_atk_type"));
                int hero_ratio = reader.GetInt32(reader.GetOrdinal("hero_ratio"));
                int army_ratio = reader.GetInt32(reader.GetOrdinal("army_ratio"));
                int harm_num = reader.GetInt32(reader.GetOrdinal("harm_num"));
                int add_to = reader.GetInt32(reader.GetOrdinal("add_to"));
                int duration = reader.GetInt32(reader.GetOrdinal("duration"));
                int ph_atk_enhance = reader.GetInt32(reader.GetOrdinal("ph_atk_enhance"));
                int mg_atk_enhance = reader.GetInt32(reader.GetOrdinal("mg_atk_enhance"));
                int ph_def_enhance = reader.GetInt32(reader.GetOrdinal("ph_def_enhance"));
                int mg_def_enhance = reader.GetInt32(reader.GetOrdinal("mg_def_enhance"));
                int speed_enhance = reader.GetInt32(reader.GetOrdinal("speed_enhance"));
                int skill_point1 = reader.GetInt32(reader.GetOrdinal("skill_point1"));
                int skill_point2 = reader.GetInt32(reader.GetOrdinal("skill_point2"));
                int skill_point3 = reader.GetInt32(reader.GetOrdinal("skill_point3"));
                int skill_point4 = reader.GetInt32(reader.GetOrdinal("skill_point4"));
                int skill_point5 = reader.GetInt32(reader.GetOrdinal("skill_point5"));
                int effect_num1 = reader.GetInt32(reader.GetOrdinal("effect_num1"));
                int effect_num2 = reader.GetInt32(reader.GetOrdinal("effect_num2"));
                int effect_num3 = reader.GetInt32(reader.GetOrdinal("effect_num3"));
                int effect_num4 = reader.GetInt32(reader.GetOrdinal("effect_num4"));
                int effect_num5 = reader.GetInt32(reader.GetOrdinal("effect_num5"));
                int duration1 = reader.GetInt32(reader.GetOrdinal("duration1"));
                int duration2 = reader.GetInt32(reader.GetOrdinal("duration2"));
                int duration3 = reader.GetInt32(reader.GetOrdinal("duration3"));
                int duration4 = reader.GetInt32(reader.GetOrdinal("duration4"));
                int duration5 = reader.GetInt32(reader.GetOrdinal("duration5"));
                int aim_suit = reader.GetInt32(reader.GetOrdinal("aim_suit"));
                int atk_range = reader.GetInt32(reader.GetOrdinal("atk_range"));
                string skill_icon = reader.GetString(reader.GetOrdinal("skill_icon"));
                string eff_res_prepare = reader.GetString(reader.GetOrdinal("eff_res_prepare"));
                string eff_res_execute = reader.GetString(reader.GetOrdinal("eff_res_execute"));
                string eff_res_hit = reader.GetString(reader.GetOrdinal("eff_res_hit"));
                int se_play_time = reader.GetInt32(reader.GetOrdinal("se_play_time"));
                string se_res_name = reader.GetString(reader.GetOrdinal("se_res_name"));
                int show_type = reader.GetInt32(reader.GetOrdinal("show_type"));

                skill_active_info_data newData = new skill_active_info_data(id, skill_name, skill_description, skill_desc_short, skill_description2, skill_priority, skill_type, skill_target, skill_atk_type, hero_ratio, army_ratio, harm_num, add_to, duration, ph_atk_enhance, mg_atk_enhance, ph_def_enhance, mg_def_enhance, speed_enhance, skill_point1, skill_point2, skill_point3, skill_point4, skill_point5, effect_num1, effect_num2, effect_num3, effect_num4, effect_num5, duration1, duration2, duration3, duration4, duration5, aim_suit, atk_range, skill_icon, eff_res_prepare, eff_res_execute, eff_res_hit, se_play_time, se_res_name, show_type);
                // Resource lists come from the row the reader is on, so this call has to stay
                // inside the loop before the next Read.
                ReadResLists(reader, newData);

                // An id already cached keeps its stored object while the freshly built one still
                // goes into the returned list, so a list entry can be a different instance from
                // what GetDataById returns for that id and edits to one do not show in the other.
                // Because of this check, an id repeated in the results is skipped here rather than
                // making Add throw, unlike in LoadAllData.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, newData);
                }
                retList.Add(newData);
            }
            // Close runs once, after the reader has been read to the end.
            DataBaseMgr.GetInstance().staticDBA.Close();

            return retList;
        }

        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <returns></returns>
        public static List<skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            // The select always asks for all columns with "*", because readData reads every column
            // it names from each row.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value);

            return readData(reader);
        }
        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="orderItem">排序属性</param>
        /// <param name="orderOp">排序规则 ASC 或 DESC</param>
        /// <returns></returns>
        public static List<skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            // Same as the filter-only overload, with orderItem and orderOp passed on to
            // SelectWhere; readData keeps the row order it receives, so the list comes back in
            // that order.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, orderItem, orderOp);

            return readData(reader);
        }

        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="start">返回结果集开始下标</param>
        /// <param name="count">结果集返回数目 0表示所有</param>
        /// <returns></returns>
        public static List<skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            // start and count go to SelectWhere for paging; only the rows the reader yields reach
            // the list, and only those are added to the cache.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, start, count);

            return readData(reader);
        }
        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="orderItem">排序属性</param>
        /// <param name="orderOp">排序规则 ASC 或 DESC</param>
        /// <param name="start">返回结果集开始下标</param>
        /// <param name="count">结果集返回数目 0表示所有</param>
        /// <returns></returns>
        public static List<skill_active_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            // Combines the ordering and paging arguments of the two previous overloads in one
            // SelectWhere call; the rows still pass through readData, so ids not seen before are
            // cached as a side effect.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, orderItem, orderOp, start, count);

            return readData(reader);
        }

        /// <summary>
        /// 载入所有数据以加快查询速度
        /// </summary>
        public static void LoadAllData()
        {
            // The cache is emptied first because the loop stores rows with Add, which throws on a
            // key already present; without this, a second LoadAllData, or one after any
            // GetDataById, would stop at the first id already cached. Objects handed out earlier
            // stay usable by their holders but are no longer the ones GetDataById returns.
            UnLoadAllData();
            // One reader covers the whole table, and each row it yields becomes a cache entry.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int skill_name = reader.GetInt32(reader.GetOrdinal("skill_name"));
                int skill_description = reader.GetInt32(reader.GetOrdinal("skill_description"));
                int skill_desc_short = reader.GetInt32(reader.GetOrdinal("skill_desc_short"));
                int skill_description2 = reader.GetInt32(reader.GetOrdinal("skill_description2"));
                int skill_priority = reader.GetInt32(reader.GetOrdinal("skill_priority"));
                int skill_type = reader.GetInt32(reader.GetOrdinal("skill_type"));
                int skill_target = reader.GetInt32(reader.GetOrdinal("skill_target"));
                int skill_atk_type = reader.GetInt32(reader.GetOrdinal("skill_atk_type"));
                int hero_ratio = reader.GetInt32(reader.GetOrdinal("hero_ratio"));
                int army_ratio = reader.GetInt32(reader.GetOrdinal("army_ratio"));
                int harm_num = reader.GetInt32(reader.GetOrdinal("harm_num"));
                int add_to = reader.GetInt32(reader.GetOrdinal("add_to"));
                int duration = reader.GetInt32(reader.GetOrdinal("duration"));
                int ph_atk_enhance = reader.GetInt32(reader.GetOrdinal("ph_atk_enhance"));
                int mg_atk_enhance = reader.GetInt32(reader.GetOrdinal("mg_atk_enhance"));
                int ph_def_enhance = reader.GetInt32(reader.GetOrdinal("ph_def_enhance"));
                int mg_def_enhance = reader.GetInt32(reader.GetOrdinal("mg_def_enhance"));
                int speed_enhance = reader.GetInt32(reader.GetOrdinal("speed_enhance"));
                int skill_point1 = reader.GetInt32(reader.GetOrdinal("skill_point1"));
                int skill_point2 = reader.GetInt32(reader.GetOrdinal("skill_point2"));
                int skill_point3 = reader.GetInt32(reader.GetOrdinal("skill_point3"));
                int skill_point4 = reader.GetInt32(reader.GetOrdinal("skill_point4"));
                int skill_point5 = reader.GetInt32(reader.GetOrdinal("skill_point5"));
                int effect_num1 = reader.GetInt32(reader.GetOrdinal("effect_num1"));
                int effect_num2 = reader.GetInt32(reader.GetOrdinal("effect_num2"));
                int effect_num3 = reader.GetInt32(reader.GetOrdinal("effect_num3"));
                int effect_num4 = reader.GetInt32(reader.GetOrdinal("effect_num4"));
                int effect_num5 = reader.GetInt32(reader.GetOrdinal("effect_num5"));
                int duration1 = reader.GetInt32(reader.GetOrdinal("duration1"));
                int duration2 = reader.GetInt32(reader.GetOrdinal("duration2"));
                int duration3 = reader.GetInt32(reader.GetOrdinal("duration3"));
                int duration4 = reader.GetInt32(reader.GetOrdinal("duration4"));
                int duration5 = reader.GetInt32(reader.GetOrdinal("duration5"));
                int aim_suit = reader.GetInt32(reader.GetOrdinal("aim_suit"));
                int atk_range = reader.GetInt32(reader.GetOrdinal("atk_range"));
                string skill_icon = reader.GetString(reader.GetOrdinal("skill_icon"));
                string eff_res_prepare = reader.GetString(reader.GetOrdinal("eff_res_prepare"));
                string eff_res_execute = reader.GetString(reader.GetOrdinal("eff_res_execute"));
                string eff_res_hit = reader.GetString(reader.GetOrdinal("eff_res_hit"));
                int se_play_time = reader.GetInt32(reader.GetOrdinal("se_play_time"));
                string se_res_name = reader.GetString(reader.GetOrdinal("se_res_name"));
                int show_type = reader.GetInt32(reader.GetOrdinal("show_type"));

                skill_active_info_data newData = new skill_active_info_data(id, skill_name, skill_description, skill_desc_short, skill_description2, skill_priority, skill_type, skill_target, skill_atk_type, hero_ratio, army_ratio, harm_num, add_to, duration, ph_atk_enhance, mg_atk_enhance, ph_def_enhance, mg_def_enhance, speed_enhance, skill_point1, skill_point2, skill_point3, skill_point4, skill_point5, effect_num1, effect_num2, effect_num3, effect_num4, effect_num5, duration1, duration2, duration3, duration4, duration5, aim_suit, atk_range, skill_icon, eff_res_prepare, eff_res_execute, eff_res_hit, se_play_time, se_res_name, show_type);
                // Same resource-list step as in AddData and readData, taken from the row the
                // reader is on now.
                ReadResLists(reader, newData);

                // Add is used here rather than the indexer, so two rows sharing an id make it
                // throw and end the load partway, with only the rows before that one in the cache.
                dataMap.Add(id, newData);
            }
            // Called after the last row; from then on GetDataById answers every id in the table
            // from the cache, while an id with no row still triggers a select.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        /// <summary>
        /// 释放对数据的引用,否则GC无法释放
        /// </summary>
        public static void UnLoadAllData()
        {
            // Only the dictionary is emptied; the table is untouched, and later GetDataById calls
            // load rows back one at a time.
            dataMap.Clear();
        }

        /// <summary>
        /// 定义的数据结构体
        /// </summary>
        public class skill_active_info_data
        {
            /// <summary>
            /// 编号
            /// </summary>
            public int id;
            /// <summary>
            /// 技能名称
            /// </summary>
            public int skill_name;
            /// <summary>
            /// 技能描述
            /// </summary>
            public int skill_description;
            /// <summary>
            /// 短描述
            /// </summary>
            public int skill_desc_short;
            /// <summary>
            /// 完整描述
            /// </summary>
            public int skill_description2;
            /// <summary>
            /// 累加优先级
            /// </summary>
            public int skill_priority;
            /// <summary>
            /// 技能类型
            /// </summary>
            public int skill_type;
            /// <summary>
            /// 目标选择
            /// </summary>
            public int skill_target;
            /// <summary>
            /// 作用类型
            /// </summary>
            public int skill_atk_type;
            /// <summary>
            /// 主公伤害比例修正
            /// </summary>
            public int hero_ratio;
            /// <summary>
            /// 士兵伤害比例修正
            /// </summary>
            public int army_ratio;
            /// <summary>
            /// 主公技能固定伤害数值
            /// </summary>
            public int harm_num;
            /// <summary>
            /// 附加状态作用于
            /// </summary>
            public int add_to;
            /// <summary>
            /// 技能效果持续天数
            /// </summary>
            public int duration;
            /// <summary>
            /// 物理攻击增强
            /// </summary>
            public int ph_atk_enhance;
            /// <summary>
            /// 魔法攻击增强
            /// </summary>
            public int mg_atk_enhance;
            /// <summary>
            /// 物理防御增强
            /// </summary>
            public int ph_def_enhance;
            /// <summary>
            /// 魔法防御增强
            /// </summary>
            public int mg_def_enhance;
            /// <summary>
            /// 移动速度
            /// </summary>
            public int speed_enhance;
            /// <summary>
            /// 影响属性1
            /// </summary>
            public int skill_point1;
            /// <summary>
            /// 影响属性2
            /// </summary>
            public int skill_point2;
            /// <summary>
            /// 影响属性3
            /// </summary>
            public int skill_point3;
            /// <summary>
            /// 影响属性4
            /// </summary>
            public int skill_point4;
            /// <summary>
            /// 影响属性5
            /// </summary>
            public int skill_point5;
            /// <summary>
            /// 影响数值1
            /// </summary>
            public int effect_num1;
            /// <summary>
            /// 影响数值2
            /// </summary>
            public int effect_num2;
            /// <summary>
            /// 影响数值3
            /// </summary>
            public int effect_num3;
            /// <summary>
            /// 影响数值4
            /// </summary>
            public int effect_num4;
            /// <summary>
            /// 影响数值5
            /// </summary>
            public int effect_num5;
            /// <summary>
            /// 持续天数1
            /// </summary>
            public int duration1;
            /// <summary>
            /// 持续天数2
            /// </summary>
            public int duration2;
            /// <summary>
            /// 持续天数3
            /// </summary>
            public int duration3;
            /// <summary>
            /// 持续天数4
            /// </summary>
            public int duration4;
            /// <summary>
            /// 持续天数5
            /// </summary>
            public int duration5;
            /// <summary>
            /// 针对上阵武将限制类型
            /// </summary>
            public int aim_suit;
            /// <summary>
            /// 攻击类型
            /// </summary>
            public int atk_range;
            /// <summary>
            /// 技能图标
            /// </summary>
            public string skill_icon;
            /// <summary>
            /// 准备特效资源
            /// </summary>
            public string eff_res_prepare;
            /// <summary>
            /// 技能特效资源
            /// </summary>
            public string eff_res_execute;
            /// <summary>
            /// 效果特效资源
            /// </summary>
            public string eff_res_hit;
            /// <summary>
            /// 音效播放时间
            /// </summary>
            public int se_play_time;
            /// <summary>
            /// 音效
            /// </summary>
            public string se_res_name;
            /// <summary>
            /// 战斗画面策划指导特效类型
            /// </summary>
            public int show_type;
            /// <summary>
            /// 技能动作资源
            /// </summary>
            public string act_icon;
            /// <summary>
            /// 动作特效资源列表; CacheBattScene reads element 0
            /// </summary>
            public string[] effect_act;
            /// <summary>
            /// 状态资源列表
            /// </summary>
            public string[] ab_list;
            /// <summary>
            /// 特效资源列表
            /// </summary>
            public string[] eff_list;

            /// <summary>
            /// Leaves every int at 0 and every string and array at null; none of the read paths
            /// here use it, as they build rows with the full constructor below.
            /// </summary>
            public skill_active_info_data()
            {
            }
            /// <summary>
            /// Copies the 43 row values into the fields of the same name, with no checks or
            /// conversion. act_icon, effect_act, ab_list and eff_list are not among the parameters
            /// and stay null until ReadResLists assigns them.
            /// </summary>
            public skill_active_info_data(int id, int skill_name, int skill_description, int skill_desc_short, int skill_description2, int skill_priority, int skill_type, int skill_target, int skill_atk_type, int hero_ratio, int army_ratio, int harm_num, int add_to, int duration, int ph_atk_enhance, int mg_atk_enhance, int ph_def_enhance, int mg_def_enhance, int speed_enhance, int skill_point1, int skill_point2, int skill_point3, int skill_point4, int skill_point5, int effect_num1, int effect_num2, int effect_num3, int effect_num4, int effect_num5, int duration1, int duration2, int duration3, int duration4, int duration5, int aim_suit, int atk_range, string skill_icon, string eff_res_prepare, string eff_res_execute, string eff_res_hit, int se_play_time, string se_res_name, int show_type)
            {
                this.id = id;
                this.skill_name = skill_name;
                this.skill_description = skill_description;
                this.skill_desc_short = skill_desc_short;
                this.skill_description2 = skill_description2;
                this.skill_priority = skill_priority;
                this.skill_type = skill_type;
                this.skill_target = skill_target;
                this.skill_atk_type = skill_atk_type;
                this.hero_ratio = hero_ratio;
                this.army_ratio = army_ratio;
                this.harm_num = harm_num;
                this.add_to = add_to;
                this.duration = duration;
                this.ph_atk_enhance = ph_atk_enhance;
                this.mg_atk_enhance = mg_atk_enhance;
                this.ph_def_enhance = ph_def_enhance;
                this.mg_def_enhance = mg_def_enhance;
                this.speed_enhance = speed_enhance;
                this.skill_point1 = skill_point1;
                this.skill_point2 = skill_point2;
                this.skill_point3 = skill_point3;
                this.skill_point4 = skill_point4;
                this.skill_point5 = skill_point5;
                this.effect_num1 = effect_num1;
                this.effect_num2 = effect_num2;
                this.effect_num3 = effect_num3;
                this.effect_num4 = effect_num4;
                this.effect_num5 = effect_num5;
                this.duration1 = duration1;
                this.duration2 = duration2;
                this.duration3 = duration3;
                this.duration4 = duration4;
                this.duration5 = duration5;
                this.aim_suit = aim_suit;
                this.atk_range = atk_range;
                // The string fields keep the exact text GetString returned; nothing here trims or
                // splits them, unlike the three list fields.
                this.skill_icon = skill_icon;
                this.eff_res_prepare = eff_res_prepare;
                this.eff_res_execute = eff_res_execute;
                this.eff_res_hit = eff_res_hit;
                this.se_play_time = se_play_time;
                this.se_res_name = se_res_name;
                this.show_type = show_type;
            }
        }
    }

    /// <summary>
    /// 被动技能数值表
    /// </summary>
    public class skill_passive_level_info
    {
        /// <summary>
        /// Table read by every query in this class; the five column names used below must match its
        /// columns.
        /// </summary>
        private const string tableName = "skill_passive_level_info";
        /// <summary>
        /// Cache keyed by the id column, filled lazily by GetDataById and readData and fully by
        /// LoadAllData; being public and static, it is shared by all callers, who receive the
        /// stored instances themselves.
        /// </summary>
        public static Dictionary<int, skill_passive_level_info_data> dataMap = new Dictionary<int, skill_passive_level_info_data>();

        /// <summary>
        /// 获取数据条目数
        /// </summary>
        /// <returns></returns>
        public static int GetDataCount()
        {
            // Counts rows in the table, not cache entries, so loading or clearing dataMap does not
            // change it.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// 获取数据条目数
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <returns></returns>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            // The filters pass through unchanged to GetRowCount, each as text; for example
            // {"skill_id"}, {"="} and {"7"} count the rows whose skill_id is 7.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// Loads one row by id into the cache and reports whether it was found; it is reached only
        /// from GetDataById after a cache miss, so the Add below does not meet a key already
        /// present.
        /// </summary>
        private static bool AddData(int idParm)
        {
            // The id is sent as text, for example 42 becomes "42".
            string str_id = System.Convert.ToString(idParm);
            // All five columns of the rows matching the id are selected; only the first row is
            // used.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, new[] { "id" }, new[] { "=" }, new[] { str_id });

            // False from Read means no row has this id; nothing is cached, so each later lookup of
            // that id queries again.
            if (!reader.Read())
            {
                // Close also runs on this early exit, so the method calls it whichever way it
                // returns.
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }

            // Columns are found by name, so the table's column order does not matter; the same
            // five names are repeated in readData and LoadAllData and must be changed together.
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            int skill_id = reader.GetInt32(reader.GetOrdinal("skill_id"));
            int skill_lv = reader.GetInt32(reader.GetOrdinal("skill_lv"));
            int card_power = reader.GetInt32(reader.GetOrdinal("card_power"));
            int skill_up = reader.GetInt32(reader.GetOrdinal("skill_up"));
            // The five values go in constructor order; all are int, so a swapped pair would still
            // compile.
            skill_passive_level_info_data newData = new skill_passive_level_info_data(id, skill_id, skill_lv, card_power, skill_up);
            // The key is the id read back from the row, which equals idParm because the select
            // filtered on it.
            dataMap.Add(id, newData);
            // Close is called only after all five columns have been read.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        /// <summary>
        /// Rows are keyed by id, not by skill_id, so finding the entry for a given skill and level
        /// means GetDataByQuery with filters such as {"skill_id","skill_lv"}, {"=","="}, {"7","3"}.
        /// The &amp;&amp; short-circuit skips the database on a cache hit and returns null when the
        /// select finds no row.
        /// </summary>
        public static skill_passive_level_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id) && !AddData(id))
                return null;
            return dataMap[id];
        }

        /// <summary>
        /// Builds one new object per row of an open reader in the reader's order and returns them
        /// all; no matches give an empty list, not null. The four GetDataByQuery overloads share
        /// it.
        /// </summary>
        private static List<skill_passive_level_info_data> readData(SqliteDataReader reader)
        {
            List<skill_passive_level_info_data> retList = new List<skill_passive_level_info_data>();
            // The loop adds exactly one list entry per row and ends when Read reports no more
            // rows.
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int skill_id = reader.GetInt32(reader.GetOrdinal("skill_id"));
                int skill_lv = reader.GetInt32(reader.GetOrdinal("skill_lv"));
                int card_power = reader.GetInt32(reader.GetOrdinal("card_power"));
                int skill_up = reader.GetInt32(reader.GetOrdinal("skill_up"));

                // A new object is built for every row, even for ids the cache already holds.
                skill_passive_level_info_data newData = new skill_passive_level_info_data(id, skill_id, skill_lv, card_power, skill_up);

                // A cached id keeps its stored object, so the list may hold a different instance
                // for that id than GetDataById returns; the check also lets a repeated id in the
                // results pass without Add throwing.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, newData);
                }
                retList.Add(newData);
            }
            // Close is called once, after the last row has been read.
            DataBaseMgr.GetInstance().staticDBA.Close();

            return retList;
        }

        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <returns></returns>
        public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            // All columns are requested because readData reads every one of the five by name.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value);

            return readData(reader);
        }
        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="orderItem">排序属性</param>
        /// <param name="orderOp">排序规则 ASC 或 DESC</param>
        /// <returns></returns>
        public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            // Passes the ordering arrays on as well; readData keeps the row order it receives.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, orderItem, orderOp);

            return readData(reader);
        }

        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="start">返回结果集开始下标</param>
        /// <param name="count">结果集返回数目 0表示所有</param>
        /// <returns></returns>
        public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            // start and count page the select; only the rows returned are listed and cached.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, start, count);

            return readData(reader);
        }
        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="orderItem">排序属性</param>
        /// <param name="orderOp">排序规则 ASC 或 DESC</param>
        /// <param name="start">返回结果集开始下标</param>
        /// <param name="count">结果集返回数目 0表示所有</param>
        /// <returns></returns>
        public static List<skill_passive_level_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            // Ordering and paging together in one select, with the rows still going through
            // readData and its caching.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, orderItem, orderOp, start, count);

            return readData(reader);
        }

        /// <summary>
        /// 载入所有数据以加快查询速度
        /// </summary>
        public static void LoadAllData()
        {
            // Cleared first because the loop below uses Add, which would throw on any id already
            // cached by an earlier lookup or load.
            UnLoadAllData();
            // The whole table is read through one reader.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            // Every row read in this loop becomes a cache entry.
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int skill_id = reader.GetInt32(reader.GetOrdinal("skill_id"));
                int skill_lv = reader.GetInt32(reader.GetOrdinal("skill_lv"));
                int card_power = reader.GetInt32(reader.GetOrdinal("card_power"));
                int skill_up = reader.GetInt32(reader.GetOrdinal("skill_up"));

                // Built with the same five-column constructor as the other read paths.
                skill_passive_level_info_data newData = new skill_passive_level_info_data(id, skill_id, skill_lv, card_power, skill_up);

                // A repeated id in the table makes this Add throw and ends the load with only the
                // earlier rows cached.
                dataMap.Add(id, newData);
            }
            // Called after the last row; cached ids are then answered without a query until the
            // cache is cleared.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        /// <summary>
        /// 释放对数据的引用,否则GC无法释放
        /// </summary>
        public static void UnLoadAllData()
        {
            // Only the dictionary is emptied; GetDataById loads rows again one at a time after
            // this.
            dataMap.Clear();
        }

        /// <summary>
        /// 定义的数据结构体
        /// </summary>
        public class skill_passive_level_info_data
        {
            /// <summary>
            /// 编号
            /// </summary>
            public int id;
            /// <summary>
            /// 技能编号
            /// </summary>
            public int skill_id;
            /// <summary>
            /// 技能等级
            /// </summary>
            public int skill_lv;
            /// <summary>
            /// 方案点数提升需求
            /// </summary>
            public int card_power;
            /// <summary>
            /// 技能数值
            /// </summary>
            public int skill_up;

            /// <summary>
            /// Leaves all five fields at 0; the read paths here use the full constructor instead.
            /// </summary>
            public skill_passive_level_info_data()
            {
            }
            /// <summary>
            /// Copies the five row values into the fields of the same name, unchecked.
            /// </summary>
            public skill_passive_level_info_data(int id, int skill_id, int skill_lv, int card_power, int skill_up)
            {
                this.id = id;
                this.skill_id = skill_id;
                this.skill_lv = skill_lv;
                this.card_power = card_power;
                this.skill_up = skill_up;
            }
        }
    }

    /// <summary>
    /// 跑马灯表
    /// </summary>
    public class broadcast_info
    {
        /// <summary>
        /// Table queried by every method of this class; the ten column names read below must match
        /// it, including spellings such as messag_id.
        /// </summary>
        private const string tableName = "broadcast_info";
        /// <summary>
        /// Cache keyed by the id column and shared through a public static field; callers get the
        /// stored objects themselves, so changes they make are seen by later lookups.
        /// </summary>
        public static Dictionary<int, broadcast_info_data> dataMap = new Dictionary<int, broadcast_info_data>();

        /// <summary>
        /// 获取数据条目数
        /// </summary>
        /// <returns></returns>
        public static int GetDataCount()
        {
            // Counts table rows directly; the cache plays no part in the result.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);
        }

        /// <summary>
        /// 获取数据条目数
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <returns></returns>
        public static int GetDataCount(string[] col, string[] op, string[] value)
        {
            // The filter arrays go on unchanged, each value as text; for example {"open"}, {"="}
            // and {"1"} count rows whose open column is 1.
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);
        }

        /// <summary>
        /// Loads one row into the cache on a miss and reports whether it existed; only GetDataById
        /// calls it, after ContainsKey has returned false.
        /// </summary>
        private static bool AddData(int idParm)
        {
            // The id becomes text for the filter, so 15 is sent as "15".
            string str_id = System.Convert.ToString(idParm);
            // All columns of the rows matching the id are selected; the first row is the one used.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, new[] { "id" }, new[] { "=" }, new[] { str_id });

            // No row means the method returns false without caching, so a later lookup of the same
            // id queries the table again.
            if (!reader.Read())
            {
                // Close also runs here, so it is called on both exits.
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }

            // All ten columns are int and are found by name; the same ten names are repeated in
            // readData and LoadAllData and in the constructor, so a change to one has to be made
            // in all of them.
            int id = reader.GetInt32(reader.GetOrdinal("id"));
            int LV1_min = reader.GetInt32(reader.GetOrdinal("LV1_min"));
            int LV1_max = reader.GetInt32(reader.GetOrdinal("LV1_max"));
            int priority1 = reader.GetInt32(reader.GetOrdinal("priority1"));
            int LV2_min = reader.GetInt32(reader.GetOrdinal("LV2_min"));
            int LV2_max = reader.GetInt32(reader.GetOrdinal("LV2_max"));
            int priority2 = reader.GetInt32(reader.GetOrdinal("priority2"));
            int open = reader.GetInt32(reader.GetOrdinal("open"));
            int num = reader.GetInt32(reader.GetOrdinal("num"));
            int messag_id = reader.GetInt32(reader.GetOrdinal("messag_id"));
            // Arguments follow the constructor's ten parameters in order; since all are int, a
            // swap such as LV1_max and LV1_min would still compile.
            broadcast_info_data newData = new broadcast_info_data(id, LV1_min, LV1_max, priority1, LV2_min, LV2_max, priority2, open, num, messag_id);
            // The key is the row's id, equal to idParm because of the filter.
            dataMap.Add(id, newData);
            // Close runs after every column has been read.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
        }

        /// <summary>
        /// The &amp;&amp; short-circuit means a cached id skips the database, a missing one whose
        /// select finds no row returns null, and a freshly loaded one is read straight from the
        /// cache below.
        /// </summary>
        public static broadcast_info_data GetDataById(int id)
        {
            if (!dataMap.ContainsKey(id) && !AddData(id))
                return null;
            return dataMap[id];
        }

        /// <summary>
        /// Converts each row of an open reader into a new object in reader order and returns the
        /// list; an empty result gives an empty list. All four GetDataByQuery overloads use it.
        /// </summary>
        private static List<broadcast_info_data> readData(SqliteDataReader reader)
        {
            List<broadcast_info_data> retList = new List<broadcast_info_data>();
            // Exactly one object is built and listed per row; the loop stops when Read returns
            // false.
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int LV1_min = reader.GetInt32(reader.GetOrdinal("LV1_min"));
                int LV1_max = reader.GetInt32(reader.GetOrdinal("LV1_max"));
                int priority1 = reader.GetInt32(reader.GetOrdinal("priority1"));
                int LV2_min = reader.GetInt32(reader.GetOrdinal("LV2_min"));
                int LV2_max = reader.GetInt32(reader.GetOrdinal("LV2_max"));
                int priority2 = reader.GetInt32(reader.GetOrdinal("priority2"));
                int open = reader.GetInt32(reader.GetOrdinal("open"));
                int num = reader.GetInt32(reader.GetOrdinal("num"));
                int messag_id = reader.GetInt32(reader.GetOrdinal("messag_id"));

                // A new object is built even when the cache already holds this id.
                broadcast_info_data newData = new broadcast_info_data(id, LV1_min, LV1_max, priority1, LV2_min, LV2_max, priority2, open, num, messag_id);

                // Ids already cached keep their existing object, so the returned list may carry a
                // different instance than GetDataById would; repeated ids in the results pass here
                // without Add throwing.
                if (!dataMap.ContainsKey(id))
                {
                    dataMap.Add(id, newData);
                }
                retList.Add(newData);
            }
            // Close is called once, after the reader has been read to the end.
            DataBaseMgr.GetInstance().staticDBA.Close();

            return retList;
        }

        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <returns></returns>
        public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            // The select asks for all columns because readData reads all ten by name.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value);

            return readData(reader);
        }
        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="orderItem">排序属性</param>
        /// <param name="orderOp">排序规则 ASC 或 DESC</param>
        /// <returns></returns>
        public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            // Ordering arrays go on to SelectWhere, and readData keeps the order it is given.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, orderItem, orderOp);

            return readData(reader);
        }

        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="start">返回结果集开始下标</param>
        /// <param name="count">结果集返回数目 0表示所有</param>
        /// <returns></returns>
        public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {
            // start and count page the select; only the rows returned are listed and cached.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, start, count);

            return readData(reader);
        }
        /// <summary>
        /// 通过自定义条件检索
        /// </summary>
        /// <param name="col">属性</param>
        /// <param name="op">'=' '<>' '<' '<=' '>' '>='</param>
        /// <param name="value">属性的取值</param>
        /// <param name="orderItem">排序属性</param>
        /// <param name="orderOp">排序规则 ASC 或 DESC</param>
        /// <param name="start">返回结果集开始下标</param>
        /// <param name="count">结果集返回数目 0表示所有</param>
        /// <returns></returns>
        public static List<broadcast_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            // Ordering and paging go into one SelectWhere call, and readData caches any id it has
            // not seen.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new[] { "*" }, col, op, value, orderItem, orderOp, start, count);

            return readData(reader);
        }

        /// <summary>
        /// 载入所有数据以加快查询速度
        /// </summary>
        public static void LoadAllData()
        {
            // Cleared first because the loop stores rows with Add, which throws on an id that is
            // already cached.
            UnLoadAllData();
            // One reader covers the whole table.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            // Each row becomes a cache entry, so afterwards every id in the table is answered from
            // the cache.
            while (reader.Read())
            {
                int id = reader.GetInt32(reader.GetOrdinal("id"));
                int LV1_min = reader.GetInt32(reader.GetOrdinal("LV1_min"));
                int LV1_max = reader.GetInt32(reader.GetOrdinal("LV1_max"));
                int priority1 = reader.GetInt32(reader.GetOrdinal("priority1"));
                int LV2_min = reader.GetInt32(reader.GetOrdinal("LV2_min"));
                int LV2_max = reader.GetInt32(reader.GetOrdinal("LV2_max"));
                int priority2 = reader.GetInt32(reader.GetOrdinal("priority2"));
                int open = reader.GetInt32(reader.GetOrdinal("open"));
                int num = reader.GetInt32(reader.GetOrdinal("num"));
                int messag_id = reader.GetInt32(reader.GetOrdinal("messag_id"));

                // Built with the same ten-value constructor as the other read paths.
                broadcast_info_data newData = new broadcast_info_data(id, LV1_min, LV1_max, priority1, LV2_min, LV2_max, priority2, open, num, messag_id);

                // Two rows sharing an id make this Add throw, leaving only the rows before it
                // cached.
                dataMap.Add(id, newData);
            }
            // Called after the last row has been read.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }
        /// <summary>
        /// 释放对数据的引用,否则GC无法释放
        /// </summary>
        public static void UnLoadAllData()
        {
            // Only the dictionary is emptied; rows are loaded again one at a time through
            // GetDataById.
            dataMap.Clear();
        }

        /// <summary>
        /// 定义的数据结构体
        /// </summary>
        public class broadcast_info_data
        {
            /// <summary>
            /// 编号
            /// </summary>
            public int id;
            /// <summary>
            /// 区间下限1
            /// </summary>
            public int LV1_min;
            /// <summary>
            /// 区间上限1
            /// </summary>
            public int LV1_max;
            /// <summary>
            /// 优先级1
            /// </summary>
            public int priority1;
            /// <summary>
            /// 区间下限2
            /// </summary>
            public int LV2_min;
            /// <summary>
            /// 区间上限2
            /// </summary>
            public int LV2_max;
            /// <summary>
            /// 优先级2
            /// </summary>
            public int priority2;
            /// <summary>
            /// 开关
            /// </summary>
            public int open;
            /// <summary>
            /// 播放数量
            /// </summary>
            public int num;
            /// <summary>
            /// 文本表id
            /// </summary>
            public int messag_id;

            /// <summary>
            /// Leaves all ten fields at 0; the read paths here always use the full constructor.
            /// </summary>
            public broadcast_info_data()
            {
            }
            /// <summary>
            /// Copies the ten row values into the fields of the same name, with no checks on ranges
            /// such as LV1_min against LV1_max.
            /// </summary>
            public broadcast_info_data(int id, int LV1_min, int LV1_max, int priority1, int LV2_min, int LV2_max, int priority2, int open, int num, int messag_id)
            {
                this.id = id;
                this.LV1_min = LV1_min;
                this.LV1_max = LV1_max;
                this.priority1 = priority1;
                this.LV2_min = LV2_min;
                this.LV2_max = LV2_max;
                this.priority2 = priority2;
                this.open = open;
                this.num = num;
                this.messag_id = messag_id;
            }
        }
    }
}
