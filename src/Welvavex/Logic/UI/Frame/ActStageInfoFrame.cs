/*
 * Shows the details of one activity stage, taken from stageListData, and starts its battle. The
 * prefab loads asynchronously into the frame root. Each activation subscribes to the GUI events of
 * the battle and close buttons, then redraws the title, gold and experience, award icons,
 * remaining tries and enemy lineup. The battle button writes the stage into the ReinforceFrame and
 * the BattleData singleton, then forwards to the reinforce frame; the close button goes back one
 * frame. Callers must set stageListData and ActivityId before activation, and OnDeactive must
 * remove exactly the subscriptions that OnActive adds.
 */
using UnityEngine;
using Welvavex.Base.MLan;
using Welvavex.Base.UI;

using Welvavex.Logic.UData;
using System;
using System.Collections.Generic;
using System.Reflection;
using Welvavex.Base.Db;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 活动关卡信息展示界面
    /// </summary>
    public class ActStageInfoFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Set by the caller before activation. When it is null, OnShowDialog draws nothing, while
        /// OnBattleStart reads it without a check.
        /// </summary>
        public StageActivityInfo stageListData = null;
        private Welvavex.Base.Res.AssetRef assetRef;
        private int diaBuyCount = 0;
        private int recommendEnemyPower;
        
        /// <summary>
        /// Caps how many award slots are drawn. The slots are named Award/drop/dropN, counting from
        /// 1.
        /// </summary>
        public int MAX_DROP_ITEM_SHOW = 4;
        /// <summary>
        /// Bounds the reflection scan in ShowAwardItem. The loop runs while j &lt; 10, so only
        /// reward_item1 to reward_item9 are read.
        /// </summary>
        public int MAX_DROP_ITEM_ALL = 10;
        /// <summary>
        /// A reward id equal to this value counts as an empty field and is skipped, as are ids of
        /// zero or below.
        /// </summary>
        public int NOT_USE_ID = 999999;
        /// <summary>
        /// Number of enemy slots, army1 to army5, that OnShowDialog resets and fills.
        /// </summary>
        public int MAX_SHOW_HERO = 5;
        /// <summary>
        /// Parallel lists: the amount at an index in rewardNum belongs to the id at the same index
        /// in rewards. OnShowDialog clears both before ShowAwardItem appends to them, so they don't
        /// grow across activations.
        /// </summary>
        private List<int> rewards = new List<int>();
        private List<int> rewardNum = new List<int>();

        public int curStageId = -1;
        public int curMapId = -1;
        /// <summary>
        /// Copied into BattleData.ActivityID when the battle starts.
        /// </summary>
        public int ActivityId = -1;

        private int curSelectedLevelId = -1;
        private int MaxQuickFight = 10;

        public ActStageInfoFrame(int id) :
            base(id)
        { }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The completion callback is passed by method name as a string, so renaming
            // OnLoadUIFinished breaks loading.
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/PvE_GameLevelInfo.prefab", this, "OnLoadUIFinished", true);
        }

        private void OnLoadUIFinished(string name, Welvavex.Base.Res.AssetRef asset)
        {
            assetRef = asset;
            GameObject frameRoot = InstantiateFrame(assetRef.Asset);
            // The extra reference keeps the asset loaded while the frame uses it; OnRelease gives
            // it back with Release.
            assetRef.AddRef();
            SetRoot(frameRoot);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            // assetRef stays null if the frame is released before loading completes, and then
            // there is nothing to release.
            if (assetRef != null)
            {
                assetRef.Release();
                assetRef = null;
            }
        }

        public override void OnActive()
        {
            base.OnActive();
            // Handlers added here are removed in OnDeactive. Without that pairing they would stack
            // up, and one click would run Play or the close handler more than once.
            GUIEventMgr.funcs[(int)GUIEventType.ClickPveGoBattleBtn] += Play;
            GUIEventMgr.funcs[(int)GUIEventType.PveClickInfoCloseBtn] += OnPveInfoPanelClose;
            // The view is redrawn on every activation, so a newly assigned stageListData appears
            // the next time the frame opens.
            OnShowDialog();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIEventType.ClickPveGoBattleBtn] -= Play;
            GUIEventMgr.funcs[(int)GUIEventType.PveClickInfoCloseBtn] -= OnPveInfoPanelClose;
        }

        private void Play(GameObject go, object obj, string command)
        {
            OnBattleStart();
        }

        private void OnPveInfoPanelClose(GameObject go, object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        private void OnBattleStart()
        {
            // The reinforce frame receives the stage id before the forward, so it holds the stage
            // when it opens.
            ReinforceFrame reinforceFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)EFrameIndex.REINFORCE) as ReinforceFrame;
            reinforceFrame.ctsStageID = stageListData.stageInfoData.stage_id;

            BattleData.GetInstance().mMapString = stageListData.stageInfoData.s_map_file;
            // Map index, experience and gold are reset to zero so values left from an earlier
            // battle are not carried into this one.
            BattleData.GetInstance().CurStageMapID = 0;
            BattleData.GetInstance().stageType = ELevelType.ePveActivity;
            BattleData.GetInstance().StageID = stageListData.stageInfoData.stage_id;
            BattleData.GetInstance().ActivityID = ActivityId;
            BattleData.GetInstance().goalType = (EGoal)(stageListData.stageInfoData.goal);
            BattleData.GetInstance().newExp = 0;
            BattleData.GetInstance().newGold = 0;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EFrameIndex.REINFORCE);
        }

        protected virtual void OnShowDialog()
        {
            // Both guards return quietly: nothing is drawn until stage data is set and the prefab
            // root exists.
            if (stageListData == null)
            {
                return;
            }
            GameObject frameRoot = GetRoot();
            if (null == frameRoot)
            {
                return;
            }
            UILabel label;
            //GameNameLanguage
            label = frameRoot.transform.Find("background/Tittle_Name").GetComponent("UILabel") as UILabel;
            label.text = MLangMgr.Inst().GetText(stageListData.stageInfoData.name);
            //GameNote
            label = frameRoot.transform.Find("background/GameNote").GetComponent("UILabel") as UILabel;
            label.text = MLangMgr.Inst().GetText(stageListData.stageInfoData.description);
            //GoldNum
            label = frameRoot.transform.Find("Award/Gold_Num").GetComponent("UILabel") as UILabel;
            // Gold and experience pass through Indulge.ChangeWithIndulge and are truncated to int
            // before display.
            label.text = ((int)Indulge.GetInstance().ChangeWithIndulge(stageListData.stageInfoData.reward_gold)).ToString();
            //ExpNum
            label = frameRoot.transform.Find("Award/Exp_Num").GetComponent("UILabel") as UILabel;
            label.text = ((int)Indulge.GetInstance().ChangeWithIndulge(stageListData.stageInfoData.reward_exp)).ToString();

            rewards.Clear();
            rewardNum.Clear();
            Logger.LogWarning("stageListData.stageInfoData.reward_item : " + stageListData.stageInfoData.reward_item1.ToString() );
            ShowAwardItem(GetRoot());
            //FightNum
            label = frameRoot.transform.Find("Game_Info/Fight_Num2").GetComponent("UILabel") as UILabel;
            // Enemy power is shown after MathUtil.RoundUp, called with 2 as its second argument.
            label.text = MathUtil.RoundUp(ref stageListData.stageInfoData.enemy_power, 2).ToString();
            //FrameVitalityCost2
            label = frameRoot.transform.FindChild("Vitality/Vitality_Num").GetComponent(typeof(UILabel)) as UILabel;
            label.text = stageListData.stageInfoData.energy.ToString();
            //钥匙次数
            label = frameRoot.transform.FindChild("Award/FightTimeNum").GetComponent(typeof(UILabel)) as UILabel;
            // Both counts start at -1 and are overwritten by GetActLimitById. The label shows
            // left, then limit, for example "3 / 5".
            int limit = -1;
            int left = -1;
            LocalUserData.GetInstance().GameActInstance.GetActLimitById(stageListData.stageInfoData.activity_id, out limit, out left);
            label.text = left.ToString() + " / " +  limit.ToString();
            GameObject starGo = frameRoot.transform.FindChild("Star").gameObject;
            // The star row and the quick-fight and reset controls are hidden on this frame;
            // SetActiveObj(false) also hides the ten-fight button.
            starGo.SetActive(false);
            SetActiveObj(false);

            List<act_form_info.act_form_info_data> actFormInfos = Formula_cs.GetActFormInfoByActId(stageListData.stageInfoData.form_id);
            // SortPveFormDataByShowType orders entries by show_type, ascending, so entries with
            // show_type 2 come after those with 1. List.Sort is not stable, so entries with equal
            // show_type may change order.
            actFormInfos.Sort(SortPveFormDataByShowType);

            // Every boss marker is hidden first, so markers from an earlier showing don't stay on
            // slots that no longer hold a boss.
            for (int i = 1; i <= MAX_SHOW_HERO; i++)
            {
                GameObject enemyBossIcon = frameRoot.transform.FindChild("Enemy/enemy_army/army" + i + "/boss").gameObject;
                enemyBossIcon.SetActiveRecursively(false);
            }

            // enemynum counts filled slots separately from i, so skipped entries leave no gaps. If
            // the second entry has show_type 0, the third is drawn into army2. Drawing stops once
            // five slots are used.
            int enemynum = 1;
            for (int i = 0, len = actFormInfos.Count; i < len; i++)
            {
                if (enemynum > MAX_SHOW_HERO)
                {
                    break;
                }
                pve_form_info.pve_form_info_data temFormInfo = Formula_cs.GetPveFormByActFormInfo( actFormInfos[i]);
                // Entries with show_type of zero or below are not shown and don't use a slot.
                if (0 >= temFormInfo.show_type) { continue; }
                GameObject enemyBossIcon = frameRoot.transform.FindChild("Enemy/enemy_army/army" + enemynum + "/boss").gameObject;
                if (temFormInfo.show_type == 2) //显示boss则显示小图标
                {
                    enemyBossIcon.SetActiveRecursively(true);
                }

                GameObject enemyMonsterIconRootGo = frameRoot.transform.FindChild("Enemy/enemy_army/army" + enemynum).gameObject;
                // An entry with no hero but an army id gets a soldier icon, and one with a hero id
                // gets a hero card. One with both ids zero still takes a slot but gets no icon.
                if (temFormInfo.hero_id == 0 && temFormInfo.army_id != 0)
                {
                    UICommonUtil.MakeSoldierSquareIcon(temFormInfo, enemyMonsterIconRootGo);
                }

                if (temFormInfo.hero_id != 0)
                {
                    AdjustYMonoHandler ayh = enemyMonsterIconRootGo.GetComponent<AdjustYMonoHandler>();
                    if (ayh != null ) { ayh.AdjustY(); }
                    
                    GameObject iconHero = UICommonUtil.MakeHeroCard(temFormInfo, enemyMonsterIconRootGo);
                    iconHero.transform.localScale = Vector3.one;
                    // Entries with show_type 2 also get the boss marker set above, and their card
                    // is scaled to 1.2.
                    if (temFormInfo.show_type == 2) //展示中等大小的
                    {
                        iconHero.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
                    }
                    (iconHero.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                }
                enemynum++;
            }
        }

        /// <summary>
        /// Collects the stage's rewards by reflection, reading public fields named reward_itemN and
        /// reward_numN on the stage data's type. It then draws up to MAX_DROP_ITEM_SHOW icons under
        /// rootGo.
        /// </summary>
        protected virtual void ShowAwardItem( GameObject rootGo)
        {
            Type stageInfoType = stageListData.stageInfoData.GetType();
            string fieldNamePre = "reward_item";
            string fieldNameMumPre = "reward_num";
            int tmpValue = 0;

            for (int j = 1; j < this.MAX_DROP_ITEM_ALL; j++)
            {
                FieldInfo field = stageInfoType.GetField( fieldNamePre + string.Empty + j.ToString() );
                if (field == null)
                {
                    // A missing reward_itemN field is skipped, so stage data types with fewer
                    // reward columns still work.
                    continue;
                }
                tmpValue = (int)field.GetValue(this.stageListData.stageInfoData);
                // Empty entries are skipped before anything is added, which keeps rewards and
                // rewardNum the same length.
                if (tmpValue <= 0 || tmpValue == NOT_USE_ID)
                {
                    continue;
                }

                this.rewards.Add(tmpValue);
                field = stageInfoType.GetField(fieldNameMumPre + string.Empty + j.ToString());
                // The amount is read only for an accepted item, from the reward_numN field with
                // the same N.
                tmpValue = (int)field.GetValue(this.stageListData.stageInfoData);
                this.rewardNum.Add(tmpValue);
            }

            int count = 1;
            // len is the smaller of MAX_DROP_ITEM_SHOW and the number of rewards: six rewards give
            // four slots, and two rewards give two.
            for (int i = 1, len = MAX_DROP_ITEM_SHOW > rewards.Count ? rewards.Count : MAX_DROP_ITEM_SHOW; i <= len; i++)
            {
                var tempId = rewards[i - 1];
                if (tempId <= 0) { continue; }

                Debug.LogError("itemId : " + tempId.ToString());
                // count picks the slot and advances only when an item is passed on for drawing. An
                // item of type Invalid is skipped without using a slot, so the next item fills
                // that slot.
                GameObject iconRootGo = rootGo.transform.FindChild("Award/drop/drop" + count).gameObject;
                EItemType type = Formula_cs.GetItemType(tempId);

                if (type == EItemType.Invalid) { continue; }

                // Six handlers are passed, and each draws a different kind of icon into the same
                // slot: a card chosen by card_type, an equipment card, a rune, an equipment
                // fragment, a material item, or a gift drawn by ID type. Every handler except the
                // last hides the Label child of any icon it makes.
                Formula_cs.GetItemDataByID(tempId,
                (object obj) => {
                    all_cards_info.all_cards_info_data itemdb = (all_cards_info.all_cards_info_data)obj;
                    // Only hero, soul and soldier cards are drawn. Soul and soldier cards show the
                    // amount from rewardNum, hero cards show none, and other card types leave the
                    // slot empty.
                    switch (itemdb.card_type)
                    {
                        case ((int)CardType.Hero):                        
                            GameObject icon_hero = UICommonUtil.MakeHeroCard(itemdb, iconRootGo);
                            (icon_hero.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                            break;
                        case ((int)CardType.Soul):
                            GameObject icon_soul = UICommonUtil.MakeSoulCard(itemdb, rewardNum[i - 1], iconRootGo, true);
                            (icon_soul.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                            break;
                        case ((int)CardType.Soldier):
                            GameObject icon_soldier = UICommonUtil.MakeSoldierCard(itemdb, rewardNum[i - 1], iconRootGo, false , true);
                            (icon_soldier.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                            break;
                        default:
                            break;
                    }
                },
                (object obj) => {
                    itemInfo tmpInfo = new itemInfo();
                    tmpInfo.item_id = rewards[i-1];
                    tmpInfo.num = rewardNum[i - 1];
                    // Equipment cards are drawn with the eEquipCard icon type and the listed
                    // amount.
                    tmpInfo.type = (int)EItemTypeForIcon.eEquipCard;
                    GameObject icon_equip = UICommonUtil.MakeEquipCardSquare(tmpInfo, iconRootGo);
                    (icon_equip.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                },
                (object obj) => {
                    GameObject icon_rune = UICommonUtil.MakeRuneSquareCard(rewards[i - 1], rewardNum[i - 1], iconRootGo, true);
                    (icon_rune.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                },
                (object obj) => {
                    itemInfo tmpInfo = new itemInfo();
                    tmpInfo.item_id = rewards[i - 1];
                    tmpInfo.num = rewardNum[i - 1];
                    tmpInfo.type = (int)EItemTypeForIcon.eEquipCard;
                    GameObject icon_equipfrag = UICommonUtil.MakeEquipFragSquare(tmpInfo, iconRootGo);
                    (icon_equipfrag.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                },
                (object obj) => {
                    itemInfo tmpInfo = new itemInfo();
                    tmpInfo.item_id = rewards[i - 1];
                    tmpInfo.num = rewardNum[i - 1];
                    // Materials use the eMaterial icon type instead.
                    tmpInfo.type = (int)EItemTypeForIcon.eMaterial;
                    GameObject icon_item = UICommonUtil.MakeItemSquare(tmpInfo, iconRootGo);
                    (icon_item.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                },
                (object obj) =>
                {
                    // The fallback classifies the id with GetIdType and lets DrawGiftByType draw
                    // it.
                    EIDType ty = Formula_cs.GetIdType(rewards[i - 1]);
                    UICommonUtil.DrawGiftByType(ty, rewards[i - 1], 0, iconRootGo);
                });
                count++;

            } 
        
        }

        /// <summary>
        /// Shows or hides the quick-fight item and count, the frame icon, and the single
        /// quick-fight and reset buttons. The ten-fight button is also shown or hidden, subject to
        /// the gate in ShowHidenQuick10. Every lookup goes through GetRoot, so the root must
        /// already be loaded.
        /// </summary>
        public void SetActiveObj(bool isShow)
        {
            GetRoot().transform.FindChild("Award/QuickFight_Item").gameObject.SetActiveRecursively(isShow);
            GetRoot().transform.FindChild("Award/QuickFight_Num").gameObject.SetActiveRecursively(isShow);  

            GetRoot().transform.FindChild("background/frame_Icon").gameObject.SetActiveRecursively(isShow);
            GetRoot().transform.FindChild("Button/QuickFightX1Btn").gameObject.SetActiveRecursively(isShow);
            GetRoot().transform.FindChild("background/under").gameObject.SetActiveRecursively(isShow);
            GetRoot().transform.FindChild("Button/reset_button").gameObject.SetActiveRecursively(isShow);

            ShowHidenQuick10(isShow);
        }

        private void ShowHidenQuick10(bool isshow)
        {
            // When the VIP system is open, the ten-fight button needs the quick_more function;
            // when the VIP system is not open, the button is allowed. The result is combined with
            // isshow, so passing false always hides the button.
            bool canShow = false;
            if (VIPData.GetInstance().IsOpenVIP)
            {
                if (VIPData.GetInstance().IsOpenFun("quick_more"))
                {
                    canShow = true;
                }
            }
            else
            {
                canShow = true;
            }
            GetRoot().transform.FindChild("Button/QuickFightX10Btn").gameObject.SetActive(isshow && canShow);
        }

        /// <summary>
        /// Comparison for List.Sort, ordering by show_type ascending. A lower show_type returns -1
        /// and sorts first, and equal values return 0.
        /// </summary>
        public static int SortPveFormDataByShowType(act_form_info.act_form_info_data a, act_form_info.act_form_info_data b)
        {
            if (a.show_type == b.show_type)
            {
                return 0;
            }
            else if (a.show_type > b.show_type)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }
}
