-- The static game database (static_client.bytes), as SQL: one CREATE TABLE for every table the
-- readers in 001_WelvavexBaseDb/src read (the columns and types the readers read), and the rows the
-- game reads. The *_list tables (and user_info, user_config) are the player's own, read through
-- DataBaseMgr.dynamicDBA; offline play reads them. Texts are plain placeholders.
-- StaticDbBuilder.Build turns this file into the database file.

CREATE TABLE act_form_info (
  id INTEGER NOT NULL DEFAULT 0,
  level_id INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  hero_pos_x REAL NOT NULL DEFAULT 0,
  hero_pos_y REAL NOT NULL DEFAULT 0,
  hero_pos_z REAL NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  wave INTEGER NOT NULL DEFAULT 0,
  show_type INTEGER NOT NULL DEFAULT 0,
  skill_order INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE activity_form_info (
  id INTEGER NOT NULL DEFAULT 0,
  level_id INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  hero_pos_x REAL NOT NULL DEFAULT 0,
  hero_pos_y REAL NOT NULL DEFAULT 0,
  hero_pos_z REAL NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  wave INTEGER NOT NULL DEFAULT 0,
  show_type INTEGER NOT NULL DEFAULT 0,
  skill_order INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE activity_info (
  id INTEGER NOT NULL DEFAULT 0,
  act_type INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  icon TEXT NOT NULL DEFAULT 'NULL',
  pic1 TEXT NOT NULL DEFAULT 'NULL',
  des INTEGER NOT NULL DEFAULT 0,
  reward1 INTEGER NOT NULL DEFAULT 0,
  reward2 INTEGER NOT NULL DEFAULT 0,
  reward3 INTEGER NOT NULL DEFAULT 0,
  reward4 INTEGER NOT NULL DEFAULT 0,
  reward5 INTEGER NOT NULL DEFAULT 0,
  time_type INTEGER NOT NULL DEFAULT 0,
  time_start TEXT NOT NULL DEFAULT 'NULL',
  time_close TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO activity_info (id, act_type, name, icon, pic1, des, reward1, reward2, reward3, reward4, reward5, time_type, time_start, time_close) VALUES (1, 1, 19, 'act_1', 'act_1', 19, 9001, -1, -1, -1, -1, 0, '0', '0');
INSERT INTO activity_info (id, act_type, name, icon, pic1, des, time_type) VALUES (2, 6, 0, 'NULL', 'NULL', 0, 0);
INSERT INTO activity_info (id, act_type, name, icon, pic1, des, time_type) VALUES (3, 7, 0, 'NULL', 'NULL', 0, 0);

CREATE TABLE all_cards_info (
  id INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  card_type INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  description INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  grade_exp INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  army_num INTEGER NOT NULL DEFAULT 0,
  card_soul_id INTEGER NOT NULL DEFAULT 0,
  whole_card_id INTEGER NOT NULL DEFAULT 0,
  available INTEGER NOT NULL DEFAULT 0
);
INSERT INTO all_cards_info (id, card_id, card_type, name, description, suits, num, quality, level, grade, star, hero_id, army_id, army_num, card_soul_id, whole_card_id, available) VALUES (1, 1, 1, 1, 23, 1, 1, 1, 1, 1, 1, 1, 101, 10, 0, 1, 1);
INSERT INTO all_cards_info (id, card_id, card_type, name, description, suits, num, quality, level, grade, star, hero_id, army_id, army_num, card_soul_id, whole_card_id, available) VALUES (2, 2, 1, 2, 23, 2, 2, 1, 1, 1, 1, 2, 101, 10, 0, 2, 1);
INSERT INTO all_cards_info (id, card_id, card_type, name, description, suits, num, quality, level, grade, star, hero_id, army_id, army_num, card_soul_id, whole_card_id, available) VALUES (3, 3, 1, 3, 23, 3, 3, 1, 1, 1, 1, 3, 101, 10, 0, 3, 1);
INSERT INTO all_cards_info (id, card_id, card_type, name, description, suits, num, quality, level, grade, star, hero_id, army_id, army_num, card_soul_id, whole_card_id, available) VALUES (11, 11, 2, 1, 23, 1, 1, 1, 1, 1, 1, 1, 0, 0, 11, 1, 1);
INSERT INTO all_cards_info (id, card_id, card_type, name, description, suits, num, quality, level, grade, star, hero_id, army_id, army_num, card_soul_id, whole_card_id, available) VALUES (12, 12, 2, 2, 23, 2, 2, 1, 1, 1, 1, 2, 0, 0, 12, 2, 1);
INSERT INTO all_cards_info (id, card_id, card_type, name, description, suits, num, quality, level, grade, star, hero_id, army_id, army_num, card_soul_id, whole_card_id, available) VALUES (13, 13, 2, 3, 23, 3, 3, 1, 1, 1, 1, 3, 0, 0, 13, 3, 1);

CREATE TABLE arena_config_info (
  id INTEGER NOT NULL DEFAULT 0,
  BattleNum INTEGER NOT NULL DEFAULT 0,
  GiveNumTime INTEGER NOT NULL DEFAULT 0,
  CoolDown INTEGER NOT NULL DEFAULT 0,
  ResetCost INTEGER NOT NULL DEFAULT 0,
  BuyNumCost INTEGER NOT NULL DEFAULT 0,
  BuyNumGrow INTEGER NOT NULL DEFAULT 0,
  BuyNumTime INTEGER NOT NULL DEFAULT 0,
  RefreshShopCost INTEGER NOT NULL DEFAULT 0,
  RefreshShopGrow INTEGER NOT NULL DEFAULT 0,
  RefreshShopTime INTEGER NOT NULL DEFAULT 0,
  BattleListNum INTEGER NOT NULL DEFAULT 0,
  RankListNum INTEGER NOT NULL DEFAULT 0
);
INSERT INTO arena_config_info (id, BattleNum, GiveNumTime, CoolDown, ResetCost, BuyNumCost, BuyNumGrow, BuyNumTime, RefreshShopCost, RefreshShopGrow, RefreshShopTime, BattleListNum, RankListNum) VALUES (1, 5, 0, 600, 10, 20, 10, 5, 10, 5, 3, 10, 50);

CREATE TABLE army_list (
  id INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0
);
INSERT INTO army_list (id, num) VALUES (101, 20);

CREATE TABLE army_num_info (
  army_num INTEGER NOT NULL DEFAULT 0,
  army_card_num INTEGER NOT NULL DEFAULT 0,
  gold INTEGER NOT NULL DEFAULT 0
);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (1, 1, 100);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (2, 2, 200);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (3, 3, 300);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (4, 4, 400);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (5, 5, 500);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (6, 6, 600);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (7, 7, 700);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (8, 8, 800);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (9, 9, 900);
INSERT INTO army_num_info (army_num, army_card_num, gold) VALUES (10, 10, 1000);

CREATE TABLE bag_info (
  id INTEGER NOT NULL DEFAULT 0,
  bag_type INTEGER NOT NULL DEFAULT 0,
  bag_name INTEGER NOT NULL DEFAULT 0,
  pkg_limit INTEGER NOT NULL DEFAULT 0,
  diamond INTEGER NOT NULL DEFAULT 0
);
INSERT INTO bag_info (id, bag_type, bag_name, pkg_limit, diamond) VALUES (1, 1, 13, 100, 10);
INSERT INTO bag_info (id, bag_type, bag_name, pkg_limit, diamond) VALUES (2, 2, 15, 200, 50);
INSERT INTO bag_info (id, bag_type, bag_name, pkg_limit, diamond) VALUES (3, 3, 15, 200, 50);
INSERT INTO bag_info (id, bag_type, bag_name, pkg_limit, diamond) VALUES (4, 4, 15, 200, 50);

CREATE TABLE battle_report_list (
  id INTEGER NOT NULL DEFAULT 0,
  result INTEGER NOT NULL DEFAULT 0,
  player_id TEXT NOT NULL DEFAULT 'NULL',
  user_name TEXT NOT NULL DEFAULT 'NULL',
  self_status TEXT NOT NULL DEFAULT 'NULL',
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  show_card_id INTEGER NOT NULL DEFAULT 0,
  show_hero_id INTEGER NOT NULL DEFAULT 0,
  show_army_id INTEGER NOT NULL DEFAULT 0,
  show_force INTEGER NOT NULL DEFAULT 0,
  battle_result INTEGER NOT NULL DEFAULT 0,
  battle_time INTEGER NOT NULL DEFAULT 0,
  battle_lost_type INTEGER NOT NULL DEFAULT 0,
  battle_lost INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE broadcast_info (
  id INTEGER NOT NULL DEFAULT 0,
  LV1_min INTEGER NOT NULL DEFAULT 0,
  LV1_max INTEGER NOT NULL DEFAULT 0,
  priority1 INTEGER NOT NULL DEFAULT 0,
  LV2_min INTEGER NOT NULL DEFAULT 0,
  LV2_max INTEGER NOT NULL DEFAULT 0,
  priority2 INTEGER NOT NULL DEFAULT 0,
  open INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  messag_id INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE buff_info (
  id INTEGER NOT NULL DEFAULT 0,
  buff_type INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  des INTEGER NOT NULL DEFAULT 0,
  icon TEXT NOT NULL DEFAULT 'NULL',
  "group" INTEGER NOT NULL DEFAULT 0,
  target INTEGER NOT NULL DEFAULT 0,
  hp INTEGER NOT NULL DEFAULT 0,
  ph_atk INTEGER NOT NULL DEFAULT 0,
  mg_atk INTEGER NOT NULL DEFAULT 0,
  ph_def INTEGER NOT NULL DEFAULT 0,
  mg_def INTEGER NOT NULL DEFAULT 0,
  speed INTEGER NOT NULL DEFAULT 0,
  item_id INTEGER NOT NULL DEFAULT 0,
  item_num INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE building_info (
  id INTEGER NOT NULL DEFAULT 0,
  health INTEGER NOT NULL DEFAULT 0,
  attack INTEGER NOT NULL DEFAULT 0,
  defense INTEGER NOT NULL DEFAULT 0,
  damage_radius INTEGER NOT NULL DEFAULT 0,
  attack_speed INTEGER NOT NULL DEFAULT 0,
  min_attack_scope INTEGER NOT NULL DEFAULT 0,
  max_attack_scope INTEGER NOT NULL DEFAULT 0,
  space INTEGER NOT NULL DEFAULT 0,
  search_scope INTEGER NOT NULL DEFAULT 0,
  hit_rate INTEGER NOT NULL DEFAULT 0,
  magic INTEGER NOT NULL DEFAULT 0,
  dodge INTEGER NOT NULL DEFAULT 0,
  crit INTEGER NOT NULL DEFAULT 0,
  hp_recover INTEGER NOT NULL DEFAULT 0,
  health_up INTEGER NOT NULL DEFAULT 0,
  scale_factor_battle INTEGER NOT NULL DEFAULT 0
);
INSERT INTO building_info (id, health, attack, defense, damage_radius, attack_speed, min_attack_scope, max_attack_scope, space, search_scope, hit_rate, magic, dodge, crit, hp_recover, health_up, scale_factor_battle) VALUES (1, 5000, 100, 50, 50, 100, 0, 600, 200, 800, 90, 0, 0, 5, 10, 200, 100);

CREATE TABLE building_level_info (
  id INTEGER NOT NULL DEFAULT 0,
  kind INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  update_avatar TEXT NOT NULL DEFAULT 'NULL',
  lvup_gold INTEGER NOT NULL DEFAULT 0,
  lvup_exp INTEGER NOT NULL DEFAULT 0,
  lvup_limitation INTEGER NOT NULL DEFAULT 0
);
INSERT INTO building_level_info (id, kind, level, update_avatar, lvup_gold, lvup_exp, lvup_limitation) VALUES (1, 1, 1, 'tower_1', 500, 100, 1);
INSERT INTO building_level_info (id, kind, level, update_avatar, lvup_gold, lvup_exp, lvup_limitation) VALUES (2, 1, 2, 'tower_1', 1000, 200, 2);
INSERT INTO building_level_info (id, kind, level, update_avatar, lvup_gold, lvup_exp, lvup_limitation) VALUES (3, 1, 3, 'tower_1', 1500, 300, 3);

CREATE TABLE building_list (
  id INTEGER NOT NULL DEFAULT 0,
  kind INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  exp INTEGER NOT NULL DEFAULT 0,
  attack INTEGER NOT NULL DEFAULT 0,
  health INTEGER NOT NULL DEFAULT 0,
  defense INTEGER NOT NULL DEFAULT 0,
  force INTEGER NOT NULL DEFAULT 0
);
INSERT INTO building_list (id, kind, level, exp, attack, health, defense, force) VALUES (1, 1, 1, 0, 100, 5000, 50, 100);

CREATE TABLE card_color_info (
  id INTEGER NOT NULL DEFAULT 0,
  color TEXT NOT NULL DEFAULT 'NULL',
  r1 INTEGER NOT NULL DEFAULT 0,
  g1 INTEGER NOT NULL DEFAULT 0,
  b1 INTEGER NOT NULL DEFAULT 0,
  r2 INTEGER NOT NULL DEFAULT 0,
  g2 INTEGER NOT NULL DEFAULT 0,
  b2 INTEGER NOT NULL DEFAULT 0,
  r3 INTEGER NOT NULL DEFAULT 0,
  g3 INTEGER NOT NULL DEFAULT 0,
  b3 INTEGER NOT NULL DEFAULT 0,
  r4 INTEGER NOT NULL DEFAULT 0,
  g4 INTEGER NOT NULL DEFAULT 0,
  b4 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO card_color_info (id, color) VALUES (1, 'white');
INSERT INTO card_color_info (id, color) VALUES (2, 'green');
INSERT INTO card_color_info (id, color) VALUES (3, 'blue');
INSERT INTO card_color_info (id, color) VALUES (4, 'purple');

CREATE TABLE card_color_quality (
  id INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  gameobject_name TEXT NOT NULL DEFAULT 'NULL',
  H INTEGER NOT NULL DEFAULT 0,
  S INTEGER NOT NULL DEFAULT 0,
  V INTEGER NOT NULL DEFAULT 0,
  A INTEGER NOT NULL DEFAULT 0
);
INSERT INTO card_color_quality (id, quality, gameobject_name, H, S, V, A) VALUES (1, 1, 'quality_1', 0, 0, 100, 100);
INSERT INTO card_color_quality (id, quality, gameobject_name, H, S, V, A) VALUES (2, 2, 'quality_2', 0, 0, 100, 100);
INSERT INTO card_color_quality (id, quality, gameobject_name, H, S, V, A) VALUES (3, 3, 'quality_3', 0, 0, 100, 100);
INSERT INTO card_color_quality (id, quality, gameobject_name, H, S, V, A) VALUES (4, 4, 'quality_4', 0, 0, 100, 100);

CREATE TABLE card_grade_info (
  id INTEGER NOT NULL DEFAULT 0,
  limit_1 INTEGER NOT NULL DEFAULT 0,
  limit_2 INTEGER NOT NULL DEFAULT 0,
  limit_3 INTEGER NOT NULL DEFAULT 0,
  limit_4 INTEGER NOT NULL DEFAULT 0,
  limit_5 INTEGER NOT NULL DEFAULT 0,
  army_limit1 INTEGER NOT NULL DEFAULT 0,
  army_limit2 INTEGER NOT NULL DEFAULT 0,
  army_limit3 INTEGER NOT NULL DEFAULT 0,
  army_limit4 INTEGER NOT NULL DEFAULT 0,
  army_limit5 INTEGER NOT NULL DEFAULT 0,
  grade_num1 INTEGER NOT NULL DEFAULT 0,
  grade_num2 INTEGER NOT NULL DEFAULT 0,
  grade_num3 INTEGER NOT NULL DEFAULT 0,
  grade_num4 INTEGER NOT NULL DEFAULT 0,
  grade_num5 INTEGER NOT NULL DEFAULT 0,
  base_up10 INTEGER NOT NULL DEFAULT 0,
  base_up11 INTEGER NOT NULL DEFAULT 0,
  base_up12 INTEGER NOT NULL DEFAULT 0,
  base_up13 INTEGER NOT NULL DEFAULT 0,
  base_up14 INTEGER NOT NULL DEFAULT 0,
  base_up15 INTEGER NOT NULL DEFAULT 0,
  base_up20 INTEGER NOT NULL DEFAULT 0,
  base_up21 INTEGER NOT NULL DEFAULT 0,
  base_up22 INTEGER NOT NULL DEFAULT 0,
  base_up23 INTEGER NOT NULL DEFAULT 0,
  base_up24 INTEGER NOT NULL DEFAULT 0,
  base_up25 INTEGER NOT NULL DEFAULT 0,
  base_up30 INTEGER NOT NULL DEFAULT 0,
  base_up31 INTEGER NOT NULL DEFAULT 0,
  base_up32 INTEGER NOT NULL DEFAULT 0,
  base_up33 INTEGER NOT NULL DEFAULT 0,
  base_up34 INTEGER NOT NULL DEFAULT 0,
  base_up35 INTEGER NOT NULL DEFAULT 0,
  base_up40 INTEGER NOT NULL DEFAULT 0,
  base_up41 INTEGER NOT NULL DEFAULT 0,
  base_up42 INTEGER NOT NULL DEFAULT 0,
  base_up43 INTEGER NOT NULL DEFAULT 0,
  base_up44 INTEGER NOT NULL DEFAULT 0,
  base_up45 INTEGER NOT NULL DEFAULT 0,
  base_up50 INTEGER NOT NULL DEFAULT 0,
  base_up51 INTEGER NOT NULL DEFAULT 0,
  base_up52 INTEGER NOT NULL DEFAULT 0,
  base_up53 INTEGER NOT NULL DEFAULT 0,
  base_up54 INTEGER NOT NULL DEFAULT 0,
  base_up55 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO card_grade_info (id, limit_1, army_limit1, grade_num1, base_up10) VALUES (1, 10, 10, 1, 1);
INSERT INTO card_grade_info (id, limit_1, army_limit1, grade_num1, base_up10) VALUES (2, 20, 10, 2, 1);
INSERT INTO card_grade_info (id, limit_1, army_limit1, grade_num1, base_up10) VALUES (3, 30, 10, 3, 1);

CREATE TABLE card_info (
  id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  number INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  description INTEGER NOT NULL DEFAULT 0,
  property_up1 INTEGER NOT NULL DEFAULT 0,
  property_up2 INTEGER NOT NULL DEFAULT 0,
  property_up3 INTEGER NOT NULL DEFAULT 0,
  property_up4 INTEGER NOT NULL DEFAULT 0,
  property_up5 INTEGER NOT NULL DEFAULT 0,
  split_num INTEGER NOT NULL DEFAULT 0,
  soul_value INTEGER NOT NULL DEFAULT 0,
  soul_gold INTEGER NOT NULL DEFAULT 0,
  rune_grade10 INTEGER NOT NULL DEFAULT 0,
  rune_grade11 INTEGER NOT NULL DEFAULT 0,
  rune_grade12 INTEGER NOT NULL DEFAULT 0,
  rune_grade13 INTEGER NOT NULL DEFAULT 0,
  rune_grade14 INTEGER NOT NULL DEFAULT 0,
  rune_grade15 INTEGER NOT NULL DEFAULT 0,
  rune_grade20 INTEGER NOT NULL DEFAULT 0,
  rune_grade21 INTEGER NOT NULL DEFAULT 0,
  rune_grade22 INTEGER NOT NULL DEFAULT 0,
  rune_grade23 INTEGER NOT NULL DEFAULT 0,
  rune_grade24 INTEGER NOT NULL DEFAULT 0,
  rune_grade25 INTEGER NOT NULL DEFAULT 0,
  rune_grade30 INTEGER NOT NULL DEFAULT 0,
  rune_grade31 INTEGER NOT NULL DEFAULT 0,
  rune_grade32 INTEGER NOT NULL DEFAULT 0,
  rune_grade33 INTEGER NOT NULL DEFAULT 0,
  rune_grade34 INTEGER NOT NULL DEFAULT 0,
  rune_grade35 INTEGER NOT NULL DEFAULT 0,
  rune_grade40 INTEGER NOT NULL DEFAULT 0,
  rune_grade41 INTEGER NOT NULL DEFAULT 0,
  rune_grade42 INTEGER NOT NULL DEFAULT 0,
  rune_grade43 INTEGER NOT NULL DEFAULT 0,
  rune_grade44 INTEGER NOT NULL DEFAULT 0,
  rune_grade45 INTEGER NOT NULL DEFAULT 0,
  rune_grade50 INTEGER NOT NULL DEFAULT 0,
  rune_grade51 INTEGER NOT NULL DEFAULT 0,
  rune_grade52 INTEGER NOT NULL DEFAULT 0,
  rune_grade53 INTEGER NOT NULL DEFAULT 0,
  rune_grade54 INTEGER NOT NULL DEFAULT 0,
  rune_grade55 INTEGER NOT NULL DEFAULT 0,
  gold_grade10 INTEGER NOT NULL DEFAULT 0,
  gold_grade11 INTEGER NOT NULL DEFAULT 0,
  gold_grade12 INTEGER NOT NULL DEFAULT 0,
  gold_grade13 INTEGER NOT NULL DEFAULT 0,
  gold_grade14 INTEGER NOT NULL DEFAULT 0,
  gold_grade15 INTEGER NOT NULL DEFAULT 0,
  gold_grade20 INTEGER NOT NULL DEFAULT 0,
  gold_grade21 INTEGER NOT NULL DEFAULT 0,
  gold_grade22 INTEGER NOT NULL DEFAULT 0,
  gold_grade23 INTEGER NOT NULL DEFAULT 0,
  gold_grade24 INTEGER NOT NULL DEFAULT 0,
  gold_grade25 INTEGER NOT NULL DEFAULT 0,
  gold_grade30 INTEGER NOT NULL DEFAULT 0,
  gold_grade31 INTEGER NOT NULL DEFAULT 0,
  gold_grade32 INTEGER NOT NULL DEFAULT 0,
  gold_grade33 INTEGER NOT NULL DEFAULT 0,
  gold_grade34 INTEGER NOT NULL DEFAULT 0,
  gold_grade35 INTEGER NOT NULL DEFAULT 0,
  gold_grade40 INTEGER NOT NULL DEFAULT 0,
  gold_grade41 INTEGER NOT NULL DEFAULT 0,
  gold_grade42 INTEGER NOT NULL DEFAULT 0,
  gold_grade43 INTEGER NOT NULL DEFAULT 0,
  gold_grade44 INTEGER NOT NULL DEFAULT 0,
  gold_grade45 INTEGER NOT NULL DEFAULT 0,
  gold_grade50 INTEGER NOT NULL DEFAULT 0,
  gold_grade51 INTEGER NOT NULL DEFAULT 0,
  gold_grade52 INTEGER NOT NULL DEFAULT 0,
  gold_grade53 INTEGER NOT NULL DEFAULT 0,
  gold_grade54 INTEGER NOT NULL DEFAULT 0,
  gold_grade55 INTEGER NOT NULL DEFAULT 0,
  soul_star1 INTEGER NOT NULL DEFAULT 0,
  soul_star2 INTEGER NOT NULL DEFAULT 0,
  soul_star3 INTEGER NOT NULL DEFAULT 0,
  soul_star4 INTEGER NOT NULL DEFAULT 0,
  soul_star5 INTEGER NOT NULL DEFAULT 0,
  gold_star1 INTEGER NOT NULL DEFAULT 0,
  gold_star2 INTEGER NOT NULL DEFAULT 0,
  gold_star3 INTEGER NOT NULL DEFAULT 0,
  gold_star4 INTEGER NOT NULL DEFAULT 0,
  gold_star5 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO card_info (id, suits, number, name, description, split_num, soul_value, soul_gold, soul_star1, gold_star1) VALUES (1, 1, 1, 1, 23, 1, 10, 100, 10, 1000);
INSERT INTO card_info (id, suits, number, name, description, split_num, soul_value, soul_gold, soul_star1, gold_star1) VALUES (2, 2, 2, 2, 23, 1, 10, 100, 10, 1000);
INSERT INTO card_info (id, suits, number, name, description, split_num, soul_value, soul_gold, soul_star1, gold_star1) VALUES (3, 3, 3, 3, 23, 1, 10, 100, 10, 1000);
UPDATE card_info SET rune_grade20 = 10, gold_grade20 = 1000, rune_grade30 = 20, gold_grade30 = 2000, soul_star2 = 10, gold_star2 = 2000, soul_star3 = 20, gold_star3 = 4000;

CREATE TABLE card_level_info (
  id INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  update_avatar TEXT NOT NULL DEFAULT 'NULL',
  health INTEGER NOT NULL DEFAULT 0,
  attack INTEGER NOT NULL DEFAULT 0,
  defense INTEGER NOT NULL DEFAULT 0,
  lvup_gold INTEGER NOT NULL DEFAULT 0
);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (101, 1, 1, 100, 10, 5, 100);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (102, 1, 2, 200, 20, 10, 200);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (103, 1, 3, 300, 30, 15, 300);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (201, 2, 1, 100, 10, 5, 100);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (202, 2, 2, 200, 20, 10, 200);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (203, 2, 3, 300, 30, 15, 300);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (301, 3, 1, 100, 10, 5, 100);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (302, 3, 2, 200, 20, 10, 200);
INSERT INTO card_level_info (id, card_id, level, health, attack, defense, lvup_gold) VALUES (303, 3, 3, 300, 30, 15, 300);

CREATE TABLE card_list (
  id INTEGER NOT NULL DEFAULT 0,
  used_by INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  grade_exp INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  ph_atk INTEGER NOT NULL DEFAULT 0,
  mg_atk INTEGER NOT NULL DEFAULT 0,
  ph_def INTEGER NOT NULL DEFAULT 0,
  mg_def INTEGER NOT NULL DEFAULT 0,
  hp INTEGER NOT NULL DEFAULT 0,
  am_ph_atk INTEGER NOT NULL DEFAULT 0,
  am_mg_atk INTEGER NOT NULL DEFAULT 0,
  am_ph_def INTEGER NOT NULL DEFAULT 0,
  am_mg_def INTEGER NOT NULL DEFAULT 0,
  am_hp INTEGER NOT NULL DEFAULT 0,
  force INTEGER NOT NULL DEFAULT 0,
  soul_num INTEGER NOT NULL DEFAULT 0,
  has_card INTEGER NOT NULL DEFAULT 0,
  gem_id1 INTEGER NOT NULL DEFAULT 0,
  gem_id2 INTEGER NOT NULL DEFAULT 0,
  gem_id3 INTEGER NOT NULL DEFAULT 0,
  gem_id4 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO card_list (id, used_by, card_id, level, quality, grade, star, hero_id, army_id, member_num, ph_atk, mg_atk, ph_def, mg_def, hp, force, has_card) VALUES (1, 1, 1, 1, 1, 1, 1, 1, 101, 10, 100, 50, 40, 30, 1000, 100, 1);
INSERT INTO card_list (id, used_by, card_id, level, quality, grade, star, hero_id, army_id, member_num, ph_atk, mg_atk, ph_def, mg_def, hp, force, has_card) VALUES (2, 1, 2, 1, 1, 1, 1, 2, 101, 10, 100, 50, 40, 30, 1000, 100, 1);

CREATE TABLE card_soul_list (
  id INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  has_card INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE checkin_info (
  id INTEGER NOT NULL DEFAULT 0,
  unit INTEGER NOT NULL DEFAULT 0,
  open TEXT NOT NULL DEFAULT 'NULL',
  close TEXT NOT NULL DEFAULT 'NULL',
  next INTEGER NOT NULL DEFAULT 0,
  des INTEGER NOT NULL DEFAULT 0,
  icon TEXT NOT NULL DEFAULT 'NULL',
  count INTEGER NOT NULL DEFAULT 0,
  item INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  get INTEGER NOT NULL DEFAULT 0,
  time TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (1, 1, '0', '0', 2, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (2, 1, '0', '0', 3, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (3, 1, '0', '0', 0, 0, 'item_1', 3, 9001, 300, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (6, 2, '0', '0', 7, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (7, 2, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (8, 3, '0', '0', 9, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (9, 3, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (10, 4, '0', '0', 11, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (11, 4, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (12, 5, '0', '0', 13, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (13, 5, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (14, 6, '0', '0', 15, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (15, 6, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (16, 7, '0', '0', 17, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (17, 7, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (18, 8, '0', '0', 19, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (19, 8, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (20, 9, '0', '0', 21, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (21, 9, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (22, 10, '0', '0', 23, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (23, 10, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (24, 11, '0', '0', 25, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (25, 11, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (26, 12, '0', '0', 27, 0, 'item_1', 1, 9001, 100, 0, '0');
INSERT INTO checkin_info (id, unit, open, close, next, des, icon, count, item, num, get, time) VALUES (27, 12, '0', '0', 0, 0, 'item_1', 2, 9001, 200, 0, '0');

CREATE TABLE config_info (
  id INTEGER NOT NULL DEFAULT 0,
  game_state TEXT NOT NULL DEFAULT 'NULL',
  Language TEXT NOT NULL DEFAULT 'NULL',
  ios_http_server_url TEXT NOT NULL DEFAULT 'NULL',
  android_http_server_url TEXT NOT NULL DEFAULT 'NULL',
  res_server_url TEXT NOT NULL DEFAULT 'NULL',
  news_url_cn TEXT NOT NULL DEFAULT 'NULL',
  help_faq_url TEXT NOT NULL DEFAULT 'NULL',
  appstrore_url TEXT NOT NULL DEFAULT 'NULL',
  appstore_rate_url TEXT NOT NULL DEFAULT 'NULL',
  android_google_play_url TEXT NOT NULL DEFAULT 'NULL',
  shaderModel TEXT NOT NULL DEFAULT 'NULL',
  systemMemorySize TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO config_info (id, game_state, Language, ios_http_server_url, android_http_server_url, res_server_url, news_url_cn, help_faq_url) VALUES (1, 'normal', 'cn', 'http://127.0.0.1:8080/', 'http://127.0.0.1:8080/', 'http://127.0.0.1:8080/res/', 'http://127.0.0.1:8080/news', 'http://127.0.0.1:8080/faq');

CREATE TABLE daily_reward_info (
  id INTEGER NOT NULL DEFAULT 0,
  sort_id INTEGER NOT NULL DEFAULT 0,
  task_name INTEGER NOT NULL DEFAULT 0,
  task_obj INTEGER NOT NULL DEFAULT 0,
  task_icon TEXT NOT NULL DEFAULT 'NULL',
  follow_task INTEGER NOT NULL DEFAULT 0,
  task_type INTEGER NOT NULL DEFAULT 0,
  open_level INTEGER NOT NULL DEFAULT 0,
  open_time TEXT NOT NULL DEFAULT 'NULL',
  close_time TEXT NOT NULL DEFAULT 'NULL',
  obj_type INTEGER NOT NULL DEFAULT 0,
  done_num INTEGER NOT NULL DEFAULT 0,
  obj_num INTEGER NOT NULL DEFAULT 0,
  goto_ui INTEGER NOT NULL DEFAULT 0,
  id1 INTEGER NOT NULL DEFAULT 0,
  num1 INTEGER NOT NULL DEFAULT 0,
  id2 INTEGER NOT NULL DEFAULT 0,
  num2 INTEGER NOT NULL DEFAULT 0,
  id3 INTEGER NOT NULL DEFAULT 0,
  num3 INTEGER NOT NULL DEFAULT 0,
  id4 INTEGER NOT NULL DEFAULT 0,
  num4 INTEGER NOT NULL DEFAULT 0,
  gets INTEGER NOT NULL DEFAULT 0
);
INSERT INTO daily_reward_info (id, sort_id, task_name, task_obj, task_icon, follow_task, task_type, open_level, open_time, close_time, obj_type, done_num, obj_num, id1, num1) VALUES (1, 1, 19, 19, 'quest_1', 0, 1, 1, '0', '0', 1, 1, 1, 9001, 100);

CREATE TABLE daily_reward_list (
  id INTEGER NOT NULL DEFAULT 0,
  task_name INTEGER NOT NULL DEFAULT 0,
  task_obj INTEGER NOT NULL DEFAULT 0,
  task_icon INTEGER NOT NULL DEFAULT 0,
  follow_task INTEGER NOT NULL DEFAULT 0,
  task_type INTEGER NOT NULL DEFAULT 0,
  open_level INTEGER NOT NULL DEFAULT 0,
  open_time TEXT NOT NULL DEFAULT 'NULL',
  close_time TEXT NOT NULL DEFAULT 'NULL',
  obj_type INTEGER NOT NULL DEFAULT 0,
  done_num INTEGER NOT NULL DEFAULT 0,
  obj_num INTEGER NOT NULL DEFAULT 0,
  goto_ui INTEGER NOT NULL DEFAULT 0,
  id1 INTEGER NOT NULL DEFAULT 0,
  type1 INTEGER NOT NULL DEFAULT 0,
  num1 INTEGER NOT NULL DEFAULT 0,
  id2 INTEGER NOT NULL DEFAULT 0,
  type2 INTEGER NOT NULL DEFAULT 0,
  num2 INTEGER NOT NULL DEFAULT 0,
  id3 INTEGER NOT NULL DEFAULT 0,
  type3 INTEGER NOT NULL DEFAULT 0,
  num3 INTEGER NOT NULL DEFAULT 0,
  id4 INTEGER NOT NULL DEFAULT 0,
  type4 INTEGER NOT NULL DEFAULT 0,
  num4 INTEGER NOT NULL DEFAULT 0,
  gets INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE effect_size (
  id INTEGER NOT NULL DEFAULT 0,
  role_name TEXT NOT NULL DEFAULT 'NULL',
  animation_clip_name TEXT NOT NULL DEFAULT 'NULL',
  effect_name TEXT NOT NULL DEFAULT 'NULL',
  home_size REAL NOT NULL DEFAULT 0,
  battle_size REAL NOT NULL DEFAULT 0
);

CREATE TABLE enemy_list (
  id INTEGER NOT NULL DEFAULT 0,
  player_id TEXT NOT NULL DEFAULT 'NULL',
  user_name TEXT NOT NULL DEFAULT 'NULL',
  self_status TEXT NOT NULL DEFAULT 'NULL',
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  show_card_id INTEGER NOT NULL DEFAULT 0,
  show_hero_id INTEGER NOT NULL DEFAULT 0,
  show_army_id INTEGER NOT NULL DEFAULT 0,
  show_force INTEGER NOT NULL DEFAULT 0,
  battle_result INTEGER NOT NULL DEFAULT 0,
  battle_time INTEGER NOT NULL DEFAULT 0,
  battle_lost_type INTEGER NOT NULL DEFAULT 0,
  battle_lost INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE equipment_bag_info (
  id INTEGER NOT NULL DEFAULT 0,
  pkg_limit INTEGER NOT NULL DEFAULT 0,
  diamond INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE equipment_info (
  id INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  description INTEGER NOT NULL DEFAULT 0,
  pos INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  skill_icon TEXT NOT NULL DEFAULT 'NULL',
  ph_atk INTEGER NOT NULL DEFAULT 0,
  mg_atk INTEGER NOT NULL DEFAULT 0,
  ph_def INTEGER NOT NULL DEFAULT 0,
  mg_def INTEGER NOT NULL DEFAULT 0,
  hp INTEGER NOT NULL DEFAULT 0,
  ph_atk_enhance REAL NOT NULL DEFAULT 0,
  mg_atk_enhance REAL NOT NULL DEFAULT 0,
  ph_def_enhance REAL NOT NULL DEFAULT 0,
  mg_def_enhance REAL NOT NULL DEFAULT 0,
  hp_enhance REAL NOT NULL DEFAULT 0,
  skill_enhance REAL NOT NULL DEFAULT 0,
  ph_atk_up INTEGER NOT NULL DEFAULT 0,
  mg_atk_up INTEGER NOT NULL DEFAULT 0,
  ph_def_up INTEGER NOT NULL DEFAULT 0,
  mg_def_up INTEGER NOT NULL DEFAULT 0,
  hp_up INTEGER NOT NULL DEFAULT 0,
  ph_atk_enhance_up REAL NOT NULL DEFAULT 0,
  mg_atk_enhance_up REAL NOT NULL DEFAULT 0,
  ph_def_enhance_up REAL NOT NULL DEFAULT 0,
  mg_def_enhance_up REAL NOT NULL DEFAULT 0,
  hp_enhance_up REAL NOT NULL DEFAULT 0,
  skill_enhance_up REAL NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  rank INTEGER NOT NULL DEFAULT 0,
  build_consume INTEGER NOT NULL DEFAULT 0,
  build_consume_up INTEGER NOT NULL DEFAULT 0,
  set_id INTEGER NOT NULL DEFAULT 0,
  sell_consume INTEGER NOT NULL DEFAULT 0,
  sell_consume_up INTEGER NOT NULL DEFAULT 0,
  synthetic INTEGER NOT NULL DEFAULT 0,
  whole INTEGER NOT NULL DEFAULT 0,
  debris1 INTEGER NOT NULL DEFAULT 0,
  debris2 INTEGER NOT NULL DEFAULT 0,
  debris3 INTEGER NOT NULL DEFAULT 0,
  debris4 INTEGER NOT NULL DEFAULT 0,
  debris5 INTEGER NOT NULL DEFAULT 0,
  debris6 INTEGER NOT NULL DEFAULT 0,
  indiana_n_p INTEGER NOT NULL DEFAULT 0,
  indiana_p_p INTEGER NOT NULL DEFAULT 0,
  Crit_2 INTEGER NOT NULL DEFAULT 0,
  Crit_3 INTEGER NOT NULL DEFAULT 0,
  Crit_4 INTEGER NOT NULL DEFAULT 0,
  Crit_5 INTEGER NOT NULL DEFAULT 0,
  Strong_max INTEGER NOT NULL DEFAULT 0,
  give_exp INTEGER NOT NULL DEFAULT 0
);
INSERT INTO equipment_info (id, name, description, pos, type, skill_icon, ph_atk, hp, quality, rank, build_consume, sell_consume, whole, Strong_max, give_exp) VALUES (2001, 15, 15, 1, 1, 'equip_1', 10, 50, 1, 1, 100, 50, 2001, 10, 10);
INSERT INTO equipment_info (id, name, description, pos, type, skill_icon, quality, synthetic, whole, debris1, debris2) VALUES (3001, 15, 15, 6, 6, 'trea_1', 2, 2, 3001, 30011, 30012);
INSERT INTO equipment_info (id, name, description, pos, type, skill_icon, quality, synthetic, whole) VALUES (30011, 15, 15, 6, 7, 'trea_1', 2, 2, 3001);
INSERT INTO equipment_info (id, name, description, pos, type, skill_icon, quality, synthetic, whole) VALUES (30012, 15, 15, 6, 7, 'trea_1', 2, 2, 3001);

CREATE TABLE equipment_list (
  id INTEGER NOT NULL DEFAULT 0,
  team_index INTEGER NOT NULL DEFAULT 0,
  ph_atk INTEGER NOT NULL DEFAULT 0,
  mg_atk INTEGER NOT NULL DEFAULT 0,
  ph_def INTEGER NOT NULL DEFAULT 0,
  mg_def INTEGER NOT NULL DEFAULT 0,
  hp INTEGER NOT NULL DEFAULT 0,
  ph_atk_enhance REAL NOT NULL DEFAULT 0,
  mg_atk_enhance REAL NOT NULL DEFAULT 0,
  ph_def_enhance REAL NOT NULL DEFAULT 0,
  mg_def_enhance REAL NOT NULL DEFAULT 0,
  hp_enhance REAL NOT NULL DEFAULT 0,
  skill_enhance REAL NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE equipment_lv_info (
  id INTEGER NOT NULL DEFAULT 0,
  equipment_id INTEGER NOT NULL DEFAULT 0,
  lv INTEGER NOT NULL DEFAULT 0,
  exp_cost INTEGER NOT NULL DEFAULT 0,
  exp_cost_add INTEGER NOT NULL DEFAULT 0
);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost, exp_cost_add) VALUES (1, 2001, 1, 100, 10);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost, exp_cost_add) VALUES (2, 2001, 2, 200, 10);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost, exp_cost_add) VALUES (3, 2001, 3, 300, 10);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost, exp_cost_add) VALUES (4, 3001, 1, 0, 10);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost, exp_cost_add) VALUES (5, 3001, 2, 10, 10);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost, exp_cost_add) VALUES (6, 3001, 3, 20, 20);
INSERT INTO equipment_lv_info (id, equipment_id, lv, exp_cost, exp_cost_add) VALUES (7, 3001, 4, 30, 30);

CREATE TABLE feature_unlock_info (
  id INTEGER NOT NULL DEFAULT 0,
  unlock_level INTEGER NOT NULL DEFAULT 0,
  unlock_type INTEGER NOT NULL DEFAULT 0,
  msg INTEGER NOT NULL DEFAULT 0,
  msg_levelup INTEGER NOT NULL DEFAULT 0,
  tutorial_msg INTEGER NOT NULL DEFAULT 0,
  guide_step INTEGER NOT NULL DEFAULT 0,
  pic TEXT NOT NULL DEFAULT 'NULL',
  need_go INTEGER NOT NULL DEFAULT 0,
  guide_unlock_level INTEGER NOT NULL DEFAULT 0
);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (1, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (2, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (3, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (4, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (5, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (6, 3, 1, 16, 16, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (7, 5, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (8, 3, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (9, 5, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (10, 8, 1, 16, 16, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (11, 2, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (12, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (13, 2, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (14, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (15, 3, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (16, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (17, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (18, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (19, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (20, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (21, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (22, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (23, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (24, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (25, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (26, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (27, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (30, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (31, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (32, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (33, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (34, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (35, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (36, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (41, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (42, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (43, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (44, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (45, 10, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (64, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);
INSERT INTO feature_unlock_info (id, unlock_level, unlock_type, msg, msg_levelup, tutorial_msg, guide_step, pic, need_go, guide_unlock_level) VALUES (65, 1, 1, 16, 0, 0, 0, 'NULL', 0, 0);

CREATE TABLE form_info (
  id INTEGER NOT NULL DEFAULT 0,
  form_id INTEGER NOT NULL DEFAULT 0,
  team_id INTEGER NOT NULL DEFAULT 0,
  role_type INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  member_number INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0
);

CREATE TABLE form_list (
  id INTEGER NOT NULL DEFAULT 0,
  form_id INTEGER NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  hero_pos_x REAL NOT NULL DEFAULT 0,
  hero_pos_y REAL NOT NULL DEFAULT 0,
  hero_pos_z REAL NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  idx INTEGER NOT NULL DEFAULT 0
);
INSERT INTO form_list (id, form_id, team_type, card_id, team_shape, pos_x, pos_y, pos_z, hero_pos_x, hero_pos_y, hero_pos_z, status, idx) VALUES (1, 1, 1, 1, 1, 0.0, 0.0, 4.0, 0.0, 0.0, 2.0, 1, 1);
INSERT INTO form_list (id, form_id, team_type, card_id, team_shape, pos_x, pos_y, pos_z, hero_pos_x, hero_pos_y, hero_pos_z, status, idx) VALUES (2, 1, 2, 2, 1, 3.0, 0.0, 4.0, 3.0, 0.0, 2.0, 1, 2);

CREATE TABLE friend_list (
  id INTEGER NOT NULL DEFAULT 0,
  player_id TEXT NOT NULL DEFAULT 'NULL',
  user_name TEXT NOT NULL DEFAULT 'NULL',
  self_status TEXT NOT NULL DEFAULT 'NULL',
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  show_card_id INTEGER NOT NULL DEFAULT 0,
  show_hero_id INTEGER NOT NULL DEFAULT 0,
  show_army_id INTEGER NOT NULL DEFAULT 0,
  show_force INTEGER NOT NULL DEFAULT 0,
  accept INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE gacha_info (
  id INTEGER NOT NULL DEFAULT 0,
  gacha_cnt INTEGER NOT NULL DEFAULT 0,
  gacha_credit INTEGER NOT NULL DEFAULT 0,
  gacha_special_time_start INTEGER NOT NULL DEFAULT 0,
  gacha_special_time_end INTEGER NOT NULL DEFAULT 0,
  gacha_price INTEGER NOT NULL DEFAULT 0
);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (1, 5, 1000, 0, 0, 10000);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (2, 5, 1000, 0, 0, 280);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (4, 5, 1000, 0, 0, 100);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (10, 5, 1000, 0, 0, 2000);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (11, 5, 1000, 0, 0, 10000);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (12, 5, 1000, 0, 0, 20000);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (13, 5, 1000, 0, 0, 30000);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (14, 5, 1000, 0, 0, 40000);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (15, 5, 1000, 0, 0, 50000);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (20, 5, 1000, 0, 0, 50);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (21, 5, 1000, 0, 0, 280);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (22, 5, 1000, 0, 0, 560);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (23, 5, 1000, 0, 0, 840);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (24, 5, 1000, 0, 0, 1120);
INSERT INTO gacha_info (id, gacha_cnt, gacha_credit, gacha_special_time_start, gacha_special_time_end, gacha_price) VALUES (25, 5, 1000, 0, 0, 1400);

CREATE TABLE gem_info (
  id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  value INTEGER NOT NULL DEFAULT 0,
  atk_enhance INTEGER NOT NULL DEFAULT 0,
  def_enhance INTEGER NOT NULL DEFAULT 0,
  hp_enhance INTEGER NOT NULL DEFAULT 0,
  skill_enhance INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE gem_list (
  id INTEGER NOT NULL DEFAULT 0,
  gem_id INTEGER NOT NULL DEFAULT 0,
  gem_num INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE giftbag_info (
  id INTEGER NOT NULL DEFAULT 0,
  gift_type INTEGER NOT NULL DEFAULT 0,
  sub_type INTEGER NOT NULL DEFAULT 0,
  open_time TEXT NOT NULL DEFAULT 'NULL',
  close_time TEXT NOT NULL DEFAULT 'NULL',
  id1 INTEGER NOT NULL DEFAULT 0,
  num1 INTEGER NOT NULL DEFAULT 0,
  id2 INTEGER NOT NULL DEFAULT 0,
  num2 INTEGER NOT NULL DEFAULT 0,
  id3 INTEGER NOT NULL DEFAULT 0,
  num3 INTEGER NOT NULL DEFAULT 0,
  id4 INTEGER NOT NULL DEFAULT 0,
  num4 INTEGER NOT NULL DEFAULT 0,
  gets INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE guard_tower_item_info (
  id INTEGER NOT NULL DEFAULT 0,
  trader_id INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  explain INTEGER NOT NULL DEFAULT 0,
  icon TEXT NOT NULL DEFAULT 'NULL',
  hp_restore_tower INTEGER NOT NULL DEFAULT 0,
  ph_atk_hero INTEGER NOT NULL DEFAULT 0,
  hp_restore_army INTEGER NOT NULL DEFAULT 0
);
INSERT INTO guard_tower_item_info (id, trader_id, name, explain, icon, hp_restore_tower, ph_atk_hero, hp_restore_army) VALUES (1, 1, 15, 15, 'NULL', 20, 0, 0);

CREATE TABLE guard_tower_list (
  id INTEGER NOT NULL DEFAULT 0,
  BattleNum INTEGER NOT NULL DEFAULT 0,
  GiveNumTime INTEGER NOT NULL DEFAULT 0,
  StageID INTEGER NOT NULL DEFAULT 0,
  RefGuardShopCost INTEGER NOT NULL DEFAULT 0,
  RefGuardShopGrow INTEGER NOT NULL DEFAULT 0,
  RefGuardShopTime INTEGER NOT NULL DEFAULT 0,
  GuardRankListNum INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE guide_info (
  id INTEGER NOT NULL DEFAULT 0,
  next_id INTEGER NOT NULL DEFAULT 0,
  guide_id INTEGER NOT NULL DEFAULT 0
);
INSERT INTO guide_info (id, next_id, guide_id) VALUES (1, 2, 1);
INSERT INTO guide_info (id, next_id, guide_id) VALUES (2, 3, 1);
INSERT INTO guide_info (id, next_id, guide_id) VALUES (3, 0, 1);

CREATE TABLE highest_rank_reward_info (
  id INTEGER NOT NULL DEFAULT 0,
  rank_upper INTEGER NOT NULL DEFAULT 0,
  rank_lower INTEGER NOT NULL DEFAULT 0,
  coefficient INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE id_info (
  id_start INTEGER NOT NULL DEFAULT 0,
  id_end INTEGER NOT NULL DEFAULT 0,
  item_type INTEGER NOT NULL DEFAULT 0,
  table_name TEXT NOT NULL DEFAULT 'NULL',
  filed_name TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO id_info (id_start, id_end, item_type, table_name, filed_name) VALUES (1, 999, 1, 'all_cards_info', 'id');
INSERT INTO id_info (id_start, id_end, item_type, table_name, filed_name) VALUES (1001, 1999, 7, 'item_info', 'id');
INSERT INTO id_info (id_start, id_end, item_type, table_name, filed_name) VALUES (2001, 2999, 5, 'equipment_info', 'id');
INSERT INTO id_info (id_start, id_end, item_type, table_name, filed_name) VALUES (50000, 59999, 7, 'item_info', 'id');

CREATE TABLE item_info (
  id INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  des INTEGER NOT NULL DEFAULT 0,
  icon TEXT NOT NULL DEFAULT 'NULL',
  type INTEGER NOT NULL DEFAULT 0,
  sub_type INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  use_level INTEGER NOT NULL DEFAULT 0,
  use_item INTEGER NOT NULL DEFAULT 0,
  use_num INTEGER NOT NULL DEFAULT 0,
  max INTEGER NOT NULL DEFAULT 0,
  stackable INTEGER NOT NULL DEFAULT 0,
  buy_type INTEGER NOT NULL DEFAULT 0,
  buy_num INTEGER NOT NULL DEFAULT 0,
  sell_type INTEGER NOT NULL DEFAULT 0,
  sell_num INTEGER NOT NULL DEFAULT 0,
  reward INTEGER NOT NULL DEFAULT 0,
  batch INTEGER NOT NULL DEFAULT 0,
  space INTEGER NOT NULL DEFAULT 0,
  item1 INTEGER NOT NULL DEFAULT 0,
  num1 INTEGER NOT NULL DEFAULT 0,
  item2 INTEGER NOT NULL DEFAULT 0,
  num2 INTEGER NOT NULL DEFAULT 0,
  item3 INTEGER NOT NULL DEFAULT 0,
  num3 INTEGER NOT NULL DEFAULT 0,
  item4 INTEGER NOT NULL DEFAULT 0,
  num4 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO item_info (id, name, des, icon, type, quality, use_level, max, stackable, sell_type, sell_num) VALUES (1001, 13, 13, 'item_1', 1, 1, 1, 999, 1, 1, 10);
INSERT INTO item_info (id, name, des, icon, type, quality, use_level, max, stackable, sell_type, sell_num) VALUES (1002, 14, 14, 'item_2', 2, 2, 1, 999, 1, 1, 20);
INSERT INTO item_info (id, name, des, icon, type, max, buy_type, buy_num) VALUES (50037, 17, 17, 'gold', 3, 1, 2, 10);
INSERT INTO item_info (id, name, des, icon, type, max, buy_type, buy_num) VALUES (50038, 18, 18, 'energy', 3, 1, 2, 10);

CREATE TABLE lang_info (
  id INTEGER NOT NULL DEFAULT 0,
  alias TEXT NOT NULL DEFAULT 'NULL',
  cn TEXT NOT NULL DEFAULT 'NULL',
  en TEXT NOT NULL DEFAULT 'NULL',
  jp TEXT NOT NULL DEFAULT 'NULL',
  tn TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (1, 'NULL', 'Card 1', 'Card 1', 'Card 1', 'Card 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (2, 'NULL', 'Card 2', 'Card 2', 'Card 2', 'Card 2');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3, 'NULL', 'Card 3', 'Card 3', 'Card 3', 'Card 3');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (4, 'NULL', 'Soldier 1', 'Soldier 1', 'Soldier 1', 'Soldier 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5, 'NULL', 'Tower 1', 'Tower 1', 'Tower 1', 'Tower 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (6, 'NULL', 'Skill 1', 'Skill 1', 'Skill 1', 'Skill 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (7, 'NULL', 'Skill 2', 'Skill 2', 'Skill 2', 'Skill 2');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (8, 'NULL', 'Skill 3', 'Skill 3', 'Skill 3', 'Skill 3');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (9, 'NULL', 'Map 1', 'Map 1', 'Map 1', 'Map 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (10, 'NULL', 'Stage 1', 'Stage 1', 'Stage 1', 'Stage 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (11, 'NULL', 'Stage 2', 'Stage 2', 'Stage 2', 'Stage 2');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (12, 'NULL', 'Stage 3', 'Stage 3', 'Stage 3', 'Stage 3');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (13, 'NULL', 'Item 1', 'Item 1', 'Item 1', 'Item 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (14, 'NULL', 'Item 2', 'Item 2', 'Item 2', 'Item 2');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (15, 'NULL', 'Equipment 1', 'Equipment 1', 'Equipment 1', 'Equipment 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (16, 'NULL', 'Feature unlocked', 'Feature unlocked', 'Feature unlocked', 'Feature unlocked');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (17, 'NULL', 'Gold', 'Gold', 'Gold', 'Gold');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (18, 'NULL', 'Energy', 'Energy', 'Energy', 'Energy');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (19, 'NULL', 'Quest 1', 'Quest 1', 'Quest 1', 'Quest 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (20, 'NULL', 'Shop item 1', 'Shop item 1', 'Shop item 1', 'Shop item 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21, 'NULL', 'Shop item 2', 'Shop item 2', 'Shop item 2', 'Shop item 2');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (22, 'NULL', 'Shop item 3', 'Shop item 3', 'Shop item 3', 'Shop item 3');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (23, 'NULL', 'Card description', 'Card description', 'Card description', 'Card description');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (24, 'NULL', 'Passive skill 1', 'Passive skill 1', 'Passive skill 1', 'Passive skill 1');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (25, 'NULL', '6', '6', '6', '6');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (26, 'NULL', ' CNY', ' CNY', ' CNY', ' CNY');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (9001, 'NULL', 'Text 9001', 'Text 9001', 'Text 9001', 'Text 9001');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (9002, 'NULL', 'Text 9002', 'Text 9002', 'Text 9002', 'Text 9002');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (9004, 'NULL', 'Text 9004', 'Text 9004', 'Text 9004', 'Text 9004');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (9005, 'NULL', 'Text 9005', 'Text 9005', 'Text 9005', 'Text 9005');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (9006, 'NULL', 'Text 9006', 'Text 9006', 'Text 9006', 'Text 9006');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (9007, 'NULL', 'Text 9007', 'Text 9007', 'Text 9007', 'Text 9007');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50008, 'NULL', 'Text 50008', 'Text 50008', 'Text 50008', 'Text 50008');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50027, 'NULL', 'Text 50027', 'Text 50027', 'Text 50027', 'Text 50027');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50029, 'NULL', 'Text 50029', 'Text 50029', 'Text 50029', 'Text 50029');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50035, 'NULL', 'Text 50035', 'Text 50035', 'Text 50035', 'Text 50035');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50040, 'NULL', 'Text 50040', 'Text 50040', 'Text 50040', 'Text 50040');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50045, 'NULL', 'Text 50045', 'Text 50045', 'Text 50045', 'Text 50045');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50046, 'NULL', 'Text 50046', 'Text 50046', 'Text 50046', 'Text 50046');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (60001, 'NULL', 'Text 60001', 'Text 60001', 'Text 60001', 'Text 60001');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (60002, 'NULL', 'Text 60002', 'Text 60002', 'Text 60002', 'Text 60002');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (60003, 'NULL', 'Text 60003', 'Text 60003', 'Text 60003', 'Text 60003');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (60106, 'NULL', 'Text 60106', 'Text 60106', 'Text 60106', 'Text 60106');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (60107, 'NULL', 'Text 60107', 'Text 60107', 'Text 60107', 'Text 60107');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70004, 'NULL', 'Text 70004', 'Text 70004', 'Text 70004', 'Text 70004');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70011, 'NULL', 'Text 70011', 'Text 70011', 'Text 70011', 'Text 70011');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70012, 'NULL', 'Text 70012', 'Text 70012', 'Text 70012', 'Text 70012');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70013, 'NULL', 'Text 70013', 'Text 70013', 'Text 70013', 'Text 70013');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70015, 'NULL', 'Text 70015', 'Text 70015', 'Text 70015', 'Text 70015');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70033, 'NULL', 'Text 70033', 'Text 70033', 'Text 70033', 'Text 70033');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70034, 'NULL', 'Text 70034', 'Text 70034', 'Text 70034', 'Text 70034');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70035, 'NULL', 'Text 70035', 'Text 70035', 'Text 70035', 'Text 70035');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70036, 'NULL', 'Text 70036', 'Text 70036', 'Text 70036', 'Text 70036');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70101, 'NULL', 'Text 70101', 'Text 70101', 'Text 70101', 'Text 70101');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70102, 'NULL', 'Text 70102', 'Text 70102', 'Text 70102', 'Text 70102');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70103, 'NULL', 'Text 70103', 'Text 70103', 'Text 70103', 'Text 70103');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70104, 'NULL', 'Text 70104', 'Text 70104', 'Text 70104', 'Text 70104');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70105, 'NULL', 'Text 70105', 'Text 70105', 'Text 70105', 'Text 70105');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70111, 'NULL', 'Text 70111', 'Text 70111', 'Text 70111', 'Text 70111');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70112, 'NULL', 'Text 70112', 'Text 70112', 'Text 70112', 'Text 70112');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70142, 'NULL', 'Text 70142', 'Text 70142', 'Text 70142', 'Text 70142');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70143, 'NULL', 'Text 70143', 'Text 70143', 'Text 70143', 'Text 70143');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70144, 'NULL', 'Text 70144', 'Text 70144', 'Text 70144', 'Text 70144');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70145, 'NULL', 'Text 70145', 'Text 70145', 'Text 70145', 'Text 70145');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70150, 'NULL', 'Text 70150', 'Text 70150', 'Text 70150', 'Text 70150');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70118, 'NULL', 'Text 70118', 'Text 70118', 'Text 70118', 'Text 70118');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70122, 'NULL', 'Text 70122', 'Text 70122', 'Text 70122', 'Text 70122');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70123, 'NULL', 'Text 70123', 'Text 70123', 'Text 70123', 'Text 70123');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70131, 'NULL', 'Text 70131', 'Text 70131', 'Text 70131', 'Text 70131');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70151, 'NULL', 'Text 70151', 'Text 70151', 'Text 70151', 'Text 70151');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70152, 'NULL', 'Text 70152', 'Text 70152', 'Text 70152', 'Text 70152');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70153, 'NULL', 'Text 70153', 'Text 70153', 'Text 70153', 'Text 70153');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70154, 'NULL', 'Text 70154', 'Text 70154', 'Text 70154', 'Text 70154');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70155, 'NULL', 'Text 70155', 'Text 70155', 'Text 70155', 'Text 70155');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70158, 'NULL', 'Text 70158', 'Text 70158', 'Text 70158', 'Text 70158');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70159, 'NULL', 'Text 70159', 'Text 70159', 'Text 70159', 'Text 70159');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70160, 'NULL', 'Text 70160', 'Text 70160', 'Text 70160', 'Text 70160');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70161, 'NULL', 'Text 70161', 'Text 70161', 'Text 70161', 'Text 70161');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70163, 'NULL', 'Text 70163', 'Text 70163', 'Text 70163', 'Text 70163');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70167, 'NULL', 'Text 70167', 'Text 70167', 'Text 70167', 'Text 70167');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70169, 'NULL', 'Text 70169', 'Text 70169', 'Text 70169', 'Text 70169');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100107, 'NULL', 'Text 100107', 'Text 100107', 'Text 100107', 'Text 100107');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100108, 'NULL', 'Text 100108', 'Text 100108', 'Text 100108', 'Text 100108');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70128, 'NULL', 'Text 70128', 'Text 70128', 'Text 70128', 'Text 70128');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70165, 'NULL', 'Text 70165', 'Text 70165', 'Text 70165', 'Text 70165');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70166, 'NULL', 'Text 70166', 'Text 70166', 'Text 70166', 'Text 70166');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70175, 'NULL', 'Text 70175', 'Text 70175', 'Text 70175', 'Text 70175');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70179, 'NULL', 'Text 70179', 'Text 70179', 'Text 70179', 'Text 70179');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70182, 'NULL', 'Text 70182', 'Text 70182', 'Text 70182', 'Text 70182');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70185, 'NULL', 'Text 70185', 'Text 70185', 'Text 70185', 'Text 70185');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70186, 'NULL', 'Text 70186', 'Text 70186', 'Text 70186', 'Text 70186');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70188, 'NULL', 'Text 70188', 'Text 70188', 'Text 70188', 'Text 70188');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70189, 'NULL', 'Text 70189', 'Text 70189', 'Text 70189', 'Text 70189');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70198, 'NULL', 'Text 70198', 'Text 70198', 'Text 70198', 'Text 70198');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70200, 'NULL', 'Text 70200', 'Text 70200', 'Text 70200', 'Text 70200');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70219, 'NULL', 'Text 70219', 'Text 70219', 'Text 70219', 'Text 70219');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70227, 'NULL', 'Text 70227 # #', 'Text 70227 # #', 'Text 70227 # #', 'Text 70227 # #');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70228, 'NULL', 'Text 70228 #', 'Text 70228 #', 'Text 70228 #', 'Text 70228 #');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70229, 'NULL', 'Text 70229 #', 'Text 70229 #', 'Text 70229 #', 'Text 70229 #');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70230, 'NULL', 'Text 70230 #', 'Text 70230 #', 'Text 70230 #', 'Text 70230 #');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70231, 'NULL', 'Text 70231', 'Text 70231', 'Text 70231', 'Text 70231');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70232, 'NULL', 'Text 70232', 'Text 70232', 'Text 70232', 'Text 70232');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70241, 'NULL', 'Text 70241', 'Text 70241', 'Text 70241', 'Text 70241');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70233, 'NULL', 'Text 70233', 'Text 70233', 'Text 70233', 'Text 70233');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70234, 'NULL', 'Text 70234', 'Text 70234', 'Text 70234', 'Text 70234');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70238, 'NULL', 'Text 70238', 'Text 70238', 'Text 70238', 'Text 70238');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70245, 'NULL', 'Text 70245', 'Text 70245', 'Text 70245', 'Text 70245');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70246, 'NULL', 'Text 70246', 'Text 70246', 'Text 70246', 'Text 70246');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70247, 'NULL', 'Text 70247', 'Text 70247', 'Text 70247', 'Text 70247');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70254, 'NULL', 'Text 70254', 'Text 70254', 'Text 70254', 'Text 70254');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (91099, 'NULL', 'Text 91099', 'Text 91099', 'Text 91099', 'Text 91099');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (91100, 'NULL', 'Text 91100', 'Text 91100', 'Text 91100', 'Text 91100');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100029, 'NULL', 'Text 100029', 'Text 100029', 'Text 100029', 'Text 100029');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100030, 'NULL', 'Text 100030', 'Text 100030', 'Text 100030', 'Text 100030');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100031, 'NULL', 'Text 100031', 'Text 100031', 'Text 100031', 'Text 100031');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100032, 'NULL', 'Text 100032', 'Text 100032', 'Text 100032', 'Text 100032');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100033, 'NULL', 'Text 100033', 'Text 100033', 'Text 100033', 'Text 100033');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100036, 'NULL', 'Text 100036', 'Text 100036', 'Text 100036', 'Text 100036');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100038, 'NULL', 'Text 100038', 'Text 100038', 'Text 100038', 'Text 100038');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100148, 'NULL', 'Text 100148', 'Text 100148', 'Text 100148', 'Text 100148');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100149, 'NULL', 'Text 100149', 'Text 100149', 'Text 100149', 'Text 100149');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100305, 'NULL', 'Text 100305', 'Text 100305', 'Text 100305', 'Text 100305');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100306, 'NULL', 'Text 100306', 'Text 100306', 'Text 100306', 'Text 100306');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100307, 'NULL', 'Text 100307', 'Text 100307', 'Text 100307', 'Text 100307');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100308, 'NULL', 'Text 100308', 'Text 100308', 'Text 100308', 'Text 100308');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100309, 'NULL', 'Text 100309', 'Text 100309', 'Text 100309', 'Text 100309');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100310, 'NULL', 'Text 100310', 'Text 100310', 'Text 100310', 'Text 100310');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100311, 'NULL', 'Text 100311', 'Text 100311', 'Text 100311', 'Text 100311');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100312, 'NULL', 'Text 100312', 'Text 100312', 'Text 100312', 'Text 100312');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100828, 'NULL', 'Text 100828', 'Text 100828', 'Text 100828', 'Text 100828');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100832, 'NULL', 'Text 100832', 'Text 100832', 'Text 100832', 'Text 100832');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101038, 'NULL', 'Text 101038', 'Text 101038', 'Text 101038', 'Text 101038');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101039, 'NULL', 'Text 101039', 'Text 101039', 'Text 101039', 'Text 101039');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101040, 'NULL', 'Text 101040', 'Text 101040', 'Text 101040', 'Text 101040');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101041, 'NULL', 'Text 101041', 'Text 101041', 'Text 101041', 'Text 101041');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101045, 'NULL', 'Text 101045', 'Text 101045', 'Text 101045', 'Text 101045');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101105, 'NULL', 'Text 101105', 'Text 101105', 'Text 101105', 'Text 101105');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101109, 'NULL', 'Text 101109', 'Text 101109', 'Text 101109', 'Text 101109');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101113, 'NULL', 'Text 101113', 'Text 101113', 'Text 101113', 'Text 101113');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101115, 'NULL', 'Text 101115', 'Text 101115', 'Text 101115', 'Text 101115');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101116, 'NULL', 'Text 101116', 'Text 101116', 'Text 101116', 'Text 101116');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101123, 'NULL', 'Text 101123', 'Text 101123', 'Text 101123', 'Text 101123');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101124, 'NULL', 'Text 101124', 'Text 101124', 'Text 101124', 'Text 101124');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101126, 'NULL', 'Text 101126', 'Text 101126', 'Text 101126', 'Text 101126');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101128, 'NULL', 'Text 101128', 'Text 101128', 'Text 101128', 'Text 101128');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101129, 'NULL', 'Text 101129', 'Text 101129', 'Text 101129', 'Text 101129');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101158, 'NULL', 'Text 101158', 'Text 101158', 'Text 101158', 'Text 101158');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101159, 'NULL', 'Text 101159', 'Text 101159', 'Text 101159', 'Text 101159');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101160, 'NULL', 'Text 101160', 'Text 101160', 'Text 101160', 'Text 101160');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101163, 'NULL', 'Text 101163', 'Text 101163', 'Text 101163', 'Text 101163');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101165, 'NULL', 'Text 101165', 'Text 101165', 'Text 101165', 'Text 101165');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101166, 'NULL', 'Text 101166', 'Text 101166', 'Text 101166', 'Text 101166');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101167, 'NULL', 'Text 101167', 'Text 101167', 'Text 101167', 'Text 101167');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101210, 'NULL', 'Text 101210', 'Text 101210', 'Text 101210', 'Text 101210');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101218, 'NULL', 'Text 101218', 'Text 101218', 'Text 101218', 'Text 101218');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101220, 'NULL', 'Text 101220', 'Text 101220', 'Text 101220', 'Text 101220');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101221, 'NULL', 'Text 101221', 'Text 101221', 'Text 101221', 'Text 101221');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101223, 'NULL', 'Text 101223', 'Text 101223', 'Text 101223', 'Text 101223');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101226, 'NULL', 'Text 101226', 'Text 101226', 'Text 101226', 'Text 101226');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101227, 'NULL', 'Text 101227', 'Text 101227', 'Text 101227', 'Text 101227');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101228, 'NULL', 'Text 101228', 'Text 101228', 'Text 101228', 'Text 101228');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101229, 'NULL', 'Text 101229', 'Text 101229', 'Text 101229', 'Text 101229');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101233, 'NULL', 'Text 101233', 'Text 101233', 'Text 101233', 'Text 101233');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101234, 'NULL', 'Text 101234', 'Text 101234', 'Text 101234', 'Text 101234');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (900, 'attack_tips', 'Attack tips', 'Attack tips', 'Attack tips', 'Attack tips');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (901, 'card_can_summon', 'Card can summon', 'Card can summon', 'Card can summon', 'Card can summon');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (902, 'card_has_card', 'Card has card', 'Card has card', 'Card has card', 'Card has card');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (903, 'defense_tips', 'Defense tips', 'Defense tips', 'Defense tips', 'Defense tips');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (904, 'feature_unlock_msg', 'Feature unlock msg', 'Feature unlock msg', 'Feature unlock msg', 'Feature unlock msg');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (905, 'gacha_timelimit', 'Gacha timelimit #', 'Gacha timelimit #', 'Gacha timelimit #', 'Gacha timelimit #');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (906, 'general_atk', 'General atk', 'General atk', 'General atk', 'General atk');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (907, 'general_def', 'General def', 'General def', 'General def', 'General def');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (908, 'general_life', 'General life', 'General life', 'General life', 'General life');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (909, 'general_matk', 'General matk', 'General matk', 'General matk', 'General matk');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (910, 'general_mdef', 'General mdef', 'General mdef', 'General mdef', 'General mdef');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (911, 'invade_tips', 'Invade tips', 'Invade tips', 'Invade tips', 'Invade tips');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (912, 'msg_legion_is_strongest', 'Msg legion is strongest', 'Msg legion is strongest', 'Msg legion is strongest', 'Msg legion is strongest');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (913, 'no_target', 'No target', 'No target', 'No target', 'No target');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (914, 'stageLock', 'Stagelock', 'Stagelock', 'Stagelock', 'Stagelock');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21008, 'NULL', 'Text 21008', 'Text 21008', 'Text 21008', 'Text 21008');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21009, 'NULL', 'Text 21009', 'Text 21009', 'Text 21009', 'Text 21009');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100835, 'NULL', 'Text 100835', 'Text 100835', 'Text 100835', 'Text 100835');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3000, 'NULL', 'Text 3000', 'Text 3000', 'Text 3000', 'Text 3000');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3001, 'NULL', 'Text 3001', 'Text 3001', 'Text 3001', 'Text 3001');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3003, 'NULL', 'Text 3003', 'Text 3003', 'Text 3003', 'Text 3003');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3004, 'NULL', 'Text 3004', 'Text 3004', 'Text 3004', 'Text 3004');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3005, 'NULL', 'Text 3005', 'Text 3005', 'Text 3005', 'Text 3005');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3006, 'NULL', 'Text 3006', 'Text 3006', 'Text 3006', 'Text 3006');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3030, 'NULL', 'Text 3030', 'Text 3030', 'Text 3030', 'Text 3030');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3031, 'NULL', 'Text 3031', 'Text 3031', 'Text 3031', 'Text 3031');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3032, 'NULL', 'Text 3032', 'Text 3032', 'Text 3032', 'Text 3032');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (3033, 'NULL', 'Text 3033', 'Text 3033', 'Text 3033', 'Text 3033');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5000, 'NULL', 'Text 5000', 'Text 5000', 'Text 5000', 'Text 5000');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5001, 'NULL', 'Text 5001', 'Text 5001', 'Text 5001', 'Text 5001');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5002, 'NULL', 'Text 5002', 'Text 5002', 'Text 5002', 'Text 5002');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5003, 'NULL', 'Text 5003', 'Text 5003', 'Text 5003', 'Text 5003');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5004, 'NULL', 'Text 5004', 'Text 5004', 'Text 5004', 'Text 5004');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5005, 'NULL', 'Text 5005', 'Text 5005', 'Text 5005', 'Text 5005');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5006, 'NULL', 'Text 5006', 'Text 5006', 'Text 5006', 'Text 5006');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5007, 'NULL', 'Text 5007', 'Text 5007', 'Text 5007', 'Text 5007');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5008, 'NULL', 'Text 5008', 'Text 5008', 'Text 5008', 'Text 5008');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5009, 'NULL', 'Text 5009', 'Text 5009', 'Text 5009', 'Text 5009');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (5010, 'NULL', 'Text 5010', 'Text 5010', 'Text 5010', 'Text 5010');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (7000, 'NULL', 'Text 7000', 'Text 7000', 'Text 7000', 'Text 7000');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (9003, 'NULL', 'Text 9003', 'Text 9003', 'Text 9003', 'Text 9003');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21003, 'NULL', 'Text 21003', 'Text 21003', 'Text 21003', 'Text 21003');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21005, 'NULL', 'Text 21005', 'Text 21005', 'Text 21005', 'Text 21005');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21010, 'NULL', 'Text 21010', 'Text 21010', 'Text 21010', 'Text 21010');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21011, 'NULL', 'Text 21011', 'Text 21011', 'Text 21011', 'Text 21011');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21012, 'NULL', 'Text 21012', 'Text 21012', 'Text 21012', 'Text 21012');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21013, 'NULL', 'Text 21013', 'Text 21013', 'Text 21013', 'Text 21013');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21014, 'NULL', 'Text 21014', 'Text 21014', 'Text 21014', 'Text 21014');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21017, 'NULL', 'Text 21017', 'Text 21017', 'Text 21017', 'Text 21017');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21018, 'NULL', 'Text 21018', 'Text 21018', 'Text 21018', 'Text 21018');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21019, 'NULL', 'Text 21019', 'Text 21019', 'Text 21019', 'Text 21019');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21020, 'NULL', 'Text 21020', 'Text 21020', 'Text 21020', 'Text 21020');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21021, 'NULL', 'Text 21021', 'Text 21021', 'Text 21021', 'Text 21021');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21022, 'NULL', 'Text 21022', 'Text 21022', 'Text 21022', 'Text 21022');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21023, 'NULL', 'Text 21023', 'Text 21023', 'Text 21023', 'Text 21023');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21024, 'NULL', 'Text 21024', 'Text 21024', 'Text 21024', 'Text 21024');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21025, 'NULL', 'Text 21025', 'Text 21025', 'Text 21025', 'Text 21025');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21026, 'NULL', 'Text 21026', 'Text 21026', 'Text 21026', 'Text 21026');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21027, 'NULL', 'Text 21027', 'Text 21027', 'Text 21027', 'Text 21027');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21028, 'NULL', 'Text 21028', 'Text 21028', 'Text 21028', 'Text 21028');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21029, 'NULL', 'Text 21029', 'Text 21029', 'Text 21029', 'Text 21029');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21030, 'NULL', 'Text 21030', 'Text 21030', 'Text 21030', 'Text 21030');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21031, 'NULL', 'Text 21031', 'Text 21031', 'Text 21031', 'Text 21031');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21032, 'NULL', 'Text 21032', 'Text 21032', 'Text 21032', 'Text 21032');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21033, 'NULL', 'Text 21033', 'Text 21033', 'Text 21033', 'Text 21033');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21034, 'NULL', 'Text 21034', 'Text 21034', 'Text 21034', 'Text 21034');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21036, 'NULL', 'Text 21036', 'Text 21036', 'Text 21036', 'Text 21036');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21037, 'NULL', 'Text 21037', 'Text 21037', 'Text 21037', 'Text 21037');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21038, 'NULL', 'Text 21038', 'Text 21038', 'Text 21038', 'Text 21038');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21039, 'NULL', 'Text 21039', 'Text 21039', 'Text 21039', 'Text 21039');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21040, 'NULL', 'Text 21040', 'Text 21040', 'Text 21040', 'Text 21040');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21041, 'NULL', 'Text 21041', 'Text 21041', 'Text 21041', 'Text 21041');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21042, 'NULL', 'Text 21042', 'Text 21042', 'Text 21042', 'Text 21042');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21043, 'NULL', 'Text 21043', 'Text 21043', 'Text 21043', 'Text 21043');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21044, 'NULL', 'Text 21044', 'Text 21044', 'Text 21044', 'Text 21044');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21045, 'NULL', 'Text 21045', 'Text 21045', 'Text 21045', 'Text 21045');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21046, 'NULL', 'Text 21046', 'Text 21046', 'Text 21046', 'Text 21046');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21047, 'NULL', 'Text 21047', 'Text 21047', 'Text 21047', 'Text 21047');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21048, 'NULL', 'Text 21048', 'Text 21048', 'Text 21048', 'Text 21048');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21049, 'NULL', 'Text 21049', 'Text 21049', 'Text 21049', 'Text 21049');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21050, 'NULL', 'Text 21050', 'Text 21050', 'Text 21050', 'Text 21050');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21053, 'NULL', 'Text 21053', 'Text 21053', 'Text 21053', 'Text 21053');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21055, 'NULL', 'Text 21055', 'Text 21055', 'Text 21055', 'Text 21055');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21056, 'NULL', 'Text 21056', 'Text 21056', 'Text 21056', 'Text 21056');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21057, 'NULL', 'Text 21057', 'Text 21057', 'Text 21057', 'Text 21057');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21059, 'NULL', 'Text 21059', 'Text 21059', 'Text 21059', 'Text 21059');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21060, 'NULL', 'Text 21060', 'Text 21060', 'Text 21060', 'Text 21060');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21061, 'NULL', 'Text 21061', 'Text 21061', 'Text 21061', 'Text 21061');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21062, 'NULL', 'Text 21062', 'Text 21062', 'Text 21062', 'Text 21062');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21063, 'NULL', 'Text 21063', 'Text 21063', 'Text 21063', 'Text 21063');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21064, 'NULL', 'Text 21064', 'Text 21064', 'Text 21064', 'Text 21064');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21065, 'NULL', 'Text 21065', 'Text 21065', 'Text 21065', 'Text 21065');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21066, 'NULL', 'Text 21066', 'Text 21066', 'Text 21066', 'Text 21066');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21067, 'NULL', 'Text 21067', 'Text 21067', 'Text 21067', 'Text 21067');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21068, 'NULL', 'Text 21068', 'Text 21068', 'Text 21068', 'Text 21068');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21069, 'NULL', 'Text 21069', 'Text 21069', 'Text 21069', 'Text 21069');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21070, 'NULL', 'Text 21070', 'Text 21070', 'Text 21070', 'Text 21070');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21071, 'NULL', 'Text 21071', 'Text 21071', 'Text 21071', 'Text 21071');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21072, 'NULL', 'Text 21072', 'Text 21072', 'Text 21072', 'Text 21072');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21074, 'NULL', 'Text 21074', 'Text 21074', 'Text 21074', 'Text 21074');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21075, 'NULL', 'Text 21075', 'Text 21075', 'Text 21075', 'Text 21075');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21076, 'NULL', 'Text 21076', 'Text 21076', 'Text 21076', 'Text 21076');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21077, 'NULL', 'Text 21077', 'Text 21077', 'Text 21077', 'Text 21077');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21078, 'NULL', 'Text 21078', 'Text 21078', 'Text 21078', 'Text 21078');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21079, 'NULL', 'Text 21079', 'Text 21079', 'Text 21079', 'Text 21079');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21080, 'NULL', 'Text 21080', 'Text 21080', 'Text 21080', 'Text 21080');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21081, 'NULL', 'Text 21081', 'Text 21081', 'Text 21081', 'Text 21081');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21082, 'NULL', 'Text 21082', 'Text 21082', 'Text 21082', 'Text 21082');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21083, 'NULL', 'Text 21083', 'Text 21083', 'Text 21083', 'Text 21083');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21084, 'NULL', 'Text 21084', 'Text 21084', 'Text 21084', 'Text 21084');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21090, 'NULL', 'Text 21090', 'Text 21090', 'Text 21090', 'Text 21090');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21091, 'NULL', 'Text 21091', 'Text 21091', 'Text 21091', 'Text 21091');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21092, 'NULL', 'Text 21092', 'Text 21092', 'Text 21092', 'Text 21092');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (21093, 'NULL', 'Text 21093', 'Text 21093', 'Text 21093', 'Text 21093');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50009, 'NULL', 'Text 50009', 'Text 50009', 'Text 50009', 'Text 50009');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50010, 'NULL', 'Text 50010', 'Text 50010', 'Text 50010', 'Text 50010');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50034, 'NULL', 'Text 50034', 'Text 50034', 'Text 50034', 'Text 50034');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50036, 'NULL', 'Text 50036', 'Text 50036', 'Text 50036', 'Text 50036');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50037, 'NULL', 'Text 50037', 'Text 50037', 'Text 50037', 'Text 50037');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50038, 'NULL', 'Text 50038', 'Text 50038', 'Text 50038', 'Text 50038');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50047, 'NULL', 'Text 50047', 'Text 50047', 'Text 50047', 'Text 50047');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50048, 'NULL', 'Text 50048', 'Text 50048', 'Text 50048', 'Text 50048');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50049, 'NULL', 'Text 50049', 'Text 50049', 'Text 50049', 'Text 50049');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50050, 'NULL', 'Text 50050', 'Text 50050', 'Text 50050', 'Text 50050');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50051, 'NULL', 'Text 50051', 'Text 50051', 'Text 50051', 'Text 50051');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (50052, 'NULL', 'Text 50052', 'Text 50052', 'Text 50052', 'Text 50052');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70006, 'NULL', 'Text 70006', 'Text 70006', 'Text 70006', 'Text 70006');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70020, 'NULL', 'Text 70020', 'Text 70020', 'Text 70020', 'Text 70020');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70021, 'NULL', 'Text 70021', 'Text 70021', 'Text 70021', 'Text 70021');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70022, 'NULL', 'Text 70022', 'Text 70022', 'Text 70022', 'Text 70022');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70031, 'NULL', 'Text 70031', 'Text 70031', 'Text 70031', 'Text 70031');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70032, 'NULL', 'Text 70032', 'Text 70032', 'Text 70032', 'Text 70032');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70106, 'NULL', 'Text 70106', 'Text 70106', 'Text 70106', 'Text 70106');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70107, 'NULL', 'Text 70107', 'Text 70107', 'Text 70107', 'Text 70107');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70110, 'NULL', 'Text 70110', 'Text 70110', 'Text 70110', 'Text 70110');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70114, 'NULL', 'Text 70114', 'Text 70114', 'Text 70114', 'Text 70114');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70117, 'NULL', 'Text 70117', 'Text 70117', 'Text 70117', 'Text 70117');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70124, 'NULL', 'Text 70124', 'Text 70124', 'Text 70124', 'Text 70124');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70129, 'NULL', 'Text 70129', 'Text 70129', 'Text 70129', 'Text 70129');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70134, 'NULL', 'Text 70134', 'Text 70134', 'Text 70134', 'Text 70134');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70135, 'NULL', 'Text 70135', 'Text 70135', 'Text 70135', 'Text 70135');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70136, 'NULL', 'Text 70136', 'Text 70136', 'Text 70136', 'Text 70136');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70137, 'NULL', 'Text 70137', 'Text 70137', 'Text 70137', 'Text 70137');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70139, 'NULL', 'Text 70139', 'Text 70139', 'Text 70139', 'Text 70139');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70140, 'NULL', 'Text 70140', 'Text 70140', 'Text 70140', 'Text 70140');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70147, 'NULL', 'Text 70147', 'Text 70147', 'Text 70147', 'Text 70147');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70148, 'NULL', 'Text 70148', 'Text 70148', 'Text 70148', 'Text 70148');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70149, 'NULL', 'Text 70149', 'Text 70149', 'Text 70149', 'Text 70149');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70157, 'NULL', 'Text 70157', 'Text 70157', 'Text 70157', 'Text 70157');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70162, 'NULL', 'Text 70162', 'Text 70162', 'Text 70162', 'Text 70162');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70164, 'NULL', 'Text 70164', 'Text 70164', 'Text 70164', 'Text 70164');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70168, 'NULL', 'Text 70168', 'Text 70168', 'Text 70168', 'Text 70168');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70171, 'NULL', 'Text 70171', 'Text 70171', 'Text 70171', 'Text 70171');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70176, 'NULL', 'Text 70176', 'Text 70176', 'Text 70176', 'Text 70176');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70177, 'NULL', 'Text 70177', 'Text 70177', 'Text 70177', 'Text 70177');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70178, 'NULL', 'Text 70178', 'Text 70178', 'Text 70178', 'Text 70178');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70180, 'NULL', 'Text 70180', 'Text 70180', 'Text 70180', 'Text 70180');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70181, 'NULL', 'Text 70181', 'Text 70181', 'Text 70181', 'Text 70181');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70183, 'NULL', 'Text 70183', 'Text 70183', 'Text 70183', 'Text 70183');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70184, 'NULL', 'Text 70184', 'Text 70184', 'Text 70184', 'Text 70184');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70187, 'NULL', 'Text 70187', 'Text 70187', 'Text 70187', 'Text 70187');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70199, 'NULL', 'Text 70199', 'Text 70199', 'Text 70199', 'Text 70199');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70204, 'NULL', 'Text 70204', 'Text 70204', 'Text 70204', 'Text 70204');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70206, 'NULL', 'Text 70206', 'Text 70206', 'Text 70206', 'Text 70206');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70207, 'NULL', 'Text 70207', 'Text 70207', 'Text 70207', 'Text 70207');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70209, 'NULL', 'Text 70209', 'Text 70209', 'Text 70209', 'Text 70209');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70210, 'NULL', 'Text 70210', 'Text 70210', 'Text 70210', 'Text 70210');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70212, 'NULL', 'Text 70212', 'Text 70212', 'Text 70212', 'Text 70212');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70213, 'NULL', 'Text 70213', 'Text 70213', 'Text 70213', 'Text 70213');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70214, 'NULL', 'Text 70214', 'Text 70214', 'Text 70214', 'Text 70214');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70215, 'NULL', 'Text 70215', 'Text 70215', 'Text 70215', 'Text 70215');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70217, 'NULL', 'Text 70217', 'Text 70217', 'Text 70217', 'Text 70217');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70218, 'NULL', 'Text 70218', 'Text 70218', 'Text 70218', 'Text 70218');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70221, 'NULL', 'Text 70221', 'Text 70221', 'Text 70221', 'Text 70221');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70222, 'NULL', 'Text 70222', 'Text 70222', 'Text 70222', 'Text 70222');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70225, 'NULL', 'Text 70225', 'Text 70225', 'Text 70225', 'Text 70225');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70237, 'NULL', 'Text 70237', 'Text 70237', 'Text 70237', 'Text 70237');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70255, 'NULL', 'Text 70255', 'Text 70255', 'Text 70255', 'Text 70255');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70300, 'NULL', 'Text 70300 #', 'Text 70300 #', 'Text 70300 #', 'Text 70300 #');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70505, 'NULL', 'Text 70505', 'Text 70505', 'Text 70505', 'Text 70505');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70506, 'NULL', 'Text 70506', 'Text 70506', 'Text 70506', 'Text 70506');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70507, 'NULL', 'Text 70507', 'Text 70507', 'Text 70507', 'Text 70507');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70508, 'NULL', 'Text 70508', 'Text 70508', 'Text 70508', 'Text 70508');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70509, 'NULL', 'Text 70509', 'Text 70509', 'Text 70509', 'Text 70509');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (70510, 'NULL', 'Text 70510', 'Text 70510', 'Text 70510', 'Text 70510');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71001, 'NULL', 'Text 71001', 'Text 71001', 'Text 71001', 'Text 71001');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71002, 'NULL', 'Text 71002', 'Text 71002', 'Text 71002', 'Text 71002');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71003, 'NULL', 'Text 71003', 'Text 71003', 'Text 71003', 'Text 71003');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71004, 'NULL', 'Text 71004', 'Text 71004', 'Text 71004', 'Text 71004');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71005, 'NULL', 'Text 71005', 'Text 71005', 'Text 71005', 'Text 71005');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71006, 'NULL', 'Text 71006', 'Text 71006', 'Text 71006', 'Text 71006');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71007, 'NULL', 'Text 71007', 'Text 71007', 'Text 71007', 'Text 71007');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71008, 'NULL', 'Text 71008', 'Text 71008', 'Text 71008', 'Text 71008');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71009, 'NULL', 'Text 71009', 'Text 71009', 'Text 71009', 'Text 71009');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71010, 'NULL', 'Text 71010', 'Text 71010', 'Text 71010', 'Text 71010');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71011, 'NULL', 'Text 71011', 'Text 71011', 'Text 71011', 'Text 71011');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71012, 'NULL', 'Text 71012', 'Text 71012', 'Text 71012', 'Text 71012');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71013, 'NULL', 'Text 71013', 'Text 71013', 'Text 71013', 'Text 71013');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71101, 'NULL', 'Text 71101', 'Text 71101', 'Text 71101', 'Text 71101');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71102, 'NULL', 'Text 71102', 'Text 71102', 'Text 71102', 'Text 71102');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71103, 'NULL', 'Text 71103', 'Text 71103', 'Text 71103', 'Text 71103');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71104, 'NULL', 'Text 71104', 'Text 71104', 'Text 71104', 'Text 71104');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71105, 'NULL', 'Text 71105', 'Text 71105', 'Text 71105', 'Text 71105');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71106, 'NULL', 'Text 71106', 'Text 71106', 'Text 71106', 'Text 71106');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71107, 'NULL', 'Text 71107', 'Text 71107', 'Text 71107', 'Text 71107');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71108, 'NULL', 'Text 71108', 'Text 71108', 'Text 71108', 'Text 71108');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71109, 'NULL', 'Text 71109', 'Text 71109', 'Text 71109', 'Text 71109');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71110, 'NULL', 'Text 71110', 'Text 71110', 'Text 71110', 'Text 71110');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71111, 'NULL', 'Text 71111', 'Text 71111', 'Text 71111', 'Text 71111');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (71112, 'NULL', 'Text 71112', 'Text 71112', 'Text 71112', 'Text 71112');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100011, 'NULL', 'Text 100011', 'Text 100011', 'Text 100011', 'Text 100011');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100037, 'NULL', 'Text 100037', 'Text 100037', 'Text 100037', 'Text 100037');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100106, 'NULL', 'Text 100106', 'Text 100106', 'Text 100106', 'Text 100106');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100826, 'NULL', 'Text 100826', 'Text 100826', 'Text 100826', 'Text 100826');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100827, 'NULL', 'Text 100827', 'Text 100827', 'Text 100827', 'Text 100827');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (100831, 'NULL', 'Text 100831', 'Text 100831', 'Text 100831', 'Text 100831');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101012, 'NULL', 'Text 101012', 'Text 101012', 'Text 101012', 'Text 101012');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101112, 'NULL', 'Text 101112 # # #', 'Text 101112 # # #', 'Text 101112 # # #', 'Text 101112 # # #');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101114, 'NULL', 'Text 101114 # # #', 'Text 101114 # # #', 'Text 101114 # # #', 'Text 101114 # # #');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101121, 'NULL', 'Text 101121', 'Text 101121', 'Text 101121', 'Text 101121');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101122, 'NULL', 'Text 101122', 'Text 101122', 'Text 101122', 'Text 101122');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101137, 'NULL', 'Text 101137', 'Text 101137', 'Text 101137', 'Text 101137');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101162, 'NULL', 'Text 101162', 'Text 101162', 'Text 101162', 'Text 101162');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101164, 'NULL', 'Text 101164', 'Text 101164', 'Text 101164', 'Text 101164');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101169, 'NULL', 'Text 101169', 'Text 101169', 'Text 101169', 'Text 101169');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101213, 'NULL', 'Text 101213', 'Text 101213', 'Text 101213', 'Text 101213');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101214, 'NULL', 'Text 101214', 'Text 101214', 'Text 101214', 'Text 101214');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (101215, 'NULL', 'Text 101215', 'Text 101215', 'Text 101215', 'Text 101215');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110001, 'NULL', 'Text 110001', 'Text 110001', 'Text 110001', 'Text 110001');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110002, 'NULL', 'Text 110002', 'Text 110002', 'Text 110002', 'Text 110002');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110003, 'NULL', 'Text 110003', 'Text 110003', 'Text 110003', 'Text 110003');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110004, 'NULL', 'Text 110004', 'Text 110004', 'Text 110004', 'Text 110004');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110005, 'NULL', 'Text 110005', 'Text 110005', 'Text 110005', 'Text 110005');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110006, 'NULL', 'Text 110006', 'Text 110006', 'Text 110006', 'Text 110006');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110007, 'NULL', 'Text 110007', 'Text 110007', 'Text 110007', 'Text 110007');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110008, 'NULL', 'Text 110008', 'Text 110008', 'Text 110008', 'Text 110008');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110009, 'NULL', 'Text 110009', 'Text 110009', 'Text 110009', 'Text 110009');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110010, 'NULL', 'Text 110010', 'Text 110010', 'Text 110010', 'Text 110010');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110011, 'NULL', 'Text 110011', 'Text 110011', 'Text 110011', 'Text 110011');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110012, 'NULL', 'Text 110012', 'Text 110012', 'Text 110012', 'Text 110012');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110013, 'NULL', 'Text 110013', 'Text 110013', 'Text 110013', 'Text 110013');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110014, 'NULL', 'Text 110014', 'Text 110014', 'Text 110014', 'Text 110014');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110015, 'NULL', 'Text 110015', 'Text 110015', 'Text 110015', 'Text 110015');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110016, 'NULL', 'Text 110016', 'Text 110016', 'Text 110016', 'Text 110016');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110017, 'NULL', 'Text 110017', 'Text 110017', 'Text 110017', 'Text 110017');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110018, 'NULL', 'Text 110018', 'Text 110018', 'Text 110018', 'Text 110018');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110019, 'NULL', 'Text 110019', 'Text 110019', 'Text 110019', 'Text 110019');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110020, 'NULL', 'Text 110020', 'Text 110020', 'Text 110020', 'Text 110020');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110021, 'NULL', 'Text 110021', 'Text 110021', 'Text 110021', 'Text 110021');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110022, 'NULL', 'Text 110022', 'Text 110022', 'Text 110022', 'Text 110022');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110023, 'NULL', 'Text 110023', 'Text 110023', 'Text 110023', 'Text 110023');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110024, 'NULL', 'Text 110024', 'Text 110024', 'Text 110024', 'Text 110024');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110025, 'NULL', 'Text 110025', 'Text 110025', 'Text 110025', 'Text 110025');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110026, 'NULL', 'Text 110026', 'Text 110026', 'Text 110026', 'Text 110026');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110027, 'NULL', 'Text 110027', 'Text 110027', 'Text 110027', 'Text 110027');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110028, 'NULL', 'Text 110028', 'Text 110028', 'Text 110028', 'Text 110028');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110029, 'NULL', 'Text 110029', 'Text 110029', 'Text 110029', 'Text 110029');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110030, 'NULL', 'Text 110030', 'Text 110030', 'Text 110030', 'Text 110030');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110031, 'NULL', 'Text 110031', 'Text 110031', 'Text 110031', 'Text 110031');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110032, 'NULL', 'Text 110032', 'Text 110032', 'Text 110032', 'Text 110032');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110033, 'NULL', 'Text 110033', 'Text 110033', 'Text 110033', 'Text 110033');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110034, 'NULL', 'Text 110034', 'Text 110034', 'Text 110034', 'Text 110034');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110035, 'NULL', 'Text 110035', 'Text 110035', 'Text 110035', 'Text 110035');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110036, 'NULL', 'Text 110036', 'Text 110036', 'Text 110036', 'Text 110036');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110037, 'NULL', 'Text 110037', 'Text 110037', 'Text 110037', 'Text 110037');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110038, 'NULL', 'Text 110038', 'Text 110038', 'Text 110038', 'Text 110038');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110039, 'NULL', 'Text 110039', 'Text 110039', 'Text 110039', 'Text 110039');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110040, 'NULL', 'Text 110040', 'Text 110040', 'Text 110040', 'Text 110040');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110238, 'NULL', 'Text 110238', 'Text 110238', 'Text 110238', 'Text 110238');
INSERT INTO lang_info (id, alias, cn, en, jp, tn) VALUES (110239, 'NULL', 'Text 110239', 'Text 110239', 'Text 110239', 'Text 110239');

CREATE TABLE mail_info (
  id INTEGER NOT NULL DEFAULT 0,
  title INTEGER NOT NULL DEFAULT 0,
  "from" INTEGER NOT NULL DEFAULT 0,
  contents INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  item_id1 INTEGER NOT NULL DEFAULT 0,
  item_type1 INTEGER NOT NULL DEFAULT 0,
  item_num1 INTEGER NOT NULL DEFAULT 0,
  item_id2 INTEGER NOT NULL DEFAULT 0,
  item_type2 INTEGER NOT NULL DEFAULT 0,
  item_num2 INTEGER NOT NULL DEFAULT 0,
  item_id3 INTEGER NOT NULL DEFAULT 0,
  item_type3 INTEGER NOT NULL DEFAULT 0,
  item_num3 INTEGER NOT NULL DEFAULT 0,
  item_id4 INTEGER NOT NULL DEFAULT 0,
  item_type4 INTEGER NOT NULL DEFAULT 0,
  item_num4 INTEGER NOT NULL DEFAULT 0,
  item_id5 INTEGER NOT NULL DEFAULT 0,
  item_type5 INTEGER NOT NULL DEFAULT 0,
  item_num5 INTEGER NOT NULL DEFAULT 0,
  item_id6 INTEGER NOT NULL DEFAULT 0,
  item_type6 INTEGER NOT NULL DEFAULT 0,
  item_num6 INTEGER NOT NULL DEFAULT 0,
  item_id7 INTEGER NOT NULL DEFAULT 0,
  item_type7 INTEGER NOT NULL DEFAULT 0,
  item_num7 INTEGER NOT NULL DEFAULT 0,
  item_id8 INTEGER NOT NULL DEFAULT 0,
  item_type8 INTEGER NOT NULL DEFAULT 0,
  item_num8 INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE mail_list (
  id INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  title TEXT NOT NULL DEFAULT 'NULL',
  sender TEXT NOT NULL DEFAULT 'NULL',
  contents TEXT NOT NULL DEFAULT 'NULL',
  isread INTEGER NOT NULL DEFAULT 0,
  time INTEGER NOT NULL DEFAULT 0,
  id1 INTEGER NOT NULL DEFAULT 0,
  type1 INTEGER NOT NULL DEFAULT 0,
  num1 INTEGER NOT NULL DEFAULT 0,
  id2 INTEGER NOT NULL DEFAULT 0,
  type2 INTEGER NOT NULL DEFAULT 0,
  num2 INTEGER NOT NULL DEFAULT 0,
  id3 INTEGER NOT NULL DEFAULT 0,
  type3 INTEGER NOT NULL DEFAULT 0,
  num3 INTEGER NOT NULL DEFAULT 0,
  id4 INTEGER NOT NULL DEFAULT 0,
  type4 INTEGER NOT NULL DEFAULT 0,
  num4 INTEGER NOT NULL DEFAULT 0,
  gets INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE map_info (
  id INTEGER NOT NULL DEFAULT 0,
  map_id INTEGER NOT NULL DEFAULT 0,
  difficulty INTEGER NOT NULL DEFAULT 0,
  map_name INTEGER NOT NULL DEFAULT 0,
  level_limit INTEGER NOT NULL DEFAULT 0
);
INSERT INTO map_info (id, map_id, difficulty, map_name, level_limit) VALUES (1, 1, 1, 9, 1);
INSERT INTO map_info (id, map_id, difficulty, map_name, level_limit) VALUES (2, 1, 2, 9, 5);

CREATE TABLE map_list (
  map_id INTEGER NOT NULL DEFAULT 0,
  star_num INTEGER NOT NULL DEFAULT 0
);
INSERT INTO map_list (map_id, star_num) VALUES (1, 0);

CREATE TABLE map_reward_info (
  id INTEGER NOT NULL DEFAULT 0,
  map_id INTEGER NOT NULL DEFAULT 0,
  difficulty INTEGER NOT NULL DEFAULT 0,
  star_num INTEGER NOT NULL DEFAULT 0,
  star_cop INTEGER NOT NULL DEFAULT 0,
  cop_item1 INTEGER NOT NULL DEFAULT 0,
  cop_num1 INTEGER NOT NULL DEFAULT 0,
  cop_item2 INTEGER NOT NULL DEFAULT 0,
  cop_num2 INTEGER NOT NULL DEFAULT 0,
  cop_item3 INTEGER NOT NULL DEFAULT 0,
  cop_num3 INTEGER NOT NULL DEFAULT 0,
  cop_item4 INTEGER NOT NULL DEFAULT 0,
  cop_num4 INTEGER NOT NULL DEFAULT 0,
  star_sil INTEGER NOT NULL DEFAULT 0,
  sil_item1 INTEGER NOT NULL DEFAULT 0,
  sil_num1 INTEGER NOT NULL DEFAULT 0,
  sil_item2 INTEGER NOT NULL DEFAULT 0,
  sil_num2 INTEGER NOT NULL DEFAULT 0,
  sil_item3 INTEGER NOT NULL DEFAULT 0,
  sil_num3 INTEGER NOT NULL DEFAULT 0,
  sil_item4 INTEGER NOT NULL DEFAULT 0,
  sil_num4 INTEGER NOT NULL DEFAULT 0,
  star_gold INTEGER NOT NULL DEFAULT 0,
  gold_item1 INTEGER NOT NULL DEFAULT 0,
  gold_num1 INTEGER NOT NULL DEFAULT 0,
  gold_item2 INTEGER NOT NULL DEFAULT 0,
  gold_num2 INTEGER NOT NULL DEFAULT 0,
  gold_item3 INTEGER NOT NULL DEFAULT 0,
  gold_num3 INTEGER NOT NULL DEFAULT 0,
  gold_item4 INTEGER NOT NULL DEFAULT 0,
  gold_num4 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO map_reward_info (id, map_id, difficulty, star_num, star_cop, cop_item1, cop_num1, star_sil, sil_item1, sil_num1, star_gold, gold_item1, gold_num1) VALUES (1, 1, 1, 9, 3, 50037, 100, 6, 50037, 200, 9, 50037, 300);

CREATE TABLE mine_config_info (
  id INTEGER NOT NULL DEFAULT 0,
  gold_get_ratio INTEGER NOT NULL DEFAULT 0,
  diamond_get_ratio INTEGER NOT NULL DEFAULT 0
);
INSERT INTO mine_config_info (id, gold_get_ratio, diamond_get_ratio) VALUES (1, 30, 20);

CREATE TABLE pve_battle_info (
  id INTEGER NOT NULL DEFAULT 0,
  level_id INTEGER NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  member_number INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  team_lv1 INTEGER NOT NULL DEFAULT 0,
  team_lv2 INTEGER NOT NULL DEFAULT 0,
  team_lv3 INTEGER NOT NULL DEFAULT 0,
  team_lv4 INTEGER NOT NULL DEFAULT 0,
  team_lv5 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO pve_battle_info (id, level_id, team_type, team_shape, member_number, pos_x, pos_y, pos_z, team_lv1) VALUES (1, 101, 1, 1, 10, 0.0, 0.0, -4.0, 1);

CREATE TABLE pve_card_info (
  id INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  role_id INTEGER NOT NULL DEFAULT 0,
  role_type INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  strength INTEGER NOT NULL DEFAULT 0,
  intelligence INTEGER NOT NULL DEFAULT 0,
  agility INTEGER NOT NULL DEFAULT 0,
  stamina INTEGER NOT NULL DEFAULT 0,
  attack INTEGER NOT NULL DEFAULT 0,
  health INTEGER NOT NULL DEFAULT 0,
  defense INTEGER NOT NULL DEFAULT 0,
  gem_id1 INTEGER NOT NULL DEFAULT 0,
  gem_id2 INTEGER NOT NULL DEFAULT 0,
  gem_id3 INTEGER NOT NULL DEFAULT 0,
  gem_id4 INTEGER NOT NULL DEFAULT 0,
  level1 INTEGER NOT NULL DEFAULT 0,
  level2 INTEGER NOT NULL DEFAULT 0,
  level3 INTEGER NOT NULL DEFAULT 0,
  level4 INTEGER NOT NULL DEFAULT 0,
  level5 INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE pve_form_info (
  id INTEGER NOT NULL DEFAULT 0,
  level_id INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  hero_pos_x REAL NOT NULL DEFAULT 0,
  hero_pos_y REAL NOT NULL DEFAULT 0,
  hero_pos_z REAL NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  wave INTEGER NOT NULL DEFAULT 0,
  show_type INTEGER NOT NULL DEFAULT 0,
  skill_order INTEGER NOT NULL DEFAULT 0
);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (901, 2, 1, -6.0, 0.0, 2.0, 101, 1, 10, -6.0, 0.0, 4.0, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (902, 2, 2, -3.0, 0.0, 2.0, 101, 1, 10, -3.0, 0.0, 4.0, 1, 2, 2, 2, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (903, 2, 1, 0.0, 0.0, 2.0, 101, 1, 10, 0.0, 0.0, 4.0, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (904, 2, 2, 3.0, 0.0, 2.0, 101, 1, 10, 3.0, 0.0, 4.0, 1, 2, 2, 2, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (905, 2, 1, 6.0, 0.0, 2.0, 101, 1, 10, 6.0, 0.0, 4.0, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (906, 2, 2, 9.0, 0.0, 2.0, 101, 1, 10, 9.0, 0.0, 4.0, 1, 2, 2, 2, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (907, 2, 1, 0.0, 0.0, 2.0, 101, 1, 10, 0.0, 0.0, 4.0, 1, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (908, 1, 3, -3.0, 0.0, -2.0, 101, 1, 10, -3.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (909, 1, 3, 3.0, 0.0, -2.0, 101, 1, 10, 3.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (910, 1, 3, -9.0, 0.0, -2.0, 101, 1, 10, -9.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (911, 1, 3, 9.0, 0.0, -2.0, 101, 1, 10, 9.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (912, 1, 3, -3.0, 0.0, -2.0, 101, 1, 10, -3.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 2);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (913, 1, 3, 3.0, 0.0, -2.0, 101, 1, 10, 3.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 2);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (914, 1, 3, -9.0, 0.0, -2.0, 101, 1, 10, -9.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 2);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave) VALUES (915, 1, 3, 9.0, 0.0, -2.0, 101, 1, 10, 9.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 2);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star) VALUES (1, 0, 1, 0.0, 0.0, 2.0, 101, 1, 10, 0.0, 0.0, 4.0, 1, 1, 1, 1, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star) VALUES (2, 0, 2, 3.0, 0.0, 2.0, 101, 1, 10, 3.0, 0.0, 4.0, 2, 2, 2, 2, 1, 1, 1, 1);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave, show_type) VALUES (3, 1101, 3, 0.0, 0.0, -2.0, 101, 1, 10, 0.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 1, 2);
INSERT INTO pve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave, show_type) VALUES (4, 1203, 3, 0.0, 0.0, -2.0, 101, 1, 10, 0.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 1, 2);

CREATE TABLE pve_form_list (
  id INTEGER NOT NULL DEFAULT 0,
  level_id INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  hero_pos_x REAL NOT NULL DEFAULT 0,
  hero_pos_y REAL NOT NULL DEFAULT 0,
  hero_pos_z REAL NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  wave INTEGER NOT NULL DEFAULT 0,
  show_type INTEGER NOT NULL DEFAULT 0,
  skill_order INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE pve_role_info (
  id INTEGER NOT NULL DEFAULT 0,
  kind INTEGER NOT NULL DEFAULT 0,
  gem_id1 INTEGER NOT NULL DEFAULT 0,
  gem_id2 INTEGER NOT NULL DEFAULT 0,
  gem_id3 INTEGER NOT NULL DEFAULT 0,
  gem_id4 INTEGER NOT NULL DEFAULT 0,
  level1 INTEGER NOT NULL DEFAULT 0,
  level2 INTEGER NOT NULL DEFAULT 0,
  level3 INTEGER NOT NULL DEFAULT 0,
  level4 INTEGER NOT NULL DEFAULT 0,
  level5 INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE pve_scene_info (
  id INTEGER NOT NULL DEFAULT 0,
  level_id INTEGER NOT NULL DEFAULT 0,
  map_id INTEGER NOT NULL DEFAULT 0,
  pos_id INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  map_file TEXT NOT NULL DEFAULT 'NULL',
  form_id INTEGER NOT NULL DEFAULT 0,
  reward_gold INTEGER NOT NULL DEFAULT 0,
  reward_exp INTEGER NOT NULL DEFAULT 0,
  output_type INTEGER NOT NULL DEFAULT 0,
  output_period INTEGER NOT NULL DEFAULT 0,
  output_num INTEGER NOT NULL DEFAULT 0
);
INSERT INTO pve_scene_info (id, level_id, map_id, pos_id, name, level, map_file, form_id, reward_gold, reward_exp, output_type, output_period, output_num) VALUES (1, 101, 1, 1, 10, 1, 'battle_1', 101, 100, 50, 1, 60, 10);

CREATE TABLE pve_stage_info (
  id INTEGER NOT NULL DEFAULT 0,
  map_id INTEGER NOT NULL DEFAULT 0,
  pos_id INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  description INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  unlock_stage INTEGER NOT NULL DEFAULT 0,
  energy INTEGER NOT NULL DEFAULT 0,
  limits INTEGER NOT NULL DEFAULT 0,
  s_map_file TEXT NOT NULL DEFAULT 'NULL',
  s_fog_file TEXT NOT NULL DEFAULT 'NULL',
  enemy_role_id INTEGER NOT NULL DEFAULT 0,
  enemy_power INTEGER NOT NULL DEFAULT 0,
  form_id INTEGER NOT NULL DEFAULT 0,
  story_id1 INTEGER NOT NULL DEFAULT 0,
  story_id2 INTEGER NOT NULL DEFAULT 0,
  story_id3 INTEGER NOT NULL DEFAULT 0,
  reward_gold INTEGER NOT NULL DEFAULT 0,
  reward_exp INTEGER NOT NULL DEFAULT 0,
  output_type INTEGER NOT NULL DEFAULT 0,
  output_capacity INTEGER NOT NULL DEFAULT 0,
  output_num INTEGER NOT NULL DEFAULT 0,
  output_period INTEGER NOT NULL DEFAULT 0,
  box_type INTEGER NOT NULL DEFAULT 0,
  box_item_id INTEGER NOT NULL DEFAULT 0,
  box_item_num INTEGER NOT NULL DEFAULT 0,
  box_star_num INTEGER NOT NULL DEFAULT 0,
  reward_item1 INTEGER NOT NULL DEFAULT 0,
  reward_ratio1 INTEGER NOT NULL DEFAULT 0,
  reward_item2 INTEGER NOT NULL DEFAULT 0,
  reward_ratio2 INTEGER NOT NULL DEFAULT 0,
  reward_item3 INTEGER NOT NULL DEFAULT 0,
  reward_ratio3 INTEGER NOT NULL DEFAULT 0,
  reward_item4 INTEGER NOT NULL DEFAULT 0,
  reward_ratio4 INTEGER NOT NULL DEFAULT 0,
  goal INTEGER NOT NULL DEFAULT 0
);
INSERT INTO pve_stage_info (id, map_id, pos_id, name, description, type, level, unlock_stage, energy, limits, s_map_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, reward_item1, reward_ratio1, goal) VALUES (101, 1, 1, 10, 10, 1, 1, 102, 6, 3, 'battle_1', 3, 100, 101, 100, 50, 1001, 50, 1);
INSERT INTO pve_stage_info (id, map_id, pos_id, name, description, type, level, unlock_stage, energy, limits, s_map_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, reward_item1, reward_ratio1, goal) VALUES (102, 1, 2, 11, 11, 1, 2, 103, 6, 3, 'battle_1', 3, 100, 101, 100, 50, 1001, 50, 1);
INSERT INTO pve_stage_info (id, map_id, pos_id, name, description, type, level, unlock_stage, energy, limits, s_map_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, reward_item1, reward_ratio1, goal) VALUES (103, 1, 3, 12, 12, 1, 3, 0, 6, 3, 'battle_1', 3, 100, 101, 100, 50, 1001, 50, 1);

CREATE TABLE pve_stage_list (
  stage_id INTEGER NOT NULL DEFAULT 0,
  map_id INTEGER NOT NULL DEFAULT 0,
  difficulty INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  times INTEGER NOT NULL DEFAULT 0,
  end1 INTEGER NOT NULL DEFAULT 0,
  end2 INTEGER NOT NULL DEFAULT 0,
  end3 INTEGER NOT NULL DEFAULT 0,
  reset INTEGER NOT NULL DEFAULT 0,
  resetcost INTEGER NOT NULL DEFAULT 0
);
INSERT INTO pve_stage_list (stage_id, map_id, difficulty, star, times) VALUES (1101, 1, 1, 0, 0);

CREATE TABLE pvp_building_list (
  id INTEGER NOT NULL DEFAULT 0,
  kind INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  attack INTEGER NOT NULL DEFAULT 0,
  health INTEGER NOT NULL DEFAULT 0,
  defense INTEGER NOT NULL DEFAULT 0,
  force INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE pvp_card_list (
  id INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  ph_atk INTEGER NOT NULL DEFAULT 0,
  mg_atk INTEGER NOT NULL DEFAULT 0,
  ph_def INTEGER NOT NULL DEFAULT 0,
  mg_def INTEGER NOT NULL DEFAULT 0,
  hp INTEGER NOT NULL DEFAULT 0,
  am_ph_atk INTEGER NOT NULL DEFAULT 0,
  am_mg_atk INTEGER NOT NULL DEFAULT 0,
  am_ph_def INTEGER NOT NULL DEFAULT 0,
  am_mg_def INTEGER NOT NULL DEFAULT 0,
  am_hp INTEGER NOT NULL DEFAULT 0,
  force INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE pvp_form_list (
  id INTEGER NOT NULL DEFAULT 0,
  form_id INTEGER NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  hero_pos_x REAL NOT NULL DEFAULT 0,
  hero_pos_y REAL NOT NULL DEFAULT 0,
  hero_pos_z REAL NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  wave INTEGER NOT NULL DEFAULT 0,
  skill_order INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE pvp_role_list (
  id INTEGER NOT NULL DEFAULT 0,
  kind INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  gem_id1 INTEGER NOT NULL DEFAULT 0,
  gem_id2 INTEGER NOT NULL DEFAULT 0,
  gem_id3 INTEGER NOT NULL DEFAULT 0,
  gem_id4 INTEGER NOT NULL DEFAULT 0,
  grade_exp INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE pvp_stage_list (
  stage_id INTEGER NOT NULL DEFAULT 0,
  map_id INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  s_player_name TEXT NOT NULL DEFAULT 'NULL',
  player_id TEXT NOT NULL DEFAULT 'NULL',
  outcome INTEGER NOT NULL DEFAULT 0,
  player_role_id INTEGER NOT NULL DEFAULT 0,
  player_force INTEGER NOT NULL DEFAULT 0,
  player_form_id INTEGER NOT NULL DEFAULT 0,
  revolt INTEGER NOT NULL DEFAULT 0,
  revolt_time INTEGER NOT NULL DEFAULT 0,
  refill_duration INTEGER NOT NULL DEFAULT 0,
  protect_time INTEGER NOT NULL DEFAULT 0,
  refresh_times INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE quest_activity_info (
  id INTEGER NOT NULL DEFAULT 0,
  sort_id INTEGER NOT NULL DEFAULT 0,
  task_name INTEGER NOT NULL DEFAULT 0,
  task_obj INTEGER NOT NULL DEFAULT 0,
  task_icon TEXT NOT NULL DEFAULT 'NULL',
  pre_task TEXT NOT NULL DEFAULT 'NULL',
  follow_task TEXT NOT NULL DEFAULT 'NULL',
  task_type INTEGER NOT NULL DEFAULT 0,
  open_level INTEGER NOT NULL DEFAULT 0,
  open_time TEXT NOT NULL DEFAULT 'NULL',
  close_time TEXT NOT NULL DEFAULT 'NULL',
  obj_type INTEGER NOT NULL DEFAULT 0,
  done_num INTEGER NOT NULL DEFAULT 0,
  obj_length INTEGER NOT NULL DEFAULT 0,
  obj_num INTEGER NOT NULL DEFAULT 0,
  need_count INTEGER NOT NULL DEFAULT 0,
  goto_ui INTEGER NOT NULL DEFAULT 0,
  id1 INTEGER NOT NULL DEFAULT 0,
  num1 INTEGER NOT NULL DEFAULT 0,
  id2 INTEGER NOT NULL DEFAULT 0,
  num2 INTEGER NOT NULL DEFAULT 0,
  id3 INTEGER NOT NULL DEFAULT 0,
  num3 INTEGER NOT NULL DEFAULT 0,
  id4 INTEGER NOT NULL DEFAULT 0,
  num4 INTEGER NOT NULL DEFAULT 0,
  gets INTEGER NOT NULL DEFAULT 0
);
INSERT INTO quest_activity_info (id, sort_id, task_name, task_obj, task_icon, pre_task, follow_task, task_type, open_level, open_time, close_time, obj_type, done_num, obj_length, obj_num, need_count, goto_ui, id1, num1, id2, num2, id3, num3, id4, num4, gets) VALUES (101, 1, 19, 19, 'quest_1', '0', '0', 1, 1, '0', '0', 18, 1, 1, 1, 1, 0, 9001, 100, 0, 0, 0, 0, 0, 0, 0);

CREATE TABLE quest_info (
  id INTEGER NOT NULL DEFAULT 0,
  sort_id INTEGER NOT NULL DEFAULT 0,
  task_name INTEGER NOT NULL DEFAULT 0,
  task_obj INTEGER NOT NULL DEFAULT 0,
  task_icon TEXT NOT NULL DEFAULT 'NULL',
  pre_task TEXT NOT NULL DEFAULT 'NULL',
  follow_task TEXT NOT NULL DEFAULT 'NULL',
  task_type INTEGER NOT NULL DEFAULT 0,
  open_level INTEGER NOT NULL DEFAULT 0,
  open_time TEXT NOT NULL DEFAULT 'NULL',
  close_time TEXT NOT NULL DEFAULT 'NULL',
  obj_type INTEGER NOT NULL DEFAULT 0,
  done_num INTEGER NOT NULL DEFAULT 0,
  obj_length INTEGER NOT NULL DEFAULT 0,
  obj_num INTEGER NOT NULL DEFAULT 0,
  need_count INTEGER NOT NULL DEFAULT 0,
  goto_ui INTEGER NOT NULL DEFAULT 0,
  id1 INTEGER NOT NULL DEFAULT 0,
  num1 INTEGER NOT NULL DEFAULT 0,
  id2 INTEGER NOT NULL DEFAULT 0,
  num2 INTEGER NOT NULL DEFAULT 0,
  id3 INTEGER NOT NULL DEFAULT 0,
  num3 INTEGER NOT NULL DEFAULT 0,
  id4 INTEGER NOT NULL DEFAULT 0,
  num4 INTEGER NOT NULL DEFAULT 0,
  gets INTEGER NOT NULL DEFAULT 0
);
INSERT INTO quest_info (id, sort_id, task_name, task_obj, task_icon, pre_task, follow_task, task_type, open_level, open_time, close_time, obj_type, done_num, obj_length, obj_num, need_count, goto_ui, id1, num1) VALUES (1, 1, 19, 19, 'quest_1', '0', '0', 1, 1, '0', '0', 1, 1, 1, 1, 1, 0, 9001, 100);
INSERT INTO quest_info (id, sort_id, task_name, task_obj, task_icon, pre_task, follow_task, task_type, open_level, open_time, close_time, obj_type, done_num, obj_length, obj_num, need_count, goto_ui, id1, num1) VALUES (2, 2, 19, 19, 'quest_1', '0', '0', 1, 1, '0', '0', 2, 1, 1, 1101, 1, 0, 9001, 100);
INSERT INTO quest_info (id, sort_id, task_name, task_obj, task_icon, pre_task, follow_task, task_type, open_level, open_time, close_time, obj_type, done_num, obj_length, obj_num, need_count, goto_ui, id1, num1) VALUES (3, 3, 19, 19, 'quest_1', '0', '0', 1, 1, '0', '0', 3, 1, 1, 1203, 1, 0, 9001, 100);

CREATE TABLE quests_info (
  id INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  avatar TEXT NOT NULL DEFAULT 'NULL',
  quest_receive_describe INTEGER NOT NULL DEFAULT 0,
  mission_target_describe INTEGER NOT NULL DEFAULT 0,
  type_id INTEGER NOT NULL DEFAULT 0,
  exp INTEGER NOT NULL DEFAULT 0,
  gold INTEGER NOT NULL DEFAULT 0,
  diamond INTEGER NOT NULL DEFAULT 0,
  item INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE recover_info (
  id INTEGER NOT NULL DEFAULT 0,
  recover_type INTEGER NOT NULL DEFAULT 0,
  recover_time INTEGER NOT NULL DEFAULT 0,
  recover_num INTEGER NOT NULL DEFAULT 0
);
INSERT INTO recover_info (id, recover_type, recover_time, recover_num) VALUES (1, 1, 360, 1);
INSERT INTO recover_info (id, recover_type, recover_time, recover_num) VALUES (2, 2, 1800, 1);

CREATE TABLE resource_info (
  id INTEGER NOT NULL DEFAULT 0,
  icon TEXT NOT NULL DEFAULT 'NULL',
  name INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE reward_info (
  id INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  pvp_rank_limit INTEGER NOT NULL DEFAULT 0,
  pvp_rank_caps INTEGER NOT NULL DEFAULT 0,
  rankingID INTEGER NOT NULL DEFAULT 0,
  item1_type INTEGER NOT NULL DEFAULT 0,
  reward1_num INTEGER NOT NULL DEFAULT 0,
  item2_type INTEGER NOT NULL DEFAULT 0,
  reward2_num INTEGER NOT NULL DEFAULT 0,
  item3_type INTEGER NOT NULL DEFAULT 0,
  reward3_num INTEGER NOT NULL DEFAULT 0,
  item4_type INTEGER NOT NULL DEFAULT 0,
  reward4_num INTEGER NOT NULL DEFAULT 0,
  item5_type INTEGER NOT NULL DEFAULT 0,
  reward5_num INTEGER NOT NULL DEFAULT 0,
  item6_type INTEGER NOT NULL DEFAULT 0,
  reward6_num INTEGER NOT NULL DEFAULT 0,
  wbreward_type INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE role_info (
  id INTEGER NOT NULL DEFAULT 0,
  base_name TEXT NOT NULL DEFAULT 'NULL',
  suits INTEGER NOT NULL DEFAULT 0,
  restriction INTEGER NOT NULL DEFAULT 0,
  brain_type INTEGER NOT NULL DEFAULT 0,
  ph_atk INTEGER NOT NULL DEFAULT 0,
  mg_atk INTEGER NOT NULL DEFAULT 0,
  ph_def INTEGER NOT NULL DEFAULT 0,
  mg_def INTEGER NOT NULL DEFAULT 0,
  hp INTEGER NOT NULL DEFAULT 0,
  common_atk_type INTEGER NOT NULL DEFAULT 0,
  common_atk_ph_ratio INTEGER NOT NULL DEFAULT 0,
  common_atk_mg_ratio INTEGER NOT NULL DEFAULT 0,
  skill_atk_type INTEGER NOT NULL DEFAULT 0,
  skill_atk_ph_ratio INTEGER NOT NULL DEFAULT 0,
  skill_atk_mg_ratio INTEGER NOT NULL DEFAULT 0,
  move_speed INTEGER NOT NULL DEFAULT 0,
  attack_speed INTEGER NOT NULL DEFAULT 0,
  max_attack_scope INTEGER NOT NULL DEFAULT 0,
  min_attack_scope INTEGER NOT NULL DEFAULT 0,
  damage_radius INTEGER NOT NULL DEFAULT 0,
  search_scope INTEGER NOT NULL DEFAULT 0,
  space INTEGER NOT NULL DEFAULT 0,
  army_limit1 INTEGER NOT NULL DEFAULT 0,
  army_limit2 INTEGER NOT NULL DEFAULT 0,
  army_limit3 INTEGER NOT NULL DEFAULT 0,
  army_limit4 INTEGER NOT NULL DEFAULT 0,
  army_limit5 INTEGER NOT NULL DEFAULT 0,
  ph_atk_up INTEGER NOT NULL DEFAULT 0,
  mg_atk_up INTEGER NOT NULL DEFAULT 0,
  ph_def_up INTEGER NOT NULL DEFAULT 0,
  mg_def_up INTEGER NOT NULL DEFAULT 0,
  health_up INTEGER NOT NULL DEFAULT 0,
  up_star1 INTEGER NOT NULL DEFAULT 0,
  up_star2 INTEGER NOT NULL DEFAULT 0,
  up_star3 INTEGER NOT NULL DEFAULT 0,
  up_star4 INTEGER NOT NULL DEFAULT 0,
  up_star5 INTEGER NOT NULL DEFAULT 0,
  soldiers_career INTEGER NOT NULL DEFAULT 0,
  army_limit0 INTEGER NOT NULL DEFAULT 0,
  hit_rate INTEGER NOT NULL DEFAULT 0,
  magic INTEGER NOT NULL DEFAULT 0,
  dodge INTEGER NOT NULL DEFAULT 0,
  crit INTEGER NOT NULL DEFAULT 0,
  role_type INTEGER NOT NULL DEFAULT 0,
  role_name INTEGER NOT NULL DEFAULT 0,
  nickname INTEGER NOT NULL DEFAULT 0,
  role_describe INTEGER NOT NULL DEFAULT 0,
  icon_name TEXT NOT NULL DEFAULT 'NULL',
  avatar_name TEXT NOT NULL DEFAULT 'NULL',
  skill_id INTEGER NOT NULL DEFAULT 0,
  scale_factor_menu INTEGER NOT NULL DEFAULT 0,
  scale_factor_battle INTEGER NOT NULL DEFAULT 0,
  action_name TEXT NOT NULL DEFAULT 'NULL',
  line_rush TEXT NOT NULL DEFAULT 'NULL',
  line_retreat TEXT NOT NULL DEFAULT 'NULL',
  line_skill TEXT NOT NULL DEFAULT 'NULL',
  bullet_res TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO role_info (id, base_name, suits, restriction, brain_type, ph_atk, mg_atk, ph_def, mg_def, hp, common_atk_type, common_atk_ph_ratio, move_speed, attack_speed, max_attack_scope, min_attack_scope, damage_radius, search_scope, space, army_limit1, health_up, hit_rate, dodge, crit, role_type, role_name, nickname, role_describe, icon_name, avatar_name, skill_id, scale_factor_menu, scale_factor_battle, action_name) VALUES (1, 'hero1', 1, 0, 1, 100, 50, 40, 30, 1000, 1, 100, 300, 100, 200, 0, 50, 800, 100, 10, 50, 90, 5, 5, 1, 1, 1, 23, 'hero_1', 'hero_1', 1, 100, 100, 'hero');
INSERT INTO role_info (id, base_name, suits, restriction, brain_type, ph_atk, mg_atk, ph_def, mg_def, hp, common_atk_type, common_atk_ph_ratio, move_speed, attack_speed, max_attack_scope, min_attack_scope, damage_radius, search_scope, space, army_limit1, health_up, hit_rate, dodge, crit, role_type, role_name, nickname, role_describe, icon_name, avatar_name, skill_id, scale_factor_menu, scale_factor_battle, action_name) VALUES (2, 'hero2', 2, 0, 1, 100, 50, 40, 30, 1000, 1, 100, 300, 100, 200, 0, 50, 800, 100, 10, 50, 90, 5, 5, 1, 2, 2, 23, 'hero_2', 'hero_2', 2, 100, 100, 'hero');
INSERT INTO role_info (id, base_name, suits, restriction, brain_type, ph_atk, mg_atk, ph_def, mg_def, hp, common_atk_type, common_atk_ph_ratio, move_speed, attack_speed, max_attack_scope, min_attack_scope, damage_radius, search_scope, space, army_limit1, health_up, hit_rate, dodge, crit, role_type, role_name, nickname, role_describe, icon_name, avatar_name, skill_id, scale_factor_menu, scale_factor_battle, action_name) VALUES (3, 'hero3', 3, 0, 1, 100, 50, 40, 30, 1000, 1, 100, 300, 100, 200, 0, 50, 800, 100, 10, 50, 90, 5, 5, 1, 3, 3, 23, 'hero_3', 'hero_3', 3, 100, 100, 'hero');
INSERT INTO role_info (id, base_name, suits, restriction, brain_type, ph_atk, mg_atk, ph_def, mg_def, hp, common_atk_type, common_atk_ph_ratio, move_speed, attack_speed, max_attack_scope, min_attack_scope, damage_radius, search_scope, space, army_limit1, health_up, hit_rate, dodge, crit, role_type, role_name, nickname, role_describe, icon_name, avatar_name, skill_id, scale_factor_menu, scale_factor_battle, action_name) VALUES (101, 'soldier1', 1, 0, 1, 20, 50, 40, 30, 200, 1, 100, 300, 100, 200, 0, 50, 800, 100, 10, 50, 90, 5, 5, 2, 4, 4, 23, 'soldier_1', 'soldier_1', 0, 100, 100, 'soldier');
UPDATE role_info SET army_limit2 = 10, army_limit3 = 10 WHERE id IN (1, 2, 3);

CREATE TABLE role_level_info (
  level INTEGER NOT NULL DEFAULT 0,
  lvup_gold INTEGER NOT NULL DEFAULT 0
);
INSERT INTO role_level_info (level, lvup_gold) VALUES (1, 100);
INSERT INTO role_level_info (level, lvup_gold) VALUES (2, 200);
INSERT INTO role_level_info (level, lvup_gold) VALUES (3, 300);
INSERT INTO role_level_info (level, lvup_gold) VALUES (4, 400);
INSERT INTO role_level_info (level, lvup_gold) VALUES (5, 500);
INSERT INTO role_level_info (level, lvup_gold) VALUES (6, 600);
INSERT INTO role_level_info (level, lvup_gold) VALUES (7, 700);
INSERT INTO role_level_info (level, lvup_gold) VALUES (8, 800);
INSERT INTO role_level_info (level, lvup_gold) VALUES (9, 900);
INSERT INTO role_level_info (level, lvup_gold) VALUES (10, 1000);

CREATE TABLE role_list (
  id INTEGER NOT NULL DEFAULT 0,
  kind INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  gem_id1 INTEGER NOT NULL DEFAULT 0,
  gem_id2 INTEGER NOT NULL DEFAULT 0,
  gem_id3 INTEGER NOT NULL DEFAULT 0,
  gem_id4 INTEGER NOT NULL DEFAULT 0,
  grade_exp INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE role_relation_info (
  id INTEGER NOT NULL DEFAULT 0,
  atk_enhance INTEGER NOT NULL DEFAULT 0,
  def_enhance INTEGER NOT NULL DEFAULT 0,
  hp_enhance INTEGER NOT NULL DEFAULT 0,
  skill_enhance INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE rune_info (
  id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  icon TEXT NOT NULL DEFAULT 'NULL',
  des INTEGER NOT NULL DEFAULT 0
);
INSERT INTO rune_info (id, suits, name, icon, des) VALUES (4001, 1, 1, 'rune_1', 23);
INSERT INTO rune_info (id, suits, name, icon, des) VALUES (4002, 2, 2, 'rune_2', 23);
INSERT INTO rune_info (id, suits, name, icon, des) VALUES (4003, 3, 3, 'rune_3', 23);
INSERT INTO rune_info (id, suits, name, icon, des) VALUES (4004, 4, 4, 'rune_4', 23);

CREATE TABLE rune_list (
  id INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE screen_scale_config (
  id INTEGER NOT NULL DEFAULT 0,
  width INTEGER NOT NULL DEFAULT 0,
  height INTEGER NOT NULL DEFAULT 0,
  factor REAL NOT NULL DEFAULT 0
);
INSERT INTO screen_scale_config (id, width, height, factor) VALUES (1, 1136, 640, 1.0);

CREATE TABLE screen_scale_info (
  id INTEGER NOT NULL DEFAULT 0,
  width INTEGER NOT NULL DEFAULT 0,
  height INTEGER NOT NULL DEFAULT 0,
  factor REAL NOT NULL DEFAULT 0
);
INSERT INTO screen_scale_info (id, width, height, factor) VALUES (1, 1136, 640, 1.0);

CREATE TABLE shop_home_info (
  id INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  des INTEGER NOT NULL DEFAULT 0,
  count INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  diamond INTEGER NOT NULL DEFAULT 0
);
INSERT INTO shop_home_info (id, type, des, count, num, diamond) VALUES (50037, 1, 17, 10, 10000, 10);
INSERT INTO shop_home_info (id, type, des, count, num, diamond) VALUES (50038, 2, 18, 10, 60, 20);

CREATE TABLE shop_info (
  id INTEGER NOT NULL DEFAULT 0,
  tab INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  s_icon TEXT NOT NULL DEFAULT 'NULL',
  description INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  gold INTEGER NOT NULL DEFAULT 0,
  diamond INTEGER NOT NULL DEFAULT 0,
  item INTEGER NOT NULL DEFAULT 0
);
INSERT INTO shop_info (id, tab, name, s_icon, description, num, gold, diamond, item) VALUES (1, 1, 20, 'item_1', 20, 1, 100, 0, 1001);
INSERT INTO shop_info (id, tab, name, s_icon, description, num, gold, diamond, item) VALUES (2, 1, 21, 'item_2', 21, 1, 200, 0, 1002);
INSERT INTO shop_info (id, tab, name, s_icon, description, num, gold, diamond, item) VALUES (3, 2, 22, 'item_1', 22, 5, 0, 50, 1001);

CREATE TABLE shop_info_ios (
  id INTEGER NOT NULL DEFAULT 0,
  tab INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  s_icon TEXT NOT NULL DEFAULT 'NULL',
  description INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  money INTEGER NOT NULL DEFAULT 0,
  currency INTEGER NOT NULL DEFAULT 0,
  gold INTEGER NOT NULL DEFAULT 0,
  diamond INTEGER NOT NULL DEFAULT 0,
  product_id TEXT NOT NULL DEFAULT 'NULL',
  first_num TEXT NOT NULL DEFAULT 'NULL',
  first_description TEXT NOT NULL DEFAULT 'NULL',
  goods_id INTEGER NOT NULL DEFAULT 0,
  app_id INTEGER NOT NULL DEFAULT 0,
  app_goods_version TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO shop_info_ios (id, tab, type, name, s_icon, description, num, money, currency, diamond, product_id, first_num, first_description, goods_id, app_id, app_goods_version) VALUES (1, 0, 1, 20, 'diamond_1', 20, 60, 25, 26, 60, 'diamond_60', '0', 'NULL', 1, 1, '1');

CREATE TABLE skill_active_info (
  id INTEGER NOT NULL DEFAULT 0,
  skill_name INTEGER NOT NULL DEFAULT 0,
  skill_description INTEGER NOT NULL DEFAULT 0,
  skill_desc_short INTEGER NOT NULL DEFAULT 0,
  skill_description2 INTEGER NOT NULL DEFAULT 0,
  skill_priority INTEGER NOT NULL DEFAULT 0,
  skill_type INTEGER NOT NULL DEFAULT 0,
  skill_target INTEGER NOT NULL DEFAULT 0,
  skill_atk_type INTEGER NOT NULL DEFAULT 0,
  hero_ratio INTEGER NOT NULL DEFAULT 0,
  army_ratio INTEGER NOT NULL DEFAULT 0,
  harm_num INTEGER NOT NULL DEFAULT 0,
  add_to INTEGER NOT NULL DEFAULT 0,
  duration INTEGER NOT NULL DEFAULT 0,
  ph_atk_enhance INTEGER NOT NULL DEFAULT 0,
  mg_atk_enhance INTEGER NOT NULL DEFAULT 0,
  ph_def_enhance INTEGER NOT NULL DEFAULT 0,
  mg_def_enhance INTEGER NOT NULL DEFAULT 0,
  speed_enhance INTEGER NOT NULL DEFAULT 0,
  skill_point1 INTEGER NOT NULL DEFAULT 0,
  skill_point2 INTEGER NOT NULL DEFAULT 0,
  skill_point3 INTEGER NOT NULL DEFAULT 0,
  skill_point4 INTEGER NOT NULL DEFAULT 0,
  skill_point5 INTEGER NOT NULL DEFAULT 0,
  effect_num1 INTEGER NOT NULL DEFAULT 0,
  effect_num2 INTEGER NOT NULL DEFAULT 0,
  effect_num3 INTEGER NOT NULL DEFAULT 0,
  effect_num4 INTEGER NOT NULL DEFAULT 0,
  effect_num5 INTEGER NOT NULL DEFAULT 0,
  duration1 INTEGER NOT NULL DEFAULT 0,
  duration2 INTEGER NOT NULL DEFAULT 0,
  duration3 INTEGER NOT NULL DEFAULT 0,
  duration4 INTEGER NOT NULL DEFAULT 0,
  duration5 INTEGER NOT NULL DEFAULT 0,
  aim_suit INTEGER NOT NULL DEFAULT 0,
  atk_range INTEGER NOT NULL DEFAULT 0,
  skill_icon TEXT NOT NULL DEFAULT 'NULL',
  eff_res_prepare TEXT NOT NULL DEFAULT 'NULL',
  eff_res_execute TEXT NOT NULL DEFAULT 'NULL',
  eff_res_hit TEXT NOT NULL DEFAULT 'NULL',
  se_play_time INTEGER NOT NULL DEFAULT 0,
  se_res_name TEXT NOT NULL DEFAULT 'NULL',
  show_type INTEGER NOT NULL DEFAULT 0,
  act_icon TEXT NOT NULL DEFAULT 'NULL',
  effect_act TEXT NOT NULL DEFAULT 'NULL',
  ab_list TEXT NOT NULL DEFAULT 'NULL',
  eff_list TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO skill_active_info (id, skill_name, skill_description, skill_desc_short, skill_description2, skill_priority, skill_type, skill_target, skill_atk_type, hero_ratio, army_ratio, harm_num, duration, skill_point1, effect_num1, atk_range, skill_icon, eff_res_prepare, eff_res_execute, eff_res_hit, se_res_name, act_icon, effect_act, ab_list, eff_list) VALUES (1, 6, 6, 6, 6, 1, 0, 1, 1, 100, 100, 50, 0, 1, 10, 1, 'skill_1', 'NULL', 'skill_fx_1', 'NULL', 'NULL', 'skill_1', 'skill_fx_1', '', 'skill_fx_1');
INSERT INTO skill_active_info (id, skill_name, skill_description, skill_desc_short, skill_description2, skill_priority, skill_type, skill_target, skill_atk_type, hero_ratio, army_ratio, harm_num, duration, skill_point1, effect_num1, atk_range, skill_icon, eff_res_prepare, eff_res_execute, eff_res_hit, se_res_name, act_icon, effect_act, ab_list, eff_list) VALUES (2, 7, 7, 7, 7, 1, 4, 1, 1, 100, 100, 50, 0, 1, 10, 1, 'skill_2', 'NULL', 'skill_fx_2', 'NULL', 'NULL', 'skill_2', 'skill_fx_2', '', 'skill_fx_2');
INSERT INTO skill_active_info (id, skill_name, skill_description, skill_desc_short, skill_description2, skill_priority, skill_type, skill_target, skill_atk_type, hero_ratio, army_ratio, harm_num, duration, skill_point1, effect_num1, atk_range, skill_icon, eff_res_prepare, eff_res_execute, eff_res_hit, se_res_name, act_icon, effect_act, ab_list, eff_list) VALUES (3, 8, 8, 8, 8, 1, 3, 1, 1, 100, 100, 50, 0, 1, 10, 1, 'skill_3', 'NULL', 'skill_fx_3', 'NULL', 'NULL', 'skill_3', 'skill_fx_3', '', 'skill_fx_3');

CREATE TABLE skill_active_level_info (
  id INTEGER NOT NULL DEFAULT 0,
  skill_id INTEGER NOT NULL DEFAULT 0,
  skill_lv INTEGER NOT NULL DEFAULT 0,
  skill_up INTEGER NOT NULL DEFAULT 0
);
INSERT INTO skill_active_level_info (id, skill_id, skill_lv, skill_up) VALUES (11, 1, 1, 10);
INSERT INTO skill_active_level_info (id, skill_id, skill_lv, skill_up) VALUES (12, 1, 2, 20);
INSERT INTO skill_active_level_info (id, skill_id, skill_lv, skill_up) VALUES (21, 2, 1, 10);
INSERT INTO skill_active_level_info (id, skill_id, skill_lv, skill_up) VALUES (22, 2, 2, 20);
INSERT INTO skill_active_level_info (id, skill_id, skill_lv, skill_up) VALUES (31, 3, 1, 10);
INSERT INTO skill_active_level_info (id, skill_id, skill_lv, skill_up) VALUES (32, 3, 2, 20);

CREATE TABLE skill_info (
  id INTEGER NOT NULL DEFAULT 0,
  role_type INTEGER NOT NULL DEFAULT 0,
  using_type INTEGER NOT NULL DEFAULT 0,
  aim_type INTEGER NOT NULL DEFAULT 0,
  atk_dist INTEGER NOT NULL DEFAULT 0,
  eff_type INTEGER NOT NULL DEFAULT 0,
  eff_res_name TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO skill_info (id, role_type, using_type, aim_type, atk_dist, eff_type, eff_res_name) VALUES (1, 1, 1, 1, 1, 1, 'skill_fx_1');

CREATE TABLE skill_list (
  id INTEGER NOT NULL DEFAULT 0,
  active INTEGER NOT NULL DEFAULT 0,
  skill_type INTEGER NOT NULL DEFAULT 0,
  pos INTEGER NOT NULL DEFAULT 0,
  skill_id INTEGER NOT NULL DEFAULT 0,
  card1 INTEGER NOT NULL DEFAULT 0,
  card2 INTEGER NOT NULL DEFAULT 0,
  card3 INTEGER NOT NULL DEFAULT 0,
  card4 INTEGER NOT NULL DEFAULT 0,
  card5 INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0
);
INSERT INTO skill_list (id, active, skill_type, pos, skill_id, card1, level) VALUES (1, 1, 1, 1, 1, 1, 1);

CREATE TABLE skill_passive_info (
  id INTEGER NOT NULL DEFAULT 0,
  skill_name INTEGER NOT NULL DEFAULT 0,
  skill_description INTEGER NOT NULL DEFAULT 0,
  ph_atk_enhance INTEGER NOT NULL DEFAULT 0,
  mg_atk_enhance INTEGER NOT NULL DEFAULT 0,
  mg_def_enhance INTEGER NOT NULL DEFAULT 0,
  ph_def_enhance INTEGER NOT NULL DEFAULT 0,
  hp_enhance INTEGER NOT NULL DEFAULT 0
);
INSERT INTO skill_passive_info (id, skill_name, skill_description, ph_atk_enhance) VALUES (1, 24, 24, 5);
INSERT INTO skill_passive_info (id, ph_atk_enhance, mg_atk_enhance, mg_def_enhance, ph_def_enhance, hp_enhance) VALUES (10201, 2, 2, 2, 2, 2);
INSERT INTO skill_passive_info (id, ph_atk_enhance, mg_atk_enhance, mg_def_enhance, ph_def_enhance, hp_enhance) VALUES (10202, 4, 4, 4, 4, 4);
INSERT INTO skill_passive_info (id, ph_atk_enhance, mg_atk_enhance, mg_def_enhance, ph_def_enhance, hp_enhance) VALUES (10203, 6, 6, 6, 6, 6);
INSERT INTO skill_passive_info (id, ph_atk_enhance, mg_atk_enhance, mg_def_enhance, ph_def_enhance, hp_enhance) VALUES (10204, 8, 8, 8, 8, 8);
INSERT INTO skill_passive_info (id, ph_atk_enhance, mg_atk_enhance, mg_def_enhance, ph_def_enhance, hp_enhance) VALUES (10210, 12, 12, 12, 12, 12);
INSERT INTO skill_passive_info (id, ph_atk_enhance, mg_atk_enhance, mg_def_enhance, ph_def_enhance, hp_enhance) VALUES (10211, 15, 15, 15, 15, 15);

CREATE TABLE skill_passive_level_info (
  id INTEGER NOT NULL DEFAULT 0,
  skill_id INTEGER NOT NULL DEFAULT 0,
  skill_lv INTEGER NOT NULL DEFAULT 0,
  card_power INTEGER NOT NULL DEFAULT 0,
  skill_up INTEGER NOT NULL DEFAULT 0
);
INSERT INTO skill_passive_level_info (id, skill_id, skill_lv, card_power, skill_up) VALUES (1, 1, 1, 10, 5);

CREATE TABLE skill_role_info (
  id INTEGER NOT NULL DEFAULT 0,
  role_type INTEGER NOT NULL DEFAULT 0,
  using_type INTEGER NOT NULL DEFAULT 0,
  aim_type INTEGER NOT NULL DEFAULT 0,
  atk_dist INTEGER NOT NULL DEFAULT 0,
  eff_type INTEGER NOT NULL DEFAULT 0,
  eff_res_name TEXT NOT NULL DEFAULT 'NULL'
);
INSERT INTO skill_role_info (id, role_type, using_type, aim_type, atk_dist, eff_type, eff_res_name) VALUES (1, 1, 1, 1, 1, 1, 'skill_fx_1');

CREATE TABLE spend_info (
  id INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  obj INTEGER NOT NULL DEFAULT 0,
  item_type INTEGER NOT NULL DEFAULT 0,
  item_num INTEGER NOT NULL DEFAULT 0
);
INSERT INTO spend_info (id, type, obj, item_type, item_num) VALUES (1, 1, 1, 9002, 10);
INSERT INTO spend_info (id, type, obj, item_type, item_num) VALUES (2, 1, 2, 9002, 20);
INSERT INTO spend_info (id, type, obj, item_type, item_num) VALUES (3, 2, 3, 2, 30);
INSERT INTO spend_info (id, type, obj, item_type, item_num) VALUES (4, 2, 4, 2, 40);

CREATE TABLE stage_activity_info (
  id INTEGER NOT NULL DEFAULT 0,
  stage_id INTEGER NOT NULL DEFAULT 0,
  activity_id INTEGER NOT NULL DEFAULT 0,
  pos_id INTEGER NOT NULL DEFAULT 0,
  difficulty INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  description INTEGER NOT NULL DEFAULT 0,
  pic TEXT NOT NULL DEFAULT 'NULL',
  type INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  Monday INTEGER NOT NULL DEFAULT 0,
  Tuesday INTEGER NOT NULL DEFAULT 0,
  Wednesday INTEGER NOT NULL DEFAULT 0,
  Thursday INTEGER NOT NULL DEFAULT 0,
  Friday INTEGER NOT NULL DEFAULT 0,
  Saturday INTEGER NOT NULL DEFAULT 0,
  Sunday INTEGER NOT NULL DEFAULT 0,
  open_time INTEGER NOT NULL DEFAULT 0,
  energy INTEGER NOT NULL DEFAULT 0,
  limits INTEGER NOT NULL DEFAULT 0,
  s_map_file TEXT NOT NULL DEFAULT 'NULL',
  enemy_power INTEGER NOT NULL DEFAULT 0,
  form_id INTEGER NOT NULL DEFAULT 0,
  reward_gold INTEGER NOT NULL DEFAULT 0,
  reward_exp INTEGER NOT NULL DEFAULT 0,
  reward_max INTEGER NOT NULL DEFAULT 0,
  reward_item1 INTEGER NOT NULL DEFAULT 0,
  reward_num1 INTEGER NOT NULL DEFAULT 0,
  reward_ratio1 INTEGER NOT NULL DEFAULT 0,
  reward_item2 INTEGER NOT NULL DEFAULT 0,
  reward_num2 INTEGER NOT NULL DEFAULT 0,
  reward_ratio2 INTEGER NOT NULL DEFAULT 0,
  reward_item3 INTEGER NOT NULL DEFAULT 0,
  reward_num3 INTEGER NOT NULL DEFAULT 0,
  reward_ratio3 INTEGER NOT NULL DEFAULT 0,
  reward_item4 INTEGER NOT NULL DEFAULT 0,
  reward_num4 INTEGER NOT NULL DEFAULT 0,
  reward_ratio4 INTEGER NOT NULL DEFAULT 0,
  reward_item5 INTEGER NOT NULL DEFAULT 0,
  reward_num5 INTEGER NOT NULL DEFAULT 0,
  reward_ratio5 INTEGER NOT NULL DEFAULT 0,
  reward_item6 INTEGER NOT NULL DEFAULT 0,
  reward_num6 INTEGER NOT NULL DEFAULT 0,
  reward_ratio6 INTEGER NOT NULL DEFAULT 0,
  reward_item7 INTEGER NOT NULL DEFAULT 0,
  reward_num7 INTEGER NOT NULL DEFAULT 0,
  reward_ratio7 INTEGER NOT NULL DEFAULT 0,
  reward_item8 INTEGER NOT NULL DEFAULT 0,
  reward_num8 INTEGER NOT NULL DEFAULT 0,
  reward_ratio8 INTEGER NOT NULL DEFAULT 0,
  reward_item9 INTEGER NOT NULL DEFAULT 0,
  reward_num9 INTEGER NOT NULL DEFAULT 0,
  reward_ratio9 INTEGER NOT NULL DEFAULT 0,
  reward_item10 INTEGER NOT NULL DEFAULT 0,
  reward_num10 INTEGER NOT NULL DEFAULT 0,
  reward_ratio10 INTEGER NOT NULL DEFAULT 0,
  goal INTEGER NOT NULL DEFAULT 0,
  cd_time INTEGER NOT NULL DEFAULT 0
);
INSERT INTO stage_activity_info (id, stage_id, activity_id, pos_id, difficulty, name, description, pic, type, level, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday, open_time, energy, limits, s_map_file, enemy_power, form_id, reward_gold, reward_exp, reward_max) VALUES (1, 1301, 1, 1, 1, 10, 10, 'act_1', 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 6, 3, 'battle_1', 100, 101, 500, 50, 1);

CREATE TABLE stage_info (
  id INTEGER NOT NULL DEFAULT 0,
  map_id INTEGER NOT NULL DEFAULT 0,
  pos_id INTEGER NOT NULL DEFAULT 0,
  difficulty INTEGER NOT NULL DEFAULT 0,
  name INTEGER NOT NULL DEFAULT 0,
  description INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  pre_stage INTEGER NOT NULL DEFAULT 0,
  next_stage INTEGER NOT NULL DEFAULT 0,
  unlock_stage INTEGER NOT NULL DEFAULT 0,
  energy INTEGER NOT NULL DEFAULT 0,
  limits INTEGER NOT NULL DEFAULT 0,
  s_map_file TEXT NOT NULL DEFAULT 'NULL',
  s_weather TEXT NOT NULL DEFAULT 'NULL',
  s_fog_file TEXT NOT NULL DEFAULT 'NULL',
  enemy_role_id INTEGER NOT NULL DEFAULT 0,
  enemy_power INTEGER NOT NULL DEFAULT 0,
  form_id INTEGER NOT NULL DEFAULT 0,
  story_id1 INTEGER NOT NULL DEFAULT 0,
  story_id2 INTEGER NOT NULL DEFAULT 0,
  story_id3 INTEGER NOT NULL DEFAULT 0,
  reward_gold INTEGER NOT NULL DEFAULT 0,
  reward_exp INTEGER NOT NULL DEFAULT 0,
  output_type INTEGER NOT NULL DEFAULT 0,
  output_capacity INTEGER NOT NULL DEFAULT 0,
  output_num INTEGER NOT NULL DEFAULT 0,
  output_period INTEGER NOT NULL DEFAULT 0,
  box_type INTEGER NOT NULL DEFAULT 0,
  box_item_id INTEGER NOT NULL DEFAULT 0,
  box_item_num INTEGER NOT NULL DEFAULT 0,
  box_star_num INTEGER NOT NULL DEFAULT 0,
  reward_max INTEGER NOT NULL DEFAULT 0,
  reward_item1 INTEGER NOT NULL DEFAULT 0,
  reward_num1 INTEGER NOT NULL DEFAULT 0,
  reward_ratio1 INTEGER NOT NULL DEFAULT 0,
  reward_item2 INTEGER NOT NULL DEFAULT 0,
  reward_num2 INTEGER NOT NULL DEFAULT 0,
  reward_ratio2 INTEGER NOT NULL DEFAULT 0,
  reward_item3 INTEGER NOT NULL DEFAULT 0,
  reward_num3 INTEGER NOT NULL DEFAULT 0,
  reward_ratio3 INTEGER NOT NULL DEFAULT 0,
  reward_item4 INTEGER NOT NULL DEFAULT 0,
  reward_num4 INTEGER NOT NULL DEFAULT 0,
  reward_ratio4 INTEGER NOT NULL DEFAULT 0,
  reward_item5 INTEGER NOT NULL DEFAULT 0,
  reward_num5 INTEGER NOT NULL DEFAULT 0,
  reward_ratio5 INTEGER NOT NULL DEFAULT 0,
  reward_item6 INTEGER NOT NULL DEFAULT 0,
  reward_num6 INTEGER NOT NULL DEFAULT 0,
  reward_ratio6 INTEGER NOT NULL DEFAULT 0,
  reward_item7 INTEGER NOT NULL DEFAULT 0,
  reward_num7 INTEGER NOT NULL DEFAULT 0,
  reward_ratio7 INTEGER NOT NULL DEFAULT 0,
  reward_item8 INTEGER NOT NULL DEFAULT 0,
  reward_num8 INTEGER NOT NULL DEFAULT 0,
  reward_ratio8 INTEGER NOT NULL DEFAULT 0,
  reward_item9 INTEGER NOT NULL DEFAULT 0,
  reward_num9 INTEGER NOT NULL DEFAULT 0,
  reward_ratio9 INTEGER NOT NULL DEFAULT 0,
  reward_item10 INTEGER NOT NULL DEFAULT 0,
  reward_num10 INTEGER NOT NULL DEFAULT 0,
  reward_ratio10 INTEGER NOT NULL DEFAULT 0,
  goal INTEGER NOT NULL DEFAULT 0,
  must_item1 INTEGER NOT NULL DEFAULT 0,
  must_num1 INTEGER NOT NULL DEFAULT 0,
  must_item2 INTEGER NOT NULL DEFAULT 0,
  must_num2 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, description, type, level, pre_stage, next_stage, unlock_stage, energy, limits, s_map_file, s_weather, s_fog_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, reward_max, reward_item1, reward_num1, reward_ratio1, goal, reward_item2, reward_num2, reward_ratio2) VALUES (1101, 1, 1, 1, 10, 10, 1, 1, 0, 1102, 1102, 6, 3, 'battle_1', 'NULL', 'NULL', 3, 100, 101, 100, 50, 1, 1001, 1, 50, 1, 2, 1, 10);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, description, type, level, pre_stage, next_stage, unlock_stage, energy, limits, s_map_file, s_weather, s_fog_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, reward_max, reward_item1, reward_num1, reward_ratio1, goal) VALUES (1102, 1, 2, 1, 11, 11, 1, 2, 1101, 1103, 1103, 6, 3, 'battle_1', 'NULL', 'NULL', 3, 100, 101, 100, 50, 1, 1001, 1, 50, 1);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, description, type, level, pre_stage, next_stage, unlock_stage, energy, limits, s_map_file, s_weather, s_fog_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, reward_max, reward_item1, reward_num1, reward_ratio1, goal) VALUES (1103, 1, 3, 1, 12, 12, 1, 3, 1102, 0, 0, 6, 3, 'battle_1', 'NULL', 'NULL', 3, 100, 101, 100, 50, 1, 1001, 1, 50, 1);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, description, type, level, pre_stage, next_stage, unlock_stage, energy, limits, s_map_file, s_weather, s_fog_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, reward_max, reward_item1, reward_num1, reward_ratio1, goal) VALUES (1203, 1, 1, 2, 12, 12, 1, 3, 0, 1204, 1204, 12, 3, 'battle_1', 'NULL', 'NULL', 3, 200, 101, 200, 100, 1, 1001, 1, 50, 1);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, description, type, level, pre_stage, next_stage, unlock_stage, energy, limits, s_map_file, s_weather, s_fog_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, reward_max, reward_item1, reward_num1, reward_ratio1, goal) VALUES (1204, 1, 2, 2, 12, 12, 1, 4, 1203, 0, 0, 12, 3, 'battle_1', 'NULL', 'NULL', 3, 200, 101, 200, 100, 0, 0, 0, 0, 1);
INSERT INTO stage_info (id, map_id, pos_id, difficulty, name, description, type, level, pre_stage, next_stage, unlock_stage, energy, limits, s_map_file, s_weather, s_fog_file, enemy_role_id, enemy_power, form_id, reward_gold, reward_exp, output_type, output_capacity, output_num, output_period, goal) VALUES (1301, 13, 1, 1, 12, 12, 3, 5, 0, 0, 0, 0, 3, 'battle_1', 'NULL', 'NULL', 3, 300, 101, 0, 0, 1, 500, 50, 10, 1);

CREATE TABLE story_info (
  id INTEGER NOT NULL DEFAULT 0,
  session_id INTEGER NOT NULL DEFAULT 0,
  session_type INTEGER NOT NULL DEFAULT 0,
  avatar TEXT NOT NULL DEFAULT 'NULL',
  name INTEGER NOT NULL DEFAULT 0,
  avatar_position INTEGER NOT NULL DEFAULT 0,
  info_describe INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE suit_info (
  suits INTEGER NOT NULL DEFAULT 0,
  life_factor REAL NOT NULL DEFAULT 0,
  dmg_factor1 INTEGER NOT NULL DEFAULT 0,
  dmg_factor2 INTEGER NOT NULL DEFAULT 0,
  dmg_factor3 INTEGER NOT NULL DEFAULT 0,
  dmg_factor4 INTEGER NOT NULL DEFAULT 0
);
INSERT INTO suit_info (suits, life_factor, dmg_factor1, dmg_factor2, dmg_factor3, dmg_factor4) VALUES (1, 1.0, 100, 100, 100, 100);
INSERT INTO suit_info (suits, life_factor, dmg_factor1, dmg_factor2, dmg_factor3, dmg_factor4) VALUES (2, 1.0, 100, 100, 100, 100);
INSERT INTO suit_info (suits, life_factor, dmg_factor1, dmg_factor2, dmg_factor3, dmg_factor4) VALUES (3, 1.0, 100, 100, 100, 100);
INSERT INTO suit_info (suits, life_factor, dmg_factor1, dmg_factor2, dmg_factor3, dmg_factor4) VALUES (4, 1.0, 100, 100, 100, 100);

CREATE TABLE tve_form_info (
  id INTEGER NOT NULL DEFAULT 0,
  level_id INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  hero_pos_x REAL NOT NULL DEFAULT 0,
  hero_pos_y REAL NOT NULL DEFAULT 0,
  hero_pos_z REAL NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  wave INTEGER NOT NULL DEFAULT 0,
  show_type INTEGER NOT NULL DEFAULT 0,
  skill_order INTEGER NOT NULL DEFAULT 0
);
INSERT INTO tve_form_info (id, level_id, hero_id, hero_pos_x, hero_pos_y, hero_pos_z, army_id, team_shape, member_num, pos_x, pos_y, pos_z, team_type, card_id, suits, num, level, quality, grade, star, wave, show_type) VALUES (1, 1, 3, 0.0, 0.0, -2.0, 101, 1, 10, 0.0, 0.0, -4.0, 1, 3, 3, 3, 1, 1, 1, 1, 1, 2);

CREATE TABLE tve_form_list (
  id INTEGER NOT NULL DEFAULT 0,
  level_id INTEGER NOT NULL DEFAULT 0,
  hero_id INTEGER NOT NULL DEFAULT 0,
  hero_pos_x REAL NOT NULL DEFAULT 0,
  hero_pos_y REAL NOT NULL DEFAULT 0,
  hero_pos_z REAL NOT NULL DEFAULT 0,
  army_id INTEGER NOT NULL DEFAULT 0,
  team_shape INTEGER NOT NULL DEFAULT 0,
  member_num INTEGER NOT NULL DEFAULT 0,
  pos_x REAL NOT NULL DEFAULT 0,
  pos_y REAL NOT NULL DEFAULT 0,
  pos_z REAL NOT NULL DEFAULT 0,
  team_type INTEGER NOT NULL DEFAULT 0,
  card_id INTEGER NOT NULL DEFAULT 0,
  suits INTEGER NOT NULL DEFAULT 0,
  num INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  quality INTEGER NOT NULL DEFAULT 0,
  grade INTEGER NOT NULL DEFAULT 0,
  star INTEGER NOT NULL DEFAULT 0,
  status INTEGER NOT NULL DEFAULT 0,
  wave INTEGER NOT NULL DEFAULT 0,
  show_type INTEGER NOT NULL DEFAULT 0,
  skill_order INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE tve_stage_info (
  id INTEGER NOT NULL DEFAULT 0,
  wave_id INTEGER NOT NULL DEFAULT 0,
  type INTEGER NOT NULL DEFAULT 0,
  goal INTEGER NOT NULL DEFAULT 0,
  s_map_file TEXT NOT NULL DEFAULT 'NULL',
  s_weather TEXT NOT NULL DEFAULT 'NULL',
  enemy_power INTEGER NOT NULL DEFAULT 0,
  form_id INTEGER NOT NULL DEFAULT 0,
  reward_money INTEGER NOT NULL DEFAULT 0,
  reward_gold INTEGER NOT NULL DEFAULT 0,
  reward_exp INTEGER NOT NULL DEFAULT 0,
  reward_max INTEGER NOT NULL DEFAULT 0,
  reward_item1 INTEGER NOT NULL DEFAULT 0,
  reward_num1 INTEGER NOT NULL DEFAULT 0,
  reward_ratio1 REAL NOT NULL DEFAULT 0,
  reward_item2 INTEGER NOT NULL DEFAULT 0,
  reward_num2 INTEGER NOT NULL DEFAULT 0,
  reward_ratio2 REAL NOT NULL DEFAULT 0,
  reward_item3 INTEGER NOT NULL DEFAULT 0,
  reward_num3 INTEGER NOT NULL DEFAULT 0,
  reward_ratio3 REAL NOT NULL DEFAULT 0,
  reward_item4 INTEGER NOT NULL DEFAULT 0,
  reward_num4 INTEGER NOT NULL DEFAULT 0,
  reward_ratio4 REAL NOT NULL DEFAULT 0,
  reward_item5 INTEGER NOT NULL DEFAULT 0,
  reward_num5 INTEGER NOT NULL DEFAULT 0,
  reward_ratio5 REAL NOT NULL DEFAULT 0,
  reward_item6 INTEGER NOT NULL DEFAULT 0,
  reward_num6 INTEGER NOT NULL DEFAULT 0,
  reward_ratio6 REAL NOT NULL DEFAULT 0,
  reward_item7 INTEGER NOT NULL DEFAULT 0,
  reward_num7 INTEGER NOT NULL DEFAULT 0,
  reward_ratio7 REAL NOT NULL DEFAULT 0,
  reward_item8 INTEGER NOT NULL DEFAULT 0,
  reward_num8 INTEGER NOT NULL DEFAULT 0,
  reward_ratio8 REAL NOT NULL DEFAULT 0,
  reward_item9 INTEGER NOT NULL DEFAULT 0,
  reward_num9 INTEGER NOT NULL DEFAULT 0,
  reward_ratio9 REAL NOT NULL DEFAULT 0,
  reward_item10 INTEGER NOT NULL DEFAULT 0,
  reward_num10 INTEGER NOT NULL DEFAULT 0,
  reward_ratio10 REAL NOT NULL DEFAULT 0
);
INSERT INTO tve_stage_info (id, wave_id, type, goal, s_map_file, enemy_power, form_id) VALUES (1, 1, 1, 1, 'Battle_Scene_02', 100, 1);
INSERT INTO tve_stage_info (id, wave_id, type, goal, s_map_file, enemy_power, form_id) VALUES (2, 2, 3, 0, 'NULL', 0, 0);
INSERT INTO tve_stage_info (id, wave_id, type, goal, s_map_file, enemy_power, form_id) VALUES (3, 3, 2, 0, 'NULL', 0, 0);
INSERT INTO tve_stage_info (id, wave_id, type, goal, s_map_file, enemy_power, form_id) VALUES (4, 4, 1, 1, 'Battle_Scene_02', 100, 1);

CREATE TABLE user_config (
  id INTEGER NOT NULL DEFAULT 0,
  user_id TEXT NOT NULL DEFAULT 'NULL',
  token TEXT NOT NULL DEFAULT 'NULL'
);

CREATE TABLE user_info (
  id INTEGER NOT NULL DEFAULT 0,
  user_name TEXT NOT NULL DEFAULT 'NULL',
  avatar_id INTEGER NOT NULL DEFAULT 0,
  level INTEGER NOT NULL DEFAULT 0,
  exp INTEGER NOT NULL DEFAULT 0,
  health INTEGER NOT NULL DEFAULT 0,
  energy INTEGER NOT NULL DEFAULT 0,
  gold INTEGER NOT NULL DEFAULT 0,
  gem INTEGER NOT NULL DEFAULT 0,
  force INTEGER NOT NULL DEFAULT 0,
  honor INTEGER NOT NULL DEFAULT 0,
  form_count INTEGER NOT NULL DEFAULT 0,
  atk_form_id INTEGER NOT NULL DEFAULT 0,
  def_form_id INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE user_level_info (
  lv INTEGER NOT NULL DEFAULT 0,
  exp INTEGER NOT NULL DEFAULT 0,
  energy INTEGER NOT NULL DEFAULT 0,
  stamina INTEGER NOT NULL DEFAULT 0,
  army_num INTEGER NOT NULL DEFAULT 0,
  guide_id INTEGER NOT NULL DEFAULT 0,
  lvup_give_energy INTEGER NOT NULL DEFAULT 0,
  lvup_give_stamina INTEGER NOT NULL DEFAULT 0
);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (1, 100, 51, 10, 11, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (2, 200, 52, 10, 12, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (3, 300, 53, 10, 13, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (4, 400, 54, 10, 14, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (5, 500, 55, 10, 15, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (6, 600, 56, 10, 16, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (7, 700, 57, 10, 17, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (8, 800, 58, 10, 18, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (9, 900, 59, 10, 19, 10, 5);
INSERT INTO user_level_info (lv, exp, energy, stamina, army_num, lvup_give_energy, lvup_give_stamina) VALUES (10, 1000, 60, 10, 20, 10, 5);

CREATE TABLE user_list (
  id INTEGER NOT NULL DEFAULT 0,
  user_name TEXT NOT NULL DEFAULT 'NULL',
  self_status TEXT NOT NULL DEFAULT 'NULL',
  level INTEGER NOT NULL DEFAULT 0,
  exp INTEGER NOT NULL DEFAULT 0,
  energy INTEGER NOT NULL DEFAULT 0,
  stamina INTEGER NOT NULL DEFAULT 0,
  gold INTEGER NOT NULL DEFAULT 0,
  diamond INTEGER NOT NULL DEFAULT 0,
  arena_money INTEGER NOT NULL DEFAULT 0,
  show_force INTEGER NOT NULL DEFAULT 0,
  show_card_id INTEGER NOT NULL DEFAULT 0,
  guide_id INTEGER NOT NULL DEFAULT 0,
  vip INTEGER NOT NULL DEFAULT 0,
  gacha_cnt INTEGER NOT NULL DEFAULT 0,
  gacha_credit INTEGER NOT NULL DEFAULT 0
);
INSERT INTO user_list (id, user_name, self_status, level, exp, energy, stamina, gold, diamond, arena_money, show_force, show_card_id, guide_id, vip, gacha_cnt, gacha_credit) VALUES (1, 'Player 1', '', 1, 0, 100, 15, 200000, 10000, 1000, 100, 2, 2, 0, 5, 1000);

CREATE TABLE version_info (
  ver INTEGER NOT NULL DEFAULT 0
);
INSERT INTO version_info (ver) VALUES (1);

CREATE TABLE vip_info (
  id INTEGER NOT NULL DEFAULT 0,
  vip INTEGER NOT NULL DEFAULT 0,
  gem_num INTEGER NOT NULL DEFAULT 0,
  des INTEGER NOT NULL DEFAULT 0,
  ticket_num INTEGER NOT NULL DEFAULT 0,
  poewr_count INTEGER NOT NULL DEFAULT 0,
  gold_count INTEGER NOT NULL DEFAULT 0,
  elite_count INTEGER NOT NULL DEFAULT 0,
  arena_count INTEGER NOT NULL DEFAULT 0,
  friend_num INTEGER NOT NULL DEFAULT 0,
  str_crit1 INTEGER NOT NULL DEFAULT 0,
  str_crit2 INTEGER NOT NULL DEFAULT 0,
  guard_tower INTEGER NOT NULL DEFAULT 0,
  quick_gem INTEGER NOT NULL DEFAULT 0,
  arena_cd INTEGER NOT NULL DEFAULT 0,
  quick_more INTEGER NOT NULL DEFAULT 0,
  Boss_Attack INTEGER NOT NULL DEFAULT 0,
  Boss_Inspire INTEGER NOT NULL DEFAULT 0,
  Boss_relive INTEGER NOT NULL DEFAULT 0
);
INSERT INTO vip_info (id, vip, gem_num, des, ticket_num, poewr_count, gold_count, elite_count, arena_count, friend_num) VALUES (1, 0, 0, 0, 0, 2, 2, 3, 5, 20);
INSERT INTO vip_info (id, vip, gem_num, des, ticket_num, poewr_count, gold_count, elite_count, arena_count, friend_num) VALUES (2, 1, 100, 0, 1, 3, 3, 3, 5, 20);
INSERT INTO vip_info (id, vip, gem_num, des, ticket_num, poewr_count, gold_count, elite_count, arena_count, friend_num, arena_cd, quick_gem) VALUES (3, 2, 200, 0, 2, 4, 4, 3, 5, 20, 1, 1);
