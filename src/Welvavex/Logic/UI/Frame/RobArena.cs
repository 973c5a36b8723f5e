/*
 * Builds the rob-treasure arena screen for one treasure item. It shows the player's stamina, the
 * item's icon and name, and up to three opponent slots read from LocalUserData's Roblist. DataInfo
 * must be set before the frame is activated, because OnActive reads it at once. Button events
 * registered in OnActive lead to a target refresh (ReArenaList), a close, or a challenge
 * (RankChallenge), which asks the server to start the rob and then fills BattleData through
 * StartFight. While the frame is active, Roblist.timeCb points at TimeCb, which drives the stamina
 * countdown label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Welvavex.Base.Db.equipment_info;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class RobArena : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Number of opponent slots in the prefab; ReRankData walks opponent1 to opponent3 and
        /// hides any slot with no entry in Roblist.show.
        /// </summary>
        public const int maxArena = 3;
        /// <summary>
        /// Item record for the treasure piece being robbed; its id is sent with every request and
        /// its whole field selects treaDataInfo.
        /// </summary>
        private equipment_info_data dataInfo;

        public equipment_info_data DataInfo
        {
            get { return dataInfo; }
            set { dataInfo = value; }
        }
        /// <summary>
        /// Record looked up by DataInfo.whole in OnActive; only its skill_icon is used, as the
        /// texture shown in the item slot.
        /// </summary>
        private equipment_info_data treaDataInfo;
        /// <summary>
        /// Countdown child "Staminatext/time" whose TimeCountDown shows the time left until the
        /// next stamina point.
        /// </summary>
        private GameObject go;

        /// <summary>
        /// Maps the per-opponent values in Roblist.success to text ids in GetProbabilityId.
        /// </summary>
        private enum Probability
        {
            Low = 1,

            General = 2,

            High=3
        }

       

        /// <summary>
        /// Parent "Staminatext" object, which TimeCb hides while stamina sits at its cap.
        /// </summary>
        private GameObject labPar;
        public RobArena(int id)
            : base(id)
        {
        }

       

        /// <summary>
        /// Each handler added here is removed in OnDeactive; without that pairing, a later
        /// activation would add a second copy and one click would run the handler twice.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[EventConstant.CLICK_RANK_TEXT_GO] += RankChallenge;
            GUIEventMgr.funcs[EventConstant.CLICK_REFRESH_ARENALIST_BTN] += ReArenaList;
            GUIEventMgr.funcs[EventConstant.CLICK_CLOSE_FRAG_BTN] += CloseRankFrame;
            go = GetRoot().transform.FindChild("Staminatext/time").gameObject;
            labPar = GetRoot().transform.FindChild("Staminatext").gameObject;
            // Hands TimeCb to Roblist as its timer callback; OnDeactive and RankChallenge set it
            // back to null.
            LocalUserData.GetInstance().Roblist.timeCb = TimeCb;
            GUIEventMgr.EventRefreshUICB += PushRefStamina;
            // DataInfo has to be assigned before activation, as RobFragInfo.GetTargetInof does
            // before forwarding here; otherwise this lookup reads a null record.
            treaDataInfo = Base.Db.equipment_info.GetDataById(dataInfo.whole);
            // The prefab holds one child under "main" per skill_icon value, and only the one
            // matching this item is switched on; RefFrame later writes the texture into that same
            // child.
            GetRoot().transform.FindChild("main/" + DataInfo.skill_icon).gameObject.SetActive(true);
            //根据名和icon设置框内容

            RefFrame();
            // Rebuilds the opponent slots from whatever Roblist.show holds, which RobFragInfo
            // filled just before forwarding.
            ReRankData();

        }

        /// <summary>
        /// Writes stamina as "current/max" and sets the bar to their ratio; 7 of 20 gives "7/20"
        /// and a slider value of 0.35. It is also hooked to EventRefreshUICB, so other UI refreshes
        /// redraw it.
        /// </summary>
        public void PushRefStamina()
        {
            int maxSta = Formula_cs.GetCurStaMina(LocalUserData.GetInstance().userListData.level);
            GetRoot().transform.FindChild("stamina/percent").GetComponent<UILabel>().text =
                       LocalUserData.GetInstance().userListData.stamina + "/" + maxSta;
            GetRoot().transform.FindChild("stamina/Progress Bar").GetComponent<UISlider>().sliderValue =
              (float)LocalUserData.GetInstance().userListData.stamina / (float)maxSta;
        }

        /// <summary>
        /// Undoes every subscription made in OnActive.
        /// </summary>
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[EventConstant.CLICK_RANK_TEXT_GO] -= RankChallenge;
            GUIEventMgr.funcs[EventConstant.CLICK_CLOSE_FRAG_BTN] -= CloseRankFrame;
            GUIEventMgr.funcs[EventConstant.CLICK_REFRESH_ARENALIST_BTN] -= ReArenaList;
            GUIEventMgr.EventRefreshUICB -= PushRefStamina;
            LocalUserData.GetInstance().Roblist.timeCb = null;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/RobTreasure/RobTreasureArena.prefab", this, "OnLoadFinished", true);
        }

        /// <summary>
        /// Called by name from the async load started in OnLoadAsset; the new instance becomes this
        /// frame's root, which every GetRoot lookup depends on.
        /// </summary>
        public void OnLoadFinished(string name, AssetRef ass)
        {
            var root = InstantiateFrame(ass.Asset);
            
            SetRoot(root);
        }

        /// <summary>
        /// The child is chosen by DataInfo.skill_icon, yet the texture written into it comes from
        /// treaDataInfo.skill_icon; the around and under frames take DataInfo.quality.
        /// </summary>
        public void RefFrame()
        {
            PushRefStamina();
            GetRoot().transform.FindChild("Window/TreasureName").GetComponent<UILabel>().text = 
                MLangMgr.Inst().GetText(DataInfo.name);
            GetRoot().transform.FindChild("main/" + DataInfo.skill_icon).GetComponent<UITextureWrap>().textureFileName =
                "UI/Textures/EquipmentIcon/"+treaDataInfo.skill_icon;
            (GetRoot().transform.FindChild("main/around").GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler).SetState(DataInfo.quality);
            (GetRoot().transform.FindChild("main/under").GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler).SetState(DataInfo.quality);
        }

        /// <summary>
        /// When the remaining time reaches zero, one stamina point is added below the level cap
        /// and the cooldown restarts.
        /// </summary>
        public void TimeCb()
        {
            // A zero or negative time left means a cooldown period has finished.
            if (0 >= LocalUserData.GetInstance().Roblist.timeLength)
            {
                // Stamina grows by one only below the level cap, but the cooldown restarts either
                // way; at 9 of 10 the value becomes 10 and timeLength is reset to GetSiaCool.
                if (LocalUserData.GetInstance().userListData.stamina < Formula_cs.GetCurStaMina(LocalUserData.GetInstance().userListData.level))
                    LocalUserData.GetInstance().userListData.stamina++;
                LocalUserData.GetInstance().Roblist.timeLength = Formula_cs.GetSiaCool();
                PushRefStamina();
            }
            // At the cap no countdown is needed, so the label group is hidden and the timer text
            // is left untouched.
            if ( Formula_cs.GetCurStaMina(LocalUserData.GetInstance().userListData.level) == LocalUserData.GetInstance().userListData.stamina)
            {
                labPar.SetActive(false);
                return;
            }
            labPar.SetActive(true);
            var tim = go.GetComponent<TimeCountDown>();
            // isUpdata is cleared before ShowTime, so the shown value follows Roblist.timeLength
            // as set here.
            tim.isUpdata = false;
            tim.ShowTime(LocalUserData.GetInstance().Roblist.timeLength);
        }

        /// <summary>
        /// Returns a text id for MLangMgr: 3 gives 101213, 2 gives 101214, and 1 or any other value
        /// falls through to 101215.
        /// </summary>
        private int GetProbabilityId(int i)
        {
            switch ((Probability)i)
            {
                case Probability.High:
                    return 101213;
                case Probability.General:
                    return 101214;
            }
            return 101215;
        }

        private Transform GetPath(string path)
        {
            return this.GetRoot().transform.FindChild(path);
        }

        private playerShowInfo GetDataPath(int itme)
        {
            return LocalUserData.GetInstance().Roblist.show[itme];
        }

        /// <summary>
        /// Card objects from the previous build are destroyed and the list emptied before new ones
        /// are made, so a refresh does not stack images in the slots.
        /// </summary>
        public void ReRankData()
        {
            if (null != lCards || 0 < lCards.Count)
            {
                for (int i = 0; i < lCards.Count; i++)
                {
                    UnityEngine.Object.Destroy(lCards[i]);
                }
            }
            lCards.Clear();
            // Slot i is filled only when Roblist.show has an entry at i; with two entries,
            // opponent1 and opponent2 are shown and opponent3 is hidden.
            int MaxPar = LocalUserData.GetInstance().Roblist.show.Count;
            for (int i = 0; i < maxArena; i++)
            {
                if(i<MaxPar)
                {
                    GetPath("opponent" + (i + 1).ToString()).gameObject.SetActiveRecursively(true);
                    GetPath("opponent" + (i + 1) + "/level").GetComponent<UILabel>().text = GetDataPath(i).level.ToString();
                    (GetPath("opponent" + (i + 1) + "/name").GetComponent(typeof(UILabel)) as UILabel).text = GetDataPath(i).player_name;
                    // The fight button below stores the slot index i as text in EventMsg;
                    // RankChallenge turns its command back into that index with int.Parse.
                    GetPath("opponent" + (i + 1) + "/fighting/fight_text").GetComponent<UILabel>().text = GetDataPath(i).show_force.ToString();
                    (GetPath("opponent" + (i + 1) + "/Btn_Fight").GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler).EventMsg = i.ToString();
                    // Roblist.success is read with the same index as show, so it needs at least as
                    // many entries as show; GetProbabilityId turns each value into a text id.
                    GetPath("opponent" + (i + 1) + "/rank/Arena_rank").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(GetProbabilityId(LocalUserData.GetInstance().Roblist.success[i]));
                    ShowArenaHeadportrait(GetDataPath(i), i);
                }
                else
                {
                    // SetActiveRecursively also switches off every child of an unused slot.
                    GetPath("opponent" + (i + 1).ToString()).gameObject.SetActiveRecursively(false);
                }
            }
        }
        //用来存储加载的卡牌头像
        List<GameObject> lCards = new List<GameObject>();
        //显示卡牌的头像
        public void ShowArenaHeadportrait(playerShowInfo pArena, int j)
        {
            #region 获取卡牌头像。
            // The SquareCard prefab is loaded synchronously, and its reference count is raised
            // once per call, which means once per filled slot.
            AssetRef asset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareCard.prefab", true);
            asset.AddRef();
            for (int i = 0; i < pArena.cards.Count; i++)
            {
                // Creates one card object per entry in pArena.cards, set up from the card's star,
                // quality and grade and from the card table record fetched by card_id.
                var go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                (go.gameObject.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(0, pArena.cards[i].star, pArena.cards[i].quality, 0, pArena.cards[i].grade);
                var info = Formula_cs.GetAllCardsInfoById(pArena.cards[i].card_id);
                // Tracked so the next ReRankData can destroy it.
                lCards.Add(go);
                go.transform.FindChild("suit_num").GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(info.num);
                go.transform.FindChild("suit").GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(info.suits);
                go.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(info.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
                UtilForFrame.ShowCardStart(go, pArena.cards[i].star);
                // Icon holders are numbered from 1, so card i goes under
                // "opponent(j+1)/Icon(i+1)"; card 0 of slot 0 lands in "opponent1/Icon1".
                int k = i + 1;
                go.transform.parent = GetPath("opponent" + (j + 1) + "/Icon" + k).transform;
                // Resetting local position and scale after reparenting places the card at the
                // holder's origin at its natural size.
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
            #endregion
        }
        //返回首页
        public void CloseRankFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Steps back to the previous frame and also deactivates the RobFragInfo frame, so one
            // click closes both.
            GUIFrameMgrFactory.GetInstance().BackFrame();
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eRobFragInfo, true);
        }
        //请求更换对手
        public void ReArenaList(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Asks the server for a new set of targets for this item; on success the reply
            // refreshes Roblist and the slots are rebuilt in place.
            var proto = new CTSgetTreasureTarget();
            proto.TreasureChipID = DataInfo.id;
            SocketClient.ShareInstance().SendMsg(proto,
                (jd) =>
                {
                    var rec = new STCgetTreasureTarget();
                    rec.Parse(jd);
                    if (rec.code == ErrorCode.OK)
                    {
                        LocalUserData.GetInstance().RefRobArenaList(rec.Targets, rec.SuccessChance);
                        ReRankData();
                    }
                    else
                    {
                        // Any non-OK code is passed on as a "nethint" event, and the current slots
                        // stay as they were.
                        EventSystem.Instance().DispatchEvent("nethint", rec.code);
                    }
                }
            );
        }
        /// <summary>
        /// sele is the slot index into Roblist.show, the same one the challenge request used.
        /// </summary>
        void StartFight(int sele)
        {

            // A non-empty npcinfo list means the target is an NPC, and only its formation is
            // loaded. Otherwise the player's cards, buildings and formation stored by
            // RefRobArenaTarget are loaded. ClearPvpInfo runs first in both branches.
            if (null != LocalUserData.GetInstance().robArena.npcinfo && 0 < LocalUserData.GetInstance().robArena.npcinfo.Count)
            {
                LocalUserData.GetInstance().ClearPvpInfo();
                LocalUserData.GetInstance().UpDataFormData(LocalUserData.GetInstance().robArena.npcinfo);
            }
            else
            {
                LocalUserData.GetInstance().ClearPvpInfo();
                LocalUserData.GetInstance().NetPvpRoleDta(LocalUserData.GetInstance().robArena.card);
                LocalUserData.GetInstance().NewPvpBuilding(LocalUserData.GetInstance().robArena.building);
                LocalUserData.GetInstance().NetPvpFormData(LocalUserData.GetInstance().robArena.form);
            }

            // Battle settings for a rob fight: a fixed map, the attack goal, stage map id 0, and
            // exp and gold reset to 0.
            BattleData.GetInstance().mMapString = "Battle_Scene_02";
            BattleData.GetInstance().goalType = EGoal.eAttack;
            BattleData.GetInstance().CurStageMapID = 0;
            BattleData.GetInstance().stageType = ELevelType.eRob;
            BattleData.GetInstance().newExp = 0;
            BattleData.GetInstance().newGold = 0;
            // Opponent id, name and force come from the chosen Roblist.show entry, and the item's
            // name and id are kept so the battle can refer back to it.
            BattleData.GetInstance().enemyPlayerId = GetDataPath(sele).player_id;
            BattleData.GetInstance().robTalLangId = DataInfo.name;
            BattleData.GetInstance().enemyName = GetDataPath(sele).player_name;
            BattleData.GetInstance().enemyForce = GetDataPath(sele).show_force;
            BattleData.GetInstance().treaChipId = DataInfo.id;
            // Dispatched only after all BattleData fields are set, so a handler of "battle" sees
            // the full setup.
            EventSystem.Instance().DispatchEvent("battle", null);
        }

        public void RankChallenge(GameObject go, UnityEngine.Object obj, string command)
        {

            var proto = new CTSrobTreasureChipStart();
            // command is the slot index stored in the fight button's EventMsg; it is parsed again
            // in the reply, when it is passed to StartFight.
            var str = GetDataPath(int.Parse(command)).player_id;
            proto.TargetPlayerID = str;
            proto.TreasureChipID = DataInfo.id;
            SocketClient.ShareInstance().SendMsg(proto,
                (jd) =>
                {
                    var rec = new STCrobTreasureChipStart();
                    rec.Parse(jd);
                    if (rec.code == ErrorCode.OK)
                    {
                        // Stops the stamina timer from calling TimeCb before the battle starts, as
                        // OnDeactive does.
                        LocalUserData.GetInstance().Roblist.timeCb = null;
                        // Stores the target's formation, cards, buildings and NPC formation in
                        // LocalUserData, where StartFight reads them.
                        LocalUserData.GetInstance().RefRobArenaTarget(rec.Form, rec.Card, rec.Building,rec.NpcForm);
                        StartFight(int.Parse(command));
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", rec.code);
                    }
                }
            );
        }

          
    }
}
