/*
 * Drives the arena screen: it loads the arena prefab asynchronously, hooks its button handlers and
 * refresh callbacks while active, and asks the server for the opponent list as soon as it
 * activates. Each request sends a CTS message through SocketClient; the response callback either
 * updates LocalUserData and redraws, or dispatches the error code as a NetHint. ReRankData redraws
 * the rank, the remaining challenges or cooldown, and up to three opponent slots from
 * LocalUserData. Each Fight button carries its slot's 0-based index back into RankChallenge, which
 * keeps it in selectedIndex so StartFight can load that opponent into the battle data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UI;
using Welvavex.Base.MLan;
using Welvavex.Logic.NetWork;
using Welvavex.Base.UI;
using Mono.Data.Sqlite;
using Welvavex.Base.NetWork;
using Welvavex.Logic.Util;
using SimpleJson;
using Ionic.Zlib;

namespace Welvavex.Logic.UI.Frame
{
    public class ArenaFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Number of opponent slots in the prefab, named opponent1 to opponent3; ReRankData hides
        /// any slot beyond the list count.
        /// </summary>
        public const int maxArena = 3;

        /// <summary>
        /// The 0-based opponent slot chosen in RankChallenge, read again by StartFight once the
        /// server accepts the challenge; -1 until a challenge is sent.
        /// </summary>
        public int selectedIndex = -1;
        /// <summary>
        /// Cooldown display component, fetched again on every RefTimes call.
        /// </summary>
        private TimeCountDown backtiem;
        /// <summary>
        /// Refresh flag last sent by ReArenaList: 1 for a button press, 0 for a call with a null
        /// obj.
        /// </summary>
        private int iRefreshtype;
        /// <summary>
        /// Card icons made by ShowArenaHeadportrait, kept so the next ReRankData can destroy them
        /// before drawing new ones.
        /// </summary>
        List<GameObject> lCards = new List<GameObject>();

        public ArenaFrame(int id)
            : base(id)
        {
            
        }


        public override void OnActive()
        {
            base.OnActive();

            // Every handler added here is removed in OnDeactive. Removing a new delegate instance
            // works because delegates compare equal by target and method, so both lists must name
            // the same events and methods.
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_arena_challenge)] += new GUIEventMgr.EventFunction(RankChallenge);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_arena_close_rank_frame)] += new GUIEventMgr.EventFunction(CloseRankFrame);

            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_arena_find_instructions)] += new GUIEventMgr.EventFunction(ShowInstructions);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_ShowRankList)] += new GUIEventMgr.EventFunction(this.ShowRankList);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_ReArenaList)] += new GUIEventMgr.EventFunction(this.ReArenaList);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_Arena_ShowShop)] += new GUIEventMgr.EventFunction(this.OnShowShop);

            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_Arena_ShowRecord)] += new GUIEventMgr.EventFunction(this.OnShowRecord);

            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_ArenaResetCoolingTimeBox)] += new GUIEventMgr.EventFunction(this.ResetCoolingTimeBox);

            // ReRankData runs on the shared refresh-UI event and RefTimes on the arena timer's
            // callback, so both can run without any button press on this frame.
            GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(ReRankData);
            LocalUserData.GetInstance().m_arenaRankTime.timeCb += RefTimes;


            // A null obj makes ReArenaList send refresh type 0; the current rank goes in as the
            // command string, which ReArenaList parses back to an int.
            ReArenaList(null, null, LocalUserData.GetInstance().m_arenaRank.rank.ToString());
            


            // 系统推荐 第一次点斗技
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeArena))
            {
                // Shown only the first time the arena feature is clicked, as IsFirstClickFeature
                // reports it.
                int strID = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHomeArena);
                UICommonUtil.ShowAssistant(strID);
            }
        }


        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_arena_challenge)] -= new GUIEventMgr.EventFunction(RankChallenge);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_arena_close_rank_frame)] -= new GUIEventMgr.EventFunction(CloseRankFrame);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_ShowRankList)] -= new GUIEventMgr.EventFunction(this.ShowRankList);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_arena_find_instructions)] -= new GUIEventMgr.EventFunction(ShowInstructions);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_ReArenaList)] -= new GUIEventMgr.EventFunction(this.ReArenaList);
            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_Arena_ShowShop)] -= new GUIEventMgr.EventFunction(this.OnShowShop);

            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_Arena_ShowRecord)] -= new GUIEventMgr.EventFunction(this.OnShowRecord);

            GUIEventMgr.funcs[(int)(EUI_EVENT.EUI_ArenaResetCoolingTimeBox)] -= new GUIEventMgr.EventFunction(this.ResetCoolingTimeBox);
            GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(ReRankData);
            LocalUserData.GetInstance().m_arenaRankTime.timeCb -= RefTimes;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            // The async load below names its callback by the string "OnLoadFinished", so that
            // method must keep its name and parameters or the root is never set.
            base.OnLoadAsset();
            
            //异步加载，不阻塞
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Arena.prefab", this, "OnLoadFinished", true);
        }

        public void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef ass)
        {
            // Every GetPath lookup works under the root set here, so UI updates need the prefab to
            // have finished loading.
            GameObject go = UnityEngine.GameObject.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;       
            SetRoot(go);
        }

        /// <summary>
        /// FindChild returns null for a missing path, and each caller dereferences the result at
        /// once, so renaming a node in the prefab throws a NullReferenceException.
        /// </summary>
        Transform GetPath(string path)
        {
            return GetRoot().transform.FindChild(path);
        }

        /// <summary>
        /// On success the history is stored before the record frame is opened, so that frame can
        /// read it; on failure only the error code is hinted.
        /// </summary>
        public void OnShowRecord(UnityEngine.GameObject btnGo, UnityEngine.Object obj, System.String command)
        {
            CTSgetFightHistory cts = new CTSgetFightHistory();

            SocketClient.ShareInstance().SendMsg(cts, (SimpleJson.JsonObject jd) =>
            {
                STCgetFightHistory scGet = new STCgetFightHistory();
                scGet.Parse(jd);

                if (scGet.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().RefArenaRecor(scGet.History);
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EGUIWindow.UI_Frame_arena_record, true);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(EventName.NetHint, scGet.code);

                }
            });
        }

        public void OnShowShop(UnityEngine.GameObject btnGo, UnityEngine.Object obj, System.String command)
        {
            // Shop data cached under key 4 only raises the data-changed event; without it,
            // arenaHandler.ShowRankList(0,4) is called instead.
            if (!LocalUserData.GetInstance().arenshop.ContainsKey(4))
            {
                arenaHandler.ShowRankList(0,4);
            }
            else
            {
                IEventFactory.GetInstance().SendEvent(new Event_ArenaDataChanged(0,4));
            }

        }

        #region 数据处理

        /// <summary>
        /// Indexes arenglist by position in its Values, not by key; the position is the 0-based
        /// slot index that ReRankData writes into each Fight button.
        /// </summary>
        playerArenaRank GetDataPath(int itme)
        {
            return LocalUserData.GetInstance().arenglist.Values[itme].m_playerArenaRank;
        }

        /// <summary>
        /// The VIP check decides which box appears. With the VIP system off, or with arena_cd
        /// unlocked, it asks to confirm the reset cost from arena config 1, with OK going to
        /// ResetCooling. Otherwise a level-limit tip appears, but only when VIPLevelLimit returns
        /// true; when it returns false nothing is shown.
        /// </summary>
        public void ResetCoolingTimeBox(GameObject btnGo, UnityEngine.Object obj, System.String command)
        {
			// VIP 等级限制
			if(VIPData.GetInstance().IsOpenVIP)
			{
				if(VIPData.GetInstance().IsOpenFun("arena_cd"))
				{
                   //'是否要花费$1元宝，重置挑战冷却时间?'
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70182, Formula_cs.GetArenaConfig(1).ResetCost.ToString()), EMsgBoxType.eOkAndCancelBtn, ResetCooling, NoResetColling);
				}
				else
				{
					string strVipLv = string.Empty;
					// On true, strVipLv holds the required level that fills the tip text.
					if(VIPData.GetInstance().VIPLevelLimit("arena_cd", ref strVipLv))
					{
						string strZhuJieMian = MLangMgr.Inst().GetText(101167);
						string strInfo = MLangMgr.Inst().GetTextById(101160, strVipLv, strZhuJieMian);
						MessageBox.Show(strInfo, EMsgBoxType.eTips);
						return ;
					}
				}

			}
			else{
                    MessageBox.Show(MLangMgr.Inst().GetTextById(70182, Formula_cs.GetArenaConfig(1).ResetCost.ToString()), EMsgBoxType.eOkAndCancelBtn, ResetCooling, NoResetColling);
			}
        }

        /// <summary>
        /// On success the cooldown length is zeroed and the timer stopped before RefTimes runs, so
        /// RefTimes takes its no-cooldown branch and shows the remaining count and refresh button
        /// again.
        /// </summary>
        public void ResetCoolingTime()
        {
            CTSresetFightValidTime cts = new CTSresetFightValidTime();

            SocketClient.ShareInstance().SendMsg(cts, (SimpleJson.JsonObject jd) =>
            {
                STCresetFightValidTime scResetFightValidTime = new STCresetFightValidTime();
                scResetFightValidTime.Parse(jd);

                if (scResetFightValidTime.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().m_arenaRankTime.timeLength = 0;
                    LocalUserData.GetInstance().m_arenaRankTime.StopTime();
                    this.RefTimes();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(EventName.NetHint, scResetFightValidTime.code);

                }
            });
        }
        /// <summary>
        /// The two widget groups are always set to opposite states: true shows the remaining count
        /// and refresh button, false shows the cooldown text, the timer and possibly the reset
        /// button.
        /// </summary>
        public void ShowTimw(bool isSHow)
        {
            //剩余挑战
            this.GetPath("Arematext/RemainTime").gameObject.SetActiveRecursively(isSHow);
            this.GetPath("Arematext/lable").gameObject.SetActiveRecursively(isSHow);
            this.GetPath("Arematext/Arena_residue_degree").gameObject.SetActiveRecursively(isSHow);

            //刷新对手
            this.GetPath("Btn_refresh").gameObject.SetActiveRecursively(isSHow);

            //时间冷却
            this.GetPath("Arematext/Arena_battle_txt").gameObject.SetActiveRecursively(!isSHow);
            this.GetPath("Arematext/Arena_time").gameObject.SetActiveRecursively(!isSHow);
            ShowHidenReset(!isSHow);

        }

        /// VIP 可以重置 则显示有重置
        void ShowHidenReset(bool isshow)
        {
            // The reset button needs both the cooldown view (isshow) and VIP permission: with the
            // VIP system on but arena_cd locked, it stays hidden even during a cooldown.
            bool isToShow = false;
            if(VIPData.GetInstance().IsOpenVIP)
			{
				if(VIPData.GetInstance().IsOpenFun("arena_cd"))
				{
                    isToShow = true;
				}
			}
			else{
                 isToShow = true;
			}
            this.GetPath("Btn_reset").gameObject.SetActiveRecursively(isshow&&isToShow);
        }
        /// <summary>
        /// 刷新冷却时间
        /// </summary>
        public void RefTimes()
        {
            // Returns quietly when the timer node is missing, so the timer callback can fire
            // without throwing.
            if (null == this.GetRoot().transform.FindChild("Arematext/Arena_time"))
            {
                return;
            }

            backtiem = this.GetRoot().transform.FindChild("Arematext/Arena_time").GetComponent(typeof(TimeCountDown)) as TimeCountDown;
            // A positive timeLength means a challenge cooldown is running; zero or less shows the
            // remaining count instead.
            if (0<LocalUserData.GetInstance().m_arenaRankTime.timeLength)
            {
                backtiem.enabled = true;

                ShowTimw(false);

                backtiem.durationTime = LocalUserData.GetInstance().m_arenaRankTime.timeLength;

            }
            else
            {
                ShowTimw(true);

                backtiem.enabled = false;
                // Clamped at zero: totalTimes 5 and usedTimes 7 give -2, which is shown as 0.
                int iNum = LocalUserData.GetInstance().m_arenaRank.totalTimes - LocalUserData.GetInstance().m_arenaRank.usedTimes;

                if (0 > iNum)
                { 
                    iNum = 0; 
                }

				(this.GetPath("Arematext/RemainTime").GetComponent(typeof(UILabel)) as UILabel).text = iNum.ToString();

				(this.GetPath("Arematext/lable").GetComponent(typeof(UILabel)) as UILabel).text = "/"+5;

            }
        }

        /// <summary>
        /// 刷新前三名
        /// </summary>
        public void ReRankData()
        {

            // newMr equal to 1 opens the medal frame above this one.
            if (LocalUserData.GetInstance().m_arenaHistory.newMr == 1)
            {
                //获得勋章
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EGUIWindow.UI_Frame_arena_medal,false);
            }
			
			// The rank label and the refresh button's EventMsg are set only when rank data exists;
			// the refresh button sends that rank string to ReArenaList.
			if(LocalUserData.GetInstance().m_arenaRank != null){

            RefTimes();
            ///获得排名  
            (this.GetPath("Arematext/rank_num").GetComponent(typeof(UILabel)) as UILabel).text = LocalUserData.GetInstance().m_arenaRank.rank.ToString();
			
            (this.GetPath("Btn_refresh").GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler).EventMsg = LocalUserData.GetInstance().m_arenaRank.rank.ToString();
			}
            
            // ShowArenaHeadportrait appends to lCards, so without this step each refresh would
            // stack another set of card icons on the slots.
            if (null != lCards)
            {
                for (int i = 0;i < lCards.Count;i++)
                {
                    UnityEngine.Object.Destroy(lCards[i]);
                }

            }
            lCards.Clear();
            int iListCount = LocalUserData.GetInstance().arenglist.Count;

            // Slot names are 1-based (iIndex) while data and Fight button messages use the 0-based
            // i; with two opponents, opponent1 and opponent2 are filled and opponent3 is hidden.
            for (int i = 0; i < maxArena; i++)
            {
                int iIndex = i + 1;
                if (i < iListCount)
                {
                    ///根据数据设置
                    this.GetPath("opponent" + iIndex.ToString()).gameObject.SetActiveRecursively(true);

                    ///> 等级
                    this.GetPath("opponent" + iIndex + "/level").GetComponent<UILabel>().text = this.GetDataPath(i).level.ToString();

                    (this.GetPath("opponent" + iIndex + "/name").GetComponent(typeof(UILabel)) as UILabel).text = this.GetDataPath(i).playerName;
                    ///> 排名
                    this.GetPath("opponent" + iIndex + "/rank/fight_text").GetComponent<UILabel>().text = this.GetDataPath(i).rank;

                    ///> 战力
                    this.GetPath("opponent" + iIndex + "/fighting/fight_text").GetComponent<UILabel>().text = this.GetDataPath(i).force; 

                    /// 挑战 传排名信息
                    this.GetPath("opponent" + iIndex + "/Btn_Fight").GetComponent<BtnMonoHandler>().EventMsg = i.ToString();

                    // Passes the same entry that GetDataPath(i) returns, together with its slot
                    // index.
                    ShowArenaHeadportrait(this.GetDataPath(i),i);
                
                }
                else
                {
                    //根据数据设置
                    this.GetPath("opponent" + iIndex.ToString()).gameObject.SetActiveRecursively(false);
                }
            }
        }

        /// <summary>
        /// 显示头像
        /// </summary>
        public void ShowArenaHeadportrait(playerArenaRank pArena,int j)
        {
            // Loaded synchronously because the icons are built at once in the loop below; the
            // reference count is raised on each call.
            AssetRef assObj_square = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareCard.prefab");

            assObj_square.AddRef();
            bool isNPC = false;

            int max = 0;
            int startIndex = 0;
            // A non-empty npcForms marks an NPC opponent: entries come from npcForms starting at
            // index 1. Otherwise entries come from cards, counted by form.Count and starting at 0.
            if (null != this.GetDataPath(j).npcForms && 0 < this.GetDataPath(j).npcForms.Count)
            {
                isNPC = true;
                startIndex = 1;
                max =this.GetDataPath(j).npcForms.Count;

            }
            else
            {
                max = pArena.form.Count;
                startIndex = 0;

            }
            
            for (int k = startIndex; k < max; k++)
            {
                int quality = 0;
                int star = 0;
                int card_id = 0;
                int lv = 0;
                // Each field comes from the same list chosen above, so quality, level, id and star
                // always describe one card.
                quality = isNPC?this.GetDataPath(j).npcForms[k].quality:this.GetDataPath(j).cards[k].quality;
                lv = isNPC ? this.GetDataPath(j).npcForms[k].grade : this.GetDataPath(j).cards[k].grade;
                
                card_id = isNPC ? this.GetDataPath(j).npcForms[k].card_id : this.GetDataPath(j).cards[k].card_id;
                star = isNPC ? this.GetDataPath(j).npcForms[k].star : this.GetDataPath(j).cards[k].star;


                GameObject squareObj = UnityEngine.GameObject.Instantiate(assObj_square.Asset, Vector3.zero, Quaternion.identity) as GameObject;

                CardAttrAttachPicMono card_temp2 = (squareObj.gameObject.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono);
                card_temp2.SetInfo(0, star, quality, 0,lv);

                Welvavex.Base.Db.all_cards_info.all_cards_info_data card_data = Formula_cs.GetAllCardsInfoById(card_id);
                // Recorded before being parented so the next ReRankData destroys it.
                lCards.Add(squareObj);
                // Suit number, suit sprite and head icon come from the card table row for card_id
                // and its hero's role data.
                squareObj.transform.FindChild("suit_num").GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(card_data.num);
                squareObj.transform.FindChild("suit").GetComponent<UISprite>().spriteName = Welvavex.Logic.UData.CardUtils.ConvertSuits4id(card_data.suits);
                squareObj.transform.FindChild("Icon").GetComponent<UITextureWrap>().textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(card_data.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);


                UtilForFrame.ShowCardStart(squareObj, star);

                // Both cases map to slots starting at Icon1. Four NPC entries give k 1 to 3, hence
                // Icon1 to Icon3, and entry 0 is never drawn. A player form of three gives k 0 to
                // 2, hence Icon1 to Icon3.
                int index = isNPC ? k : k + 1;
                squareObj.transform.parent = GetPath("opponent" + (j + 1) + "/Icon" + index).transform;
                // Position and scale are reset after parenting so the card sits on the slot anchor
                // whatever the prefab's own transform.
                squareObj.transform.localPosition = Vector3.zero;
                squareObj.transform.localScale = Vector3.one;


            }

        }

        /// <summary>
        /// Buys more challenges. On success the new counts are stored and RefTimes redraws the
        /// remaining number.
        /// </summary>
        public void BuyNumOK()
        {
            CTSbuyArenaTimes cts = new CTSbuyArenaTimes();

            SocketClient.ShareInstance().SendMsg(cts, (SimpleJson.JsonObject jd) =>
            {
                STCbuyArenaTimes scBuyArenaTimes = new STCbuyArenaTimes();
                scBuyArenaTimes.Parse(jd);

                if (scBuyArenaTimes.code == ErrorCode.OK)
                {

                    LocalUserData.GetInstance().RefresharenaTimes(scBuyArenaTimes.AddTimes,scBuyArenaTimes.TotalTimes,scBuyArenaTimes.UsedTimes);
                    //刷新次数
                    this.RefTimes();

                }
                else
                {
                    EventSystem.Instance().DispatchEvent(EventName.NetHint, scBuyArenaTimes.code);
                    // At the buy limit, a possible VIP upgrade shows text 50040; otherwise the VIP
                    // top-up prompt is shown.
                    if (scBuyArenaTimes.code == ErrorCode.ARENA_BUY_TIMES_COUNT_LIMITED)
                    {
						if(VIPData.GetInstance().UpgradeVIP())
						{
							MessageBox.Show(MLangMgr.Inst().GetText(50040), EMsgBoxType.eOkBtn);
						}
						else
						{
							this.ShowVIPTitle();
						}
                    }

                }
            });
        }

        /// <summary>
        /// Builds the top-up prompt from text 101159 with text 101165 and today's buy_cnt; OK goes
        /// to PayFrame.ClickOK and cancel does nothing.
        /// </summary>
        private void ShowVIPTitle()
        {
            string strTemp = MLangMgr.Inst().GetText(101165);

            //当前VIP等级不足 无法购买体力, 每天可额外购得<color=#ff9900>$1次</color>, 冲一波$2? 
            string strInfo = MLangMgr.Inst().GetTextById(101159, strTemp, LocalUserData.GetInstance().m_arenaRank.buy_cnt.ToString(),strTemp); 
            string strTitle = MLangMgr.Inst().GetText(101158);

            string strBmt = strTitle;
			MessageBox.ShowCustomBtn(strInfo, EMsgBoxType.eOkAndCancelBtn, PayFrame.ClickOK, null, string.Empty, strBmt);

        }
        /// <summary>
        /// 刷新列表
        /// </summary>
        public void ReArenaList(GameObject btnGo, UnityEngine.Object obj, System.String command)
        {
            // The rank to refresh around comes in as the command string.
            CTSrefreshViableList cts = new CTSrefreshViableList();

            // Button presses pass a non-null obj and send refresh type 1; the call from OnActive
            // passes null and sends 0.
            if (null != obj)
            {
                iRefreshtype = 1;
            }
            else
            {
                iRefreshtype = 0;
            }
            // int.Parse throws a FormatException if the command is not numeric, so both callers
            // must pass a rank string.
            cts.Rank = int.Parse(command);
            cts.Refresh = iRefreshtype;


            SocketClient.ShareInstance().SendMsg(cts, (SimpleJson.JsonObject jd) =>
            {
                
                STCrefreshViableList scReList = new STCrefreshViableList();
                scReList.Parse(jd);

                if (scReList.code == ErrorCode.OK)
                {
                    // The new list is stored with mode 1 before ReRankData reads it to redraw the
                    // slots.
                    LocalUserData.GetInstance().RefarenaList(scReList.NewList, 1);
                    this.ReRankData();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(EventName.NetHint, scReList.code);
                }
            });
        }

        public void ShowInstructions(UnityEngine.GameObject btnGo, UnityEngine.Object obj, System.String command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EGUIWindow.UI_Frame_ArenaInstruction, false);
        }


        /// <summary>
        /// The command is the 0-based slot index written into the Fight button by ReRankData.
        /// </summary>
        public void RankChallenge(UnityEngine.GameObject go, UnityEngine.Object obj, System.String command)
        {
            
            // During a cooldown no request is sent; the reset box appears instead.
            if (0 < LocalUserData.GetInstance().m_arenaRankTime.timeLength)
            {
                //弹出是否重置挑战
                this.ResetCoolingTimeBox(null, null, string.Empty);

            }
            else
            {
                CTSarenaStart cts = new CTSarenaStart();
                // Kept in the field because StartFight runs later, from the response callback, and
                // reads the same slot.
                selectedIndex = int.Parse(command);
                cts.TargetID = this.GetDataPath(selectedIndex).playerID;



                SocketClient.ShareInstance().SendMsg(cts, (SimpleJson.JsonObject jd) =>
                {
                    STCarenaStart scArenaStart = new STCarenaStart();
                    scArenaStart.Parse(jd);

                    if (scArenaStart.code == ErrorCode.OK)
                    {
                        this.StartFight();
                    }
                    else
                    {
                        // The buy cost, buy count, total buys and BuyNumOK are stored with the
                        // error manager before the hint is dispatched.
                        ErrorCodeOverTime ErrorParam = new ErrorCodeOverTime(LocalUserData.GetInstance().m_arenaRank.buyCost, LocalUserData.GetInstance().m_arenaRank.buy_cnt,LocalUserData.GetInstance().m_arenaRank.buyTotalTimes,BuyNumOK);
                        ErrMgrFact.Inst().SetLastErrorCodeParam(ErrorParam);
                        EventSystem.Instance().DispatchEvent(EventName.NetHint, scArenaStart.code);

                        if (scArenaStart.code == ErrorCode.ARENA_RANK_FIGHT_TIMES_USE_UP)
                        {


                            // When challenges are used up, a positive buy cost offers a purchase
                            // whose OK goes to BuyNumOK; otherwise the VIP prompt appears.
                            if (0 < LocalUserData.GetInstance().m_arenaRank.buyCost)
                            {
                                MessageBox.Show(MLangMgr.Inst().GetTextById(70186, LocalUserData.GetInstance().m_arenaRank.buyCost.ToString()), EMsgBoxType.eOkAndCancelBtn, BuyNumOK, null);
                            }
                            else
                            {
                                this.ShowVIPTitle();
                            }
                            



                        }
                        else
                        {
                            EventSystem.Instance().DispatchEvent(EventName.NetHint, scArenaStart.code);
                        }
                    }
                });

            }
        }


        /// <summary>
        /// OK callback of the reset box; NoResetColling is the cancel callback and does nothing.
        /// </summary>
        public void ResetCooling() {
            this.ResetCoolingTime();
        }
        public void NoResetColling() { 
        }

        /// <summary>
        /// Reads the slot saved by RankChallenge, so arenglist must not change between the
        /// challenge request and its response.
        /// </summary>
        private void StartFight()
        {
            playerArenaRank pArena = this.GetDataPath(selectedIndex);

            // NPC 直接 加载卡组

            if (null != pArena.npcForms && 0 < pArena.npcForms.Count)
            {

                // PvP data is cleared first in both branches so nothing from an earlier fight is
                // mixed into this one. An NPC opponent loads only its forms; a player also loads
                // roles, building, form and equipment buffs.
                LocalUserData.GetInstance().ClearPvpInfo();
                LocalUserData.GetInstance().UpDataFormData(pArena.npcForms);

            }
            else
            {
                //卡组 
                LocalUserData.GetInstance().ClearPvpInfo();
                LocalUserData.GetInstance().NetPvpRoleDta(pArena.cards); ///玩家的角色信息 同时置0
                LocalUserData.GetInstance().NewPvpBuilding(pArena.building); //建筑
                ///3 卡组
                LocalUserData.GetInstance().NetPvpFormData(pArena.form);

                ///4装备 buffer 加成 

                BattleData.GetInstance().NetPvpRoleProBuffer(pArena.eqptsBuf);
            }


            // Battle settings for an arena fight: fixed map, attack goal, map id 0, PvpArena stage
            // type, no exp or gold, and the opponent's player id.
            BattleData.GetInstance().mMapString = "Battle_Scene_02"; // 临时借用 

            BattleData.GetInstance().goalType = EGoal.eAttack;             //打破基地
            BattleData.GetInstance().CurStageMapID = 0;
            BattleData.GetInstance().stageType = ELevelType.PvpArena;
            BattleData.GetInstance().newExp = 0;
            BattleData.GetInstance().newGold = 0;

            BattleData.GetInstance().PvpPlayerID = pArena.playerID;

            StageHome.GetInstance().bHomeShowArena = true;
            // The battle starts only after all battle data above is set; bHomeShowArena is set
            // before this dispatch.
            EventSystem.Instance().DispatchEvent("battle", null);
        }



        /// <summary>
        /// 显示名次奖励
        /// </summary>
        public void ShowRankList(UnityEngine.GameObject btnGo, UnityEngine.Object obj, System.String command)
        {
            // On success the list is stored with mode 2, not the 1 that ReArenaList uses, before
            // the rank-list frame opens.
            CTSgetRankList cts = new CTSgetRankList();
            SocketClient.ShareInstance().SendMsg(cts, (SimpleJson.JsonObject jd) =>
            {
                STCgetRankList scGet = new STCgetRankList();
                scGet.Parse(jd);

                if (scGet.code == ErrorCode.OK)
                {
                    LocalUserData.GetInstance().RefarenaList(scGet.List, 2);
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EGUIWindow.UI_Frame_arena_rank_list, true);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent(EventName.NetHint, scGet.code);

                }
            });
        }

        /// <summary>
        /// Steps back through the frame manager to the previous frame.
        /// </summary>
        public void CloseRankFrame(UnityEngine.GameObject btnGo, UnityEngine.Object obj, System.String command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        #endregion 

 

    }

    /// <summary>
    /// Plain data for one shop grid entry: item id, quantity, cost type and amount, position and
    /// remaining purchases, with no behaviour of its own.
    /// </summary>
    public class ArenaShopData : GridContentUserData
    {
        public int id;
        public int num;
        public int costType;
        public int costNum;
        public int index;

        public int leftBuy;
    }
}
