/*
 * Shows the detail panel for one PvE stage: its name and description, gold and experience rewards,
 * drop items, recommended power, energy cost, remaining attempts, stars and enemy lineup, and it
 * runs sweeps (quick fights) and elite-stage resets. The prefab loads asynchronously, and
 * OnLoadUIFinished sets the frame root. OnActive subscribes the button handlers and builds the
 * panel from the stage picked through curStageId and curMapId, and OnDeactive removes the same
 * handlers. A sweep first spends the sweep item 7001; when there are too few, it offers a diamond
 * purchase gated by VIP. Each sweep request registers ShowSweepFrame for one
 * Event_SweepSettlenebtDataChanged result, and ShowSweepFrame unregisters it again.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Welvavex.Base.UI;
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.Event;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using Welvavex.Base.MLan;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Util;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame {
	public class PveStageInfoFrame : GUIFrameDefaultImpl {
		private AssetRef assetRef;
		/// <summary>
		/// Upper bound on drop icons drawn, in slots Award/drop/drop1 to dropN; ShowAwardItem draws
		/// min(this, number of rewards found).
		/// </summary>
		public int MAX_DROP_ITEM_SHOW = 6; //max count 
		/// <summary>
		/// Exclusive loop bound in ShowAwardItem, so with 10 the fields reward_item1 to
		/// reward_item9 are read.
		/// </summary>
		public int MAX_DROP_ITEM_ALL = 10; //max count 
		public int NOT_USE_ID = 999999;//marks an unused reward slot
		/// <summary>
		/// Number of enemy slots, Enemy/enemy_army/army1 to army5, filled by OnShowDialog.
		/// </summary>
		public int MAX_SHOW_HERO = 5; //max count 
		/// <summary>
		/// The caller sets this and curMapId before activation; InitInfo reads them once and
		/// OnActive then resets both to -1, so each opening needs them set again.
		/// </summary>
		public int curStageId = -1;
		public int curMapId = -1;
		public StageListData stageListData = new StageListData();
		/// <summary>
		/// Drives which level checkbox ShowSelected ticks; set from curStageId by InitInfo.
		/// </summary>
		private int curSelectedLevelId = -1;
		private int diaBuyCount = 0;
		/// <summary>
		/// Cap on the multi-sweep button: GetMoreQuickCount returns the smaller of this and the
		/// attempts left.
		/// </summary>
		private int MaxQuickFight = 10;
		private int recommendEnemyPower = 0;
		/// <summary>
		/// rewards and rewardNum are parallel: entry k of one belongs to entry k of the other, and
		/// both are filled together in ShowAwardItem.
		/// </summary>
		private List<int> rewards =  new List<int>();
		private List<int> rewardNum = new List<int>();
		#region IGUIFrame
		public PveStageInfoFrame( int id) : base(id) {
		}
		
		public override void OnLoadAsset() {
			base.OnLoadAsset();
			// The callback is passed as the string "OnLoadUIFinished", so that string must change
			// along with the method's name.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/PvE_GameLevelInfo.prefab", this, "OnLoadUIFinished", true);
		}
		
		private void OnLoadUIFinished(string name, AssetRef asset) {
			assetRef = asset;
			GameObject framePrefab = assetRef.Asset as GameObject;
			GameObject frameRoot = InstantiateFrame(framePrefab);
			// This reference is given back in OnRelease.
			assetRef.AddRef();
			SetRoot(frameRoot);
		}
		
		public override void OnRelease() {
			base.OnRelease();
			if (null != assetRef) {
				assetRef.Release();
				// Clearing the field makes a second OnRelease skip the Release call.
				assetRef = null;
			}
		}
		
		public override void OnActive() {
			base.OnActive();
			// Each handler added here has a matching removal in OnDeactive; without it, reopening
			// the frame would stack duplicate delegates that all fire.
			GUIEventMgr.funcs[(int)EGUIEvent.pveStageInfoFrame_SelectPlay] += OnSelectMapPlay;
			GUIEventMgr.funcs[(int)EGUIEvent.pveStageInfoFrame_selectMap2Home] += OnSelectMap2home;
			GUIEventMgr.funcs[(int)EGUIEvent.pveStageInfoFrame_InfoPanelCloseBtn] += OnPveInfoPanelClose;
			GUIEventMgr.funcs[(int)EGUIEvent.QuickFightButton] += OnQuickFight;
			GUIEventMgr.funcs[(int)EGUIEvent.HardResetStageBtn] += OnBuyHardTime;
			GUIEventMgr.EventRefreshUICB += RefreshHardTime;
			curSelectedLevelId = -1;
			bool isActiven = InitInfo();
			//open luckdraw frame
			GUIFrameMgrFactory.GetInstance().BuildFrame<BattleWinLuckDrawFrame>(EUIFrame.BattleOverFrame_LuckyDraw,Welvavex.Base.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
			
			// Runs even when InitInfo failed, in which case it uses the stageListData left from an
			// earlier opening or the initial empty instance.
			OnShowDialog();
			if (isActiven) {
				ShowSelected();
				MoveCameraToSelectIsland();
				curStageId = -1;
				curMapId = -1;
				ShowGuide();
			}
		}
		
		public override void OnDeactive() {
			base.OnDeactive();
			GUIEventMgr.funcs[(int)EGUIEvent.pveStageInfoFrame_SelectPlay] -= OnSelectMapPlay;
			GUIEventMgr.funcs[(int)EGUIEvent.pveStageInfoFrame_selectMap2Home] -= OnSelectMap2home;
			GUIEventMgr.funcs[(int)EGUIEvent.pveStageInfoFrame_InfoPanelCloseBtn] -= OnPveInfoPanelClose;
			GUIEventMgr.funcs[(int)EGUIEvent.QuickFightButton] -= OnQuickFight;
			GUIEventMgr.funcs[(int)EGUIEvent.HardResetStageBtn] -= OnBuyHardTime;
			GUIEventMgr.EventRefreshUICB -= RefreshHardTime;
		}
		#endregion

		public void OnBuyHardTime(GameObject go, System.Object obj, string command)
		{
			// Fills template 101163 with the reset cost and the reset count; confirming calls
			// ClickResetOK.
			MessageBox.Show(MLangMgr.Inst().GetTextById(101163,new string[] {stageListData.pveStageListData.resetcost.ToString(),stageListData.pveStageListData.reset.ToString()}),EMsgBoxType.eOkAndCancelBtn,ClickResetOK);
		}

		public void ClickResetOK()
		{
			CTSresetElitePveStage req = new CTSresetElitePveStage();
			req.StageID = stageListData.stageInfoData.id;
	
			// On OK the returned stage data is stored and the counters redrawn; on the reset-limit
			// code the player gets either a VIP tip or a pay prompt; any other code is passed to
			// the "nethint" event.
			SocketClient.ShareInstance().SendMsg(req, (JsonObject jd)=>{
				STCresetElitePveStage rsp = new STCresetElitePveStage();
				rsp.Parse(jd);
				if (rsp.code == ErrorCode.OK)
				{
					ReFresh(rsp.PveStage);
				}
				else if (rsp.code == ErrorCode.MAP_PVE_ELITE_RESET_TIMES_LIMITED)
				{
					if(VIPData.GetInstance().UpgradeVIP())
					{
					MessageBox.Show(MLangMgr.Inst().GetText(50040),EMsgBoxType.eTips);
					}
					else
					{
						string prestige = MLangMgr.Inst ().GetText (101164);
						// The lambda captures req, so the stage record is looked up by the id that
						// was sent.
						string s = MLangMgr.Inst ().GetTextById (101159, new string[] {prestige,LocalUserData.GetInstance().myPveStages[req.StageID].pveStageListData.reset.ToString(),prestige});
						string btn = MLangMgr.Inst ().GetText (101158);

						MessageBox.ShowCustomBtn (s, EMsgBoxType.eOkAndCancelBtn, PayFrame.ClickOK, null, string.Empty, btn);
					}

				}
				else
				{
					EventSystem.Instance().DispatchEvent("nethint",rsp.code);
				}
			});
		}

		private void RefreshHardTime()
		{
			// Redraws the sweep-item count and then the attempt counters and buttons.
			UILabel text = (UILabel)GetRoot().transform.Find("Award/QuickFight_Num").GetComponent("UILabel");	
			text.text = GetQuickCount().ToString ();
			CommRefresh ();
		}

		public void ReFresh(playerPveStage player)
		{
			// Stores the stage under LocalUserData's currentStageid, not under curStageId, and
			// then redraws.
			LocalUserData.GetInstance().UpdatePveStageDate(LocalUserData.GetInstance().currentStageid,player);
			CommRefresh ();
		}

		void CommRefresh()
		{
			UILabel tf = GetRoot().transform.FindChild("Award/FightTimeNum").GetComponent(typeof(UILabel)) as UILabel;
			// Attempts left: with limits 3 and times 1 the label reads "2 / 3".
			int sizeInt = stageListData.stageInfoData.limits - stageListData.pveStageListData.times;
			tf.text = sizeInt.ToString() + " / " + stageListData.stageInfoData.limits.ToString();
			//show hiden more quick
			int more = int.Parse(GetMoreQuickCount());
			// A result of 0 shows text 101126, and anything else shows 101124 with the count.
			// EventMsg then carries that count to OnQuickFight as its command string.
			string moreText = (more == 0)? MLangMgr.Inst().GetText(101126):MLangMgr.Inst().GetTextById(101124,new string[] {more.ToString()});
			GetRoot().transform.FindChild("Button/QuickFightX10Btn/quickfightx10").GetComponent<UILabel>().text = moreText;
			GetRoot().transform.FindChild("Button/QuickFightX10Btn").GetComponent<BtnMonoHandler> ().EventMsg = more.ToString();

			//when hard set active hiden btn
			GetRoot().transform.FindChild("Button/reset_button").gameObject.SetActive(IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard && sizeInt == 0 && VIPData.GetInstance().IsOpenVIP);
		}

		//quick battle
		public void OnQuickFight(GameObject go, System.Object obj, string command)
		{
			// command is the button's EventMsg; int.Parse throws FormatException on text that
			// isn't a number.
			int times = int.Parse(command);
			// Reached when the multi-sweep button carries "0", meaning GetMoreQuickCount found no
			// attempts left.
			if (0 >= times) {
				MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePveOverTimes), EMsgBoxType.eTips);
				Logger.Assert(false, "Error: OnQuickFight, invalid param command=" + command);
				return;
			}
			int myQuickNum = GetQuickCount();
			// Shortfall in sweep items: asking for 10 sweeps while holding 4 items gives dif 6, so
			// the diamond path is taken with count 6.
			int dif = times - myQuickNum;//diamond buy count
			if (dif <= 0 ) {
				UtilForFrame.UnregisterLevelUp();
				// Registered before QuickStage so the result reaches ShowSweepFrame, which removes
				// this registration again.
				IEventFactory.GetInstance().RegisterEvent((int)EGameEvent.Event_SweepSettlenebtDataChanged, ShowSweepFrame);
				// This path passes 0 as the last argument; the diamond path in DiaBuyQuickOK
				// passes 1.
				MapHandler.QuickStage(times,BattleData.GetInstance().StageID,0);
			}
			else{
				// Without VIP there is no diamond purchase, only tip 70200.
				if (!VIPData.GetInstance().IsOpenVIP) {
					MessageBox.Show(MLangMgr.Inst().GetText(70200),EMsgBoxType.eTips);
					return;
				}
				if(VIPData.GetInstance().IsOpenFun("quick_gem")){
					//prompt diamond buy
					DiaBuyQuick(times,dif);
				} else {
					//limited VIP
					string needlvl = string.Empty;
					// VIPLevelLimit fills needlvl through ref, and the tip is shown only when it
					// returns true.
					if ( VIPData.GetInstance().VIPLevelLimit("quick_gem",ref needlvl) ) {
						string titleS = MLangMgr.Inst().GetText(101166);
						string vipinfo = MLangMgr.Inst().GetTextById(101160,new string[]{needlvl,titleS});
						MessageBox.Show(vipinfo,EMsgBoxType.eTips);
					}
				}
			}
		}

		private int GetQuickCount()
		{
			// Sweep item count: the num of entry 7001 in the prop package, or 0 when that key is
			// absent.
			int num = LocalUserData.GetInstance().mPlayerPackageData.proppackage.ContainsKey(7001) ?
				LocalUserData.GetInstance().mPlayerPackageData.proppackage[7001].cellMapNet.num :0;
			return num;
		}

		//when Sweep times than your limit show the frame
		private void DiaBuyQuick(int times,int count)
		{
			diaBuyCount = times; //need save diaBuyCount for buy callback
			// Template 70227 gets the shortfall and the total; confirming runs DiaBuyQuickOK with
			// the saved total.
			MessageBox.Show(MLangMgr.Inst().GetTextById(70227,new string[]{count.ToString(),times.ToString()}),EMsgBoxType.eOkAndCancelBtn,DiaBuyQuickOK);	
		}

		public void DiaBuyQuickOK()
		{
			IEventFactory.GetInstance().RegisterEvent((int)EGameEvent.Event_SweepSettlenebtDataChanged, ShowSweepFrame);
			MapHandler.QuickStage(diaBuyCount,BattleData.GetInstance().StageID,1);
		}

		//be careful unregist Event_SweepSettlenebtDataChanged
		public void ShowSweepFrame(EventDataBase evt)
		{
			// Runs once per sweep result, because the registration is dropped below.
			UtilForFrame.UnregisterLevelUp();
			Event_SweepSettlenebtDataChanged sweeev = evt as Event_SweepSettlenebtDataChanged;
	  		// Only a result with isError set refreshes the counters and forwards to SweepFrame.
	  		if (sweeev.isError) {
				RefreshHardTime();
				GUIFrameMgrFactory.GetInstance().ForwardFrame(EUIFrame.SweepFrame,false);
	    	}
	  		// Unregistering here means every QuickStage call must register the handler again, as
	  		// both sweep paths do.
	  		IEventFactory.GetInstance().UnregisterEvent((int)EGameEvent.Event_SweepSettlenebtDataChanged, ShowSweepFrame);
		}

		private bool InitInfo() {
			// On failure stageListData keeps its previous value and OnActive skips the selection
			// steps.
			if (curStageId < 0 ||curMapId < 0) {
				return false;
			}
			stageListData = LocalUserData.GetInstance().myPveStages[curStageId];
			curSelectedLevelId = curStageId;
			return true;
		}
		
		#region OnMouseDown-OnMouseUp
		/// <summary>
		/// check if the click frame closed , we should be jump to the new stage
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="command">Command.</param>
		void OnSelectMapPlay(GameObject go, System.Object obj, string command) {
			// The map and stage ids are handed to ReinforceFrame before it is shown, so it opens
			// for this stage.
			ReinforceFrame fmap1Item = GUIFrameMgrFactory.GetInstance().GetFrame(EUIFrame.ReinforceFrame) as ReinforceFrame;
			fmap1Item.ctsMapID = stageListData.stageInfoData.map_id;
			fmap1Item.ctsStageID = stageListData.stageInfoData.id;
			GUIFrameMgrFactory.GetInstance().ForwardFrame(EUIFrame.ReinforceFrame);
		}

		void OnSelectMap2home(GameObject go, System.Object obj, string command) {
			StageHome.GetInstance().ShowMap2Home();
		}
		void OnPveInfoPanelClose(GameObject go, System.Object obj, string command) {
			// Closing resets the map selection UI, returns to the previous frame and moves the
			// camera back.
			SelectMapFrame lastSelMapFrame = GUIFrameMgrFactory.GetInstance().GetFrame(EUIFrame.SelectMap) as SelectMapFrame;
			lastSelMapFrame.ResetMapUI ();
			GUIFrameMgrFactory.GetInstance().BackFrame();
			StageHome.GetInstance().MoveCameraToInitPos(1);
		}
		#endregion
		
		private void ShowSelected() {
			// Maps the level id onto ten checkboxes: 1023 gives level3, and 1030 gives 0, which
			// becomes level10.
			int realLevelId = curSelectedLevelId%10;
			realLevelId = realLevelId == 0 ? 10 : realLevelId;
			Transform selPic = GetRoot().transform.Find("Levels/level" + realLevelId);
			
			// A missing checkbox is skipped without error.
			if (null != selPic) {
				UICheckbox checkBox = (UICheckbox)selPic.FindChild("Checkbox").GetComponent(typeof(UICheckbox));
				checkBox.isChecked = true;
			}
		}
		
		private void ShowGuide() {
			
		}
		
		private void MoveCameraToSelectIsland() {
			int mapId;
			string strBgpath;
			Vector3 vCamerPosition;
		}
		#region ShowDialog
		protected virtual void OnShowDialog() {
			if (null == this.stageListData ) return;
			GameObject frameRootGo = GetRoot();
			if (null == frameRootGo) return;

			UILabel text;
			text = (UILabel)frameRootGo.transform.Find("background/Tittle_Name").GetComponent("UILabel");
			text.text = MLangMgr.Inst().GetText(stageListData.stageInfoData.name);//pve's name
			text = (UILabel)frameRootGo.transform.Find("background/GameNote").GetComponent("UILabel");
			text.text = MLangMgr.Inst().GetText(stageListData.stageInfoData.description);//introduce 

			text = (UILabel)frameRootGo.transform.Find("Award/Gold_Num").GetComponent("UILabel");	
			// Gold and experience pass through Indulge.ChangeWithIndulge, and the result is
			// truncated to int.
			text.text = ((int)Welvavex.Logic.UData.Indulge.GetInstance().ChangeWithIndulge(stageListData.stageInfoData.reward_gold)).ToString();
			text = (UILabel)frameRootGo.transform.Find("Award/Exp_Num").GetComponent("UILabel");	
			text.text = ((int)Welvavex.Logic.UData.Indulge.GetInstance().ChangeWithIndulge(stageListData.stageInfoData.reward_exp)).ToString();
			text = (UILabel)frameRootGo.transform.Find("Award/QuickFight_Num").GetComponent("UILabel");	
			text.text = GetQuickCount().ToString ();

			//清空
			rewards.Clear();
			// Both lists are emptied before ShowAwardItem refills them, so reopening doesn't
			// append onto the previous stage's rewards.
			rewardNum.Clear();

			Logger.LogWarning("stageListData.stageInfoData.reward_item : " + stageListData.stageInfoData.reward_item1.ToString());
			ShowAwardItem(frameRootGo);
			text = (UILabel)frameRootGo.transform.Find("Game_Info/Fight_Num2").GetComponent("UILabel");	
			// enemy_power is passed by ref, so RoundUp can write back into stageInfoData.
			text.text = MathUtil.RoundUp(ref stageListData.stageInfoData.enemy_power, 2).ToString();//recommend fight val

			text = (UILabel)frameRootGo.transform.FindChild("Vitality/Vitality_Num").GetComponent(typeof(UILabel));
			text.text = stageListData.stageInfoData.energy.ToString();
			//battle count
			UILabel tf = frameRootGo.transform.FindChild("Award/FightTimeNum").GetComponent(typeof(UILabel)) as UILabel;
			// The same limits minus times as in CommRefresh and GetMoreQuickCount; keep the three
			// in step.
			int sizeInt = stageListData.stageInfoData.limits - stageListData.pveStageListData.times;
			tf.text = sizeInt.ToString() + " / " + stageListData.stageInfoData.limits.ToString();
			//when hard set active hiden btn
			frameRootGo.transform.FindChild("Button/reset_button").gameObject.SetActive(IGameMapFactory.GetInstance().GetCurMapDifficulty() == EStageDifficulty.eHard && sizeInt == 0 && VIPData.GetInstance().IsOpenVIP);
			//1  save gameinfo 
			BattleData.GetInstance().SetStageInfo((ELevelType)stageListData.stageInfoData.type, stageListData);
			
			// By this point SetStageInfo has stored the stage in BattleData, whose StageID later
			// sweep requests read.
			Logger.LogMsg ("Choose PveStageLevel >>++>>  " + BattleData.GetInstance().stageType + "  levelId : " + BattleData.GetInstance().StageID);
			//show star
			for (int i = 1; i <= 3; i++) {
				UISprite tmpStarLight = (UISprite)frameRootGo.transform.FindChild("Star/Star" + i).GetComponent("UISprite");
				// Star i is lit when the stored star count is at least i, so 2 stars light Star1
				// and Star2.
				if (null != stageListData.pveStageListData && stageListData.pveStageListData.star >= i) {
					tmpStarLight.enabled = true;	
				} else {
					tmpStarLight.enabled = false;
				}
			}
			// The sweep controls are shown only at three stars.
			if (3 <= stageListData.pveStageListData.star) {
				SetActiveObj(true);
			} else {
				SetActiveObj(false);
			}
			//enemy logic
			List<pve_form_info.pve_form_info_data> enemyInfos = new List<pve_form_info.pve_form_info_data> ();
			enemyInfos = Formula_cs.GetPveFormInfo(stageListData.stageInfoData.id);
			// Sorted ascending by show_type, so hidden entries (0) come first, then ordinary (1),
			// then bosses (2), which end up in the later slots.
			enemyInfos.Sort(SortPveFormDataByShowType);
			//5 hide boss
			for (int i = 1; i <= MAX_SHOW_HERO; i++) {
				// Every boss marker is hidden first, so markers from a previously shown stage
				// don't linger.
				GameObject obj = frameRootGo.transform.FindChild("Enemy/enemy_army/army" + i + "/boss").gameObject;
				obj.SetActiveRecursively(false);
			}
			//6 creat unit
			int cur_index = 1;
			// cur_index advances only for displayed entries, so hidden entries don't use a slot
			// and at most MAX_SHOW_HERO are drawn.
			for (int i = 0, n = enemyInfos.Count; i < n; i++) {
				if (cur_index > MAX_SHOW_HERO) {
					break;
				}
				pve_form_info.pve_form_info_data enemyInfo = enemyInfos [i];
				//Boss : 2	 ordinary : 1  None : 0
				if (0 >= enemyInfo.show_type) {
					continue;
				}
				//creat boss icon
				GameObject bossGo = frameRootGo.transform.FindChild("Enemy/enemy_army/army" + cur_index + "/boss").gameObject;
				if (enemyInfo.show_type == 2) {
					bossGo.SetActiveRecursively(true);
				}
				GameObject formationIcon = frameRootGo.transform.FindChild("Enemy/enemy_army/army"+cur_index).gameObject;
				// A soldier icon is drawn only when there is no hero but there is an army.
				if (enemyInfo.hero_id == 0 && enemyInfo.army_id != 0) {
					//soldier icon
					UICommonUtil.MakeSoldierSquareIcon(enemyInfo, formationIcon, true);
				}
				if (enemyInfo.hero_id != 0) {
					//hero icon
					AdjustYMonoHandler adjustH = formationIcon.GetComponent<AdjustYMonoHandler>();
					if(adjustH != null)
					{
						adjustH.AdjustY();
					}
					GameObject heroIcon = UICommonUtil.MakeHeroCard(enemyInfo, formationIcon);
					//reset scale
					heroIcon.transform.localScale = Vector3.one;
					//boss
					if (enemyInfo.show_type == 2) {
						// Boss heroes are drawn 1.2 times larger than the reset scale of 1.
						heroIcon.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
					}
					heroIcon.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
				}
				++cur_index;
			}
		}
		#endregion
		
		/// <summary>
		/// Shows the award item.
		/// </summary>
		protected virtual void ShowAwardItem(GameObject rootGo) {
			//1 get all drop item
			Type t = stageListData.stageInfoData.GetType();
			// Reward fields are read by reflection: reward_item1 pairs with reward_num1, and so
			// on.
			string rwdItemFieldName = "reward_item";
			string rwdNumFieldName = "reward_num";
			int itemId = 0;

			for (var i = 1; i < MAX_DROP_ITEM_ALL; ++i) {
				FieldInfo info = t.GetField(rwdItemFieldName + string.Empty + i.ToString());
				// A missing index is skipped, so gaps in the field numbering are allowed.
				if (null == info) {
					continue;
				}
				// The cast requires the field to hold an int.
				itemId = (int)info.GetValue(stageListData.stageInfoData);
				// Empty (<= 0) and NOT_USE_ID slots are skipped without adding to either list,
				// which keeps the two lists aligned.
				if (itemId <= 0 || itemId == NOT_USE_ID) {
					continue;
				}
				rewards.Add(itemId);
				info = t.GetField(rwdNumFieldName + string.Empty + i.ToString());
				itemId = (int)info.GetValue(stageListData.stageInfoData);
				rewardNum.Add(itemId);
			}

			int count=1;
			// With 8 rewards found, max is 6; with 3 found, it is 3.
			int max = MAX_DROP_ITEM_SHOW > rewards.Count ? rewards.Count : MAX_DROP_ITEM_SHOW;
			for(int i = 1; i <= max; ++i) {
				itemId = rewards[i-1];
				if (itemId <= 0||itemId == NOT_USE_ID) {
					continue;
				}
				Debug.LogError("itemId : " + itemId);
				// count is the next free drop slot. An item of type None skips count++, so it
				// takes no slot.
				GameObject iconRootGo =  rootGo.transform.FindChild("Award/drop/drop"+count).gameObject;
				EItemType eitem = Formula_cs.GetItemType(itemId);
				if(eitem == EItemType.None){continue;}
				// Each callback draws one kind of icon into iconRootGo, and the final argument is
				// null. The lambdas index rewards and rewardNum with i, which C# shares across all
				// iterations of a for loop, so they read the right entry only while this iteration
				// is current.
				Formula_cs.GetItemDataByID(itemId,(obj)=>{
	                all_cards_info.all_cards_info_data allCardData = (all_cards_info.all_cards_info_data)obj;

	                // card_type 1 draws a hero card without a count, 2 a soul card and 3 a soldier
	                // card with the count; any other value draws nothing.
	                switch (allCardData.card_type) {
	                case 1: //hero card
	                    GameObject tmpHero = UICommonUtil.MakeHeroCard(allCardData, iconRootGo);
	                    tmpHero.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
	                    break;
	                case 2: //soul card
	                    GameObject tmpSoul = UICommonUtil.MakeSoulCard(allCardData, rewardNum[i-1], iconRootGo,true);
	                    tmpSoul.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
	                    break;
	                case 3: //soldier card
	                    GameObject tmpSoldier = UICommonUtil.MakeSoldierCard(allCardData, rewardNum[i-1], iconRootGo, false, true);
	                    tmpSoldier.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
	                    break;
	                }
	            },(obj)=>{
	                itemInfo tmp = new itemInfo();
	                tmp.item_id = rewards[i-1];
	                tmp.num = rewardNum[i-1];
	                tmp.type = (int)(EItemType.eEquip);
	                GameObject tmpGo = UICommonUtil.MakeEquipCardSquare(tmp, iconRootGo);
	                tmpGo.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
	            },(obj)=>{
	                GameObject tmpGo = UICommonUtil.MakeRuneSquareCard(rewards[i-1],rewardNum[i-1], iconRootGo,true);
	                tmpGo.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
	            },(obj)=>{
	                itemInfo tmp = new itemInfo();
	                tmp.item_id = rewards[i-1];
	                tmp.num = rewardNum[i-1];
	                tmp.type = (int)(EItemType.eEquip);
	                GameObject tmpGo = UICommonUtil.MakeEquipFragSquare(tmp, iconRootGo);
	                tmpGo.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
	            },(obj)=>{
	                itemInfo tmp = new itemInfo();
	                tmp.item_id = rewards[i-1];
	                tmp.num = rewardNum[i-1];
	                tmp.type = (int)(EItemType.item);
	                GameObject tmpGo = UICommonUtil.MakeItemSquare(tmp, iconRootGo);
	                tmpGo.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
	            },null);

       		  // Advances only after an icon request for a typed item, keeping the drop slots
       		  // contiguous.
       		  count++;
			}
		}

		public void SetActiveObj(bool isShow)
		{

		  // The sweep item, its count, the frame icon, the single-sweep button and the background
		  // are toggled together with the multi-sweep button.
		  GetRoot().transform.FindChild("Award/QuickFight_Item").gameObject.SetActiveRecursively(isShow);
		  GetRoot().transform.FindChild("Award/QuickFight_Num").gameObject.SetActiveRecursively(isShow);
		  GetRoot().transform.FindChild("background/frame_Icon").gameObject.SetActiveRecursively(isShow);
		  GetRoot().transform.FindChild("Button/QuickFightX1Btn").gameObject.SetActiveRecursively(isShow);
		  // Multi-sweep visibility also depends on the VIP checks in ShowHidenQuick10.
		  ShowHidenQuick10(isShow);
		  GetRoot().transform.FindChild("background/under").gameObject.SetActiveRecursively(isShow);
		  if(isShow)
		  {
			  // Same label and EventMsg logic as CommRefresh, applied when the controls become
			  // visible.
			  int more = int.Parse(GetMoreQuickCount());
			  
			  string moreText = (more == 0)? MLangMgr.Inst().GetText(101126):MLangMgr.Inst().GetTextById(101124,new string[] {more.ToString()});
			  GetRoot().transform.FindChild("Button/QuickFightX10Btn/quickfightx10").GetComponent<UILabel>().text = moreText;
			  GetRoot().transform.FindChild("Button/QuickFightX10Btn").GetComponent<BtnMonoHandler> ().EventMsg = more.ToString();
				GetRoot().transform.FindChild("Button/QuickFightX1Btn/quickfightx1").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(101123);
			  	// The single-sweep button always sends "1" to OnQuickFight.
			  	GetRoot().transform.FindChild("Button/QuickFightX1Btn").GetComponent<BtnMonoHandler>().EventMsg = 1.ToString();
		  }
		}


		//show hiden one button,sure if open btn
		private void ShowHidenQuick10(bool isshow)
		{
			//vipopen
			bool isOpen = false;
			// When VIP is open, the button needs the "quick_more" function; when VIP is not open,
			// the button is allowed.
			if (VIPData.GetInstance().IsOpenVIP) {
				if (VIPData.GetInstance().IsOpenFun("quick_more")) {
					isOpen = true;
				}
			} else {
				//sure button
				isOpen = true;
			}
			GetRoot().transform.FindChild("Button/QuickFightX10Btn").gameObject.SetActive(isshow && isOpen);
		}

		private string GetMoreQuickCount()
		{
			int more = MaxQuickFight;
			// Returns min(10, attempts left): with limits 20 and times 15 it returns "5", and with
			// 12 left it returns "10". Callers parse the string back to int.
			if(MaxQuickFight > (stageListData.stageInfoData.limits - stageListData.pveStageListData.times))
			{
				more = stageListData.stageInfoData.limits - stageListData.pveStageListData.times;
			}
			return more.ToString();
		}

		/// <summary>
		/// Ascending comparator on show_type; List.Sort isn't stable, so entries with equal
		/// show_type may come out in any order.
		/// </summary>
		public static int SortPveFormDataByShowType(pve_form_info.pve_form_info_data a, pve_form_info.pve_form_info_data b) {
			if (a.show_type == b.show_type) {
				return 0;
			}
			if (a.show_type > b.show_type) {
				return 1;
			}
			return -1;
		}
	}
}
