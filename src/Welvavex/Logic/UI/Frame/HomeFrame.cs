/*
 * Runs the home screen: it loads the home prefab asynchronously, instantiates it as the frame
 * root, and fills the top-left bar with gold, diamond, level, VIP, energy and experience from
 * LocalUserData. OnActive subscribes the button handlers to GUIEventMgr and lays out the pop-out
 * menu buttons. It also refreshes the reminder badges and starts newbie-guide highlights for any
 * static flag that is set. OnDeactive removes every one of those subscriptions. Most handlers only
 * forward to another frame through GUIFrameMgrFactory. Every GetRoot lookup depends on
 * OnLoadFinished having set the root first. The dialogue methods share last_pos and mask, so each
 * bubble they show is hidden again by the next ShowDialogue or by CloseDialogue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using Welvavex.Logic.DialogueSystem.Def;
using Welvavex.Base.MLan;
using Welvavex.Base.Db;
using Welvavex.Base.Event;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    /*主界面*/
    public class HomeFrame : GUIFrameDefaultImpl
    {
	    /// <summary>
	    /// Path of the gold icon under the frame root. PlayGetGoldAnim looks up its Animation here,
	    /// so renaming the prefab node breaks that lookup.
	    /// </summary>
	    public const string gold = "Anchor_LT/gold/gold_icon";
	    /// <summary>
	    /// Path of the gem icon under the frame root, used the same way by PlayGetGemAnim.
	    /// </summary>
	    public const string gem = "Anchor_LT/gem/gem_icon";
        int TimeId;
        /// <summary>
        /// Reference-counted handle to the loaded home prefab. OnLoadFinished takes one reference
        /// with AddRef, and OnRelease gives it back and clears the field so the handle is released
        /// at most once per load.
        /// </summary>
        AssetRef asset_ref;
        GameObject asset_go;
        /// <summary>
        /// Dialogue bubble widgets, chosen by a story line's avatar_position. dialogue1 to
        /// dialogue4 serve positions 1 to 4 and dialogue5 serves position 0. dialogue7 is only ever
        /// hidden, in HideDialogueWidgets.
        /// </summary>
        GameObject dialogue1;
        GameObject dialogue7;
        GameObject dialogue2;
        GameObject dialogue3;
        GameObject dialogue4;
        GameObject dialogue5;

        /// <summary>
        /// Created on first use in ShowDialogue from DialogueMaskFrame.prefab. It stays alive
        /// across later dialogue lines and is destroyed and nulled in CloseDialogue, so the next
        /// ShowDialogue builds a new one.
        /// </summary>
        GameObject mask;//遮盖

        /// <summary>
        /// If set, it is destroyed at the start of every ShowDialogue.
        /// </summary>
        GameObject mask_button;
        GameObject target;//对象
        
        UILabel label;//对话框的文字

        /// <summary>
        /// Animation of the bubble shown most recently. OnHomeNextDialogueWord ignores clicks while
        /// it is still playing.
        /// </summary>
        Animation anim;

        /// <summary>
        /// Scene objects that ShowNewFeatureHalo finds by global name and passes to SetIndicator.
        /// They are only assigned for the feature states that need them.
        /// </summary>
        GameObject go_halo_res_mine;
        GameObject go_halo_shop;
        GameObject go_halo_tower;
        GameObject go_halo_arena;
        GameObject go_halo_guild;
        GameObject go_halo_summon;
        GameObject go_halo_newmap;
        GameObject go_halo_res_mine_text;
        GameObject go_halo_shop_text;
        GameObject go_halo_tower_text;
        GameObject go_halo_arena_text;
        GameObject go_halo_guild_text;
        GameObject go_halo_summon_text;
        GameObject go_halo_newmap_text;
        GameObject go_menu_army_btn;

        /// <summary>
        /// Newbie-guide requests. When one of these is true, OnActive opens the pop-out menu and
        /// starts a highlight on the matching button. The button's click handler sets the flag back
        /// to false, so the highlight does not start again on the next activation.
        /// </summary>
        public static bool ARMY_BTN_HIGHTLIGHT;
        public static bool ACTIVITY_BTN_HIGHTLIGHT;
        public static bool DAILYQUEST_BTN_HIGHTLIGHT;
        public static bool RING_BTN_HIGHTLIGHT;
        public static bool FORM_BTN_HIGHTLIGHT;

        /// <summary>
        /// Avatar position of the bubble currently shown, or -1 when no bubble has been shown since
        /// InitDialogues. ShowDialogue and CloseDialogue read it to decide which widget to hide.
        /// </summary>
        int last_pos = -1;

        public HomeFrame(int id):base(id)
        {
        }

        /// <summary>
        /// When false and the game-activity feature check passes, OnActive turns on the effect on
        /// the activities button.
        /// </summary>
        public static bool activity_hightlight = false;

        /// <summary>
        /// Runs once per frame instance. It registers the home reminder judge and the level-up
        /// hook, and OnDestroy unregisters both.
        /// </summary>
        public override void OnInitOnce()
        {
            RemindJudge.GetInstance().RegisterRemindJudge_Home();
            UtilForFrame.RegisterLeveUp();

        }

        public override void OnActive()
        {
            base.OnActive();
			// During guide steps 8 and 11 the quest button's collider is switched off so it
			// ignores taps.
			if(LocalUserData.GetInstance().userListData.guide_id==8||LocalUserData.GetInstance().userListData.guide_id==11)
			{
				GetRoot().transform.Find("Anchor_RT/QuestBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
			}
            // Every handler added here is removed in OnDeactive. A handler added without its
            // matching removal would run twice after the frame is activated again.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SelectMap]+=OnHome2SelectMap;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Mail] += OnHome2Mail;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Battle] += OnHome2Battle;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Market] += OnHome2Market;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Troops] += OnHome2Troops;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eTroops2Home] += OnTroops2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2OpenLevelUpFrame] += OnOpenLevelUpFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2GemList] += OnHome2GemList;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Tactics] += OnHome2Tactics;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SoldierList] += OnHome2SoldierList;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SoldierList2SoldierBase] += OnSoldierList2SoldierBase;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SoldierBase2SoldierList] += OnSoldierBase2SoldierList;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SkillsTree] += OnHome2SkillsTree;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Form] += OnHome2Form;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeNextDialogueWord] += OnHomeNextDialogueWord;
            GUIEventMgr.funcs[(int)GUIFrameEventID.EPlayerInfo] += UICommonUtil.OnHome2PlayerInfo;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenGachaDrawFrame] += OnOpenGachaFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Social] += OnHome2Social;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeSignInBtn] += OnHome2DailyGift;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Quest] += OnHome2Quest;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2DailyQuest] += OnHome2DailyQuest;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyGold] += UICommonUtil.OnBuyGold;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyPower] += UICommonUtil.OnBuyPower;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenPartyCenter] += ShowPartyCenterViwe;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Package] += OnHomeToPackage;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Ring] += OnHome2Ring;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Activity] += Home2Activity;
            // UpdateBaseMeta listens to both the post-purchase refresh and the general refresh, so
            // the gold, diamond and energy labels update on either one.
            GUIEventMgr.EventRefreshUIAfterBuyCB += UpdateBaseMeta;
            GUIEventMgr.EventRefreshUICB += UpdateBaseMeta;
            GUIEventMgr.EventRefreshUICB += OnEventRefreshQuestUICB;
            GUIEventMgr.EventRefreshUICB += OnEventRefreshDailyQuestUICB;
            GUIEventMgr.EventRefreshUICB += OnEventRefreshMailUICB;
            GUIEventMgr.EventRefreshUICB += OnEventRefreshSignUICB;
            // ShowMarquee is registered for level-up events and also called once right away with a
            // built event, so the marquee shows as soon as the frame activates and not only after
            // the next level-up.
            IEventFactory.GetInstance().RegisterEvent((int)EEventCommand.eOnLevelUp, ShowMarquee);
            ShowMarquee(new EventDataBase((int)EEventCommand.eOnLevelUp));

            // Toggle group that opens and closes the bottom-right pop-out menu. Its callback is
            // wired before Init, and InitRemind reads curIsOpen to decide whether the summary
            // badge on the menu button starts visible or hidden.
            UITweenerToggleGroup twgrp = GetRoot().transform.FindChild("Anchor_RB/Pop/Panel/ButtonMain").GetComponent(typeof(UITweenerToggleGroup)) as UITweenerToggleGroup;
            twgrp.toggleCallBack = ToggleBtn;

            // Resets last_pos to -1 and hides every bubble widget that exists, so no bubble from
            // an earlier visit stays on screen.
            InitDialogues();
            HideDialogueWidgets();
            InitRemind(twgrp.curIsOpen);

            twgrp.Init();
            ChangeCheckInBtnStatus();
            UICommonUtil.UpdateQuestBtn(GetRoot());

            // The new-feature popup, the building halos and the menu layout are all set from
            // LocalUserData feature state on every activation.
            UICommonUtil.ShowNewFeature(NewFeatureUnlockFrame.EInWhere.eInHome);
            ShowNewFeatureHalo();
            ChangeBtnPostion();
            // Each flag is checked on its own, so more than one highlight can start in one
            // activation. Each branch opens the menu first, so the guided button is shown when its
            // hand pointer appears.
            if (ARMY_BTN_HIGHTLIGHT)
            {
                twgrp.Open();
                ArmyBtnHightlight();
            }
            if (ACTIVITY_BTN_HIGHTLIGHT)
			{
				twgrp.Open();
                Hightlight(ENewbieColliderID.eHomeBtnActivity,
                    StepCommon.WaitHomeActivityLoaded,
                    GUIFrameEventID.eHome2Activity,
                    StepCommon.HOME_BTN_ACTIVITY);
			}
            if (FORM_BTN_HIGHTLIGHT)
            {
                twgrp.Open();
                Hightlight(ENewbieColliderID.eHomeFrameFormation,
                    StepCommon.WaitHomeFormLoaded,
                    GUIFrameEventID.eHome2Form,
                    StepCommon.HOME_BTN_FORM);
            }
            if (DAILYQUEST_BTN_HIGHTLIGHT)
            {
                twgrp.Open();
                Hightlight(ENewbieColliderID.eHomeFrameDailyQuest,
                    StepCommon.WaitHomeDailyQuestLoaded,
                    GUIFrameEventID.eHome2DailyQuest,
                    StepCommon.HOME_BTN_DAILYQUEST);
            }
            if (RING_BTN_HIGHTLIGHT)
            {
                twgrp.Open();
                Hightlight(ENewbieColliderID.eHomeBtnHalo,
                    StepCommon.WaitHomeRingLoaded,
                    GUIFrameEventID.eHome2Ring,
                    StepCommon.HOME_BTN_RING);
            }
			// The activity check here passes false as the second argument, while Home2Activity
			// passes true for the same feature.
			if(UICommonUtil.UnlockNewFeature(EHomeFeature.eGameAct,false)
			   && HomeFrame.activity_hightlight == false)
			{
				GetRoot().transform.Find("Anchor_RB/Pop/PanelV/GrpV/ActivitiesBtn/UI_home_effect001").gameObject.SetActive(true);
			}
            // Shows the effect on the guard button until the halo feature records its first click.
            if(LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos1))
            {
                GetRoot().transform.Find("Anchor_RB/Pop/PanelH/GrpH/GuardBtn/UI_home_effect001").gameObject.SetActive(true);
            }
            // Shared marker of which screen the player came from. It is reset here to 0, and set
            // to 1 by OnHome2Troops and to 2 by OnHome2Form.
            UICommonUtil.army_or_form = 0;
			// After a lost battle the home screen sends the player on: to formation for
			// eLose2HeroReforce, to troops for any other value. The value is then set back to
			// eNone so the redirect happens only once. The handlers ignore their arguments, so
			// passing nulls is enough.
			if(UICommonUtil.LOSE_HOME != UICommonUtil.ELose2Home.eNone)
			{
				if(UICommonUtil.LOSE_HOME ==  UICommonUtil.ELose2Home.eLose2HeroReforce)
				{
					OnHome2Form(null,null,String.Empty);
				}else{
					OnHome2Troops(null,null,String.Empty);
				}
				UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
			}
        }
        /// <summary>
        /// Opens the pop-out menu from outside this frame, using the same toggle-group lookup as
        /// OnActive.
        /// </summary>
        public void TwGrpOpen()
        {
            UITweenerToggleGroup twgrp = GetRoot().transform.FindChild("Anchor_RB/Pop/Panel/ButtonMain").GetComponent(typeof(UITweenerToggleGroup)) as UITweenerToggleGroup;
            twgrp.Open();
        }
        /// <summary>
        /// Packs the horizontal menu buttons into six anchor slots, PosH1 to PosH6. Formation, army
        /// and bag always take slots 0 to 2, and cur_num then counts up from 3. With the halo
        /// feature state above 0, guard takes slot 3, friend slot 4 and mail slot 5. Otherwise
        /// guard is hidden, friend moves to slot 3, mail to slot 4, and slot 5 stays empty.
        /// </summary>
        void ChangeBtnPostion()
        {
            Vector3[] postion_array = new Vector3[6];
            int cur_num = 3;
            postion_array[0] = GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/PosH1").transform.localPosition;
            postion_array[1] = GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/PosH2").transform.localPosition;
            postion_array[2] = GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/PosH3").transform.localPosition;
            postion_array[3] = GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/PosH4").transform.localPosition;
            postion_array[4] = GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/PosH5").transform.localPosition;
            postion_array[5] = GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/PosH6").transform.localPosition;
            GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/FormationBtn").transform.localPosition = postion_array[0];
            GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/ArmyBtn").transform.localPosition = postion_array[1];
            GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/BagBtn").transform.localPosition = postion_array[2];
            if(0 < LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHaloPos1))
            {
                GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/GuardBtn").transform.localPosition = postion_array[cur_num++];
                GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/GuardBtn").active = true;
            }
            else
            {
                GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/GuardBtn").active = false;
            }
            GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/FriendBtn").transform.localPosition = postion_array[cur_num++];
            GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/MailBtn").transform.localPosition = postion_array[cur_num++];
        }
        /// <summary>
        /// Ignores the event data and shows the marquee under this frame's root.
        /// </summary>
        public void ShowMarquee(EventDataBase eventCB)
        {
            MarqueeTool.GetInstance().ShowMarquee(GetRoot());
        }
        /// <summary>
        /// Removes every subscription added in OnActive, including the level-up marquee, before the
        /// base deactivation runs.
        /// </summary>
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Mail] -= OnHome2Mail;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Battle] -= OnHome2Battle;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Market] -= OnHome2Market;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Troops] -= OnHome2Troops;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eTroops2Home] -= OnTroops2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenPartyCenter] -= ShowPartyCenterViwe;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2OpenLevelUpFrame] -= OnOpenLevelUpFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2GemList] -= OnHome2GemList;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Tactics] -= OnHome2Tactics;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SoldierList] -= OnHome2SoldierList;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SoldierList2SoldierBase] -= OnSoldierList2SoldierBase;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SoldierBase2SoldierList] -= OnSoldierBase2SoldierList;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SelectMap] -= OnHome2SelectMap;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2SkillsTree] -= OnHome2SkillsTree;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Form] -= OnHome2Form;
            GUIEventMgr.funcs[(int)GUIFrameEventID.EPlayerInfo] -= UICommonUtil.OnHome2PlayerInfo;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Ring] -= OnHome2Ring;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeNextDialogueWord] -= OnHomeNextDialogueWord;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenGachaDrawFrame] -= OnOpenGachaFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Social] -= OnHome2Social;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeSignInBtn] -= OnHome2DailyGift;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Quest] -= OnHome2Quest;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2DailyQuest] -= OnHome2DailyQuest;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyGold] -= UICommonUtil.OnBuyGold;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuyPower] -= UICommonUtil.OnBuyPower;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Package] -= OnHomeToPackage;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Activity] -= Home2Activity;
            GUIEventMgr.EventRefreshUIAfterBuyCB -= UpdateBaseMeta;
            GUIEventMgr.EventRefreshUICB -= UpdateBaseMeta;
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshQuestUICB;
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshDailyQuestUICB;
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshMailUICB;
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshSignUICB;
            IEventFactory.GetInstance().UnregisterEvent((int)EEventCommand.eOnLevelUp, ShowMarquee);
            
            ClearNewFeatureHalo();

            base.OnDeactive();
        }

         public void ShowPartyCenterViwe(GameObject go, UnityEngine.Object obj, string command)
        {
        }

        /// <summary>
        /// Starts an asynchronous load of the home prefab. The callback is named by the string
        /// "OnLoadFinished", so renaming that method breaks the load callback.
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/StageHomeUInew.prefab", this, "OnLoadFinished", true);
        }

       

        /// <summary>
        /// Sets up all badges when the frame activates. The summary badge follows the menu's open
        /// state, each menu button gets its own badge, and the trailing refresh calls apply the
        /// mail, quest, daily-quest and sign-in badges once more through the same methods the
        /// refresh event uses.
        /// </summary>
        void InitRemind(bool isOpen)
        {
            UpdateHomeRemind(isOpen);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeArmy, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/ArmyBtn/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeForm, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/FormationBtn/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null, GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeDailyQuest, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelV/GrpV/DailyQuestBtn/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eMail, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/MailBtn/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeForm, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/MailBtn/RemindRoot").gameObject, false);
            
            OnEventRefreshMailUICB();
            OnEventRefreshQuestUICB();
            OnEventRefreshDailyQuestUICB();
            OnEventRefreshSignUICB();
        }

        /// <summary>
        /// Load callback. The reference is taken before the handle is stored, and released again in
        /// OnRelease. The prefab is instantiated at the origin and becomes the frame root before
        /// the player data is filled in, because the private updataUserInfo4UI reads the VIP label
        /// through GetRoot.
        /// </summary>
        void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            asset_ref = asset;
            asset_go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            this.SetRoot(asset_go);
            /*更新本地主界面的数据*/
            updataUserInfo4UI(asset_go);
            
        }

        /// <summary>
        /// Calls the base release first, then gives back the prefab reference. The null check and
        /// reset make a second call do nothing.
        /// </summary>
        public override void OnRelease()
        {
            base.OnRelease();
            if (asset_ref != null)
            {
                asset_ref.Release();
                asset_ref = null;
            }
        }

        /// <summary>
        /// Undoes the two registrations made in OnInitOnce.
        /// </summary>
        public override void OnDestroy()
        {
            RemindJudge.GetInstance().UnRegisterRemindJudge_Home();
            UtilForFrame.UnregisterLevelUp();
		    base.OnDestroy();
        }

        /// <summary>
        /// Sets lock state, colour and harvest markers on the home map buildings. The
        /// remaining-time output is overwritten by each check and never read. The tower is always
        /// treated as unlocked, and only the gold and diamond buildings get a harvest check.
        /// </summary>
        public void RefreshHomeBuildingUI()
        {
            int remaining_time = 0;
            bool home_res = Formula_cs.IsHomeFeatureEnabled(EHomeFeature.eHomeRes, false, out remaining_time);
            bool home_dia = Formula_cs.IsHomeFeatureEnabled(EHomeFeature.eHomeDiamond, false, out remaining_time);
            bool home_shop = Formula_cs.IsHomeFeatureEnabled(EHomeFeature.eHomeShop, false, out remaining_time);
            bool home_tower = true;
            ShowBuilding(EHomeFeature.eHomeRes, "Levels_Group/home/coin", home_res);
            ShowBuilding(EHomeFeature.eHomeDiamond, "Levels_Group/home/Diamond", home_dia);
            ShowBuilding(EHomeFeature.eHomeShop, "Levels_Group/home/Shop", home_shop);
            ShowBuilding(EHomeFeature.eHomeTower, "Levels_Group/home/FaithTower", home_tower);

            FreshHomeHarvest(EStageOutputType.eGold, "Levels_Group/home/coin", home_res);
            FreshHomeHarvest(EStageOutputType.eDiamond, "Levels_Group/home/Diamond", home_dia);
        }

        /// <summary>
        /// Refreshes only the sign-in badge on the check-in button, the same work as
        /// OnEventRefreshSignUICB.
        /// </summary>
        public void ChangeCheckInBtnStatus()
        {
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSign, null, GetRoot().transform.FindChild("Anchor_LT/checkInBtn/RemindRoot").gameObject, false);
        }

        /**
        * 显示主界面的建筑
        */
        private void ShowBuilding(EHomeFeature fea, string path, bool unlocked)
        {
            // The building path is resolved under the StageHome map root. If the path is missing,
            // the .gameObject access throws. A building without a UserDataForLevel component is
            // left unchanged.
            GameObject go_root = StageHome.GetInstance().GetMapRootGo();
            GameObject building = go_root.transform.FindChild(path).gameObject;
            UserDataForLevel tag = building.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            if (null == tag)
            {
                return;
            }
            // An unlocked building hides its lock and gets full colour. A locked one shows the
            // lock and is drawn black.
            if (unlocked)
            {
                ShowBuildLock(building, false);
                StageHome.GetInstance().ChangeBuildingColor(tag.prefab, StageHome.EBuildColor.eColor);
            }
            else
            {
                ShowBuildLock(building, true);
                StageHome.GetInstance().ChangeBuildingColor(tag.prefab, StageHome.EBuildColor.eBlack);
            }
        }

        /// <summary>
        /// A locked building never shows a harvest marker. An unlocked one shows it only when the
        /// stored output of that type is above zero. For example, an output of 0 hides it and an
        /// output of 5 shows it.
        /// </summary>
        private void FreshHomeHarvest(EStageOutputType outPutType, string path, bool unlock)
        {
            GameObject go_root = StageHome.GetInstance().GetMapRootGo();
            GameObject go_building = go_root.transform.FindChild(path).gameObject;
            UserDataForLevel tag = go_building.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            if (false == unlock)
            {
                ShowBuildingHarvest(go_building, false);
                return;
            }
            int outCome = StageStorage.GetInstance().CalcCurAllOutCome(outPutType);
            if (0 < outCome)
            {
                ShowBuildingHarvest(go_building, true);
            }
            else
            {
                ShowBuildingHarvest(go_building, false);
            }
        }

        /// <summary>
        /// Expects the tagged prefab to have a "root" child. The "Island_lock" child under it is
        /// optional, and a building without one is skipped.
        /// </summary>
        private void ShowBuildLock(GameObject parent,bool show)
        {
            UserDataForLevel parent_tag = parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            Transform prefab = parent_tag.prefab.transform.FindChild("root");
            Transform lock_obj = prefab.FindChild("Island_lock");
            if (lock_obj)
            {
                lock_obj.gameObject.SetActiveRecursively(show);
            }
        }
        /// <summary>
        /// Unlike ShowBuildLock, this expects a "Harvest" child under "root", and there is no null
        /// check before it is used.
        /// </summary>
        private void ShowBuildingHarvest(GameObject buildingRoot,bool show)
        {
            UserDataForLevel tag = buildingRoot.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            Transform prefab = tag.prefab.transform.FindChild("root");
            Transform building_points = prefab.FindChild("Harvest");
            building_points.gameObject.SetActiveRecursively(show);
        }

        /// <summary>
        /// Loads resPath synchronously, takes a reference on it, and places a clone under the
        /// island point named after parent, inside the tagged prefab's "root". If child_point is
        /// given and found, the clone goes under that child instead. cloneParent still returns the
        /// island point. If parent has no tag or prefab, island_point stays null and the clone is
        /// left unparented.
        /// </summary>
        private void AddFlag2Island(string resPath, Transform parent, out GameObject flagGo, out Transform cloneParent, string child_point="")
        {
            Transform island_point = null;
            UserDataForLevel tag = parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            if (null != tag && null != tag.prefab)
            {
                Transform prefab = tag.prefab.transform.FindChild("root");
                island_point = prefab.FindChild(parent.name);
            }
            /*load*/
            AssetRef origin_asset = IResFact.Inst().LoadAssetImmediately(resPath, true);
            origin_asset.AddRef();
            GameObject clone_asset = UnityEngine.Object.Instantiate(origin_asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            Transform create_parent = island_point;
            if (!String.IsNullOrEmpty(child_point))
            {
                Transform child = island_point.FindChild(child_point);
                if (null != child)
                {
                    create_parent = child;
                }
            }
            clone_asset.transform.parent = create_parent;
            clone_asset.transform.localPosition = Vector3.zero;
            clone_asset.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);//北派缩小版和南派缩小版本来都为0.1，所以写死。
            cloneParent = island_point;
            flagGo = clone_asset;

            
            return;
        }

        /// <summary>
        /// Clears the activity highlight flag before the unlock check, so tapping the button ends
        /// the guide highlight even when the feature is still locked.
        /// </summary>
        void Home2Activity(GameObject go, UnityEngine.Object obj, String command)
        {
            if(ACTIVITY_BTN_HIGHTLIGHT)
			{
				ACTIVITY_BTN_HIGHTLIGHT = false;
			}
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eGameAct, true)) {
                return;
            }

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eActivityFrame,false);
        }
        void OnHome2Battle(GameObject go, UnityEngine.Object obj, String command)
        {

        }

        void OnHome2Market(GameObject go, UnityEngine.Object obj, String command)
        {

        }
        void OnHome2Social(GameObject go, UnityEngine.Object obj, String command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eFriendFrame, true);
        }
        /// <summary>
        /// Opens the role list and then configures it. The tab settings are written after
        /// ForwardFrame, to the frame instance that GetFrame returns. The cast fails if that frame
        /// is not a RoleListFrame.
        /// </summary>
        void OnHome2Troops(GameObject go, UnityEngine.Object obj, String command)
        {
			UICommonUtil.army_or_form=1;
            if (ARMY_BTN_HIGHTLIGHT)
            {
                ARMY_BTN_HIGHTLIGHT = false;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRoleListFrame, true);
            RoleListFrame frame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListFrame);
            frame.showTabAloneIdx = RoleListFrame.ETabIDx.eMax;
            frame.ResetTab(1);
        }

        /// <summary>
        /// Deactivates the frame registered as eStageHomeFrame.
        /// </summary>
        void OnTroops2Home(GameObject go, UnityEngine.Object obj, String command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStageHomeFrame, false);
        }

        void OnOpenLevelUpFrame(GameObject go, UnityEngine.Object obj, String command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStoreFrame, true);
        }

        void OnOpenGachaFrame(GameObject go, UnityEngine.Object obj, String command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaDrawFrame, true);
        }

        void OnHome2Tactics(GameObject go, UnityEngine.Object obj, String command)
        {

        }

        void OnHome2GemList(GameObject go, UnityEngine.Object obj, String command)
        {
        }

        void OnHome2SoldierList(GameObject go, UnityEngine.Object obj, String command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRoleListFrame, true);
        }

        /// <summary>
        /// OnSoldierList2SoldierBase and OnSoldierBase2SoldierList are mirror images. Each
        /// deactivates one of the role-list and stage-home frames and activates the other.
        /// </summary>
        void OnSoldierList2SoldierBase(GameObject go, UnityEngine.Object obj, String command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eRoleListFrame, true);
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eStageHomeFrame);
        }

        void OnSoldierBase2SoldierList(GameObject go, UnityEngine.Object obj, String command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStageHomeFrame, true);
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eRoleListFrame);

        }

        /// <summary>
        /// Hands control to the current stage battle, which performs the move to the map.
        /// </summary>
        void OnHome2SelectMap(GameObject go, UnityEngine.Object obj, String command)
        {
            StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }


        /// <summary>
        /// Opens the tower info tabs and then chooses the skill content. As with the role list, the
        /// value is set after the frame is forwarded.
        /// </summary>
        void OnHome2SkillsTree(GameObject go, UnityEngine.Object obj, String command)
        {
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eTowerInfoTabFrame, true);
			TowerInfoTabFrame frame = (TowerInfoTabFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTowerInfoTabFrame);
			frame.ContentType = (int)TowerInfoTabFrame.EContentType.eTowerSkillContent;
        }

        void OnHome2Mail(GameObject go, UnityEngine.Object obj, String command)
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eMailInFrame, true);
        }

        /// <summary>
        /// 直接跳转到装备界面的 包裹Tab
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        void OnHomeToPackage(GameObject btnGo, UnityEngine.Object obj, String command)
        {
            // Here the jump state is written before ForwardFrame, unlike the troops and skills
            // handlers. If the frame is missing, the handler asserts and returns without
            // navigating.
            EquipListFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEquipListFrame) as EquipListFrame;
            if (null == frame)
            {
                Logger.Assert(false, "Equip List Frame is Null!");
                return;
            }

            /*跳转状态*/
            frame.mListState = EEquipListState.eOnlyForShow;
            // Setting mPosFilter to -1 and mEquipTab to null clears any filter left over from an
            // earlier visit, so the package tab opens unfiltered in show-only mode.
            frame.mPosFilter = -1;
            frame.mEquipTab = null;

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eEquipListFrame, true);
        }

        /// <summary>
        /// Like Home2Activity, it clears the ring highlight flag first and then checks the halo
        /// feature unlock.
        /// </summary>
        void OnHome2Ring(GameObject go, UnityEngine.Object obj, String command)
        {
            if (RING_BTN_HIGHTLIGHT)
            {
                RING_BTN_HIGHTLIGHT = false;
            }
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHaloPos1, true)) {
                return;
            }
            
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eHaloListFrame,true);
        }

        /// <summary>
        /// The formation path sets army_or_form to 2. This is the value OnActive resets to 0.
        /// </summary>
        void OnHome2Form(GameObject go, UnityEngine.Object obj, String command)
        {
            /*强制引导逻辑*/
            if(FORM_BTN_HIGHTLIGHT)
            {
                FORM_BTN_HIGHTLIGHT = false;
            }
            UICommonUtil.army_or_form=2;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eFormListFrame, true);
        }

		
        /// <summary>
        /// The reward frame's tab index is set to 2 before Active is called. This uses Active, not
        /// ForwardFrame as most of the other handlers do.
        /// </summary>
        void OnHome2DailyGift(GameObject go, UnityEngine.Object obj, String command)
        {
			var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eActivityRewardFrame) as ActitRewdConl;
			frame.tab.mCurTabIndex =2;
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eActivityRewardFrame);
        }

        /// <summary>
        /// Opens the quest frame only after the quest feature unlock check passes. There is no
        /// highlight flag to clear here.
        /// </summary>
        void OnHome2Quest(GameObject go, UnityEngine.Object obj, String command)
        {
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHomeQuest, true)) {
                return;
            }
            
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eQuestFrame, false);
        }

        /// <summary>
        /// Clears the daily-quest highlight flag before the unlock check, the same order as the
        /// activity and ring handlers.
        /// </summary>
        void OnHome2DailyQuest(GameObject go, UnityEngine.Object obj, String command)
        {
            if(DAILYQUEST_BTN_HIGHTLIGHT)
            {
                DAILYQUEST_BTN_HIGHTLIGHT = false;
            }
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eDailyQuest, true)) {
                return;
            }
            
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDailyQuestFrame, false);
        }

        /// <summary>
        /// Refresh callback for purchases and general UI updates. It rewrites the gold, diamond and
        /// energy labels but leaves the bars, level and icons alone. The energy label shows current
        /// over maximum for the player's level, for example "35/60".
        /// </summary>
        public void UpdateBaseMeta()
        {
            UILabel num1 = GetRoot().transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
            num1.text = LocalUserData.GetInstance().userListData.gold.ToString();
            
            UILabel test1 = GetRoot().transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
            test1.text = LocalUserData.GetInstance().userListData.diamond.ToString();

            float cur_energy = LocalUserData.GetInstance().userListData.energy;
            float max_energy = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);
            UILabel stage_left1 = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            stage_left1.text = string.Format("{0}/{1}", cur_energy, max_energy);
            
        }

        /// <summary>
        /// Public refresh. It re-reads all player data into the current root and then re-evaluates
        /// the quest and daily-quest badges.
        /// </summary>
        public void updataUserInfo4UI()
        {
            updataUserInfo4UI(GetRoot());
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null, GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject, false);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeDailyQuest, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelV/GrpV/DailyQuestBtn/RemindRoot").gameObject, false);
        }

        /// <summary>
        /// Fills the top-left info block of go from LocalUserData. A null go returns straight away.
        /// This is reached from OnLoadFinished before OnActive runs.
        /// </summary>
        private void updataUserInfo4UI(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            UILabel num1 = go.transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
            num1.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel test1 = go.transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
            test1.text = LocalUserData.GetInstance().userListData.diamond.ToString();
            UILabel lv = go.transform.FindChild("Anchor_LT/PlayerAInfo/playerA_Icon/Label").gameObject.GetComponent<UILabel>();
            lv.text = LocalUserData.GetInstance().userListData.level.ToString();

            /*体力*/
            float cur_energy = LocalUserData.GetInstance().userListData.energy;
            float max_energy = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);
            GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/playerA_Icon/VipLab").GetComponent<UILabel>().text = LocalUserData.GetInstance().userListData.vip.ToString();
            UILabel stage_left1 = go.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            stage_left1.text = string.Format("{0}/{1}", cur_energy, max_energy);

            UISlider vitality = go.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            // The energy bar ratio is clamped to the range 0.01 to 1. For example, 30 of 60 gives
            // 0.5, 0 gives 0.01 so the bar never looks empty, and 70 of 60 gives 1.
            float vitality_percent = cur_energy / max_energy;
            if (vitality_percent > 1)
            {
                vitality_percent = 1;
            }
            if (vitality_percent < 0.01f)
            {
                vitality_percent = 0.01f;
            }

            vitality.sliderValue = vitality_percent;
            
            /*经验*/
            float cur_exp = LocalUserData.GetInstance().userListData.exp;
            float cur_exp_max = Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level);
            float next_exp_max = Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level + 1);
            // Experience is measured within the current level. Both the current total and the next
            // level's threshold are shifted down by this level's threshold. For example,
            // thresholds of 100 and 250 with 160 exp give 60 / 150 = 0.4.
            cur_exp = cur_exp - cur_exp_max;
            next_exp_max = next_exp_max - cur_exp_max;
            float cur_exp_percent = cur_exp / next_exp_max;

            UISlider exp = go.transform.FindChild("Anchor_LT/PlayerAInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>();
            if (cur_exp_percent > 1)
            {
                cur_exp_percent = 1;
            }
            if (cur_exp_percent < 0.01f)
            {
                cur_exp_percent = 0.01f;
            }
            // The bar and the label both use the clamped value. The label truncates toward zero,
            // so 0.405 shows as 40%.
            exp.sliderValue = cur_exp_percent;
            UILabel exp_per = go.transform.FindChild("Anchor_LT/PlayerAInfo/Exp/percent").gameObject.GetComponent(typeof(UILabel)) as UILabel;
            if (null != exp_per)
            {
                exp_per.text = ((int)(cur_exp_percent * 100)).ToString() + "%";
            }

            string playerIcon = UtilForFrame.GetPlayerHeadIcon();
            UITextureWrap textureWrap = go.transform.Find("Anchor_LT/PlayerAInfo/playerA_Icon/icon").GetComponent("UITextureWrap") as UITextureWrap;
            textureWrap.textureFileName = playerIcon;

            /*platform logo*/
            Transform icon1 = go.transform.FindChild("Anchor_LB/ChannelBtn");
            BoxCollider icon_collider = icon1.GetComponent(typeof(BoxCollider)) as BoxCollider;
            UITexture icon_texture = icon1.FindChild("Background").GetComponent(typeof(UITexture)) as UITexture;
            UITextureWrap icon_texture_wrap = icon1.FindChild("Background").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            // The channel button only appears when the platform returns an icon path. With an
            // empty or null path, both the texture and the collider are turned off, so the button
            // can't be seen or tapped.
            String icon_path = Welvavex.Base.Plat.PlatformFactory.GetInstance().GetPlatformResource((int)Welvavex.Base.Plat.PlatformOper.Oper.ePlat_UserIcon);
            if (!String.IsNullOrEmpty(icon_path))
            {
                icon_texture.enabled = true;
                // Logger.Assert returns whether its condition held, and that result decides
                // whether the texture name is assigned.
                if(Logger.Assert(null != icon_texture_wrap, "HomeFrame Platform icon Component UITextureWrap is Null!"))
                {
                    icon_texture_wrap.textureFileName = icon_path;
                }
                if (null != icon_collider)
                {
                    icon_collider.enabled = true;
                }
            }
            else
            {
                icon_texture.enabled = false;
                if (null != icon_collider)
                {
                    icon_collider.enabled = false;
                }
            }
        }

        string GetBtnByID(int id)
        {
            if (id == 1)
            {
            }
            if (id == 2)
            {
            }
            if (id == 3)
            {
                    
            }
            if (id == 4)
            {
                    
            }
            if (id == 5)
            {
                    
            }
            if (id == 6)
            {
                    
            }                               
            return String.Empty;
        }

        /// <summary>
        /// Each widget is null-checked, so it is safe to call before any bubble field is set.
        /// </summary>
        private void HideDialogueWidgets()
        {
            if (dialogue1 != null)
            {
                dialogue1.SetActiveRecursively(false);
            }
            if (dialogue7 != null)
            {
                dialogue7.SetActiveRecursively(false);
            }
            if (dialogue2 != null)
            {
                dialogue2.SetActiveRecursively(false);
            }
            if (dialogue3 != null)
            {
                dialogue3.SetActiveRecursively(false);
            }
            if (dialogue4 != null)
            {
                dialogue4.SetActiveRecursively(false);
            }
            if (dialogue5 != null)
            {
                dialogue5.SetActiveRecursively(false);
            }
        }

        /// <summary>
        /// Forgets the last shown bubble, so the next ShowDialogue hides nothing first.
        /// </summary>
        public void InitDialogues()
        {
            last_pos = -1;
        }

        /// <summary>
        /// Toggle-group callback. Opening or closing the menu updates the summary badge.
        /// </summary>
        void ToggleBtn(bool isOpen)
        {
            UpdateHomeRemind(isOpen);
        }

        /// <summary>
        /// The aggregate eHome badge is evaluated only while the menu is closed. Once the menu
        /// opens it is hidden, since the individual button badges can then be seen.
        /// </summary>
        void UpdateHomeRemind(bool isOpen)
        {
            if (!isOpen)
            {
                RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHome, null, GetRoot().transform.FindChild("Anchor_RB/Pop/Panel/RemindRoot").gameObject, false);
            }
            else
            {
                GetRoot().transform.FindChild("Anchor_RB/Pop/Panel/RemindRoot").gameObject.SetActiveRecursively(false);
            }
        }

        /**显示右下角对话*/
        public void ShowDialogue(story_info.story_info_data word)
        {

            /*start 隐藏--------------- */
            if (last_pos == 1)
            {
                dialogue1.SetActiveRecursively(false);
            }
            else if (last_pos == 2)
            {
                dialogue2.SetActiveRecursively(false);
            }
            else if (last_pos == 3)
            {
                dialogue3.SetActiveRecursively(false);
            }
            else if (last_pos == 4)
            {
                dialogue4.SetActiveRecursively(false);
            }
            else if (last_pos == 0)
            {
                dialogue5.SetActiveRecursively(false);
            }

            // Any mask button left from the previous line is destroyed before the new line is
            // shown.
            if (mask_button != null)
            {
                GameObject.Destroy(mask_button);
            }

            /*end 隐藏--------------- */

            /**创建对话框*/
            if (mask == null)
            {
                // The mask is built only once and reused for later lines. It sits under the UI
                // root's Anchor/Panel at z -2000.
                AssetRef mask_asset = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/DialogueMaskFrame.prefab", true);
                mask_asset.AddRef();
                mask = UnityEngine.Object.Instantiate(mask_asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                mask.transform.parent = GUIFrameMgrFactory.GetInstance().GetUIRoot().transform.Find("Anchor/Panel"); ;
                mask.transform.localPosition = new Vector3(0f, 0f, -2000f);
                mask.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            // last_pos is updated before the branch runs. A position outside 0 to 4 shows no
            // bubble, yet is still recorded, so the next hide finds nothing to hide.
            int pos = word.avatar_position;
            string text = MLangMgr.Inst().GetText(word.info_describe);
            last_pos = pos;

            // Position 1 plays the left-side animation, positions 2 to 4 play the right-side one,
            // and position 0, the player's own line, plays "dialogue". The label text is looked up
            // through MLangMgr from info_describe.
            if (pos == 1)
            {
                dialogue1.SetActiveRecursively(true);
                dialogue1.transform.Find("Label").gameObject.GetComponent<UILabel>().text = text;
                anim = dialogue1.GetComponent<Animation>();
                if (anim != null)
                {
                    anim.Play("dialogue_leftdown");
                }
            }
            else if (pos == 2)
            {
                dialogue2.SetActiveRecursively(true);
                dialogue2.transform.Find("Label").gameObject.GetComponent<UILabel>().text = text;
                anim = dialogue2.GetComponent<Animation>();
                if (anim != null)
                {
                    anim.Play("dialogue_rightdown");
                }
            }
            else if (pos == 3)
            {
                dialogue3.SetActiveRecursively(true);
                dialogue3.transform.Find("Label").gameObject.GetComponent<UILabel>().text = text;
                anim = dialogue3.GetComponent<Animation>();
                if (anim != null)
                {
                    anim.Play("dialogue_rightdown");
                }
            }
            else if (pos == 4)
            {
                dialogue4.SetActiveRecursively(true);
                dialogue4.transform.Find("Label").gameObject.GetComponent<UILabel>().text = text;
                anim = dialogue4.GetComponent<Animation>();
                if (anim != null)
                {
                    anim.Play("dialogue_rightdown");
                }
            }
            else if (pos == 0)//主角
            {
                dialogue5.SetActiveRecursively(true);
                dialogue5.transform.Find("Label").gameObject.GetComponent<UILabel>().text = text;
                anim = dialogue5.GetComponent<Animation>();
                if (anim != null)
                {
                    anim.Play("dialogue");
                }
            }

        }

        /**隐藏对话*/
        public void CloseDialogue()
        {
            // Hides the last bubble but leaves last_pos unchanged. It then destroys the mask and
            // clears the field so the next dialogue builds a new one.
            if (last_pos == 1)
            {
                dialogue1.SetActiveRecursively(false);
            }
            else if (last_pos == 2)
            {
                dialogue2.SetActiveRecursively(false);
            }
            else if (last_pos == 3)
            {
                dialogue3.SetActiveRecursively(false);
            }
            else if (last_pos == 4)
            {
                dialogue4.SetActiveRecursively(false);
            }
            else if (last_pos == 0)
            {
                dialogue5.SetActiveRecursively(false);
            }
            GameObject.Destroy(mask);
            mask = null;

            /*****记住对话状态*****/
            StageListData data = LocalUserData.GetInstance().GetLastPveStageData();
            // Sets end1 on the last PVE stage record to 1.
            data.pveStageListData.end1 = 1;
        }

        /**点击对话*/
        void OnHomeNextDialogueWord(GameObject go, UnityEngine.Object obj, String command)
        {
            // A click is only forwarded when the dialogue system has a handler for home-frame
            // clicks. It is dropped while the current bubble's animation is still playing, so a
            // fast tap can't skip a line mid-animation.
            if (DialogueSystemEventMgr.funcs[DialogueSystem.Def.EventID.OnClickFrameHome] != null)
            {
                if (anim != null && anim.isPlaying)
                {
                    return;
                }
                DialogueSystemEventMgr.funcs[DialogueSystem.Def.EventID.OnClickFrameHome]();
            }
        }

        ~HomeFrame() { }

	public void PlayGetGoldAnim()
	{
		// Sets the GoldNewGet state to play once, then calls Play() with no name, which starts the
		// component's default clip.
		Animation playAnim = GetRoot().transform.Find(HomeFrame.gold).gameObject.GetComponent<Animation>();

		AnimationState gold_tips = playAnim["GoldNewGet"];
		gold_tips.wrapMode=WrapMode.Once;
		playAnim.Play();
	}

	public void PlayGetGemAnim()
	{
		// Same as PlayGetGoldAnim, but for the gem icon and its GemNewGet state.
		Animation playAnim =GetRoot().transform.Find(HomeFrame.gem).gameObject.GetComponent<Animation>();
		
		
		AnimationState gem_tips = playAnim["GemNewGet"];
		gem_tips.wrapMode=WrapMode.Once;
		playAnim.Play();
	}

    /// <summary>
    /// Rewrites only the gold and diamond labels. The energy label is left as it is.
    /// </summary>
    public void UpdateResUI()
    {
        UILabel num1 = GetRoot().transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
        num1.text = LocalUserData.GetInstance().userListData.gold.ToString();

        UILabel test1 = GetRoot().transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
        test1.text = LocalUserData.GetInstance().userListData.diamond.ToString();
    }

    /// <summary>
    /// These four refresh callbacks each re-evaluate one badge: mail, quest, daily quest and
    /// sign-in. They are subscribed to EventRefreshUICB and also called by InitRemind.
    /// </summary>
    public void OnEventRefreshMailUICB()
    {
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eMail, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelH/GrpH/MailBtn/RemindRoot").gameObject, false);
    }
    public void OnEventRefreshQuestUICB()
    {
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null, GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject, false);
    }
    public void OnEventRefreshDailyQuestUICB()
    {
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeDailyQuest, null, GetRoot().transform.FindChild("Anchor_RB/Pop/PanelV/GrpV/DailyQuestBtn/RemindRoot").gameObject, false);
    }
    public void OnEventRefreshSignUICB()
    {
        RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eSign, null, GetRoot().transform.FindChild("Anchor_LT/checkInBtn/RemindRoot").gameObject, false);
    }

        public void ClearNewFeatureHalo()
        {
        }

        /// <summary>
        /// Switches the Arrow, Normal, HighLight and Gray children of a building marker. Under
        /// Building, Gray follows gray_flag and Normal takes its opposite. A missing child is
        /// logged and skipped, and a null go is ignored.
        /// </summary>
        void SetIndicator(GameObject go, bool arrow_flag, bool normal_flag, bool highlight_flag, bool gray_flag)
        {
            if (null != go)
            {
                if (null != go.transform.FindChild("Arrow"))
                {
                    go.transform.FindChild("Arrow").gameObject.SetActive(arrow_flag);
                }
                else
                {
                    Logger.LogError("Arrow is null in SetIndicator!");
                }
                if (null != go.transform.FindChild("Normal"))
                {
                    go.transform.FindChild("Normal").gameObject.SetActive(normal_flag);
                }
                else
                {
                    Logger.LogError("Normal is null in SetIndicator!");
                }
                if (null != go.transform.FindChild("HighLight"))
                {
                    go.transform.FindChild("HighLight").gameObject.SetActive(highlight_flag);
                }
                else
                {
                    Logger.LogError("Highlight is null in SetIndicator!");
                }
                if (null != go.transform.FindChild("Gray"))
                {
                    go.transform.FindChild("Gray").gameObject.SetActive(gray_flag);
                }
                else
                {
                    Logger.LogError("Gray is null in SetIndicator!");
                }
                if (null != go.transform.FindChild("Building"))
                {
                    GameObject building = go.transform.FindChild("Building").gameObject;
                    if (null != building.transform.FindChild("Gray"))
                    {
                        building.transform.FindChild("Gray").gameObject.SetActive(gray_flag);
                    }
                    else
                    {
                        Logger.LogError("Building Gray is null in SetIndicator!");
                    }
                    if(null != building.transform.FindChild("Normal"))
                    {
                        building.transform.FindChild("Normal").gameObject.SetActive(!gray_flag);
                    }
                    else
                    {
                        Logger.LogError("Building Normal is null in SetIndicator!");
                    }
                }
                else
                {
                    Logger.LogError("Building is null in SetIndicator!");
                }
            }
        }


        /// <summary>
        /// Finds each building marker by global scene name and sets it by feature state. Locked
        /// gives gray only, first time gives arrow, normal and highlight with the text effect
        /// turned on, and normal gives normal only. GameObject.Find returns null for missing or
        /// inactive objects, and SetIndicator ignores null.
        /// </summary>
        public void ShowNewFeatureHalo()
        {
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeRes))
            {
                case EFeatureState.elocked:
                    go_halo_res_mine = GameObject.Find("Home_LD/Home_Land/Home_Resource");
                    SetIndicator(go_halo_res_mine, false, false, false, true);
                    break;
                case EFeatureState.eFirstTime:
                    go_halo_res_mine = GameObject.Find("Home_LD/Home_Land/Home_Resource");
                    SetIndicator(go_halo_res_mine,true, true,true,false );
                    go_halo_res_mine_text = GameObject.Find("Home_LD_Programing/BuildingText/Resource/Effect_layer001");
                    if (go_halo_res_mine_text != null) { go_halo_res_mine_text.GetComponent<UISprite>().enabled = true; }
                    break;
                case EFeatureState.eNormal:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Resource"), false, true, false, false);
                    break;
            }
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeShop))
            {
                case EFeatureState.elocked:
                    go_halo_shop = GameObject.Find("Home_LD/Home_Land/Home_Shop");
                    SetIndicator(go_halo_shop, false, false, false, true);
                    break;
                case EFeatureState.eFirstTime:
                    go_halo_shop = GameObject.Find("Home_LD/Home_Land/Home_Shop");
                    SetIndicator(go_halo_shop, true, true, true, false);
                    go_halo_shop_text = GameObject.Find("Home_LD_Programing/BuildingText/Shop/Effect_layer001");
                    if (go_halo_shop_text != null) { go_halo_shop_text.GetComponent<UISprite>().enabled = true; }
                    break;
                case EFeatureState.eNormal:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Shop"), false, true, false, false);
                    break;
            }
            // The tower's states are read but every case does nothing.
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeTower))
            {
                case EFeatureState.elocked:
                    break;
                case EFeatureState.eFirstTime:
                    break;
                case EFeatureState.eNormal:
                    break;
            }
			switch(LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eGuild))
			{
				case EFeatureState.elocked:
					go_halo_guild = GameObject.Find("Home_LD/Home_Land/Home_Guild");
					SetIndicator(go_halo_guild, false, false, false, true);
					break;
				case EFeatureState.eFirstTime:
					go_halo_guild = GameObject.Find("Home_LD/Home_Land/Home_Guild");
					SetIndicator(go_halo_guild, true, true, true, false);
					go_halo_guild_text = GameObject.Find("Home_LD_Programing/BuildingText/Guild/Effect_layer001");
					if (go_halo_guild_text != null) { go_halo_guild_text.GetComponent<UISprite>().enabled = true; }
					break;
				case EFeatureState.eNormal:
					SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Guild"), false, true, false, false);
					break;
			}
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeArena))
            {
                case EFeatureState.elocked:
                    go_halo_arena = GameObject.Find("Home_LD/Home_Land/Home_Arena");
                    SetIndicator(go_halo_arena, false, false, false, true);
                    break;
                case EFeatureState.eFirstTime:
                    go_halo_arena = GameObject.Find("Home_LD/Home_Land/Home_Arena");
                    SetIndicator(go_halo_arena, true, true, true, false);
                    go_halo_arena_text = GameObject.Find("Home_LD_Programing/BuildingText/Arena/Effect_layer001");
                    if (go_halo_arena_text != null) { go_halo_arena_text.GetComponent<UISprite>().enabled = true; }
                    break;
                case EFeatureState.eNormal:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Arena"), false, true, false, false);
                    break;
            }
            // The explore building is the reverse of the others: the locked state gets the arrow
            // and highlight with the text effect, while first time and normal share the plain
            // normal look.
            switch (LocalUserData.GetInstance().GetHomeFeatureState(EHomeFeature.eHomeNewMap))
            {
                case EFeatureState.elocked:
                    go_halo_newmap = GameObject.Find("Home_LD/Home_Land/Home_Explore");
                    SetIndicator(go_halo_newmap, true, true, true, false);
                    go_halo_newmap_text = GameObject.Find("Home_LD_Programing/BuildingText/Explore/Effect_layer001");
                    if (go_halo_newmap_text != null) { go_halo_newmap_text.GetComponent<UISprite>().enabled = true; }
                    break;
                case EFeatureState.eFirstTime:
                case EFeatureState.eNormal:
                    SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Explore"), false, true, false, false);
                    break;
            }
            // The gacha building always shows its normal look, whatever the feature state.
            SetIndicator(GameObject.Find("Home_LD/Home_Land/Home_Gacha"), false, true, false, false);
        }

        /// <summary>
        /// Fixed form of Hightlight for the army button. It enables the army collider, waits for
        /// WaitHomeArmyLoaded, and then shows a hand on HOME_BTN_ARMY until eHome2Troops fires on
        /// the stage-home frame.
        /// </summary>
        public void ArmyBtnHightlight()
        {
            new Step_EnableColliders() { _colliderID = ENewbieColliderID.eHomeFrameArmy }.Enter();
            new Step_ConditionListener() { conditionCheckCB = (StepCommon.WaitHomeArmyLoaded)}.Enter();
            new Step_ShowHandBtnClickEventListener()
            {
                frameEventId = GUIFrameEventID.eHome2Troops,
                _frameID = GUIFrameID.eStageHomeFrame,
                hand_root = StepCommon.HOME_BTN_ARMY,
                onGUIFrameEvent = new Bool_Void(OnDeleteHightlight)
            }.Enter();
        }

        /// <summary>
        /// Starts three guide steps in order: enable the guided collider, listen for the load
        /// condition CB, then show a hand on root that waits for event_id. When that event fires,
        /// OnDeleteHightlight runs.
        /// </summary>
        public void Hightlight(ENewbieColliderID collider_id, Bool_Void CB, GUIFrameEventID event_id, string root)
        {
            new Step_EnableColliders() { _colliderID = collider_id }.Enter();
            new Step_ConditionListener() { conditionCheckCB = CB }.Enter();
            new Step_ShowHandBtnClickEventListener()
            {
                frameEventId = event_id,
                _frameID = GUIFrameID.eStageHomeFrame,
                hand_root = root,
                onGUIFrameEvent = new Bool_Void(OnDeleteHightlight)
            }.Enter();
        }

        /// <summary>
        /// Callback passed to each hand step. It enters a Step_EnableColliders with type 1 and
        /// returns true.
        /// </summary>
        bool OnDeleteHightlight()
        {
            Step_EnableColliders step = new Step_EnableColliders()
            {
                type = 1
            };
            step.Enter();

            return true;
        }
    }
}
