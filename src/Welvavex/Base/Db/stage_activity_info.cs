/*
 * Gives access to the stage_activity_info table as stage_activity_info_data objects, with a public
 * static dataMap cache keyed by the id column. GetDataById looks in the cache first and falls back
 * to AddData, which selects one row by id and stores it. LoadAllData clears the cache and refills
 * it from the whole table. The GetDataByQuery overloads send a filtered, optionally ordered or
 * windowed select through readData, which returns all matches but caches only new ids. Each path
 * reads through the shared staticDBA and calls Close on it once its reader is consumed.
 */
namespace Welvavex.Base.Db
{
    using System.Collections.Generic;
    using Mono.Data.Sqlite;
    
    /// <summary>
    /// Unlike all_cards_info it defines no column-name constants. Callers of GetDataByQuery and
    /// GetDataCount must spell column names such as "stage_id" or "activity_id" themselves, exactly
    /// as readData reads them.
    /// </summary>
    public class stage_activity_info {

        /// <summary>
        /// Every staticDBA call in this class names the table through this constant.
        /// </summary>
        private const string tableName = "stage_activity_info";

        /// <summary>
        /// Maps a row's id to its object. GetDataById returns the stored object itself, not a copy,
        /// so writing to its fields changes what every later caller sees for that id until the map
        /// is cleared.
        /// </summary>
        public static Dictionary<int, stage_activity_info_data> dataMap = new Dictionary<int, stage_activity_info_data>();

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
		
            // The id goes to SelectWhere as text to fit its string[] value parameter; 42 becomes
            // "42".
            string id = System.Convert.ToString(idParm);
            // Selects all columns ("*") with the single condition id = idParm, built from three
            // one-element arrays that line up by position.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,
                                                               new string[]{"*"}, 
                                                               new string[]{"id"}, 
                                                               new string[]{"="}, 
                                                               new string[]{id});
		
            // Returns false when no row matches. Nothing is cached, and the reader is closed
            // on this path too.
            if(!reader.Read()){
                DataBaseMgr.GetInstance().staticDBA.Close();
                return false;
            }
            // Columns are looked up by name with GetOrdinal, so their order in the table is free,
            // but each of the 58 names read here has to exist in the result.
            int id_1 = reader.GetInt32(reader.GetOrdinal("id"));
            int stage_id_2 = reader.GetInt32(reader.GetOrdinal("stage_id"));
            int activity_id_3 = reader.GetInt32(reader.GetOrdinal("activity_id"));
            int pos_id_4 = reader.GetInt32(reader.GetOrdinal("pos_id"));
            int difficulty_5 = reader.GetInt32(reader.GetOrdinal("difficulty"));
            int name_6 = reader.GetInt32(reader.GetOrdinal("name"));
            int description_7 = reader.GetInt32(reader.GetOrdinal("description"));
            // pic and s_map_file are the only two text columns and are read with GetString; every
            // other column goes through GetInt32 into an int.
            string pic_8 = reader.GetString(reader.GetOrdinal("pic"));
            int type_9 = reader.GetInt32(reader.GetOrdinal("type"));
            int level_10 = reader.GetInt32(reader.GetOrdinal("level"));
            // The seven weekday columns, Monday through Sunday, are read as separate ints in
            // calendar order and carried into fields of the same names; nothing in this class
            // combines or checks them.
            int Monday_11 = reader.GetInt32(reader.GetOrdinal("Monday"));
            int Tuesday_12 = reader.GetInt32(reader.GetOrdinal("Tuesday"));
            int Wednesday_13 = reader.GetInt32(reader.GetOrdinal("Wednesday"));
            int Thursday_14 = reader.GetInt32(reader.GetOrdinal("Thursday"));
            int Friday_15 = reader.GetInt32(reader.GetOrdinal("Friday"));
            int Saturday_16 = reader.GetInt32(reader.GetOrdinal("Saturday"));
            int Sunday_17 = reader.GetInt32(reader.GetOrdinal("Sunday"));
            int open_time_18 = reader.GetInt32(reader.GetOrdinal("open_time"));
            int energy_19 = reader.GetInt32(reader.GetOrdinal("energy"));
            int limits_20 = reader.GetInt32(reader.GetOrdinal("limits"));
            // s_map_file sits between limits and enemy_power in the constructor's parameter list,
            // so it has to keep that position in each of the three construction calls.
            string s_map_file_21 = reader.GetString(reader.GetOrdinal("s_map_file"));
            int enemy_power_22 = reader.GetInt32(reader.GetOrdinal("enemy_power"));
            int form_id_23 = reader.GetInt32(reader.GetOrdinal("form_id"));
            int reward_gold_24 = reader.GetInt32(reader.GetOrdinal("reward_gold"));
            int reward_exp_25 = reader.GetInt32(reader.GetOrdinal("reward_exp"));
            int reward_max_26 = reader.GetInt32(reader.GetOrdinal("reward_max"));
            // Reward columns come in ten numbered slots, each read as a triple of reward_itemN,
            // reward_numN and reward_ratioN. Slot 1 fills reward_item1, reward_num1 and
            // reward_ratio1, and so on up to slot 10, which gives 30 of the 58 values.
            int reward_item1_27 = reader.GetInt32(reader.GetOrdinal("reward_item1"));
            int reward_num1_28 = reader.GetInt32(reader.GetOrdinal("reward_num1"));
            int reward_ratio1_29 = reader.GetInt32(reader.GetOrdinal("reward_ratio1"));
            int reward_item2_30 = reader.GetInt32(reader.GetOrdinal("reward_item2"));
            int reward_num2_31 = reader.GetInt32(reader.GetOrdinal("reward_num2"));
            int reward_ratio2_32 = reader.GetInt32(reader.GetOrdinal("reward_ratio2"));
            int reward_item3_33 = reader.GetInt32(reader.GetOrdinal("reward_item3"));
            int reward_num3_34 = reader.GetInt32(reader.GetOrdinal("reward_num3"));
            int reward_ratio3_35 = reader.GetInt32(reader.GetOrdinal("reward_ratio3"));
            int reward_item4_36 = reader.GetInt32(reader.GetOrdinal("reward_item4"));
            int reward_num4_37 = reader.GetInt32(reader.GetOrdinal("reward_num4"));
            int reward_ratio4_38 = reader.GetInt32(reader.GetOrdinal("reward_ratio4"));
            int reward_item5_39 = reader.GetInt32(reader.GetOrdinal("reward_item5"));
            int reward_num5_40 = reader.GetInt32(reader.GetOrdinal("reward_num5"));
            int reward_ratio5_41 = reader.GetInt32(reader.GetOrdinal("reward_ratio5"));
            int reward_item6_42 = reader.GetInt32(reader.GetOrdinal("reward_item6"));
            int reward_num6_43 = reader.GetInt32(reader.GetOrdinal("reward_num6"));
            int reward_ratio6_44 = reader.GetInt32(reader.GetOrdinal("reward_ratio6"));
            int reward_item7_45 = reader.GetInt32(reader.GetOrdinal("reward_item7"));
            int reward_num7_46 = reader.GetInt32(reader.GetOrdinal("reward_num7"));
            int reward_ratio7_47 = reader.GetInt32(reader.GetOrdinal("reward_ratio7"));
            int reward_item8_48 = reader.GetInt32(reader.GetOrdinal("reward_item8"));
            int reward_num8_49 = reader.GetInt32(reader.GetOrdinal("reward_num8"));
            int reward_ratio8_50 = reader.GetInt32(reader.GetOrdinal("reward_ratio8"));
            int reward_item9_51 = reader.GetInt32(reader.GetOrdinal("reward_item9"));
            int reward_num9_52 = reader.GetInt32(reader.GetOrdinal("reward_num9"));
            int reward_ratio9_53 = reader.GetInt32(reader.GetOrdinal("reward_ratio9"));
            int reward_item10_54 = reader.GetInt32(reader.GetOrdinal("reward_item10"));
            int reward_num10_55 = reader.GetInt32(reader.GetOrdinal("reward_num10"));
            int reward_ratio10_56 = reader.GetInt32(reader.GetOrdinal("reward_ratio10"));
            // goal and cd_time close the list as values 57 and 58, after the last reward slot.
            int goal_57 = reader.GetInt32(reader.GetOrdinal("goal"));
            int cd_time_58 = reader.GetInt32(reader.GetOrdinal("cd_time"));
            // All 58 values are passed by position, so two int arguments in swapped places still
            // compile. The same argument list is built in readData and LoadAllData, so a column
            // change has to be made in all three calls, the constructor and the field list.
            stage_activity_info_data _data = new stage_activity_info_data(id_1, stage_id_2, activity_id_3, pos_id_4, difficulty_5, name_6, description_7, pic_8, type_9, level_10, Monday_11, Tuesday_12, Wednesday_13, Thursday_14, Friday_15, Saturday_16, Sunday_17, open_time_18, energy_19, limits_20, s_map_file_21, enemy_power_22, form_id_23, reward_gold_24, reward_exp_25, reward_max_26, reward_item1_27, reward_num1_28, reward_ratio1_29, reward_item2_30, reward_num2_31, reward_ratio2_32, reward_item3_33, reward_num3_34, reward_ratio3_35, reward_item4_36, reward_num4_37, reward_ratio4_38, reward_item5_39, reward_num5_40, reward_ratio5_41, reward_item6_42, reward_num6_43, reward_ratio6_44, reward_item7_45, reward_num7_46, reward_ratio7_47, reward_item8_48, reward_num8_49, reward_ratio8_50, reward_item9_51, reward_num9_52, reward_ratio9_53, reward_item10_54, reward_num10_55, reward_ratio10_56, goal_57, cd_time_58);
            // Stored under the id read from the row; because the select matched id = idParm, this
            // is the key GetDataById then reads back.
            dataMap.Add(id_1, _data);
		
            // Reached only after a row was found and stored; the no-row path above makes its own
            // Close call before returning.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return true;
            
        }

        //get single data
        public static stage_activity_info_data GetDataById(int id)
        {

            // ContainsKey consults only the cache; a row that exists in the table but has not been
            // cached yet goes through AddData.
            if(!dataMap.ContainsKey(id)) {
                // A false result means the select found no row for id, and null goes back to the
                // caller.
                if(!AddData(id)){
                    return null;
                }
            }
            // The key is present here, either from an earlier load or from the AddData call just
            // made.
            return dataMap[id];
        }

        //read multi data from reader
        private static List<stage_activity_info_data> readData(SqliteDataReader reader){
            List<stage_activity_info_data> dataList = new List<stage_activity_info_data>(); 
            // Read moves to the next row and returns false once none remain, which ends the loop.
            while (reader.Read())
            {
                int id_1 = reader.GetInt32(reader.GetOrdinal("id"));
                int stage_id_2 = reader.GetInt32(reader.GetOrdinal("stage_id"));
                int activity_id_3 = reader.GetInt32(reader.GetOrdinal("activity_id"));
                int pos_id_4 = reader.GetInt32(reader.GetOrdinal("pos_id"));
                int difficulty_5 = reader.GetInt32(reader.GetOrdinal("difficulty"));
                int name_6 = reader.GetInt32(reader.GetOrdinal("name"));
                int description_7 = reader.GetInt32(reader.GetOrdinal("description"));
                string pic_8 = reader.GetString(reader.GetOrdinal("pic"));
                int type_9 = reader.GetInt32(reader.GetOrdinal("type"));
                int level_10 = reader.GetInt32(reader.GetOrdinal("level"));
                int Monday_11 = reader.GetInt32(reader.GetOrdinal("Monday"));
                int Tuesday_12 = reader.GetInt32(reader.GetOrdinal("Tuesday"));
                int Wednesday_13 = reader.GetInt32(reader.GetOrdinal("Wednesday"));
                int Thursday_14 = reader.GetInt32(reader.GetOrdinal("Thursday"));
                int Friday_15 = reader.GetInt32(reader.GetOrdinal("Friday"));
                int Saturday_16 = reader.GetInt32(reader.GetOrdinal("Saturday"));
                int Sunday_17 = reader.GetInt32(reader.GetOrdinal("Sunday"));
                int open_time_18 = reader.GetInt32(reader.GetOrdinal("open_time"));
                int energy_19 = reader.GetInt32(reader.GetOrdinal("energy"));
                int limits_20 = reader.GetInt32(reader.GetOrdinal("limits"));
                string s_map_file_21 = reader.GetString(reader.GetOrdinal("s_map_file"));
                int enemy_power_22 = reader.GetInt32(reader.GetOrdinal("enemy_power"));
                int form_id_23 = reader.GetInt32(reader.GetOrdinal("form_id"));
                int reward_gold_24 = reader.GetInt32(reader.GetOrdinal("reward_gold"));
                int reward_exp_25 = reader.GetInt32(reader.GetOrdinal("reward_exp"));
                int reward_max_26 = reader.GetInt32(reader.GetOrdinal("reward_max"));
                int reward_item1_27 = reader.GetInt32(reader.GetOrdinal("reward_item1"));
                int reward_num1_28 = reader.GetInt32(reader.GetOrdinal("reward_num1"));
                int reward_ratio1_29 = reader.GetInt32(reader.GetOrdinal("reward_ratio1"));
                int reward_item2_30 = reader.GetInt32(reader.GetOrdinal("reward_item2"));
                int reward_num2_31 = reader.GetInt32(reader.GetOrdinal("reward_num2"));
                int reward_ratio2_32 = reader.GetInt32(reader.GetOrdinal("reward_ratio2"));
                int reward_item3_33 = reader.GetInt32(reader.GetOrdinal("reward_item3"));
                int reward_num3_34 = reader.GetInt32(reader.GetOrdinal("reward_num3"));
                int reward_ratio3_35 = reader.GetInt32(reader.GetOrdinal("reward_ratio3"));
                int reward_item4_36 = reader.GetInt32(reader.GetOrdinal("reward_item4"));
                int reward_num4_37 = reader.GetInt32(reader.GetOrdinal("reward_num4"));
                int reward_ratio4_38 = reader.GetInt32(reader.GetOrdinal("reward_ratio4"));
                int reward_item5_39 = reader.GetInt32(reader.GetOrdinal("reward_item5"));
                int reward_num5_40 = reader.GetInt32(reader.GetOrdinal("reward_num5"));
                int reward_ratio5_41 = reader.GetInt32(reader.GetOrdinal("reward_ratio5"));
                int reward_item6_42 = reader.GetInt32(reader.GetOrdinal("reward_item6"));
                int reward_num6_43 = reader.GetInt32(reader.GetOrdinal("reward_num6"));
                int reward_ratio6_44 = reader.GetInt32(reader.GetOrdinal("reward_ratio6"));
                int reward_item7_45 = reader.GetInt32(reader.GetOrdinal("reward_item7"));
                int reward_num7_46 = reader.GetInt32(reader.GetOrdinal("reward_num7"));
                int reward_ratio7_47 = reader.GetInt32(reader.GetOrdinal("reward_ratio7"));
                int reward_item8_48 = reader.GetInt32(reader.GetOrdinal("reward_item8"));
                int reward_num8_49 = reader.GetInt32(reader.GetOrdinal("reward_num8"));
                int reward_ratio8_50 = reader.GetInt32(reader.GetOrdinal("reward_ratio8"));
                int reward_item9_51 = reader.GetInt32(reader.GetOrdinal("reward_item9"));
                int reward_num9_52 = reader.GetInt32(reader.GetOrdinal("reward_num9"));
                int reward_ratio9_53 = reader.GetInt32(reader.GetOrdinal("reward_ratio9"));
                int reward_item10_54 = reader.GetInt32(reader.GetOrdinal("reward_item10"));
                int reward_num10_55 = reader.GetInt32(reader.GetOrdinal("reward_num10"));
                int reward_ratio10_56 = reader.GetInt32(reader.GetOrdinal("reward_ratio10"));
                int goal_57 = reader.GetInt32(reader.GetOrdinal("goal"));
                int cd_time_58 = reader.GetInt32(reader.GetOrdinal("cd_time"));
                stage_activity_info_data _data = new stage_activity_info_data(id_1, stage_id_2, activity_id_3, pos_id_4, difficulty_5, name_6, description_7, pic_8, type_9, level_10, Monday_11, Tuesday_12, Wednesday_13, Thursday_14, Friday_15, Saturday_16, Sunday_17, open_time_18, energy_19, limits_20, s_map_file_21, enemy_power_22, form_id_23, reward_gold_24, reward_exp_25, reward_max_26, reward_item1_27, reward_num1_28, reward_ratio1_29, reward_item2_30, reward_num2_31, reward_ratio2_32, reward_item3_33, reward_num3_34, reward_ratio3_35, reward_item4_36, reward_num4_37, reward_ratio4_38, reward_item5_39, reward_num5_40, reward_ratio5_41, reward_item6_42, reward_num6_43, reward_ratio6_44, reward_item7_45, reward_num7_46, reward_ratio7_47, reward_item8_48, reward_num8_49, reward_ratio8_50, reward_item9_51, reward_num9_52, reward_ratio9_53, reward_item10_54, reward_num10_55, reward_ratio10_56, goal_57, cd_time_58);
                // An id already cached keeps its existing object, and the new one goes only into
                // the returned list. After GetDataById(5), a query that returns id 5 yields a
                // different instance from the one in dataMap.
                if(!dataMap.ContainsKey(id_1)) {
                    dataMap.Add(id_1,_data);
                }
                // Added whether or not the id was cached, so the list has one entry for each row
                // the reader returned.
                dataList.Add(_data);
            }
            // Called once after the loop ends, so the reader is fully consumed before Close.
            DataBaseMgr.GetInstance().staticDBA.Close();
            return dataList;
        }

        //with condition to get multi data
        public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {

            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName,
                                      new string[]{"*"}, 
                                      col, 
                                      op, 
                                      value);
            return readData(reader);
        }

        //with condition to get multi data
        public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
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
        public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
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
        public static List<stage_activity_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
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
            // Clearing first is what lets the Add calls below succeed after GetDataById or a query
            // has already cached some ids.
            UnLoadAllData();
		
            // ReadFullTable takes only the table name, so no filter, order or window applies here.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            while (reader.Read())
            {
                int id_1 = reader.GetInt32(reader.GetOrdinal("id"));
                int stage_id_2 = reader.GetInt32(reader.GetOrdinal("stage_id"));
                int activity_id_3 = reader.GetInt32(reader.GetOrdinal("activity_id"));
                int pos_id_4 = reader.GetInt32(reader.GetOrdinal("pos_id"));
                int difficulty_5 = reader.GetInt32(reader.GetOrdinal("difficulty"));
                int name_6 = reader.GetInt32(reader.GetOrdinal("name"));
                int description_7 = reader.GetInt32(reader.GetOrdinal("description"));
                // The two GetString reads sit at the same positions here as in AddData and
                // readData; the three read sequences match column for column.
                string pic_8 = reader.GetString(reader.GetOrdinal("pic"));
                int type_9 = reader.GetInt32(reader.GetOrdinal("type"));
                int level_10 = reader.GetInt32(reader.GetOrdinal("level"));
                int Monday_11 = reader.GetInt32(reader.GetOrdinal("Monday"));
                int Tuesday_12 = reader.GetInt32(reader.GetOrdinal("Tuesday"));
                int Wednesday_13 = reader.GetInt32(reader.GetOrdinal("Wednesday"));
                int Thursday_14 = reader.GetInt32(reader.GetOrdinal("Thursday"));
                int Friday_15 = reader.GetInt32(reader.GetOrdinal("Friday"));
                int Saturday_16 = reader.GetInt32(reader.GetOrdinal("Saturday"));
                int Sunday_17 = reader.GetInt32(reader.GetOrdinal("Sunday"));
                int open_time_18 = reader.GetInt32(reader.GetOrdinal("open_time"));
                int energy_19 = reader.GetInt32(reader.GetOrdinal("energy"));
                int limits_20 = reader.GetInt32(reader.GetOrdinal("limits"));
                string s_map_file_21 = reader.GetString(reader.GetOrdinal("s_map_file"));
                int enemy_power_22 = reader.GetInt32(reader.GetOrdinal("enemy_power"));
                int form_id_23 = reader.GetInt32(reader.GetOrdinal("form_id"));
                int reward_gold_24 = reader.GetInt32(reader.GetOrdinal("reward_gold"));
                int reward_exp_25 = reader.GetInt32(reader.GetOrdinal("reward_exp"));
                int reward_max_26 = reader.GetInt32(reader.GetOrdinal("reward_max"));
                int reward_item1_27 = reader.GetInt32(reader.GetOrdinal("reward_item1"));
                int reward_num1_28 = reader.GetInt32(reader.GetOrdinal("reward_num1"));
                int reward_ratio1_29 = reader.GetInt32(reader.GetOrdinal("reward_ratio1"));
                int reward_item2_30 = reader.GetInt32(reader.GetOrdinal("reward_item2"));
                int reward_num2_31 = reader.GetInt32(reader.GetOrdinal("reward_num2"));
                int reward_ratio2_32 = reader.GetInt32(reader.GetOrdinal("reward_ratio2"));
                int reward_item3_33 = reader.GetInt32(reader.GetOrdinal("reward_item3"));
                int reward_num3_34 = reader.GetInt32(reader.GetOrdinal("reward_num3"));
                int reward_ratio3_35 = reader.GetInt32(reader.GetOrdinal("reward_ratio3"));
                int reward_item4_36 = reader.GetInt32(reader.GetOrdinal("reward_item4"));
                int reward_num4_37 = reader.GetInt32(reader.GetOrdinal("reward_num4"));
                int reward_ratio4_38 = reader.GetInt32(reader.GetOrdinal("reward_ratio4"));
                int reward_item5_39 = reader.GetInt32(reader.GetOrdinal("reward_item5"));
                int reward_num5_40 = reader.GetInt32(reader.GetOrdinal("reward_num5"));
                int reward_ratio5_41 = reader.GetInt32(reader.GetOrdinal("reward_ratio5"));
                int reward_item6_42 = reader.GetInt32(reader.GetOrdinal("reward_item6"));
                int reward_num6_43 = reader.GetInt32(reader.GetOrdinal("reward_num6"));
                int reward_ratio6_44 = reader.GetInt32(reader.GetOrdinal("reward_ratio6"));
                int reward_item7_45 = reader.GetInt32(reader.GetOrdinal("reward_item7"));
                int reward_num7_46 = reader.GetInt32(reader.GetOrdinal("reward_num7"));
                int reward_ratio7_47 = reader.GetInt32(reader.GetOrdinal("reward_ratio7"));
                int reward_item8_48 = reader.GetInt32(reader.GetOrdinal("reward_item8"));
                int reward_num8_49 = reader.GetInt32(reader.GetOrdinal("reward_num8"));
                int reward_ratio8_50 = reader.GetInt32(reader.GetOrdinal("reward_ratio8"));
                int reward_item9_51 = reader.GetInt32(reader.GetOrdinal("reward_item9"));
                int reward_num9_52 = reader.GetInt32(reader.GetOrdinal("reward_num9"));
                int reward_ratio9_53 = reader.GetInt32(reader.GetOrdinal("reward_ratio9"));
                int reward_item10_54 = reader.GetInt32(reader.GetOrdinal("reward_item10"));
                int reward_num10_55 = reader.GetInt32(reader.GetOrdinal("reward_num10"));
                int reward_ratio10_56 = reader.GetInt32(reader.GetOrdinal("reward_ratio10"));
                int goal_57 = reader.GetInt32(reader.GetOrdinal("goal"));
                int cd_time_58 = reader.GetInt32(reader.GetOrdinal("cd_time"));
                // Same argument list as the calls in AddData and readData; the three must stay in
                // step with the constructor.
                stage_activity_info_data _data = new stage_activity_info_data(id_1, stage_id_2, activity_id_3, pos_id_4, difficulty_5, name_6, description_7, pic_8, type_9, level_10, Monday_11, Tuesday_12, Wednesday_13, Thursday_14, Friday_15, Saturday_16, Sunday_17, open_time_18, energy_19, limits_20, s_map_file_21, enemy_power_22, form_id_23, reward_gold_24, reward_exp_25, reward_max_26, reward_item1_27, reward_num1_28, reward_ratio1_29, reward_item2_30, reward_num2_31, reward_ratio2_32, reward_item3_33, reward_num3_34, reward_ratio3_35, reward_item4_36, reward_num4_37, reward_ratio4_38, reward_item5_39, reward_num5_40, reward_ratio5_41, reward_item6_42, reward_num6_43, reward_ratio6_44, reward_item7_45, reward_num7_46, reward_ratio7_47, reward_item8_48, reward_num8_49, reward_ratio8_50, reward_item9_51, reward_num9_52, reward_ratio9_53, reward_item10_54, reward_num10_55, reward_ratio10_56, goal_57, cd_time_58);
                // A repeated id among the table's rows would throw here and leave the map holding
                // only the rows read before it.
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
        /// Holds one row as public, writable fields named after the table's columns, filled once by
        /// the 58-argument constructor.
        /// </summary>
        public class stage_activity_info_data
        {
	
            /// <summary>
            /// Leaves the int fields at 0 and pic and s_map_file at null; none of the loading paths
            /// here use it.
            /// </summary>
            public stage_activity_info_data(){}
            /// <summary>
            /// Parameter order matches the column order read in AddData, readData and LoadAllData.
            /// Each argument is copied into the field of the same name, with no checks or
            /// conversion.
            /// </summary>
            public stage_activity_info_data(int id
                                            ,int stage_id
                                            ,int activity_id
                                            ,int pos_id
                                            ,int difficulty
                                            ,int name
                                            ,int description
                                            ,string pic
                                            ,int type
                                            ,int level
                                            ,int Monday
                                            ,int Tuesday
                                            ,int Wednesday
                                            ,int Thursday
                                            ,int Friday
                                            ,int Saturday
                                            ,int Sunday
                                            ,int open_time
                                            ,int energy
                                            ,int limits
                                            ,string s_map_file
                                            ,int enemy_power
                                            ,int form_id
                                            ,int reward_gold
                                            ,int reward_exp
                                            ,int reward_max
                                            ,int reward_item1
                                            ,int reward_num1
                                            ,int reward_ratio1
                                            ,int reward_item2
                                            ,int reward_num2
                                            ,int reward_ratio2
                                            ,int reward_item3
                                            ,int reward_num3
                                            ,int reward_ratio3
                                            ,int reward_item4
                                            ,int reward_num4
                                            ,int reward_ratio4
                                            ,int reward_item5
                                            ,int reward_num5
                                            ,int reward_ratio5
                                            ,int reward_item6
                                            ,int reward_num6
                                            ,int reward_ratio6
                                            ,int reward_item7
                                            ,int reward_num7
                                            ,int reward_ratio7
                                            ,int reward_item8
                                            ,int reward_num8
                                            ,int reward_ratio8
                                            ,int reward_item9
                                            ,int reward_num9
                                            ,int reward_ratio9
                                            ,int reward_item10
                                            ,int reward_num10
                                            ,int reward_ratio10
                                            ,int goal
                                            ,int cd_time){
                this.id = id;
                this.stage_id = stage_id;
                this.activity_id = activity_id;
                this.pos_id = pos_id;
                this.difficulty = difficulty;
                this.name = name;
                this.description = description;
                // The string is stored as given; the constructor does not check whether it is null
                // or empty.
                this.pic = pic;
                this.type = type;
                this.level = level;
                this.Monday = Monday;
                this.Tuesday = Tuesday;
                this.Wednesday = Wednesday;
                this.Thursday = Thursday;
                this.Friday = Friday;
                this.Saturday = Saturday;
                this.Sunday = Sunday;
                this.open_time = open_time;
                this.energy = energy;
                this.limits = limits;
                this.s_map_file = s_map_file;
                this.enemy_power = enemy_power;
                this.form_id = form_id;
                this.reward_gold = reward_gold;
                this.reward_exp = reward_exp;
                this.reward_max = reward_max;
                // The ten reward slots are copied in the same item, num, ratio order in which they
                // were read.
                this.reward_item1 = reward_item1;
                this.reward_num1 = reward_num1;
                this.reward_ratio1 = reward_ratio1;
                this.reward_item2 = reward_item2;
                this.reward_num2 = reward_num2;
                this.reward_ratio2 = reward_ratio2;
                this.reward_item3 = reward_item3;
                this.reward_num3 = reward_num3;
                this.reward_ratio3 = reward_ratio3;
                this.reward_item4 = reward_item4;
                this.reward_num4 = reward_num4;
                this.reward_ratio4 = reward_ratio4;
                this.reward_item5 = reward_item5;
                this.reward_num5 = reward_num5;
                this.reward_ratio5 = reward_ratio5;
                this.reward_item6 = reward_item6;
                this.reward_num6 = reward_num6;
                this.reward_ratio6 = reward_ratio6;
                this.reward_item7 = reward_item7;
                this.reward_num7 = reward_num7;
                this.reward_ratio7 = reward_ratio7;
                this.reward_item8 = reward_item8;
                this.reward_num8 = reward_num8;
                this.reward_ratio8 = reward_ratio8;
                this.reward_item9 = reward_item9;
                this.reward_num9 = reward_num9;
                this.reward_ratio9 = reward_ratio9;
                this.reward_item10 = reward_item10;
                this.reward_num10 = reward_num10;
                this.reward_ratio10 = reward_ratio10;
                this.goal = goal;
                this.cd_time = cd_time;
            }
            //m_id
            public int id;
            //m_stage_id
            public int stage_id;
            //m_activity_id
            public int activity_id;
            //m_pos_id
            public int pos_id;
            //difficulty
            public int difficulty;
            //name
            public int name;
            //description
            public int description;
            //pic
            public string pic;
            //type
            public int type;
            //level
            public int level;
            //m_Monday
            public int Monday;
            //m_Tuesday
            public int Tuesday;
            //m_Wednesday
            public int Wednesday;
            //m_Thursday
            public int Thursday;
            //m_Friday
            public int Friday;
            //m_Saturday
            public int Saturday;
            //m_Sunday
            public int Sunday;
            //m_open_time
            public int open_time;
            //m_energy
            public int energy;
            //limits
            public int limits;
            //m_s_map_file
            public string s_map_file;
            //m_enemy_power
            public int enemy_power;
            //m_form_id
            public int form_id;
            //m_reward_gold
            public int reward_gold;
            //m_reward_exp
            public int reward_exp;
            //m_reward_max
            public int reward_max;
            //m_reward_item1
            public int reward_item1;
            //m_reward_num1
            public int reward_num1;
            //m_reward_ratio1
            public int reward_ratio1;
            //m_reward_item2
            public int reward_item2;
            //m_reward_num2
            public int reward_num2;
            //m_reward_ratio2
            public int reward_ratio2;
            //m_reward_item3
            public int reward_item3;
            //m_reward_num3
            public int reward_num3;
            //m_reward_ratio3
            public int reward_ratio3;
            //m_reward_item4
            public int reward_item4;
            //m_reward_num4
            public int reward_num4;
            //m_reward_ratio4
            public int reward_ratio4;
            //m_reward_item5
            public int reward_item5;
            //m_reward_num5
            public int reward_num5;
            //m_reward_ratio5
            public int reward_ratio5;
            //m_reward_item6
            public int reward_item6;
            //m_reward_num6
            public int reward_num6;
            //m_reward_ratio6
            public int reward_ratio6;
            //m_reward_item7
            public int reward_item7;
            //m_reward_num7
            public int reward_num7;
            //m_reward_ratio7
            public int reward_ratio7;
            //m_reward_item8
            public int reward_item8;
            //m_reward_num8
            public int reward_num8;
            //m_reward_ratio8
            public int reward_ratio8;
            //m_reward_item9
            public int reward_item9;
            //m_reward_num9
            public int reward_num9;
            //m_reward_ratio9
            public int reward_ratio9;
            //m_reward_item10
            public int reward_item10;
            //m_reward_num10
            public int reward_num10;
            //m_reward_ratio10
            public int reward_ratio10;
            //m_goal
            public int goal;
            //m_cd_time
            public int cd_time;
        }
    }
}
