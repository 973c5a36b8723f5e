/*
 * Shows the player's passive skill: it loads a prefab, caches its widgets by hierarchy path, asks
 * the server for the skill and fills the labels and card slots from the reply. Activation
 * subscribes the grid click, sets the tab frame's content type, caches widgets with InitObjects
 * and only then sends the request, because InitAll writes through those cached fields. A grid
 * click hands the current cards to RoleListFrame as a starting selection and registers callbacks
 * on it. OnSelectItem, OnDetermineFrameYes/No and OnOverMaxNumSelected answer that frame, and
 * OnSelectFinish detaches them and sends the new formation through SetTowerForm. The shown skill
 * lives in LocalUserData.newPassiveSkill, and card_selected carries the cards shown by the last
 * InitAll into the next selection.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using SimpleJson;
using UnityEngine;
using Object=UnityEngine.Object;

namespace Welvavex.Logic.UI.Frame
{
	public class SkillTreeFrame : GUIFrameDefaultImpl, TabContentFrameBase
	{
		public SkillTreeFrame(int id) : base(id)
		{
		}

		public override void OnInitOnce()
		{
		}

		public override void OnRelease()
		{
			base.OnRelease();
		}

		public override void OnActive()
		{
			base.OnActive();
			// eClickGird is the grid click; OnDeactive removes the same handler, so the two must
			// stay paired or clicks fire twice.
			GUIEventMgr.funcs[GUIFrameEventID.eClickGird] += OnClickGrid;

			// The frame is fetched by id and cast directly, so the cast throws
			// InvalidCastException if that id maps to a frame of another type.
			var tabBaseFrame = (TowerInfoTabFrame) GUIFrameMgrFactory.GetInstance().GetFrame((int)EUiID.eUI_ID_TowerInfoTabFrame);
			tabBaseFrame.ContentType = (sbyte) ETowerInfoSeletedTab.eTowerInfoTab_Skill;

			// InitObjects reads GetRoot(), so the prefab instance from OnLoadFinished must already
			// be set. It must also finish before GetPassiveSkill's reply reaches InitAll.
			InitObjects();
			GetPassiveSkill();
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[GUIFrameEventID.eClickGird] -= OnClickGrid;
			base.OnDeactive();
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// Loading is asynchronous and the root exists only once OnLoadFinished runs. The
			// callback is named by the string "OnLoadFinished" together with this instance, so
			// that method's name must stay in step with the string.
			Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(GUIRoot.UIPREFAB_PATH+"Layer_Background/Skill.prefab",this,"OnLoadFinished",true);
		}

		void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef asset)
		{
			// The instance is placed at the origin with no rotation. The as cast yields null if
			// the asset is not a GameObject, and SetRoot then receives null.
			var go = Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			asset.AddRef();
			SetRoot(go);
		}

		void OnClickGrid(GameObject go, Object obj, string command)
		{
			// command carries the clicked grid's number as text. Int32.Parse throws
			// FormatException if it is not numeric.
			int index = Int32.Parse(command);
			RoleListFrame roleListFrame = (RoleListFrame) GUIFrameMgrFactory.GetInstance().GetFrame(
				(int)EUiID.eUI_ID_RoleListFrame);
			roleListFrame.cur_tab = 1;
            roleListFrame.EnableShowAlone(ERoleListShowAlone.eShowAlone);
			// onSelectFinishCB is assigned, replacing any earlier handler, while the next two
			// callbacks are added with +=. OnSelectFinish removes all three.
			roleListFrame.onSelectFinishCB = OnSelectFinish;
			roleListFrame.onOverMaxNumSelectedCB += OnOverMaxNumSelected;
			roleListFrame.onSelectItemCheckCB += OnSelectItem;
			// Caps the selection at 6 cards. OnOverMaxNumSelected is the handler registered for
			// going past it, and OnSelectFinish sets the cap back to 0.
			roleListFrame.maxNumOfSelected = 6;

			// The previous selection is replaced by the cards InitAll last showed. Setting used_by
			// to eNull frees each card from its current owner, so OnSelectItem's eTeam check does
			// not raise the prompt for them.
			roleListFrame.selected.Clear();
			foreach(UserDataForCardList card in card_selected)
			{
				card.selected = true;
				card.roleData.cardListData.used_by = (byte)ECardOwner.eNull;
				roleListFrame.selected.Add(card);
			}

			// The counter starts at the preselected count; for example, three shown cards leave
			// room for three more under the cap of 6.
			roleListFrame.ResetNumSelected(card_selected.Count);

			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EUiID.eUI_ID_RoleListFrame, true);
		}

		/// <summary>
		/// RoleListFrame calls this when the selection is confirmed. It undoes every change
		/// OnClickGrid made to that frame before sending the chosen cards, so the next open starts
		/// from a cap and count of 0.
		/// </summary>
		public void OnSelectFinish(List<GridContentUserData> selected)
		{
			var roleListFrame = (RoleListFrame) GUIFrameMgrFactory.GetInstance().GetFrame((int)EUiID.eUI_ID_RoleListFrame);
			roleListFrame.onSelectFinishCB -= OnSelectFinish;
			roleListFrame.onOverMaxNumSelectedCB -= OnOverMaxNumSelected;
			roleListFrame.onSelectItemCheckCB -= OnSelectItem;
			roleListFrame.maxNumOfSelected = 0;
			roleListFrame.ResetNumSelected(0);

			// The order of selected becomes the tower positions in SetTowerForm.
			SetTowerForm(selected);
		}

		/// <summary>
		/// Checks each item for RoleListFrame. A card owned by the team is neither accepted nor
		/// refused at once: eUnCertain defers the answer to the message box, whose buttons call
		/// OnDetermineFrameYes or OnDetermineFrameNo. Cards with any other owner, including the
		/// tower, return eTrue.
		/// </summary>
		public RoleListFrame.ESelectState OnSelectItem(GridContentUserData selectedItem)
		{
			var roleData = ((UserDataForCardList) selectedItem);
			if(roleData.roleData.cardListData.used_by == (byte)ECardOwner.eTeam)
			{
				MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuildSkillCardUsedByOtherSys),
				                EMsgBoxType.eOkAndCancelBtn, OnDetermineFrameYes, OnDetermineFrameNo);
				return RoleListFrame.ESelectState.eUnCertain;
			}

			return RoleListFrame.ESelectState.eTrue;
		}

		public void OnDetermineFrameYes()
		{
			var roleListFrame = (RoleListFrame) GUIFrameMgrFactory.GetInstance().GetFrame((int)EUiID.eUI_ID_RoleListFrame);
			// The pending card is released from its owner before acceptance is reported, so it is
			// already free when RoleListFrame acts on true.
			roleListFrame.ChangeUncertainItemUsedBy((byte)ECardOwner.eNull);
			roleListFrame.NotifyUncertainItem(true);
		}

		public void OnDetermineFrameNo()
		{
			var roleListFrame = (RoleListFrame) GUIFrameMgrFactory.GetInstance().GetFrame((int) EUiID.eUI_ID_RoleListFrame);
			// A refusal is only reported; the card keeps its team owner.
			roleListFrame.NotifyUncertainItem(false);
		}

		public bool OnOverMaxNumSelected(int max)
		{
			// Shows a one-button notice with no callbacks, and true goes back to RoleListFrame.
			MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuildSkillNeedFiveCards), EMsgBoxType.eOkBtn, null, null);
			return true;
		}


		/// <summary>
		/// Maps the 1-based slot numbers used in the prefab paths to the cached grids: 1 gives
		/// grid1 and 5 gives grid5. Any other value, such as 0 or 6, gives null.
		/// </summary>
		GameObject GetGridByIndex(int index)
		{
			if(index == 1) {
				return grid1;
			} else if(index == 2) {
				return grid2;
			} else if(index == 3) {
				return grid3;
			} else if(index == 4) {
				return grid4;
			} else if(index == 5) {
				return grid5;
			}

			return null;
		}

		private void InitObjects()
		{
			// Each lookup uses Transform.Find with a path relative to the root. If a path is
			// missing from the prefab, Find returns null and the .gameObject access throws, so the
			// constants below must match the prefab hierarchy.
			label_addition1 = GetRoot().transform.Find(ADDITION1).gameObject.GetComponent<UILabel>();
			label_addition2 = GetRoot().transform.Find(ADDITION2).gameObject.GetComponent<UILabel>();
			label_addition3 = GetRoot().transform.Find(ADDITION3).gameObject.GetComponent<UILabel>();
			label_addition4 = GetRoot().transform.Find(ADDITION4).gameObject.GetComponent<UILabel>();
			label_addition5 = GetRoot().transform.Find(ADDITION5).gameObject.GetComponent<UILabel>();

			grid1 = GetRoot().transform.Find(GRID1).gameObject;
			grid2 = GetRoot().transform.Find(GRID2).gameObject;
			grid3 = GetRoot().transform.Find(GRID3).gameObject;
			grid4 = GetRoot().transform.Find(GRID4).gameObject;
			grid5 = GetRoot().transform.Find(GRID5).gameObject;

			label_skill_result1 = GetRoot().transform.Find(SKILL_RESULT1).gameObject.GetComponent<UILabel>();
			label_skill_result2 = GetRoot().transform.Find(SKILL_RESULT2).gameObject.GetComponent<UILabel>();
			label_skill_result3 = GetRoot().transform.Find(SKILL_RESULT3).gameObject.GetComponent<UILabel>();
			label_skill_result4= GetRoot().transform.Find(SKILL_RESULT4).gameObject.GetComponent<UILabel>();

			// The icon uses a typed GetComponent with an as cast, so a missing component leaves
			// skill_icon null here instead of throwing.
			skill_icon = GetRoot().transform.FindChild(SKILL_ICON).GetComponent(typeof(UITextureWrap)) as UITextureWrap;
			label_explain = GetRoot().transform.Find(SKILL_EXPLAIN).gameObject.GetComponent<UILabel>();
			cards_name = GetRoot().transform.Find(CARDS_NAME).gameObject.GetComponent<UILabel>();

			label_explain1 = GetRoot().transform.Find(LABEL_EXPLAIN1).gameObject.GetComponent<UILabel>();
			label_explain2 = GetRoot().transform.Find(LABEL_EXPLAIN2).gameObject.GetComponent<UILabel>();
			label_explain3 = GetRoot().transform.Find(LABEL_EXPLAIN3).gameObject.GetComponent<UILabel>();
			label_explain4 = GetRoot().transform.Find(LABEL_EXPLAIN4).gameObject.GetComponent<UILabel>();

			label_addition1_title = GetRoot().transform.Find(ADDITION1_TITLE).gameObject.GetComponent<UILabel>();
			label_addition2_title = GetRoot().transform.Find(ADDITION2_TITLE).gameObject.GetComponent<UILabel>();
			label_addition3_title = GetRoot().transform.Find(ADDITION3_TITLE).gameObject.GetComponent<UILabel>();
			label_addition4_title = GetRoot().transform.Find(ADDITION4_TITLE).gameObject.GetComponent<UILabel>();
			label_addition5_title = GetRoot().transform.Find(ADDITION5_TITLE).gameObject.GetComponent<UILabel>();

			sprite_add_card_1 = GetRoot().transform.Find(ADD_CARD_1).gameObject.GetComponent<UISprite>();
			sprite_add_card_2 = GetRoot().transform.Find(ADD_CARD_2).gameObject.GetComponent<UISprite>();
			sprite_add_card_3 = GetRoot().transform.Find(ADD_CARD_3).gameObject.GetComponent<UISprite>();
			sprite_add_card_4 = GetRoot().transform.Find(ADD_CARD_4).gameObject.GetComponent<UISprite>();
			sprite_add_card_5 = GetRoot().transform.Find(ADD_CARD_5).gameObject.GetComponent<UISprite>();

			go_fighting_capacity1 = GetRoot().transform.Find(FIGHTING_CAPACITY_1).gameObject;
			go_fighting_capacity2 = GetRoot().transform.Find(FIGHTING_CAPACITY_2).gameObject;
			go_fighting_capacity3 = GetRoot().transform.Find(FIGHTING_CAPACITY_3).gameObject;
			go_fighting_capacity4 = GetRoot().transform.Find(FIGHTING_CAPACITY_4).gameObject;
			go_fighting_capacity5 = GetRoot().transform.Find(FIGHTING_CAPACITY_5).gameObject;
		}

		private void GetPassiveSkill()
		{
			// The screen stays blocked until a reply arrives, whatever its code.
			UIUtil.BlockScreenForWaiting(true);

			// The request carries no fields set here. When the reply's code is not OK, neither
			// LocalUserData nor the widgets change.
			var cts = new CTSgetPassiveSkill();
			SocketClient.ShareInstance().SendMsg(cts, jd =>
			{
				var stc = new STCgetPassiveSkill();
				stc.Parse(jd);
				UIUtil.BlockScreenForWaiting(false);
				if(stc.code == ErrorCode.OK) {
					// UpdatePassive must run first, because InitAll reads
					// LocalUserData.newPassiveSkill rather than the reply.
					UpdatePassive(stc);
					InitAll();
				}
			});
		}

		/// <summary>
		/// Copies the reply into LocalUserData.newPassiveSkill. Both lists are cleared before they
		/// are refilled, so a second reply replaces the data instead of appending to it. InitAll
		/// reads card and force_plus in parallel, entry i of force_plus going with card i.
		/// </summary>
		private void UpdatePassive(STCgetPassiveSkill stc)
		{
			LocalUserData.GetInstance().newPassiveSkill.formula = stc.Formula;
			LocalUserData.GetInstance().newPassiveSkill.card.Clear();
			foreach(int card in stc.Card) {
				LocalUserData.GetInstance().newPassiveSkill.card.Add(card);
			}
			LocalUserData.GetInstance().newPassiveSkill.total_plus = stc.Total_plus;
			LocalUserData.GetInstance().newPassiveSkill.force_plus.Clear();
			foreach(int force_plus in stc.Force_plus) {
				LocalUserData.GetInstance().newPassiveSkill.force_plus.Add(force_plus);
			}
		}

		/// <summary>
		/// Rebuilds the page from LocalUserData.newPassiveSkill: every widget is hidden first, and
		/// only what the data fills is shown again.
		/// </summary>
		private void InitAll()
		{
			var passiveSkill = LocalUserData.GetInstance().newPassiveSkill;

			DisenableUIObjects();
			// With formula 0 the page stays empty after DisenableUIObjects, and card_selected
			// keeps the cards from the previous run because it is cleared only further down.
			if(passiveSkill.formula == 0) {
				return;
			}

			// Table ids are the formula plus 10200; for example, formula 3 reads row 10203.
			var skillInfo = skill_passive_info.GetDataById(passiveSkill.formula + 10200);

			skill_icon.gameObject.SetActiveRecursively(true);

			int phAtk = skillInfo.ph_atk_enhance;
			int phDef = skillInfo.ph_def_enhance;
			int mgAtk = skillInfo.mg_atk_enhance;
			int mgDef = skillInfo.mg_def_enhance;

			// The explain labels show the table's base percentages; for example, ph_atk_enhance 10
			// shows "10%".
			label_explain1.enabled = true;
			label_explain1.text = phAtk.ToString() + "%";
			label_explain2.enabled = true;
			label_explain2.text = phDef.ToString() + "%";
			label_explain3.enabled = true;
			label_explain3.text = mgAtk.ToString() + "%";
			label_explain4.enabled = true;
			label_explain4.text = mgDef.ToString() + "%";

			// total_plus is added to all four values alike, so with a base of 10 and total_plus 5
			// the result label reads "+ 15%".
			phAtk += passiveSkill.total_plus;
			phDef += passiveSkill.total_plus;
			mgAtk += passiveSkill.total_plus;
			mgDef += passiveSkill.total_plus;

			label_skill_result1.enabled = true;
			label_skill_result1.text = "+ " + phAtk.ToString() + "%";
			label_skill_result2.enabled = true;
			label_skill_result2.text = "+ " + phDef.ToString() + "%";
			label_skill_result3.enabled = true;
			label_skill_result3.text = "+ " + mgAtk.ToString() + "%";
			label_skill_result4.enabled = true;
			label_skill_result4.text = "+ " + mgDef.ToString() + "%";

			//计算牌型
			int showHandId = Formula.CalculateShowHand((EShowHand)passiveSkill.formula);
			// The formula is cast to EShowHand and turned into a text id, which MLangMgr resolves
			// to the displayed hand name.
			string showHand = MLangMgr.Inst().GetText(showHandId);

			cards_name.enabled = true;
			cards_name.text = showHand;

			//卡片信息
			var cardCount = passiveSkill.card.Count;
			// card_selected ends up holding only cards found in roleDatasDic, in slot order. Empty
			// or unknown slots leave no entry, so its indexes can differ from slot numbers.
			card_selected.Clear();
			for(int i=0; i<cardCount; ++i)
			{
				var cardId = passiveSkill.card[i];
				// An id that is no card of the player's (0 for an empty slot) leaves roleData null,
				// which the check below skips. Grid paths are built from i+1, so card i
				// fills slot i+1; more than five cards would look up a sixth grid that has no
				// fixed path here.
				RoleData roleData;
				LocalUserData.GetInstance().roleDatasDic.TryGetValue(cardId, out roleData);
				if(roleData != null) {
					// fc is the card's force value, written into the slot's fighting_capacity/num
					// label.
					int fc = roleData.cardListData.force;
					//只有是有的牌的时候才显示,，点击空的位置弹出武卡列表进行选择
					var addCardSpriteName = "Grid/Grid" + ( i+1 ) +"/CardBack/background/add_card";
					// These paths are built from the slot number rather than taken from the cached
					// fields. For slots 1 to 5 they name the same objects as ADD_CARD_n,
					// FIGHTING_CAPACITY_n, ADDITIONn and ADDITIONn_TITLE.
					var addCardSprite = GetRoot().transform.Find(addCardSpriteName).gameObject.GetComponent<UISprite>();
					addCardSprite.enabled = false;

					var fightingCapacityGameObjectName = "Grid/Grid" + ( i+1 ) +"/fighting_capacity";
					var fightingCapacityGameObject = GetRoot().transform.Find(fightingCapacityGameObjectName).gameObject;
					fightingCapacityGameObject.SetActiveRecursively(true);

					var fightingCapacityTextGameObjectName = fightingCapacityGameObjectName + "/num";
					var fightingCapacityTextLabel = GetRoot().transform.Find(fightingCapacityTextGameObjectName).gameObject.GetComponent<UILabel>();
					fightingCapacityTextLabel.enabled = true;
					fightingCapacityTextLabel.text = fc.ToString();

					var additionTextGameObjectName = "Addition/Card_Addition" + (i+1) + "/num";
					var additionText = GetRoot().transform.Find(additionTextGameObjectName).gameObject.GetComponent<UILabel>();
					additionText.enabled = true;
					// force_plus needs an entry at every index that holds a card; if the list is
					// shorter, this index throws ArgumentOutOfRangeException.
					additionText.text = "+ " + passiveSkill.force_plus[i].ToString() + "%";

					var additionTitleGameObjectName = "Addition/Card_Addition" + ( i+1 ) +"/crystal_add1";
					var additionTitle = GetRoot().transform.Find(additionTitleGameObjectName).gameObject.GetComponent<UILabel>();
					additionTitle.enabled = true;

					// GetGridByIndex takes the same 1-based slot number as the paths above.
					UICommonUtil.MakeHeroCard(roleData, GetGridByIndex(i+1));

					// A new wrapper holding only roleData is made on each run. Its selected flag
					// is set later, in OnClickGrid.
					var newCard = new UserDataForCardList();
					newCard.roleData = roleData;

					card_selected.Add(newCard);
				}
			}
		}

		private void DisenableUIObjects()
		{
			// Hides the icon, the result, explain and hand-name labels, the addition labels and
			// titles and the fighting-capacity objects, so that InitAll shows only what the new
			// data fills.
			skill_icon.gameObject.SetActiveRecursively(false);

			label_skill_result1.enabled = false;
			label_skill_result2.enabled = false;
			label_skill_result3.enabled = false;
			label_skill_result4.enabled = false;

			cards_name.enabled = false;

			label_explain1.enabled = false;
			label_explain2.enabled = false;
			label_explain3.enabled = false;
			label_explain4.enabled = false;

			label_addition1.enabled = false;
			label_addition2.enabled = false;
			label_addition3.enabled = false;
			label_addition4.enabled = false;
			label_addition5.enabled = false;

			label_addition1_title.enabled = false;
			label_addition2_title.enabled = false;
			label_addition3_title.enabled = false;
			label_addition4_title.enabled = false;
			label_addition5_title.enabled = false;

			go_fighting_capacity1.SetActiveRecursively(false);
			go_fighting_capacity2.SetActiveRecursively(false);
			go_fighting_capacity3.SetActiveRecursively(false);
			go_fighting_capacity4.SetActiveRecursively(false);
			go_fighting_capacity5.SetActiveRecursively(false);
		}

		/// <summary>
		/// The chosen cards are marked as tower-owned locally before the server replies, and that
		/// change stays even if the reply is not OK. Each chosen card is sent in its own request,
		/// at its place in the selection as the tower position.
		/// </summary>
		private void SetTowerForm(List<GridContentUserData> selected)
		{
			// i counts over the whole selection, so a skipped entry still uses up a position. For
			// [A, an entry with null roleData, B], A goes to position 0 and B to position 2.
			// Positions start at 0, while the prefab slots are numbered from 1.
			for(int i=0; i<selected.Count; ++i) {
				var card = ((UserDataForCardList) selected[i]);
				if(card.roleData != null) {
					card.roleData.cardListData.used_by = (byte)ECardOwner.eTower;

					// Each card blocks the screen and sends its own request, and each reply
					// unblocks it when it arrives.
					UIUtil.BlockScreenForWaiting(true);
					var cts = new CTSsetTowerForm();
					cts.CardID = card.roleData.cardListData.id;
					cts.FormPosition = i;
					SocketClient.ShareInstance().SendMsg(cts, jd =>
						{
							var stc = new STCsetTowerForm();
							stc.Parse(jd);
							// As in GetPassiveSkill, the screen is unblocked whatever the reply code.
							UIUtil.BlockScreenForWaiting(false);
						}
					);
				}
			}
		}

		/**
		 * interface inheritted from tabable
		 */
		public void SetTabBaseFrame(GUIFrame frame)
		{
		}

		public void SetWidget(TabWidgets aWidget)
		{
			// Stores the widget that ReFresh forwards to; until this is called, ReFresh does
			// nothing.
			tabWidget = aWidget;
		}

		public void ReFresh()
		{
			if(tabWidget != null) {
				tabWidget.ReFreshSomething();
			}
		}


		/// <summary>
		/// The paths below are relative to the root set in OnLoadFinished. InitObjects looks each
		/// one up without a null check.
		/// </summary>
		public const string SKILL_EXPLAIN = "Skill_Explain/Label_explain";
		public const string CARDS_NAME = "Skill_Explain/patterns";
		public const string ADDITION1 = "Addition/Card_Addition1/num";
		public const string ADDITION2 = "Addition/Card_Addition2/num";
		public const string ADDITION3 = "Addition/Card_Addition3/num";
		public const string ADDITION4 = "Addition/Card_Addition4/num";
		public const string ADDITION5 = "Addition/Card_Addition5/num";
		public const string ADDITION1_TITLE = "Addition/Card_Addition1/crystal_add1";
		public const string ADDITION2_TITLE = "Addition/Card_Addition2/crystal_add1";
		public const string ADDITION3_TITLE = "Addition/Card_Addition3/crystal_add1";
		public const string ADDITION4_TITLE = "Addition/Card_Addition4/crystal_add1";
		public const string ADDITION5_TITLE = "Addition/Card_Addition5/crystal_add1";
		public const string GRID1 = "Grid/Grid1";
		public const string GRID2 = "Grid/Grid2";
		public const string GRID3 = "Grid/Grid3";
		public const string GRID4 = "Grid/Grid4";
		public const string GRID5 = "Grid/Grid5";
		public const string SKILL_RESULT1 = "Skill_Explain/skill_result1";
		public const string SKILL_RESULT2 = "Skill_Explain/skill_result2";
		public const string SKILL_RESULT3 = "Skill_Explain/skill_result3";
		public const string SKILL_RESULT4 = "Skill_Explain/skill_result4";
		/// <summary>
		/// label_explain2, which InitAll fills with ph_def_enhance, is bound to Label_explain_3.
		/// label_explain3, filled with mg_atk_enhance, is bound to Label_explain_2.
		/// </summary>
		public const string LABEL_EXPLAIN1 = "Skill_Explain/Label_explain_1";
		public const string LABEL_EXPLAIN2 = "Skill_Explain/Label_explain_3";
		public const string LABEL_EXPLAIN3 = "Skill_Explain/Label_explain_2";
		public const string LABEL_EXPLAIN4 = "Skill_Explain/Label_explain_4";
		public const string SKILL_ICON = "Skill/SkillIcon";
		private const string SKILL_ICON_TEXTURE = "UI/Textures/SkillIcon/";
		public const string FIGHTING_CAPACITY_1 = "Grid/Grid1/fighting_capacity";
		public const string FIGHTING_CAPACITY_2 = "Grid/Grid2/fighting_capacity";
		public const string FIGHTING_CAPACITY_3 = "Grid/Grid3/fighting_capacity";
		public const string FIGHTING_CAPACITY_4 = "Grid/Grid4/fighting_capacity";
		public const string FIGHTING_CAPACITY_5 = "Grid/Grid5/fighting_capacity";
		public const string ADD_CARD_1 = "Grid/Grid1/CardBack/background/add_card";
		public const string ADD_CARD_2 = "Grid/Grid2/CardBack/background/add_card";
		public const string ADD_CARD_3 = "Grid/Grid3/CardBack/background/add_card";
		public const string ADD_CARD_4 = "Grid/Grid4/CardBack/background/add_card";
		public const string ADD_CARD_5 = "Grid/Grid5/CardBack/background/add_card";

		private UILabel label_addition1;
		private UILabel label_addition2;
		private UILabel label_addition3;
		private UILabel label_addition4;
		private UILabel label_addition5;
		private UILabel label_addition1_title;
		private UILabel label_addition2_title;
		private UILabel label_addition3_title;
		private UILabel label_addition4_title;
		private UILabel label_addition5_title;
		private UISprite sprite_add_card_1;
		private UISprite sprite_add_card_2;
		private UISprite sprite_add_card_3;
		private UISprite sprite_add_card_4;
		private UISprite sprite_add_card_5;
		private GameObject go_fighting_capacity1;
		private GameObject go_fighting_capacity2;
		private GameObject go_fighting_capacity3;
		private GameObject go_fighting_capacity4;
		private GameObject go_fighting_capacity5;
		private GameObject grid1;
		private GameObject grid2;
		private GameObject grid3;
		private GameObject grid4;
		private GameObject grid5;
		private UILabel label_skill_result1;
		private UILabel label_skill_result2;
		private UILabel label_skill_result3;
		private UILabel label_skill_result4;

		private UILabel label_explain1;
		private UILabel label_explain2;
		private UILabel label_explain3;
		private UILabel label_explain4;

		private UITextureWrap skill_icon;
		private UILabel label_explain;
		private UILabel cards_name;

		/// <summary>
		/// Holds the cards shown by the last InitAll that had a nonzero formula. OnClickGrid hands
		/// them to RoleListFrame as the starting selection.
		/// </summary>
		private List<UserDataForCardList> card_selected = new List<UserDataForCardList>();

		/// <summary>
		/// Set through SetWidget and null until then; ReFresh checks for null before using it.
		/// </summary>
		protected TabWidgets tabWidget;
	}
}
