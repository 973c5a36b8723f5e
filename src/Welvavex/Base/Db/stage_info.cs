/*
 * Reads rows of the stage_info table into stage_info_data objects and keeps them in the static
 * dataMap keyed by id. GetDataById first checks the map and, on a miss, has AddData select that
 * single row and store it. The four GetDataByQuery overloads pass filter, ordering and paging
 * arrays to staticDBA.SelectWhere and let readData turn every returned row into an object, seeding
 * the map as they go. LoadAllData empties the map before reading the full table, and UnLoadAllData
 * empties it on its own. Every path maps the same 68 named columns through one positional
 * constructor and calls staticDBA.Close when its reader is done.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Mono.Data.Sqlite;
using UnityEngine;

namespace Welvavex.Base.Db
{
		public class stage_info
		{
				/// <summary>
				/// One stage_info row as 68 public fields: 65 ints and 3 strings. The readers fill
				/// it only through the full constructor, so the field list, that constructor's
				/// parameter list and the three column-reading blocks must stay in step.
				/// </summary>
				public class stage_info_data
				{
						/// <summary>
						/// Key under which the object is stored in dataMap and the value that
						/// AddData filters on.
						/// </summary>
						public int id;
						public int map_id;
						public int pos_id;
						public int difficulty;
						/// <summary>
						/// Both name and description are ints, read with GetInt32 rather than
						/// GetString, so a text column under either name would fail at read time.
						/// </summary>
						public int name;
						public int description;
						public int type;
						public int level;
						/// <summary>
						/// These hold whatever integers the row holds. Nothing in this class
						/// follows pre_stage, next_stage or unlock_stage to another row, so
						/// reaching a linked stage takes a separate GetDataById call.
						/// </summary>
						public int pre_stage;
						public int next_stage;
						public int unlock_stage;
						public int energy;
						public int limits;				
						/// <summary>
						/// These are the only string fields. Every reader takes them with
						/// GetString, while all other columns go through GetInt32.
						/// </summary>
						public string s_map_file;
						public string s_weather;
						public string s_fog_file;
						public int enemy_role_id;
						public int enemy_power;
						public int form_id;
						/// <summary>
						/// Three numbered story slots stored side by side, read from columns
						/// story_id1 to story_id3.
						/// </summary>
						public int story_id1;
						public int story_id2;
						public int story_id3;
						public int reward_gold;
						public int reward_exp;
						public int output_type;
						public int output_capacity;
						public int output_num;
						public int output_period;
						public int box_type;
						public int box_item_id;
						public int box_item_num;
						public int box_star_num;
						/// <summary>
						/// reward_max is stored as read. No code here compares it with the ten
						/// reward slots that follow or limits them by it.
						/// </summary>
						public int reward_max;
						/// <summary>
						/// Ten reward slots, each a triple of item, num and ratio sharing one
						/// suffix; slot 4, for example, comes from reward_item4, reward_num4 and
						/// reward_ratio4. An eleventh slot would need a field, a line in each
						/// constructor and a line in all three readers.
						/// </summary>
						public int reward_item1;
						public int reward_num1;
						public int reward_ratio1;
						public int reward_item2;
						public int reward_num2;
						public int reward_ratio2;
						public int reward_item3;
						public int reward_num3;
						public int reward_ratio3;
						public int reward_item4;
						public int reward_num4;
						public int reward_ratio4;
						public int reward_item5;
						public int reward_num5;
						public int reward_ratio5;
						public int reward_item6;
						public int reward_num6;
						public int reward_ratio6;
						public int reward_item7;
						public int reward_num7;
						public int reward_ratio7;
						public int reward_item8;
						public int reward_num8;
						public int reward_ratio8;
						public int reward_item9;
						public int reward_num9;
						public int reward_ratio9;
						public int reward_item10;
						public int reward_num10;
						public int reward_ratio10;
						public int goal;
						/// <summary>
						/// Two numbered pairs of item and count, read from must_item1/must_num1 and
						/// must_item2/must_num2.
						/// </summary>
						public int must_item1;
						public int must_num1;
						public int must_item2;
						public int must_num2;
				
				/// <summary>
				/// Sets every field to the value C# would give it anyway. None of the readers in
				/// this class calls this overload.
				/// </summary>
				public stage_info_data ()
				{
						id = 0;
						map_id = 0;
						pos_id = 0;
						difficulty = 0;
						name = 0;
						description = 0;
						type = 0;
						level = 0;
						pre_stage = 0;
						next_stage = 0;
						unlock_stage = 0;
						energy = 0;
						limits = 0;						
						s_map_file = null;
						s_weather = null;
						s_fog_file = null;
						enemy_role_id = 0;
						enemy_power = 0;
						form_id = 0;
						story_id1 = 0;
						story_id2 = 0;
						story_id3 = 0;
						reward_gold = 0;
						reward_exp = 0;
						output_type = 0;
						output_capacity = 0;
						output_num = 0;
						output_period = 0;
						box_type = 0;
						box_item_id = 0;
						box_item_num = 0;
						box_star_num = 0;
						reward_max = 0;
						reward_item1 = 0;
						reward_num1 = 0;
						reward_ratio1 = 0;
						reward_item2 = 0;
						reward_num2 = 0;
						reward_ratio2 = 0;
						reward_item3 = 0;
						reward_num3 = 0;
						reward_ratio3 = 0;
						reward_item4 = 0;
						reward_num4 = 0;
						reward_ratio4 = 0;
						reward_item5 = 0;
						reward_num5 = 0;
						reward_ratio5 = 0;
						reward_item6 = 0;
						reward_num6 = 0;
						reward_ratio6 = 0;
						reward_item7 = 0;
						reward_num7 = 0;
						reward_ratio7 = 0;
						reward_item8 = 0;
						reward_num8 = 0;
						reward_ratio8 = 0;
						reward_item9 = 0;
						reward_num9 = 0;
						reward_ratio9 = 0;
						reward_item10 = 0;
						reward_num10 = 0;
						reward_ratio10 = 0;
						goal = 0;
						must_item1 = 0;
						must_num1 = 0;
						must_item2 = 0;
						must_num2 = 0;

				}
				
				/// <summary>
				/// The parameters follow the field order exactly. Because most of them are adjacent
				/// ints, two swapped arguments at a call site still compile and silently store
				/// values in the wrong fields, so each of the three readers must pass its locals in
				/// this order.
				/// </summary>
				public stage_info_data (int id , int map_id , int pos_id , int difficulty , int name , int description , int type , int level , int pre_stage , int next_stage , int unlock_stage , int energy , int limits ,string s_map_file ,string s_weather ,string s_fog_file , int enemy_role_id , int enemy_power , int form_id , int story_id1 , int story_id2 , int story_id3 , int reward_gold , int reward_exp , int output_type , int output_capacity , int output_num , int output_period , int box_type , int box_item_id , int box_item_num , int box_star_num , int reward_max , int reward_item1 , int reward_num1 , int reward_ratio1 , int reward_item2 , int reward_num2 , int reward_ratio2 , int reward_item3 , int reward_num3 , int reward_ratio3 , int reward_item4 , int reward_num4 , int reward_ratio4 , int reward_item5 , int reward_num5 , int reward_ratio5 , int reward_item6 , int reward_num6 , int reward_ratio6 , int reward_item7 , int reward_num7 , int reward_ratio7 , int reward_item8 , int reward_num8 , int reward_ratio8 , int reward_item9 , int reward_num9 , int reward_ratio9 , int reward_item10 , int reward_num10 , int reward_ratio10 , int goal , int must_item1 , int must_num1 , int must_item2 , int must_num2 )
				{
						this.id = id;
						this.map_id = map_id;
						this.pos_id = pos_id;
						this.difficulty = difficulty;
						this.name = name;
						this.description = description;
						this.type = type;
						this.level = level;
						this.pre_stage = pre_stage;
						this.next_stage = next_stage;
						this.unlock_stage = unlock_stage;
						this.energy = energy;
						this.limits = limits;						
						this.s_map_file = s_map_file;
						this.s_weather = s_weather;
						this.s_fog_file = s_fog_file;
						this.enemy_role_id = enemy_role_id;
						this.enemy_power = enemy_power;
						this.form_id = form_id;
						this.story_id1 = story_id1;
						this.story_id2 = story_id2;
						this.story_id3 = story_id3;
						this.reward_gold = reward_gold;
						this.reward_exp = reward_exp;
						this.output_type = output_type;
						this.output_capacity = output_capacity;
						this.output_num = output_num;
						this.output_period = output_period;
						this.box_type = box_type;
						this.box_item_id = box_item_id;
						this.box_item_num = box_item_num;
						this.box_star_num = box_star_num;
						this.reward_max = reward_max;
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
						this.must_item1 = must_item1;
						this.must_num1 = must_num1;
						this.must_item2 = must_item2;
						this.must_num2 = must_num2;

				}
		}
		
		/// <summary>
		/// Table name shared by every query, count and full read in this class.
		/// </summary>
		private const string tableName = "stage_info";

		/// <summary>
		/// Cache shared by GetDataById, readData and LoadAllData. It is public and static, so it
		/// lives until something clears it, and each caller receives the cached instance rather
		/// than a copy.
		/// </summary>
		public static Dictionary<int,stage_info_data> dataMap = new Dictionary<int, stage_info_data> ();

		/// <summary>
		/// Counts rows in the database table, not entries in dataMap. After a paged query or a few
		/// lookups, the two numbers can differ.
		/// </summary>
		public static int GetDataCount ()
		{
				return DataBaseMgr.GetInstance ().staticDBA.GetRowCount (tableName);
		}
		
		/// <summary>
		/// Same count, restricted by arrays passed through unchanged to GetRowCount. It never reads
		/// rows or touches the cache.
		/// </summary>
		public static int GetDataCount (string[] col,string[] op,string[] value)
		{
				return DataBaseMgr.GetInstance ().staticDBA.GetRowCount (tableName, col, op, value);
		}

		/// <summary>
		/// Turns idParm into a string (12 becomes "12") and selects all columns of the row where id
		/// equals it. On success it adds one object to dataMap and returns true. Its only caller
		/// guarantees the id is not already cached, so the Add below cannot collide.
		/// </summary>
		private static bool AddData (int idParm)
		{
				string id = Convert.ToString (idParm);
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, new string[]{"id"}, new string[]{"="}, new string[]{id});
				
				// No matching row: the reader is closed and the map stays unchanged, which lets
				// GetDataById report null.
				if (!dbReader.Read()) {
						DataBaseMgr.GetInstance ().staticDBA.Close ();
						return false;
				}				
				// Columns are found by name through GetOrdinal, so their order in the table does
				// not matter, but each of the 68 names must exist or the read fails.
				int loadId = dbReader.GetInt32(dbReader.GetOrdinal("id"));
				int load_map_id = dbReader.GetInt32(dbReader.GetOrdinal("map_id"));
				int load_pos_id = dbReader.GetInt32(dbReader.GetOrdinal("pos_id"));
				int load_difficulty = dbReader.GetInt32(dbReader.GetOrdinal("difficulty"));
				int load_name = dbReader.GetInt32(dbReader.GetOrdinal("name"));
				int load_description = dbReader.GetInt32(dbReader.GetOrdinal("description"));
				int load_type = dbReader.GetInt32(dbReader.GetOrdinal("type"));
				int load_level = dbReader.GetInt32(dbReader.GetOrdinal("level"));
				int load_pre_stage = dbReader.GetInt32(dbReader.GetOrdinal("pre_stage"));
				int load_next_stage = dbReader.GetInt32(dbReader.GetOrdinal("next_stage"));
				int load_unlock_stage = dbReader.GetInt32(dbReader.GetOrdinal("unlock_stage"));
				int load_energy = dbReader.GetInt32(dbReader.GetOrdinal("energy"));
				int load_limits = dbReader.GetInt32(dbReader.GetOrdinal("limits"));
				// Plain GetString on these three columns; the other 65 columns in this block are
				// read with GetInt32.
				string load_s_map_file = dbReader.GetString(dbReader.GetOrdinal("s_map_file"));
				string load_s_weather = dbReader.GetString(dbReader.GetOrdinal("s_weather"));
				string load_s_fog_file = dbReader.GetString(dbReader.GetOrdinal("s_fog_file"));
				int load_enemy_role_id = dbReader.GetInt32(dbReader.GetOrdinal("enemy_role_id"));
				int load_enemy_power = dbReader.GetInt32(dbReader.GetOrdinal("enemy_power"));
				int load_form_id = dbReader.GetInt32(dbReader.GetOrdinal("form_id"));
				int load_story_id1 = dbReader.GetInt32(dbReader.GetOrdinal("story_id1"));
				int load_story_id2 = dbReader.GetInt32(dbReader.GetOrdinal("story_id2"));
				int load_story_id3 = dbReader.GetInt32(dbReader.GetOrdinal("story_id3"));
				int load_reward_gold = dbReader.GetInt32(dbReader.GetOrdinal("reward_gold"));
				int load_reward_exp = dbReader.GetInt32(dbReader.GetOrdinal("reward_exp"));
				int load_output_type = dbReader.GetInt32(dbReader.GetOrdinal("output_type"));
				int load_output_capacity = dbReader.GetInt32(dbReader.GetOrdinal("output_capacity"));
				int load_output_num = dbReader.GetInt32(dbReader.GetOrdinal("output_num"));
				int load_output_period = dbReader.GetInt32(dbReader.GetOrdinal("output_period"));
				int load_box_type = dbReader.GetInt32(dbReader.GetOrdinal("box_type"));
				int load_box_item_id = dbReader.GetInt32(dbReader.GetOrdinal("box_item_id"));
				int load_box_item_num = dbReader.GetInt32(dbReader.GetOrdinal("box_item_num"));
				int load_box_star_num = dbReader.GetInt32(dbReader.GetOrdinal("box_star_num"));
				int load_reward_max = dbReader.GetInt32(dbReader.GetOrdinal("reward_max"));
				// The ten reward triples are read in suffix order. A slot is copied as its columns
				// hold it, whether or not it is filled.
				int load_reward_item1 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item1"));
				int load_reward_num1 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num1"));
				int load_reward_ratio1 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio1"));
				int load_reward_item2 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item2"));
				int load_reward_num2 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num2"));
				int load_reward_ratio2 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio2"));
				int load_reward_item3 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item3"));
				int load_reward_num3 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num3"));
				int load_reward_ratio3 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio3"));
				int load_reward_item4 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item4"));
				int load_reward_num4 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num4"));
				int load_reward_ratio4 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio4"));
				int load_reward_item5 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item5"));
				int load_reward_num5 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num5"));
				int load_reward_ratio5 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio5"));
				int load_reward_item6 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item6"));
				int load_reward_num6 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num6"));
				int load_reward_ratio6 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio6"));
				int load_reward_item7 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item7"));
				int load_reward_num7 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num7"));
				int load_reward_ratio7 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio7"));
				int load_reward_item8 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item8"));
				int load_reward_num8 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num8"));
				int load_reward_ratio8 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio8"));
				int load_reward_item9 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item9"));
				int load_reward_num9 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num9"));
				int load_reward_ratio9 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio9"));
				int load_reward_item10 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item10"));
				int load_reward_num10 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num10"));
				int load_reward_ratio10 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio10"));
				int load_goal = dbReader.GetInt32(dbReader.GetOrdinal("goal"));
				int load_must_item1 = dbReader.GetInt32(dbReader.GetOrdinal("must_item1"));
				int load_must_num1 = dbReader.GetInt32(dbReader.GetOrdinal("must_num1"));
				int load_must_item2 = dbReader.GetInt32(dbReader.GetOrdinal("must_item2"));
				int load_must_num2 = dbReader.GetInt32(dbReader.GetOrdinal("must_num2"));

				// The locals are passed in the constructor's parameter order, three strings after
				// load_limits, and every other argument is an int.
				stage_info_data data = new stage_info_data (loadId, load_map_id, load_pos_id, load_difficulty, load_name, load_description, load_type, load_level, load_pre_stage, load_next_stage, load_unlock_stage, load_energy, load_limits,load_s_map_file,load_s_weather,load_s_fog_file, load_enemy_role_id, load_enemy_power, load_form_id, load_story_id1, load_story_id2, load_story_id3, load_reward_gold, load_reward_exp, load_output_type, load_output_capacity, load_output_num, load_output_period, load_box_type, load_box_item_id, load_box_item_num, load_box_star_num, load_reward_max, load_reward_item1, load_reward_num1, load_reward_ratio1, load_reward_item2, load_reward_num2, load_reward_ratio2, load_reward_item3, load_reward_num3, load_reward_ratio3, load_reward_item4, load_reward_num4, load_reward_ratio4, load_reward_item5, load_reward_num5, load_reward_ratio5, load_reward_item6, load_reward_num6, load_reward_ratio6, load_reward_item7, load_reward_num7, load_reward_ratio7, load_reward_item8, load_reward_num8, load_reward_ratio8, load_reward_item9, load_reward_num9, load_reward_ratio9, load_reward_item10, load_reward_num10, load_reward_ratio10, load_goal, load_must_item1, load_must_num1, load_must_item2, load_must_num2);				
				dataMap.Add (loadId, data);
				// Close runs only after all values have been copied into the new object, so the
				// cached data does not depend on the reader afterwards.
				DataBaseMgr.GetInstance ().staticDBA.Close ();			
				return true;
		}

		/// <summary>
		/// A cached id returns at once. Otherwise AddData gets one try; if no row exists the result
		/// is null and nothing is cached, so repeated lookups of a missing id each hit the
		/// database.
		/// </summary>
		public static stage_info_data GetDataById (int id)
		{
				if (!dataMap.ContainsKey (id)) {
						if (!AddData (id)) {
								return null;
						}										
				}
				
				return dataMap [id];
		}

		/// <summary>
		/// Reads every row of the given reader into a new list and returns it, closing through
		/// staticDBA at the end. All four GetDataByQuery overloads share it, so the column mapping
		/// here must match AddData and LoadAllData.
		/// </summary>
		private static List<stage_info_data> readData (SqliteDataReader reader)
		{
				List<stage_info_data> dataList = new List<stage_info_data> ();	

				while (reader.Read()) {
						int loadId = reader.GetInt32(reader.GetOrdinal("id"));
						int load_map_id = reader.GetInt32(reader.GetOrdinal("map_id"));
						int load_pos_id = reader.GetInt32(reader.GetOrdinal("pos_id"));
						int load_difficulty = reader.GetInt32(reader.GetOrdinal("difficulty"));
						int load_name = reader.GetInt32(reader.GetOrdinal("name"));
						int load_description = reader.GetInt32(reader.GetOrdinal("description"));
						int load_type = reader.GetInt32(reader.GetOrdinal("type"));
						int load_level = reader.GetInt32(reader.GetOrdinal("level"));
						int load_pre_stage = reader.GetInt32(reader.GetOrdinal("pre_stage"));
						int load_next_stage = reader.GetInt32(reader.GetOrdinal("next_stage"));
						int load_unlock_stage = reader.GetInt32(reader.GetOrdinal("unlock_stage"));
						int load_energy = reader.GetInt32(reader.GetOrdinal("energy"));
						int load_limits = reader.GetInt32(reader.GetOrdinal("limits"));
						string load_s_map_file = reader.GetString(reader.GetOrdinal("s_map_file"));
						string load_s_weather = reader.GetString(reader.GetOrdinal("s_weather"));
						string load_s_fog_file = reader.GetString(reader.GetOrdinal("s_fog_file"));
						int load_enemy_role_id = reader.GetInt32(reader.GetOrdinal("enemy_role_id"));
						int load_enemy_power = reader.GetInt32(reader.GetOrdinal("enemy_power"));
						int load_form_id = reader.GetInt32(reader.GetOrdinal("form_id"));
						int load_story_id1 = reader.GetInt32(reader.GetOrdinal("story_id1"));
						int load_story_id2 = reader.GetInt32(reader.GetOrdinal("story_id2"));
						int load_story_id3 = reader.GetInt32(reader.GetOrdinal("story_id3"));
						int load_reward_gold = reader.GetInt32(reader.GetOrdinal("reward_gold"));
						int load_reward_exp = reader.GetInt32(reader.GetOrdinal("reward_exp"));
						int load_output_type = reader.GetInt32(reader.GetOrdinal("output_type"));
						int load_output_capacity = reader.GetInt32(reader.GetOrdinal("output_capacity"));
						int load_output_num = reader.GetInt32(reader.GetOrdinal("output_num"));
						int load_output_period = reader.GetInt32(reader.GetOrdinal("output_period"));
						int load_box_type = reader.GetInt32(reader.GetOrdinal("box_type"));
						int load_box_item_id = reader.GetInt32(reader.GetOrdinal("box_item_id"));
						int load_box_item_num = reader.GetInt32(reader.GetOrdinal("box_item_num"));
						int load_box_star_num = reader.GetInt32(reader.GetOrdinal("box_star_num"));
						int load_reward_max = reader.GetInt32(reader.GetOrdinal("reward_max"));
						int load_reward_item1 = reader.GetInt32(reader.GetOrdinal("reward_item1"));
						int load_reward_num1 = reader.GetInt32(reader.GetOrdinal("reward_num1"));
						int load_reward_ratio1 = reader.GetInt32(reader.GetOrdinal("reward_ratio1"));
						int load_reward_item2 = reader.GetInt32(reader.GetOrdinal("reward_item2"));
						int load_reward_num2 = reader.GetInt32(reader.GetOrdinal("reward_num2"));
						int load_reward_ratio2 = reader.GetInt32(reader.GetOrdinal("reward_ratio2"));
						int load_reward_item3 = reader.GetInt32(reader.GetOrdinal("reward_item3"));
						int load_reward_num3 = reader.GetInt32(reader.GetOrdinal("reward_num3"));
						int load_reward_ratio3 = reader.GetInt32(reader.GetOrdinal("reward_ratio3"));
						int load_reward_item4 = reader.GetInt32(reader.GetOrdinal("reward_item4"));
						int load_reward_num4 = reader.GetInt32(reader.GetOrdinal("reward_num4"));
						int load_reward_ratio4 = reader.GetInt32(reader.GetOrdinal("reward_ratio4"));
						int load_reward_item5 = reader.GetInt32(reader.GetOrdinal("reward_item5"));
						int load_reward_num5 = reader.GetInt32(reader.GetOrdinal("reward_num5"));
						int load_reward_ratio5 = reader.GetInt32(reader.GetOrdinal("reward_ratio5"));
						int load_reward_item6 = reader.GetInt32(reader.GetOrdinal("reward_item6"));
						int load_reward_num6 = reader.GetInt32(reader.GetOrdinal("reward_num6"));
						int load_reward_ratio6 = reader.GetInt32(reader.GetOrdinal("reward_ratio6"));
						int load_reward_item7 = reader.GetInt32(reader.GetOrdinal("reward_item7"));
						int load_reward_num7 = reader.GetInt32(reader.GetOrdinal("reward_num7"));
						int load_reward_ratio7 = reader.GetInt32(reader.GetOrdinal("reward_ratio7"));
						int load_reward_item8 = reader.GetInt32(reader.GetOrdinal("reward_item8"));
						int load_reward_num8 = reader.GetInt32(reader.GetOrdinal("reward_num8"));
						int load_reward_ratio8 = reader.GetInt32(reader.GetOrdinal("reward_ratio8"));
						int load_reward_item9 = reader.GetInt32(reader.GetOrdinal("reward_item9"));
						int load_reward_num9 = reader.GetInt32(reader.GetOrdinal("reward_num9"));
						int load_reward_ratio9 = reader.GetInt32(reader.GetOrdinal("reward_ratio9"));
						int load_reward_item10 = reader.GetInt32(reader.GetOrdinal("reward_item10"));
						int load_reward_num10 = reader.GetInt32(reader.GetOrdinal("reward_num10"));
						int load_reward_ratio10 = reader.GetInt32(reader.GetOrdinal("reward_ratio10"));
						int load_goal = reader.GetInt32(reader.GetOrdinal("goal"));
						int load_must_item1 = reader.GetInt32(reader.GetOrdinal("must_item1"));
						int load_must_num1 = reader.GetInt32(reader.GetOrdinal("must_num1"));
						int load_must_item2 = reader.GetInt32(reader.GetOrdinal("must_item2"));
						int load_must_num2 = reader.GetInt32(reader.GetOrdinal("must_num2"));

						stage_info_data data = new stage_info_data (loadId, load_map_id, load_pos_id, load_difficulty, load_name, load_description, load_type, load_level, load_pre_stage, load_next_stage, load_unlock_stage, load_energy, load_limits,load_s_map_file,load_s_weather,load_s_fog_file, load_enemy_role_id, load_enemy_power, load_form_id, load_story_id1, load_story_id2, load_story_id3, load_reward_gold, load_reward_exp, load_output_type, load_output_capacity, load_output_num, load_output_period, load_box_type, load_box_item_id, load_box_item_num, load_box_star_num, load_reward_max, load_reward_item1, load_reward_num1, load_reward_ratio1, load_reward_item2, load_reward_num2, load_reward_ratio2, load_reward_item3, load_reward_num3, load_reward_ratio3, load_reward_item4, load_reward_num4, load_reward_ratio4, load_reward_item5, load_reward_num5, load_reward_ratio5, load_reward_item6, load_reward_num6, load_reward_ratio6, load_reward_item7, load_reward_num7, load_reward_ratio7, load_reward_item8, load_reward_num8, load_reward_ratio8, load_reward_item9, load_reward_num9, load_reward_ratio9, load_reward_item10, load_reward_num10, load_reward_ratio10, load_goal, load_must_item1, load_must_num1, load_must_item2, load_must_num2);
													
						// An id already in the cache keeps its earlier object, so a row with a
						// cached id 9 adds a new copy to the list while dataMap[9] stays as it
						// was. The same guard keeps a repeated id within one result from throwing.
						if (!dataMap.ContainsKey (loadId)) {
								dataMap.Add (loadId, data);
						}
				
						// Every row reaches the list in reader order, guarded or not, so the list
						// can contain objects that are not the cached ones.
						dataList.Add (data);
				}
				// Reached only after Read returns false, so an empty result still closes and
				// returns an empty list.
				DataBaseMgr.GetInstance ().staticDBA.Close ();								
				return dataList;			
		}

		/// <summary>
		/// Filters with the col, op and value arrays as given and asks for all columns with "*".
		/// The returned rows also fill cache gaps through readData.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery (string[] col, string[] op, string[] value)
		{				
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, col, op, value);					
				return readData (dbReader);
		}

		/// <summary>
		/// Adds orderItem and orderOp, passed to SelectWhere unchanged, so the returned list
		/// follows that ordering.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
		{	
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, col, op, value, orderItem, orderOp);					
				return readData (dbReader);
		}

		/// <summary>
		/// Adds start and count for paging. Only the rows of that page are cached, so a paged read
		/// leaves the map partly filled.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery (string[] col, string[] op, string[] value, int start, int count)
		{					
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, col, op, value, start, count);					
				return readData (dbReader);
		}

		/// <summary>
		/// Combines ordering with paging. The arguments go to SelectWhere unchanged, and the rows
		/// take the same readData path as the other overloads.
		/// </summary>
		public static List<stage_info_data> GetDataByQuery (string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
		{					
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.SelectWhere (tableName, new string[]{"*"}, col, op, value, orderItem, orderOp, start, count);					
				return readData (dbReader);
		}

		/// <summary>
		/// Replaces the cache with the full table. Objects that callers obtained earlier survive in
		/// their hands but are no longer the instances that lookups return.
		/// </summary>
		public static void LoadAllData ()
		{
				// Clearing first is what lets the unguarded Add below succeed for ids that were
				// cached before this call.
				UnLoadAllData ();							
				SqliteDataReader dbReader = DataBaseMgr.GetInstance ().staticDBA.ReadFullTable (tableName);
						
				// Uses the same 68-column mapping as AddData and readData, so a column added to
				// the table needs the same change in all three.
				while (dbReader.Read()) {						
						int loadId = dbReader.GetInt32(dbReader.GetOrdinal("id"));
						int load_map_id = dbReader.GetInt32(dbReader.GetOrdinal("map_id"));
						int load_pos_id = dbReader.GetInt32(dbReader.GetOrdinal("pos_id"));
						int load_difficulty = dbReader.GetInt32(dbReader.GetOrdinal("difficulty"));
						int load_name = dbReader.GetInt32(dbReader.GetOrdinal("name"));
						int load_description = dbReader.GetInt32(dbReader.GetOrdinal("description"));
						int load_type = dbReader.GetInt32(dbReader.GetOrdinal("type"));
						int load_level = dbReader.GetInt32(dbReader.GetOrdinal("level"));
						int load_pre_stage = dbReader.GetInt32(dbReader.GetOrdinal("pre_stage"));
						int load_next_stage = dbReader.GetInt32(dbReader.GetOrdinal("next_stage"));
						int load_unlock_stage = dbReader.GetInt32(dbReader.GetOrdinal("unlock_stage"));
						int load_energy = dbReader.GetInt32(dbReader.GetOrdinal("energy"));
						int load_limits = dbReader.GetInt32(dbReader.GetOrdinal("limits"));
						string load_s_map_file = dbReader.GetString(dbReader.GetOrdinal("s_map_file"));
						string load_s_weather = dbReader.GetString(dbReader.GetOrdinal("s_weather"));
						string load_s_fog_file = dbReader.GetString(dbReader.GetOrdinal("s_fog_file"));
						int load_enemy_role_id = dbReader.GetInt32(dbReader.GetOrdinal("enemy_role_id"));
						int load_enemy_power = dbReader.GetInt32(dbReader.GetOrdinal("enemy_power"));
						int load_form_id = dbReader.GetInt32(dbReader.GetOrdinal("form_id"));
						int load_story_id1 = dbReader.GetInt32(dbReader.GetOrdinal("story_id1"));
						int load_story_id2 = dbReader.GetInt32(dbReader.GetOrdinal("story_id2"));
						int load_story_id3 = dbReader.GetInt32(dbReader.GetOrdinal("story_id3"));
						int load_reward_gold = dbReader.GetInt32(dbReader.GetOrdinal("reward_gold"));
						int load_reward_exp = dbReader.GetInt32(dbReader.GetOrdinal("reward_exp"));
						int load_output_type = dbReader.GetInt32(dbReader.GetOrdinal("output_type"));
						int load_output_capacity = dbReader.GetInt32(dbReader.GetOrdinal("output_capacity"));
						int load_output_num = dbReader.GetInt32(dbReader.GetOrdinal("output_num"));
						int load_output_period = dbReader.GetInt32(dbReader.GetOrdinal("output_period"));
						int load_box_type = dbReader.GetInt32(dbReader.GetOrdinal("box_type"));
						int load_box_item_id = dbReader.GetInt32(dbReader.GetOrdinal("box_item_id"));
						int load_box_item_num = dbReader.GetInt32(dbReader.GetOrdinal("box_item_num"));
						int load_box_star_num = dbReader.GetInt32(dbReader.GetOrdinal("box_star_num"));
						int load_reward_max = dbReader.GetInt32(dbReader.GetOrdinal("reward_max"));
						int load_reward_item1 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item1"));
						int load_reward_num1 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num1"));
						int load_reward_ratio1 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio1"));
						int load_reward_item2 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item2"));
						int load_reward_num2 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num2"));
						int load_reward_ratio2 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio2"));
						int load_reward_item3 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item3"));
						int load_reward_num3 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num3"));
						int load_reward_ratio3 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio3"));
						int load_reward_item4 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item4"));
						int load_reward_num4 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num4"));
						int load_reward_ratio4 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio4"));
						int load_reward_item5 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item5"));
						int load_reward_num5 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num5"));
						int load_reward_ratio5 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio5"));
						int load_reward_item6 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item6"));
						int load_reward_num6 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num6"));
						int load_reward_ratio6 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio6"));
						int load_reward_item7 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item7"));
						int load_reward_num7 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num7"));
						int load_reward_ratio7 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio7"));
						int load_reward_item8 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item8"));
						int load_reward_num8 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num8"));
						int load_reward_ratio8 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio8"));
						int load_reward_item9 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item9"));
						int load_reward_num9 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num9"));
						int load_reward_ratio9 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio9"));
						int load_reward_item10 = dbReader.GetInt32(dbReader.GetOrdinal("reward_item10"));
						int load_reward_num10 = dbReader.GetInt32(dbReader.GetOrdinal("reward_num10"));
						int load_reward_ratio10 = dbReader.GetInt32(dbReader.GetOrdinal("reward_ratio10"));
						int load_goal = dbReader.GetInt32(dbReader.GetOrdinal("goal"));
						int load_must_item1 = dbReader.GetInt32(dbReader.GetOrdinal("must_item1"));
						int load_must_num1 = dbReader.GetInt32(dbReader.GetOrdinal("must_num1"));
						int load_must_item2 = dbReader.GetInt32(dbReader.GetOrdinal("must_item2"));
						int load_must_num2 = dbReader.GetInt32(dbReader.GetOrdinal("must_num2"));

						stage_info_data data = new stage_info_data (loadId, load_map_id, load_pos_id, load_difficulty, load_name, load_description, load_type, load_level, load_pre_stage, load_next_stage, load_unlock_stage, load_energy, load_limits,load_s_map_file,load_s_weather,load_s_fog_file, load_enemy_role_id, load_enemy_power, load_form_id, load_story_id1, load_story_id2, load_story_id3, load_reward_gold, load_reward_exp, load_output_type, load_output_capacity, load_output_num, load_output_period, load_box_type, load_box_item_id, load_box_item_num, load_box_star_num, load_reward_max, load_reward_item1, load_reward_num1, load_reward_ratio1, load_reward_item2, load_reward_num2, load_reward_ratio2, load_reward_item3, load_reward_num3, load_reward_ratio3, load_reward_item4, load_reward_num4, load_reward_ratio4, load_reward_item5, load_reward_num5, load_reward_ratio5, load_reward_item6, load_reward_num6, load_reward_ratio6, load_reward_item7, load_reward_num7, load_reward_ratio7, load_reward_item8, load_reward_num8, load_reward_ratio8, load_reward_item9, load_reward_num9, load_reward_ratio9, load_reward_item10, load_reward_num10, load_reward_ratio10, load_goal, load_must_item1, load_must_num1, load_must_item2, load_must_num2);
						// Unlike readData, there is no ContainsKey guard here. Ids must be unique
						// in the table, because a repeated id makes Add throw, which ends the loop
						// before Close and leaves the map holding only the rows read so far.
						dataMap.Add (loadId, data);
				}															
				// Runs once, after the last row, closing through staticDBA in the same way as the
				// other read paths.
				DataBaseMgr.GetInstance ().staticDBA.Close ();									
		}

		/// <summary>
		/// Empties only the cache. Counts and queries still read the table, and GetDataById refills
		/// entries one id at a time.
		/// </summary>
		public static void UnLoadAllData ()
		{
				dataMap.Clear ();
		}
}
}
