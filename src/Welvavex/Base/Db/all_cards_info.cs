/*
 * Serves rows of the all_cards_info table as all_cards_info_data objects, backed by the public
 * static dataMap cache keyed on the id column. GetDataById fills the cache one row at a time
 * through AddData. LoadAllData clears the cache and refills it from the full table. The
 * GetDataByQuery overloads run a filtered select through readData, which returns every matching
 * row but caches only ids not already present. Each path reads through the shared DataBaseMgr
 * instance's staticDBA and calls Close on it once its reader has been consumed, and UnLoadAllData
 * empties the cache so later lookups go back to the database.
 */
namespace Welvavex.Base.Db
{
    using System.Collections.Generic;
    using Mono.Data.Sqlite;
    
    /// <summary>
    /// All members are static, so the class works as a single accessor for one table; the nested
    /// all_cards_info_data type holds one row.
    /// </summary>
    public class all_cards_info {

        /// <summary>
        /// Passed as the table argument to every staticDBA call in this class, so the table name is
        /// set in this one place.
        /// </summary>
        private const string tableName = "all_cards_info";
        // Column names for GetDataByQuery.
        public const string card_type = "card_type";
        /// <summary>
        /// These names match the strings readData reads columns by. For example, GetDataByQuery(new
        /// string[]{hero_id}, new string[]{"="}, new string[]{"5"}) hands hero_id, "=" and "5" to
        /// SelectWhere in the same shape AddData uses for its id lookup.
        /// </summary>
        public const string hero_id = "hero_id";

        /// <summary>
        /// Shared cache from id to row object, filled by AddData, readData and LoadAllData.
        /// GetDataById hands out the stored instance itself, so a change a caller makes to its
        /// public fields is seen by every later lookup of that id until UnLoadAllData or
        /// LoadAllData clears the map.
        /// </summary>
        public static Dictionary<int, all_cards_info_data> dataMap = new Dictionary<int, all_cards_info_data>();

        //get data count
        public static int GetDataCount(){
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName);

        }

        //with condition to get data count
        public static int GetDataCount(string[] col, string[] op, string[] value){
            return DataBaseMgr.GetInstance().staticDBA.GetRowCount(tableName, col, op, value);

        }

        //load data into buffer(dataMap)
        private static bool AddData(int idParm)
        {
		
            // SelectWhere takes its compared values as strings, so the id is turned into text
            // first; 1001 becomes "1001".
            string id = System.Convert.ToString(idParm);
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,
                                                               new string[]{"*"}, 
                                                               new string[]{"id"}, 
                                                               new string[]{"="}, 
                                                               new string[]{id});
		
            // Returns false when no row has this id. Nothing is added to dataMap, and the
            // reader is closed on this path too.
            if(!reader.Read()){
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            // Every column is read by name through GetOrdinal, so column order in the table does
            // not matter, but each of these 18 names must be present in the selected row.
            int id_1 = reader.GetInt32(reader.GetOrdinal("id"));
            int card_id_2 = reader.GetInt32(reader.GetOrdinal("card_id"));
            int card_type_3 = reader.GetInt32(reader.GetOrdinal("card_type"));
            int name_4 = reader.GetInt32(reader.GetOrdinal("name"));
            int description_5 = reader.GetInt32(reader.GetOrdinal("description"));
            int suits_6 = reader.GetInt32(reader.GetOrdinal("suits"));
            int num_7 = reader.GetInt32(reader.GetOrdinal("num"));
            int quality_8 = reader.GetInt32(reader.GetOrdinal("quality"));
            int level_9 = reader.GetInt32(reader.GetOrdinal("level"));
            int grade_10 = reader.GetInt32(reader.GetOrdinal("grade"));
            int grade_exp_11 = reader.GetInt32(reader.GetOrdinal("grade_exp"));
            int star_12 = reader.GetInt32(reader.GetOrdinal("star"));
            int hero_id_13 = reader.GetInt32(reader.GetOrdinal("hero_id"));
            int army_id_14 = reader.GetInt32(reader.GetOrdinal("army_id"));
            int army_num_15 = reader.GetInt32(reader.GetOrdinal("army_num"));
            int card_soul_id_16 = reader.GetInt32(reader.GetOrdinal("card_soul_id"));
            int whole_card_id_17 = reader.GetInt32(reader.GetOrdinal("whole_card_id"));
            int available_18 = reader.GetInt32(reader.GetOrdinal("available"));
            // Arguments follow the constructor's parameter order. The same 18-value list is built
            // again in readData and LoadAllData, so a new column has to be added in all three
            // places and in the nested class.
            all_cards_info_data _data = new all_cards_info_data(id_1, card_id_2, card_type_3, name_4, description_5, suits_6, num_7, quality_8, level_9, grade_10, grade_exp_11, star_12, hero_id_13, army_id_14, army_num_15, card_soul_id_16, whole_card_id_17, available_18);
            // Keyed by the id read from the row rather than by idParm. With an "=" match on id the
            // two agree: idParm 7 selects the row with id 7, which is stored under 7.
            dataMap.Add(id_1, _data);
		
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
            
        }

        //get single data
        public static all_cards_info_data GetDataById(int id)
        {

            if(!dataMap.ContainsKey(id)) {
                if(!AddData(id)){
                    return null;
                }
            }
            return dataMap[id];
        }

        //read multi data from reader
        private static List<all_cards_info_data> readData(SqliteDataReader reader){
            List<all_cards_info_data> dataList = new List<all_cards_info_data>(); 
            while (reader.Read())
            {
                int id_1 = reader.GetInt32(reader.GetOrdinal("id"));
                int card_id_2 = reader.GetInt32(reader.GetOrdinal("card_id"));
                int card_type_3 = reader.GetInt32(reader.GetOrdinal("card_type"));
                int name_4 = reader.GetInt32(reader.GetOrdinal("name"));
                int description_5 = reader.GetInt32(reader.GetOrdinal("description"));
                int suits_6 = reader.GetInt32(reader.GetOrdinal("suits"));
                int num_7 = reader.GetInt32(reader.GetOrdinal("num"));
                int quality_8 = reader.GetInt32(reader.GetOrdinal("quality"));
                int level_9 = reader.GetInt32(reader.GetOrdinal("level"));
                int grade_10 = reader.GetInt32(reader.GetOrdinal("grade"));
                int grade_exp_11 = reader.GetInt32(reader.GetOrdinal("grade_exp"));
                int star_12 = reader.GetInt32(reader.GetOrdinal("star"));
                int hero_id_13 = reader.GetInt32(reader.GetOrdinal("hero_id"));
                int army_id_14 = reader.GetInt32(reader.GetOrdinal("army_id"));
                int army_num_15 = reader.GetInt32(reader.GetOrdinal("army_num"));
                int card_soul_id_16 = reader.GetInt32(reader.GetOrdinal("card_soul_id"));
                int whole_card_id_17 = reader.GetInt32(reader.GetOrdinal("whole_card_id"));
                int available_18 = reader.GetInt32(reader.GetOrdinal("available"));
                all_cards_info_data _data = new all_cards_info_data(id_1, card_id_2, card_type_3, name_4, description_5, suits_6, num_7, quality_8, level_9, grade_10, grade_exp_11, star_12, hero_id_13, army_id_14, army_num_15, card_soul_id_16, whole_card_id_17, available_18);
                // An id already in the cache is left alone. The list gets the freshly built object
                // while dataMap keeps the older instance, so the two can be different objects for
                // the same id.
                if(!dataMap.ContainsKey(id_1)) {
                    dataMap.Add(id_1,_data);
                }
                dataList.Add(_data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
            return dataList;
        }

        //with condition to get multi data
        public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {

            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,
                                      new string[]{"*"}, 
                                      col, 
                                      op, 
                                      value);
            return readData(reader);
        }

        //with condition to get multi data
        public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {

            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,
                                      new string[]{"*"}, 
                                      col, 
                                      op, 
                                      value,
                                      orderItem,
                                      orderOp);

            return readData(reader);
        }

        //with condition to get multi data
        public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {

            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,
                                      new string[]{"*"}, 
                                      col, 
                                      op, 
                                      value,
                                      start,
                                      count);

            return readData(reader);
        }

        //with condition to get multi data
        public static List<all_cards_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {

            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,
                                      new string[]{"*"}, 
                                      col, 
                                      op, 
                                      value,
                                      orderItem,
                                      orderOp,
                                      start,
                                      count);

            return readData(reader);
        }



        //load all data into buffer(dataMap)
        public static void LoadAllData()
        {
            UnLoadAllData();
		
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id_1 = reader.GetInt32(reader.GetOrdinal("id"));
                int card_id_2 = reader.GetInt32(reader.GetOrdinal("card_id"));
                int card_type_3 = reader.GetInt32(reader.GetOrdinal("card_type"));
                int name_4 = reader.GetInt32(reader.GetOrdinal("name"));
                int description_5 = reader.GetInt32(reader.GetOrdinal("description"));
                int suits_6 = reader.GetInt32(reader.GetOrdinal("suits"));
                int num_7 = reader.GetInt32(reader.GetOrdinal("num"));
                int quality_8 = reader.GetInt32(reader.GetOrdinal("quality"));
                int level_9 = reader.GetInt32(reader.GetOrdinal("level"));
                int grade_10 = reader.GetInt32(reader.GetOrdinal("grade"));
                int grade_exp_11 = reader.GetInt32(reader.GetOrdinal("grade_exp"));
                int star_12 = reader.GetInt32(reader.GetOrdinal("star"));
                int hero_id_13 = reader.GetInt32(reader.GetOrdinal("hero_id"));
                int army_id_14 = reader.GetInt32(reader.GetOrdinal("army_id"));
                int army_num_15 = reader.GetInt32(reader.GetOrdinal("army_num"));
                int card_soul_id_16 = reader.GetInt32(reader.GetOrdinal("card_soul_id"));
                int whole_card_id_17 = reader.GetInt32(reader.GetOrdinal("whole_card_id"));
                int available_18 = reader.GetInt32(reader.GetOrdinal("available"));
                all_cards_info_data _data = new all_cards_info_data(id_1, card_id_2, card_type_3, name_4, description_5, suits_6, num_7, quality_8, level_9, grade_10, grade_exp_11, star_12, hero_id_13, army_id_14, army_num_15, card_soul_id_16, whole_card_id_17, available_18);
                dataMap.Add(id_1, _data);
            }
            DataBaseMgr.GetInstance().staticDBA.Close();
        }


        //uninit dataMap
        public static void UnLoadAllData()
        {
            dataMap.Clear();
		
        }
        /// <summary>
        /// One table row held as public, writable fields, one per column read above.
        /// </summary>
        public class all_cards_info_data
        {
	
            /// <summary>
            /// Leaves every field at 0; the loading paths above use the 18-argument constructor
            /// instead.
            /// </summary>
            public all_cards_info_data(){}
            public all_cards_info_data(int id
                                       ,int card_id
                                       ,int card_type
                                       ,int name
                                       ,int description
                                       ,int suits
                                       ,int num
                                       ,int quality
                                       ,int level
                                       ,int grade
                                       ,int grade_exp
                                       ,int star
                                       ,int hero_id
                                       ,int army_id
                                       ,int army_num
                                       ,int card_soul_id
                                       ,int whole_card_id
                                       ,int available){
                this.id = id;
                this.card_id = card_id;
                this.card_type = card_type;
                this.name = name;
                this.description = description;
                this.suits = suits;
                this.num = num;
                this.quality = quality;
                this.level = level;
                this.grade = grade;
                this.grade_exp = grade_exp;
                this.star = star;
                this.hero_id = hero_id;
                this.army_id = army_id;
                this.army_num = army_num;
                this.card_soul_id = card_soul_id;
                this.whole_card_id = whole_card_id;
                this.available = available;
            }
            //m_id
            public int id;
            //m_card_id
            public int card_id;
            //m_card_type
            public int card_type;
            //str_des_id
            public int name;
            //str_des_id
            public int description;
            //m_suits
            public int suits;
            //m_num
            public int num;
            //m_quality
            public int quality;
            //m_level
            public int level;
            //m_grade
            public int grade;
            //m_grade_exp
            public int grade_exp;
            //m_star
            public int star;
            //m_hero_id
            public int hero_id;
            //m_army_id
            public int army_id;
            //m_army_num
            public int army_num;
            //m_card_soul_id
            public int card_soul_id;
            //m_whole_card_id
            public int whole_card_id;
            //m_available
            public int available;
        }
    }
}
