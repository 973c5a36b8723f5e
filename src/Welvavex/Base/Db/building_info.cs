/*
 * Building stats are looked up by id and loaded from the static database only when needed.
 * GetDataById checks the shared static dataMap and calls AddData only on a miss. AddData asks
 * DataBaseMgr's staticDBA for the row with that id and builds a building_info_data from its
 * columns. It then caches the result and closes the query. staticDBA must be usable before the
 * first lookup of an id that is not cached.
 */
using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
namespace Welvavex.Base.Db
{
	/// <summary>
	/// Static accessor for the building_info table: the base properties of each building (tower) type,
	/// cached in dataMap by id.
	/// </summary>
	public class building_info
	{
		private const String tableName = "building_info";
		
		/// <summary>
		/// One row of building_info. Every field is read with GetInt32.
		/// </summary>
		public class building_info_data
		{
			public int id;
			public int health;
			public int attack;
			public int defense;
			public int damage_radius;
			public int attack_speed;
			public int min_attack_scope;
			public int max_attack_scope;
			public int space;
			public int search_scope;
			public int hit_rate;
			public int magic;
			public int dodge;
			public int crit;
			public int hp_recover;
			public int health_up;
			public int scale_factor_battle;
		
			public building_info_data(){}
			public building_info_data(int id, int health, int attack, int defense, int damage_radius, int attack_speed, int min_attack_scope, int max_attack_scope, int space, int search_scope, int hit_rate, int magic, int dodge, int crit, int hp_recover, int health_up, int scale_factor_battle )
			{
				this.id = id;
				this.health = health;
				this.attack = attack;
				this.defense = defense;
				this.damage_radius = damage_radius;
				this.attack_speed = attack_speed;
				this.min_attack_scope = min_attack_scope;
				this.max_attack_scope = max_attack_scope;
				this.space = space;
				this.search_scope = search_scope;
				this.hit_rate = hit_rate;
				this.magic = magic;
				this.dodge = dodge;
				this.crit = crit;
				this.hp_recover = hp_recover;
				this.health_up = health_up;
				this.scale_factor_battle = scale_factor_battle;
			}
		}
		
		/// <summary>
		/// Entries stay for the life of the process and can be read or changed by any caller. An id
		/// that has no row is never cached, so each lookup of that id queries the database again.
		/// </summary>
		public static Dictionary<int, building_info_data> dataMap = new Dictionary<int, building_info_data>();
		private static bool AddData(int idParm)
		{
			string idStr = Convert.ToString(idParm);
			// The id is passed as text and compared with "=" against the id column. Because "*"
			// selects every column, the fields are then read by name through GetOrdinal rather
			// than by position.
			SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new String[]{"*"}, new String[]{"id"}, new String[]{"="}, new String[]{idStr});
			
			if (!reader.Read())
			{
				// Close runs on both the miss path and the success path, so the query is released
				// whether or not a row was found.
				DataBaseMgr.GetInstance().staticDBA.Close();
				return false;
			}
		
			// Only the first matching row is read, and any later rows are ignored.
			int		id		 = reader.GetInt32(reader.GetOrdinal("id"));
			int		health		 = reader.GetInt32(reader.GetOrdinal("health"));
			int		attack		 = reader.GetInt32(reader.GetOrdinal("attack"));
			int		defense		 = reader.GetInt32(reader.GetOrdinal("defense"));
			int		damage_radius		 = reader.GetInt32(reader.GetOrdinal("damage_radius"));
			int		attack_speed		 = reader.GetInt32(reader.GetOrdinal("attack_speed"));
			int		min_attack_scope		 = reader.GetInt32(reader.GetOrdinal("min_attack_scope"));
			int		max_attack_scope		 = reader.GetInt32(reader.GetOrdinal("max_attack_scope"));
			int		space		 = reader.GetInt32(reader.GetOrdinal("space"));
			int		search_scope		 = reader.GetInt32(reader.GetOrdinal("search_scope"));
			int		hit_rate		 = reader.GetInt32(reader.GetOrdinal("hit_rate"));
			int		magic		 = reader.GetInt32(reader.GetOrdinal("magic"));
			int		dodge		 = reader.GetInt32(reader.GetOrdinal("dodge"));
			int		crit		 = reader.GetInt32(reader.GetOrdinal("crit"));
			int		hp_recover		 = reader.GetInt32(reader.GetOrdinal("hp_recover"));
			int		health_up		 = reader.GetInt32(reader.GetOrdinal("health_up"));
			int		scale_factor_battle		 = reader.GetInt32(reader.GetOrdinal("scale_factor_battle"));
			building_info_data data = new building_info_data(id, health, attack, defense, damage_radius, attack_speed, min_attack_scope, max_attack_scope, space, search_scope, hit_rate, magic, dodge, crit, hp_recover, health_up, scale_factor_battle);
			// The key is the id read back from the row. Add throws on a key that is already
			// present, and GetDataById calls AddData only after ContainsKey has found no entry for
			// the requested id.
			dataMap.Add(id, data);
			DataBaseMgr.GetInstance().staticDBA.Close();
			return true;
		}
		
		/// <summary>
		/// Cached lookup that loads on a miss. It returns null for an unknown id.
		/// </summary>
		public static building_info_data GetDataById(int id)
		{
			// The && short-circuits, so the database is only queried on a miss. For example, the
			// first GetDataById(5) queries the database and caches the row, and a second call
			// returns from dataMap without a query.
			if (!dataMap.ContainsKey(id) && !AddData(id))
			{
				return null;
			}
				
			return dataMap[id];
		}
	}
}
