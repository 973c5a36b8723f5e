/*
 * Keeps the client's local player state in step with the server. RegisterUpdateData attaches one
 * handler per broadcast name to the shared SocketClient. Each handler checks for its payload key,
 * parses the JSON into a network type and writes it into the LocalUserData singleton, SocialData
 * or their package and activity members, and most then fire the UI refresh callback through
 * UpdateUI. The static helpers read config tables, convert equipment between network rows, table
 * rows and EquipData, resolve an item's kind from id ranges, and edit the formation dictionary
 * formDatasDic[1] that several methods share.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Base.Db;

using Welvavex.Base.UI;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Base.Util;



namespace Welvavex.Logic.UData
{
    public partial class Formula_cs
    {
        /// <summary>
        /// Only subscribes handlers and processes no data itself. From then on SocketClient invokes
        /// each lambda with the parsed JSON object of a broadcast whose name matches. Every handler
        /// reads only the keys it checks, so a payload missing a key simply skips that section.
        /// </summary>
        public static void RegisterUpdateData()
        {
            // --- updatePurchase ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updatePurchase", (JsonObject jo) =>
            {
                // The meta, purchase and changeInfo sections are independent and run in this
                // order, so a payload can carry any mix of them. UpdateUI at the end runs even
                // when none are present.
                if (jo.ContainsKey("meta"))
                {
                    // The as cast yields null instead of throwing when the value is not a JSON
                    // object, and that null is passed on to Parse.
                    JsonObject metaObj = jo["meta"] as JsonObject;
                    playerMeta pmeta = playerMeta.Parse(metaObj);
                    LocalUserData.GetInstance().NetUpdata_Meta(pmeta);
                }
                if (jo.ContainsKey("purchase"))
                {
                    JsonObject pObj = jo["purchase"] as JsonObject;
                    purchaseInfo pInfo = purchaseInfo.Parse(pObj);
                    LocalUserData.GetInstance().UpdataPurchaseInfo(pInfo);
                }

                if (jo.ContainsKey("changeInfo"))
                {
                    JsonObject changeObj = jo["changeInfo"] as JsonObject;
                    vipChange changeinfo = vipChange.Parse(changeObj);
                    // changeInfo carries limits that are copied straight onto fields: the gold and
                    // energy purchase totals, the arena buy count, the friend cap on SocialData,
                    // and a maximum passed to UpdateDottMaxCount.
                    LocalUserData.GetInstance().good.gold_sum_times = changeinfo.gold_total;
                    LocalUserData.GetInstance().good.energy_sum_times = changeinfo.energy_total;
                    LocalUserData.GetInstance().good.buyTotalTimes = changeinfo.arenaBuyCount;
                    SocialData.Get().maxFriend = changeinfo.maxFriend;

                    LocalUserData.GetInstance().GameActInstance.UpdateDottMaxCount(changeinfo.gloryMaxTime);
                }



                UpdateUI();
            });

            // --- updateCard ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateCard", (JsonObject jo) =>
            {
                // Unlike updatePurchase, this handler refreshes the UI only when the card key is
                // present.
                if (jo.ContainsKey("card"))
                {
                    List<object> card = jo["card"] as List<object>;
                    // The foreach casts every element to JsonObject, so the list must contain only
                    // JSON objects or the cast throws. Each card is merged one at a time through
                    // NetUpdata_Card.
                    foreach (JsonObject c in card)
                    {
                        playerCard pcard = playerCard.Parse(c);
                        LocalUserData.GetInstance().NetUpdata_Card(pcard);
                    }
                    UpdateUI();
                }
            });

            // --- updateShop ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateShop", (JsonObject jo) =>
            {
                // shopType defaults to 0 when the key is absent. Convert.ToInt32 accepts whichever
                // numeric type the JSON parser produced, for example a long 3 or a double 3.0, and
                // both give 3.
                int shopType = 0;
                if (jo.ContainsKey("shopType"))
                {
                    shopType = System.Convert.ToInt32(jo["shopType"]);
                }
                if (jo.ContainsKey("list"))
                {
                    List<object> shoplist = jo["list"] as List<object>;
                    List<shopList> listshop = new List<shopList>();
                    listshop.Clear();
                    foreach (JsonObject c in shoplist)
                    {
                        shopList list = shopList.Parse(c);
                        listshop.Add(list);
                    }
                    // The whole parsed list goes over in one call together with shopType, rather
                    // than item by item.
                    LocalUserData.GetInstance().RefArenaShop(listshop, shopType);
                }
                UpdateUI();
            });

            // --- updateEqptChip ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateEqptChip", (JsonObject jo) =>
            {
                // The chips are collected into one list and handed to UpPlerFragItem as a batch.
                // This handler does not call UpdateUI.
                if (jo.ContainsKey("eqptChip"))
                {
                    List<object> eqptChipList = jo["eqptChip"] as List<object>;
                    List<cellMap> cmap = new List<cellMap>();
                    cmap.Clear();
                    foreach (JsonObject chip in eqptChipList)
                    {
                        cellMap pcard = cellMap.Parse(chip);
                        cmap.Add(pcard);
                    }
                    LocalUserData.GetInstance().mPlayerPackageData.UpPlerFragItem(cmap);
                }

            });



            // --- updateProp ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateProp", (JsonObject jo) =>
            {
                // Props follow the same batch pattern as chips, but this handler does refresh the
                // UI afterwards.
                if (jo.ContainsKey("prop"))
                {
                    List<object> propList = jo["prop"] as List<object>;
                    List<cellMap> clist = new List<cellMap>();
                    clist.Clear();
                    foreach (JsonObject c in propList)
                    {
                        cellMap list = cellMap.Parse(c);
                        clist.Add(list);
                    }
                    LocalUserData.GetInstance().mPlayerPackageData.UpPlerPack(clist);
                    UpdateUI();
                }
            });

            // --- joinArena ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("joinArena", (JsonObject jo) =>
            {
                // The arena info is a single object, not a list, and it replaces the rank through
                // RefresharenaRank.
                if (jo.ContainsKey("arenaInfo"))
                {
                    JsonObject jo_arenaInfo = jo["arenaInfo"] as JsonObject;
                    arenaRank ar = arenaRank.Parse(jo_arenaInfo);
                    LocalUserData.GetInstance().RefresharenaRank(ar);
                    UpdateUI();
                }
            });

            // --- updateMeta ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateMeta", (JsonObject jo) =>
            {
                if (jo.ContainsKey("meta"))
                {
                    JsonObject metaDdata = jo["meta"] as JsonObject;
                    playerMeta pmeta = playerMeta.Parse(metaDdata);
                    // Passes true as the second argument, whereas updatePurchase uses the
                    // one-argument form for the same meta payload.
                    LocalUserData.GetInstance().NetUpdata_Meta(pmeta, true);
                    UpdateUI();
                }
            });

            // --- addFriend ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("addFriend", (JsonObject jo) =>
            {
                if (jo.ContainsKey("friend"))
                {
                    JsonObject jo_friend = jo["friend"] as JsonObject;
                    playerFriend friend = playerFriend.Parse(jo_friend);
                    // The friend is added through a method that also takes it off the
                    // pending-application list. UpdateUI runs first, and then the "friendlist"
                    // event is dispatched with a null payload for listeners of that event.
                    SocialData.Get().AddNewFriend_RemoveFromApplyList(friend);
                    UpdateUI();
                    EventSystem.Instance().DispatchEvent("friendlist", null);
                }
            });

            // --- updateRemoveFriend ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateRemoveFriend", (JsonObject jo) =>
            {
                if (jo.ContainsKey("playerId"))
                {
                    // The id is read with an as cast, so a value that is not a string reaches
                    // deleteFriendById as null.
                    SocialData.Get().deleteFriendById(jo["playerId"] as string);
                    UpdateUI();
                }
            });

            // --- applyFriend ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("applyFriend", (JsonObject jo) =>
            {
                if (jo.ContainsKey("friend"))
                {
                    JsonObject jo_friend = jo["friend"] as JsonObject;
                    playerFriend friend = playerFriend.Parse(jo_friend);
                    // The applicant is appended straight to applyingFriend with no duplicate check
                    // here, so a repeated broadcast adds the same friend twice.
                    SocialData.Get().applyingFriend.Add(friend);
                    UpdateUI();
                }
            });

            // --- updateRune ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateRune", (JsonObject jo) =>
            {
                if (jo.ContainsKey("rune"))
                {
                    List<object> rune = jo["rune"] as List<object>;
                    foreach (JsonObject r in rune)
                    {
                        playerRune prune = playerRune.Parse(r);
                        // Every rune is passed with false as the second argument of
                        // AddRuneListData.
                        LocalUserData.GetInstance().AddRuneListData(prune, false);
                    }
                    UpdateUI();
                }
            });

            // --- updateArmy ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateArmy", (JsonObject jo) =>
            {
                if (jo.ContainsKey("army"))
                {
                    List<object> army = jo["army"] as List<object>;
                    foreach (JsonObject a in army)
                    {
                        // Each army card is added individually through AddArmyData, and the UI is
                        // refreshed once after the loop.
                        playerArmyCard pArmy = playerArmyCard.Parse(a);
                        LocalUserData.GetInstance().AddArmyData(pArmy);
                    }
                    UpdateUI();
                }
            });

            // --- updateTreasure ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateTreasure", (JsonObject jo) =>
            {

                if (jo.ContainsKey("treasure"))
                {
                    // Treasures use the same equipment parser and UpdateEquipItem as
                    // updateEquipment; only the payload key differs.
                    List<object> equipList = jo["treasure"] as List<object>;
                    foreach (JsonObject t in equipList)
                    {
                        equipment pequip = equipment.Parse(t);
                        LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(pequip);
                    }
                    UpdateUI();
                }
            });

            //--updateTreasureChip--
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateTreasureChip", (JsonObject jo) =>
            {
                if (jo.ContainsKey("treasureChip"))
                {

                    // The parsed chips are passed as a single list to GameActInstance.IsRemove. No
                    // UI refresh follows.
                    List<object> chipList = jo["treasureChip"] as List<object>;
                    List<chipInfo> cinfo = new List<chipInfo>();
                    if (0 < cinfo.Count)
                    {
                        cinfo.Clear();
                    }
                    foreach (JsonObject chip in chipList)
                    {
                        chipInfo pchip = chipInfo.Parse(chip);
                        cinfo.Add(pchip);
                    }
                    LocalUserData.GetInstance().GameActInstance.IsRemove(cinfo);
                }

            });

            // --- newPvpHistory ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("newPvpHistory", (JsonObject jo) =>
            {
                if (jo.ContainsKey("pvpHistory"))
                {
                    JsonObject joPvpHistory = jo["pvpHistory"] as JsonObject;
                    pvpHistory history = pvpHistory.Parse(joPvpHistory);

                    // A single history record is passed to AddPvpHistoryAtIndexZero. This handler
                    // does not refresh the UI.
                    LocalUserData.GetInstance().AddPvpHistoryAtIndexZero(history);
                }
            });
            // --- updateBuilding ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateBuilding", (JsonObject jo) =>
            {
                // Logs the whole payload through a forced assertion on every updateBuilding
                // broadcast. Its result is not checked, and the building is processed afterwards.
                Logger.Assert(false, "jo" + jo.ToString());
                if (jo.ContainsKey("building"))
                {
                    JsonObject building = jo["building"] as JsonObject;
                    playerBuilding pBuilding = playerBuilding.Parse(building);
                    LocalUserData.GetInstance().NetUpdateBuildingData(pBuilding);
                    UpdateUI();
                }
            });
            #region updateEquipment
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateEquipment", (JsonObject jo) =>
            {
                if (jo.ContainsKey("eqpt"))
                {
                    // Each equipment entry is merged on its own through UpdateEquipItem, and the
                    // UI is refreshed once after all of them.
                    List<object> equipList = jo["eqpt"] as List<object>;
                    foreach (JsonObject t in equipList)
                    {
                        equipment pequip = equipment.Parse(t);
                        LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(pequip);
                    }

                    UpdateUI();
                }
            });
            #endregion

            // --- pushNewMail ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("pushNewMail", (JsonObject jo) =>
            {
                if (jo.ContainsKey("newMail"))
                {
                    // The mails are enqueued in payload order, and the UI is refreshed once after
                    // the loop.
                    List<object> mails = jo["newMail"] as List<object>;
                    foreach (JsonObject t in mails)
                    {
                        playerMail pequip = playerMail.Parse(t);
                        LocalUserData.GetInstance().MailEnqueue(pequip);
                    }

                    UpdateUI();
                }
            });

            #region updateMission
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateMission", (JsonObject jo) =>
            {
                if (jo.ContainsKey("mission"))
                {
                    // For every mission, the static quest row is looked up first, although only
                    // new entries store it.
                    List<object> missions = jo["mission"] as List<object>;
                    foreach (JsonObject j in missions)
                    {
                        playerMission pmission = playerMission.Parse(j);
                        quest_info.quest_info_data pquest_info_data = GetAllQuestInfoById(pmission.id);

                        // An id already in missionsDic takes the update path, so a repeated id
                        // within one payload is inserted once and then updated. For example, [{id
                        // 5}, {id 5}] adds one MissionData and then refreshes its done flag.
                        if (LocalUserData.GetInstance().missionsDic.ContainsKey(pmission.id))
                        {
                            MissionData md = LocalUserData.GetInstance().missionsDic[pmission.id];

                            // An existing entry keeps its quest data and mission object. Only done
                            // is copied from the payload, and md.done is then recomputed from it.
                            md.mission.done = pmission.done;
                            md.done = MissionDone(md);
                        }
                        else
                        {
                            MissionData md = new MissionData();
                            md.mission = pmission;
                            md.data = pquest_info_data;
                            md.done = MissionDone(md);
                            // New entries go into both the missions list and missionsDic, and the
                            // two must stay in step. The ContainsKey check above keeps
                            // Dictionary.Add from throwing on a duplicate id.
                            LocalUserData.GetInstance().missions.Add(md);
                            LocalUserData.GetInstance().missionsDic.Add(md.mission.id, md);
                        }
                    }

                    UpdateUI();
                }

                #region updateActivityQuest
                // act_quest is read from the same updateMission payload, independent of the
                // mission key. UpdateUI can therefore run twice for one broadcast when both keys
                // are present.
                if (jo.ContainsKey("act_quest"))
                {
                    List<object> actQuestList = jo["act_quest"] as List<object>;
                    foreach (JsonObject j in actQuestList)
                    {
                        playerMission pmission = playerMission.Parse(j);
                        LocalUserData.GetInstance().UpdateActivityQuest(pmission);
                    }
                    UpdateUI();
                }
                #endregion

            });
            #endregion

            #region updateDaily
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateDaily", (JsonObject jo) =>
            {
                if (jo.ContainsKey("daily"))
                {
                    List<object> missions = jo["daily"] as List<object>;
                    foreach (JsonObject j in missions)
                    {
                        playerMission pmission = playerMission.Parse(j);
                        daily_reward_info.daily_reward_info_data pquest_info_data = GetAllDailyQuestInfoById(pmission.id);

                        // Daily missions follow the same insert-or-update pattern, kept in
                        // dailyMissions and dailyMissionsDic, with DailyMissionDone computing the
                        // flag.
                        if (LocalUserData.GetInstance().dailyMissionsDic.ContainsKey(pmission.id))
                        {
                            DailyMissionData md = LocalUserData.GetInstance().dailyMissionsDic[pmission.id];

                            md.mission.done = pmission.done;
                            md.done = DailyMissionDone(md);
                        }
                        else
                        {
                            DailyMissionData md = new DailyMissionData();
                            md.mission = pmission;
                            md.data = pquest_info_data;
                            md.done = DailyMissionDone(md);
                            LocalUserData.GetInstance().dailyMissions.Add(md);
                            LocalUserData.GetInstance().dailyMissionsDic.Add(md.mission.id, md);
                        }
                    }

                    UpdateUI();
                }
            });
            #endregion

            // --- updateEnergyGoldShop ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updateEnergyGoldShop", (JsonObject jo) =>
            {
                if (jo.ContainsKey("shop"))
                {
                    JsonObject shopObj = jo["shop"] as JsonObject;
                    // The shop status is applied without a UI refresh.
                    LocalUserData.GetInstance().UpdateShopStatus(shopStatus.Parse(shopObj));
                }
            });
            // --- updatePvpStage ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updatePvpStage", (JsonObject jo) =>
            {
                if (jo.ContainsKey("pvpStage"))
                {
                    JsonObject pvpstage = jo["pvpStage"] as JsonObject;
                    // The PvP stage is applied without a UI refresh, unlike updatePvpCount below.
                    LocalUserData.GetInstance().NetPvpstage(playerPvpStage.Parse(pvpstage));

                }
            });
            // --- updatePvpCount ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updatePvpCount", (JsonObject jo) =>
            {
                if (jo.ContainsKey("pvpCount"))
                {
                    JsonObject paramCount = jo["pvpCount"] as JsonObject;
                    LocalUserData.GetInstance().NetUpdatePvpCount(playerPvpCount.Parse(paramCount));
                    UpdateUI();
                }
            });

            // --- dateChangeUpdate ---
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("dateChangeUpdate", (JsonObject jo) =>
            {
                if (jo.ContainsKey("sign"))
                {
                    JsonObject sign = jo["sign"] as JsonObject;
                    // Only the sign object of the date-change payload is read and applied.
                    LocalUserData.GetInstance().DateChangeUpdate(playerSign.Parse(sign));
                    UpdateUI();
                }
            });

            // --- updatePlayerGlory ----
            Welvavex.Base.NetWork.SocketClient.ShareInstance().RegisterBroadcastEvent("updatePlayerGlory", (JsonObject jo) =>
            {
                // A missing data key only logs an assertion. UpdateUI runs on both paths.
                if (jo.ContainsKey("data"))
                {
                    LocalUserData.GetInstance().GameActInstance.UpdateDottStage(playerGlory.Parse(jo["data"] as JsonObject));
                }
                else
                {
                    Logger.Assert(false, " data not found! ");
                }
                UpdateUI();
            });
        }


        /// <summary>
        /// Every handler above refreshes the UI through this single static callback. The null check
        /// makes the call a no-op when nothing has assigned it, and a multicast delegate invokes
        /// all of its subscribers.
        /// </summary>
        public static void UpdateUI()
        {
            if (GUIEventMgr.EventRefreshUICB != null)
                GUIEventMgr.EventRefreshUICB();
        }


        /// <summary>
        /// Queries all_cards_info for rows where card_id equals the given id in string form. When
        /// no row matches, the assertion reports failure and null is returned; otherwise the first
        /// matching row is returned.
        /// </summary>
        public static Welvavex.Base.Db.all_cards_info.all_cards_info_data GetAllCardsInfoById(int card_id)
        {
            List<Welvavex.Base.Db.all_cards_info.all_cards_info_data> all_cards_info = null;
            all_cards_info = Welvavex.Base.Db.all_cards_info.GetDataByQuery(new string[]{
                    "card_id"
                }, new string[]{
                    "="
                }, new string[]{
                    System.Convert.ToString(card_id)
                }
            );
            if (!Welvavex.Base.Util.Logger.Assert(all_cards_info.Count > 0, "error! search table[all_cards_info] failed, card_id=" + card_id)) return null;

            return all_cards_info[0];
        }

        //根据基础卡牌id(all_cards_info)查询玩家灵魂数量
       static public int GetPlayerSoulNumByAllCardInfoCardId(int allCardsId)
        {
            // Returns 0 after logging when the role list has not been loaded yet, so callers
            // cannot tell this apart from a card with no souls.
            if (LocalUserData.GetInstance().roleDatas == null)
            {
                Logger.LogError(" GetPlayerSoulNumByAllCardInfoCardId: localUserdata roleDatas is Null! ");
                return 0;
            }

            // Maps the all_cards_info id through GetCardIdBySoulCardId and then scans roleDatas in
            // order. The first role whose card_id matches supplies soul_num, and 0 is returned
            // when none matches.
            int roleCardId = GetCardIdBySoulCardId(allCardsId);
            for (int i = 0, iMax = LocalUserData.GetInstance().roleDatas.Count; i < iMax; i++)
            {
                if (roleCardId == LocalUserData.GetInstance().roleDatas[i].cardListData.card_id)
                {
                    return LocalUserData.GetInstance().roleDatas[i].cardListData.soul_num;
                }
            }
            return 0;
        }

        //玩家恢复时间
        public static int GetSiaCool()
        {
            // Reads row 2 of recover_info and multiplies recover_time by 60, so a recover_time of
            // 5 gives 300.
            return Welvavex.Base.Db.recover_info.GetDataById(2).recover_time * 60;
        }

        //通过装备ID获取装备静态信息
        public static Welvavex.Base.Db.equipment_info.equipment_info_data GetEquipInfoById(int equipId)
        {

            // A missing row only logs an assertion and null is still returned, so callers must
            // handle null.
            Welvavex.Base.Db.equipment_info.equipment_info_data data = Welvavex.Base.Db.equipment_info.GetDataById(equipId);
            if (data == null)
            {
                Logger.Assert(false, "Query equipment_info failed! id : " + equipId);
            }
            return data;
        }

        /// <summary>
        /// Builds a new table row from a network equipment. The network's *_ehc fields map to the
        /// row's *_enhance fields, and eid maps to id.
        /// </summary>
        public static Welvavex.Base.Db.equipment_list.equipment_list_data GetEquipListByNetEquip(Welvavex.Base.NetWork.equipment equip)
        {
            Welvavex.Base.Db.equipment_list.equipment_list_data data = new Welvavex.Base.Db.equipment_list.equipment_list_data()
            {
                level = equip.level,
                id = equip.eid,
                ph_atk = equip.ph_atk,
                mg_atk = equip.mg_atk,
                ph_def = equip.ph_def,
                mg_def = equip.mg_def,
                hp = equip.hp,
                ph_atk_enhance = equip.ph_atk_ehc,
                mg_atk_enhance = equip.mg_atk_ehc,
                ph_def_enhance = equip.ph_def_ehc,
                mg_def_enhance = equip.mg_def_ehc,
                hp_enhance = equip.hp_ehc,
                skill_enhance = equip.skill_ehc,
                team_index = equip.team_index
            };

            return data;
        }

        /// <summary>
        /// Builds a row from static equipment info with level fixed at 1. team_index is not set and
        /// keeps its default.
        /// </summary>
        public static Welvavex.Base.Db.equipment_list.equipment_list_data GetEquipListByEquipInfo(Welvavex.Base.Db.equipment_info.equipment_info_data equip)
        {
            Welvavex.Base.Db.equipment_list.equipment_list_data data = new Welvavex.Base.Db.equipment_list.equipment_list_data()
            {
                level = 1,
                id = equip.id,
                ph_atk = equip.ph_atk,
                mg_atk = equip.mg_atk,
                ph_def = equip.ph_def,
                mg_def = equip.mg_def,
                hp = equip.hp,
                ph_atk_enhance = equip.ph_atk_enhance,
                mg_atk_enhance = equip.mg_atk_enhance,
                ph_def_enhance = equip.ph_def_enhance,
                mg_def_enhance = equip.mg_def_enhance,
                hp_enhance = equip.hp_enhance,
                skill_enhance = equip.skill_enhance
            };
            return data;
        }


        /// <summary>
        /// Wraps the network equipment in an EquipData built with 2 as its second argument, and
        /// calls Fresh before the object is returned.
        /// </summary>
        public static EquipData GetEquipDataByNetEquip(Welvavex.Base.NetWork.equipment equip)
        {
            EquipData eData = new EquipData(equip, 2);
            eData.Fresh();
            return eData;
        }

        /// <summary>
        /// Does the same for a table row: EquipData is built with 2 as its second argument and
        /// Fresh runs before the result is returned.
        /// </summary>
        public static EquipData GetEquipDataByEquipList(Welvavex.Base.Db.equipment_list.equipment_list_data data)
        {
            EquipData eData = new EquipData(data, 2);
            eData.Fresh();
            return eData;
        }

        /// <summary>
        /// This is the reverse of GetEquipListByNetEquip. The enhance values are cast with (int),
        /// which truncates a floating value toward zero, so 2.9 becomes 2.
        /// </summary>
        public static Welvavex.Base.NetWork.equipment GetNetEquip(Welvavex.Base.Db.equipment_list.equipment_list_data data)
        {
            Welvavex.Base.NetWork.equipment netEquip = new Welvavex.Base.NetWork.equipment();
            netEquip.level = data.level;
            netEquip.eid = data.id;
            netEquip.ph_atk = data.ph_atk;
            netEquip.mg_atk = data.mg_atk;
            netEquip.ph_def = data.ph_def;
            netEquip.mg_def = data.mg_def;
            netEquip.hp = data.hp;
            netEquip.ph_atk_ehc = (int)data.ph_atk_enhance;
            netEquip.mg_atk_ehc = (int)data.mg_atk_enhance;
            netEquip.ph_def_ehc = (int)data.ph_def_enhance;
            netEquip.mg_def_ehc = (int)data.mg_def_enhance;
            netEquip.hp_ehc = (int)data.hp_enhance;
            netEquip.skill_ehc = (int)data.skill_enhance;
            netEquip.team_index = data.team_index;
            netEquip.level = data.level;
            return netEquip;
        }

        //根据排序得到装备数据
        public static IPlayerPackage GetPlayerPackageByFormIdx(int idx, EPlayerPackageType pType)
        {
            // Only the equipment package type is handled. A missing idx logs an assertion and the
            // lookup still proceeds; any other type logs and returns null.
            switch (pType)
            {
                case EPlayerPackageType.eEquipment:
                    {
                        if (!LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage.ContainsKey(idx))
                            Logger.Assert(false, "PalyerEquipmentPackage not found id :" + idx);
                        return LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[idx];
                    }
                default:
                    {
                        Logger.Assert(false, "Only Support Equipment Package Now!");
                        break;
                    }
            }
            return null;
        }

        //获取域ID 类型
        public static EItemType GetItemType(int id)
        {
            // Loads the id_info table and tests the id against every range, inclusive at both
            // ends. With no break, a later matching row overwrites an earlier one, and eNone
            // remains when no range matches. For example, a row spanning 100 to 199 classifies id
            // 150 by that row's item_type.
            EItemType type = EItemType.eNone;
            Welvavex.Base.Db.id_info.LoadAllData();
            foreach (Welvavex.Base.Db.id_info.id_info_data info in Welvavex.Base.Db.id_info.dataMap.Values)
            {
                if (id <= info.id_end && id >= info.id_start)
                {
                    type = (EItemType)info.item_type;
                }
            }
            return type;
        }

        public static void ChangeLegionInGloryForm(int index, RoleData rd)
        {
            // Forwards the index and role to GameActInstance.UpdateDottForm and does nothing else.
            LocalUserData.GetInstance().GameActInstance.UpdateDottForm(index, rd);
        }

        public static void ChangeLegionInPlayerForm(int index, RoleData rd,playerForm[] pForms = null)
        {
            // Works on formDatasDic[1]. The scan finds fld, the entry already holding rd's card,
            // and sameRoleData, the entry sitting at slot index. Null entries are skipped.
            Dictionary<int, FormListData> fdic = LocalUserData.GetInstance().formDatasDic[1];
            FormListData fld = null;
            FormListData sameRoleData = null;
            int formDataIndex = 0;
            foreach (FormListData data in LocalUserData.GetInstance().formDatasDic[1].Values)
            {
                if (data == null)
                    continue;

                if (rd != null && data.cardListData.id == rd.cardListData.id)
                {
                    fld = data;
                    formDataIndex = data.formListData.idx;
                }

                if (data.formListData.idx == index)
                {
                    sameRoleData = data;
                }
            }

            // When rd already occupies the target slot, nothing changes.
            if (fld != null && fld == sameRoleData)
                return;
            // rd's old slot is removed by key formDataIndex, which is taken from that entry's idx,
            // so this relies on the dictionary being keyed by idx. The removal happens after the
            // loop, so the dictionary is not modified while it is being enumerated.
            if (fld != null)
            {
                fld = null;
                fdic.Remove(formDataIndex);
            }

            // An empty target slot is filled only from the caller's pForms through AddNewForm.
            // With null pForms nothing is added, even though rd may already have been removed from
            // its old slot.
            if (sameRoleData == null)
            {
                AddNewForm(pForms);
                return;
            }
            // The card leaving the slot has used_by reset to 0 through roleDatasDic. Example: rd
            // sits in slot 2 and card B in slot 4, and the call is made with index 4. Slot 2 is
            // removed, B's used_by becomes 0, and slot 4 takes rd's id and cardListData.
            LocalUserData.GetInstance().roleDatasDic[sameRoleData.cardListData.id].cardListData.used_by = 0;
            if (rd != null)
            {
                sameRoleData.formListData.card_id = rd.cardListData.id;
                sameRoleData.cardListData = rd.cardListData;
            }
            else
            {
                // With a null rd, the slot is cleared instead: the occupant's id is checked
                // against roleDatasDic, and then the entry at its idx is removed.
                if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(sameRoleData.cardListData.id))
                {
                    Logger.Assert(false, " cardListData id wrong! cardlistId  :  " + sameRoleData.cardListData.id);
                    return;
                }
                fdic.Remove(sameRoleData.formListData.idx);
                sameRoleData = null;
            }
        }


        public static void AddNewForm(playerForm[] pfs)
        {
            // A null array adds nothing.
            if (pfs == null)
                return;

            // Copies every playerForm field one for one into a new form_list row, and registers
            // each row through AddFormData in array order.
            foreach (playerForm pf in pfs)
            {
                form_list.form_list_data newPData = new form_list.form_list_data();

                newPData.form_id = pf.form_id;
                newPData.team_type = pf.team_type;
                newPData.card_id = pf.card_id;
                newPData.team_shape = pf.team_shape;
                newPData.pos_x = pf.pos_x;
                newPData.pos_y = pf.pos_y;
                newPData.pos_z = pf.pos_z;
                newPData.hero_pos_x = pf.hero_pos_x;
                newPData.hero_pos_y = pf.hero_pos_y;
                newPData.hero_pos_z = pf.hero_pos_z;

                newPData.status = pf.status;
                newPData.idx = pf.idx;

                LocalUserData.GetInstance().AddFormData(newPData);
            }
        }

        /// <summary>
        /// Resolves the item's kind through GetItemType, which reloads id_info on each call. It
        /// then fetches the row from the matching table, passes it to that kind's callback when the
        /// callback is non-null, and returns the row. Kinds with no case, eNone included, return
        /// null and invoke nothing.
        /// </summary>
        public static object GetItemDataByID(int id, System.Action<object> cardCB, System.Action<object> equipCB, System.Action<object> runeCB, System.Action<object> fragCB = null, System.Action<object> propCB = null,System.Action<object> resCB = null)
        {
            object data = null;
            EItemType type = GetItemType(id);
            switch (type)
            {
                case EItemType.eCard:
                case EItemType.eSoulCard:
                case EItemType.eSoldierCard:
                    data = Welvavex.Base.Db.all_cards_info.GetDataById(id);
                    // For card kinds, the GetDataById result is replaced by the first row of a
                    // card_id query. cardCB fires only when that query finds a row; otherwise the
                    // GetDataById result is returned with no callback.
                    List<Welvavex.Base.Db.all_cards_info.all_cards_info_data> all_cards_info_list = Welvavex.Base.Db.all_cards_info.GetDataByQuery(new string[] { "card_id" }, new string[] { "=" }, new string[] { id.ToString() });
                    if (all_cards_info_list.Count > 0)
                    {
                        data = all_cards_info_list[0];
                        if (cardCB != null)
                            cardCB(data);
                    }
                    break;
                case EItemType.eEquip:
                    data = Welvavex.Base.Db.equipment_info.GetDataById(id);
                    Welvavex.Base.Db.equipment_info.equipment_info_data eInfo = (Welvavex.Base.Db.equipment_info.equipment_info_data)data;
                    // Equipment rows of type 7 or 8 go to fragCB, and all other equipment rows go
                    // to equipCB.
                    if (eInfo.type == 7 || eInfo.type == 8)
                    {
                        if (fragCB != null)
                            fragCB(data);
                    }
                    else
                    {
                        if (equipCB != null)
                            equipCB(data);
                    }
                    break;
                case EItemType.eRune:
                    data = Welvavex.Base.Db.rune_info.GetDataById(id);
                    if (runeCB != null)
                        runeCB(data);
                    break;
                case EItemType.eProp:
                    data = Welvavex.Base.Db.item_info.GetDataById(id);
                    if (propCB != null)
                        propCB(data);
                    break;
                case EItemType.eResource:
                    data = Welvavex.Base.Db.resource_info.GetDataById(id);
                    if (resCB != null)
                        resCB(data);
                    break;
            }
            return data;
        }


        /// <summary>
        /// Always copies the role's base stats into re first. The equipment bonuses are then
        /// applied only when formIndex is not -1, the card's used_by is 1, and a non-empty package
        /// exists at formIndex.
        /// </summary>
        public static void ReFreshRoleDataWithEquip(RoleData rd, ref Welvavex.Base.Db.card_list.card_list_data re, int formIndex)
        {
            GetRoleDataCardListValue(rd, ref re);
            if (formIndex == -1 || rd.cardListData.used_by != 1) return;

            if (!LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage.ContainsKey(formIndex)) return;
            IPlayerPackage p = LocalUserData.GetInstance().mPlayerPackageData.mEquipPackage[formIndex];
            if (p == null || 0 >= p.GetPlayerPackageList().Count)
                return;

            List<IPackageItem> plist = p.GetPlayerPackageList();
            if (plist == null || 0 >= plist.Count) return;
            Welvavex.Base.Db.card_list.card_list_data retCardListData = null;

            //装备升级加成
            foreach (IPackageItem item in plist)
            {
                if (item == null)
                    continue;

                // Every non-null item's data is cast to EquipData, and the cast throws if it holds
                // another type.
                EquipData eData = (EquipData)item.GetData();

                // Each item calls the overload that takes the EquipData. The same re and
                // retCardListData variables are passed by reference across iterations, and
                // retCardListData starts as null.
                ReFreshRoleDataWithEquip(rd, eData, ref re, ref retCardListData);
            }
        }

        public static void GetRoleDataCardListValue(RoleData rd, ref Welvavex.Base.Db.card_list.card_list_data re)
        {
            // Allocates a new row when the caller passes null, so the ref parameter always ends up
            // non-null.
            if (re == null)
            {
                re = new Welvavex.Base.Db.card_list.card_list_data();
            }

            re.ph_atk = rd.cardListData.ph_atk;
            re.mg_atk = rd.cardListData.mg_atk;
            re.ph_def = rd.cardListData.ph_def;
            re.mg_def = rd.cardListData.mg_def;
            re.hp = rd.cardListData.hp;
            re.member_num = 1;

            // Copies the am_ stats as well. member_num ends up as the card's own value.
            re.am_hp = rd.cardListData.am_hp;
            re.am_ph_atk = rd.cardListData.am_ph_atk;
            re.am_mg_atk = rd.cardListData.am_mg_atk;
            re.am_ph_def = rd.cardListData.am_ph_def;
            re.am_mg_def = rd.cardListData.am_mg_def;
            re.member_num = rd.cardListData.member_num;
        }


        public static void ReFreshRoleDataWithEquip(RoleData rd, ref Welvavex.Base.Db.card_list.card_list_data cData, ref Welvavex.Base.Db.card_list.card_list_data diffCData)
        {
            // Returns without touching either ref when the role or its card data is null, or when
            // formDatasDic lacks key 1.
            if (rd == null || rd.cardListData == null)
                return;

            if (LocalUserData.GetInstance().formDatasDic == null || !LocalUserData.GetInstance().formDatasDic.ContainsKey(1))
                return;
            //根据角色获得装备
            foreach (KeyValuePair<int, FormListData> kvp in LocalUserData.GetInstance().formDatasDic[1])
            {
                // The first form entry holding the role's card passes its dictionary key as the
                // form index to the overload taking two refs and an int, and the method then
                // stops. When no entry matches, neither ref is changed.
                if (rd.cardListData.id == kvp.Value.cardListData.id)
                {
                    ReFreshRoleDataWithEquip(ref cData, ref diffCData, kvp.Key);
                    return;
                }
            }

        }




    }
}
