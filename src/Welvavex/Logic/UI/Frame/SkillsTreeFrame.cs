/*
 * Shows and edits the five card slots of the passive skill whose type the tower skill tab frame
 * holds. The first activation mounts the saved cards of that type. A slot click opens the role
 * list frame with the mounted cards preselected and this frame's callbacks attached. The list's
 * finish callback stores the picks in card_selected. The next activation remounts them, writes
 * their ids into the local skill entry and, with exactly five, ranks them as a poker hand to set
 * the skill id. Back or close clears init, so the next opening reloads saved data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class SkillsTreeFrame : GUIFrameDefaultImpl, TabContentFrameBase
    {
        private const string SKILL_EXPLAIN_NAME = "Skill_Explain/name";
        private const string SKILL_EXPLAIN = "Skill_Explain/Label";
        private const string SKILL_ICON = "SkillIcon";
        private const string SKILL_ICON_TEXTURE = "UI/Textures/SkillIcon/";
        private const string SKILL_EFFECT_NAME = "Addition/Skill_Effect/name";

        private const string CARD_SLOT1 = "Grid/Grid1";
        private const string CARD_SLOT2 = "Grid/Grid2";
        private const string CARD_SLOT3 = "Grid/Grid3";
        private const string CARD_SLOT4 = "Grid/Grid4";
        private const string CARD_SLOT5 = "Grid/Grid5";

        private const string prefab_WhiteCardPath = "White_Prefab(Clone)";
        private const string prefab_GreenCardPath = "Green_Prefab(Clone)";
        private const string prefab_BlueCardPath = "Blue_Prefab(Clone)";
        private const string prefab_PupleCardPath = "Purple_Prefab(Clone)";

        private const string CARD_ADDITION1 = "Addition/Card_Addition1";
        private const string CARD_ADDITION2 = "Addition/Card_Addition2";
        private const string CARD_ADDITION3 = "Addition/Card_Addition3";
        private const string CARD_ADDITION4 = "Addition/Card_Addition4";
        private const string CARD_ADDITION5 = "Addition/Card_Addition5";
        private const string CARD_ADDITION_NAME = "/name";
        private const string CARD_ADDITION_NUM = "/num";

        private const string CARD_ADDITION1_NUM = "Addition/Card_Addition1/num";
        private const string CARD_ADDITION2_NUM = "Addition/Card_Addition2/num";
        private const string CARD_ADDITION3_NUM = "Addition/Card_Addition3/num";
        private const string CARD_ADDITION4_NUM = "Addition/Card_Addition4/num";
        private const string CARD_ADDITION5_NUM = "Addition/Card_Addition5/num";

        /// <summary>
        /// False until the saved cards have been mounted once; OnActive uses it to choose between
        /// loading saved cards and applying the list's picks, and Reset sets it back to false.
        /// </summary>
        private bool init = false;

        /// <summary>
        /// Slot, 1 to 5, that MountCard writes to; callers set it before each MountCard call, and
        /// -1 means no slot has been set yet.
        /// </summary>
        private int card_slot = -1;
                
        /// <summary>
        /// Slot containers looked up under the root by InitSkillBtn on every activation;
        /// ClearCardSlots destroys the card prefabs found under them.
        /// </summary>
        private GameObject card_slot_1 = null;
        private GameObject card_slot_2 = null;
        private GameObject card_slot_3 = null;
        private GameObject card_slot_4 = null;
        private GameObject card_slot_5 = null;

        /// <summary>
        /// Picks handed over by the role list's finish callback, kept until the next activation
        /// mounts them and then emptied.
        /// </summary>
        private List<GridContentUserData> card_selected = new List<GridContentUserData>();
        private UserDataForCardList determine_data = null;

        /// <summary>
        /// Slot number to mounted card; emptied together with the slots, filled by MountCard,
        /// passed to the hand ranking and used to preselect cards in the role list.
        /// </summary>
        public Dictionary<int, RoleData> cardDatasDic = new Dictionary<int, RoleData>();

        protected TabWidgets tabWidget = null;

        public SkillsTreeFrame(int id)
            : base(id)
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

            // Handlers are added on each activation and removed in OnDeactive; without that
            // pairing a second activation would run each handler twice.
            GUIEventMgr.funcs[(int)Commands.MenuCommand.ClickForgeCardGrid] += OnClickGrid;

            GUIEventMgr.funcs[(int)Commands.MenuCommand.Back] += OnBack;
            GUIEventMgr.funcs[(int)Commands.MenuCommand.Close] += OnClose;

            // Slot lookups need the root, so this runs before either branch mounts cards.
            InitSkillBtn();

            // The first activation loads saved cards; later ones follow a return from the role
            // list and apply the picks stored in card_selected.
            if (!init)
            {
                InitSkillSlot();
                init = true;
            }
            else
            {
                OnSelectFinish();
            }
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)Commands.MenuCommand.Back] -= OnBack;
            GUIEventMgr.funcs[(int)Commands.MenuCommand.Close] -= OnClose;

            GUIEventMgr.funcs[(int)Commands.MenuCommand.ClickForgeCardGrid] -= OnClickGrid;

            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            // The loader calls back by the method name given as a string, so OnLoadFinished must
            // keep that name and signature.
            base.OnLoadAsset();
            /* 装载面板资源 */
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Skill.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef asset)
        {
            GameObject root = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
            asset.AddRef();
            SetRoot(root);

            // Gold and diamond are read once, when the prefab loads; nothing else in this frame
            // writes these labels.
            UILabel text_gold = root.transform.Find("Tittle/Gold/num").gameObject.GetComponent<UILabel>();
            text_gold.text = LocalUserData.GetInstance().userListData.gold.ToString();

            UILabel text_diamond = root.transform.Find("Tittle/diamond/num").gameObject.GetComponent<UILabel>();
            text_diamond.text = LocalUserData.GetInstance().userListData.diamond.ToString();
        }
        
        public int GetCardSlot()
        {
            return card_slot;
        }

        private void InitSkillBtn()
        {
            // A missing child path makes .gameObject throw, so the prefab must contain all five
            // grids.
            card_slot_1 = root.transform.Find(CARD_SLOT1).gameObject;
            card_slot_2 = root.transform.Find(CARD_SLOT2).gameObject;
            card_slot_3 = root.transform.Find(CARD_SLOT3).gameObject;
            card_slot_4 = root.transform.Find(CARD_SLOT4).gameObject;
            card_slot_5 = root.transform.Find(CARD_SLOT5).gameObject;
        }

        private void InitSkillSlot()
        {
            // The skill being edited is whichever type the tower skill tab frame holds now; every
            // skill data lookup in this frame goes through it.
            TowerSkillTabFrame tabframe = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTowerSkillTabFrame) as TowerSkillTabFrame;
            int skill_type = tabframe.skill_type;

            // Clearing the slots also empties cardDatasDic, which must happen before MountCard
            // adds to it, as Dictionary.Add throws on a repeated slot key.
            ClearCardSlots();

            ClearLabels();

            ClearSkillLabel();

            if (LocalUserData.GetInstance().skillListDic.ContainsKey(skill_type))
            {
                SkillListData skilldata = LocalUserData.GetInstance().skillListDic[skill_type];

                // A skill id of 0 means no skill has been built yet, so the description labels
                // stay blank.
                if (skilldata.skillData.skill_id != 0)
                {//display skill-information
                    InitSkillProperty(skilldata.skillData.skill_id);
                }

                //display cards
                card_slot = 1;
                // Each slot number is set before its MountCard call; a stored id of 0 leaves that
                // slot empty, e.g. stored cards 12, 0, 7, 0, 0 fill slots 1 and 3 only.
                MountCard(skilldata.skillData.card1);
                card_slot = 2;
                MountCard(skilldata.skillData.card2);
                card_slot = 3;
                MountCard(skilldata.skillData.card3);
                card_slot = 4;
                MountCard(skilldata.skillData.card4);
                card_slot = 5;
                MountCard(skilldata.skillData.card5);
            }
        }

        private void OnClickGrid(GameObject go, UnityEngine.Object obj, string command)
        {
            // The grid's command string carries the slot number, and int.Parse throws if it is not
            // numeric.
            int grid_id = int.Parse(command);

            card_slot = grid_id;

            RoleListFrame listFrame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListFrame);
            listFrame.cur_tab = (int)Commands.EFPNType.ePower;       //Fight-power as default tab.
            listFrame.EnableShowAlone((int)Commands.EFPNType.ePower);
            // These callbacks are attached here and detached in the public OnSelectFinish, so they
            // act only while this pick is open.
            listFrame.onSelectFinishCB = OnSelectFinish;
            listFrame.onSelectItemCheckCB = OnSelectItem;
            listFrame.onAddItemCB = OnAddItem;
            listFrame.onOverMaxNumSelectedCB = OnOverMaxNumSelected;
            // Limit on how many items the list lets the player select; its over-limit callback
            // here shows the need-five-cards message.
            listFrame.maxNumOfSelected = 6;
            // The selection starts from the cards already mounted, each marked selected, so the
            // count passed to ResetNumSelected matches it.
            listFrame.selected.Clear();

            foreach (KeyValuePair<int, RoleData> kvp in cardDatasDic)
            {
                UserDataForCardList one = new UserDataForCardList();
                RoleData rd = kvp.Value;
                one.roleData = rd;
                one.selected = true;
                listFrame.selected.Add(one);
            }

            listFrame.ResetNumSelected(cardDatasDic.Count);

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRoleListFrame, true);
        }

        /// <summary>
        /// Called by the role list when picking ends. It copies the picks into card_selected rather
        /// than keeping the list's collection, then detaches this frame's callbacks and zeroes the
        /// list's limit and count. The picks are applied on the next OnActive.
        /// </summary>
        public void OnSelectFinish(List<GridContentUserData> selected)
        {
            card_selected.Clear();
            foreach (GridContentUserData one in selected)
            {
                card_selected.Add(one);
            }

            RoleListFrame listFrame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListFrame);
            listFrame.onSelectFinishCB -= OnSelectFinish;
            listFrame.onSelectItemCheckCB -= OnSelectItem;
            listFrame.onAddItemCB -= OnAddItem;
            listFrame.onOverMaxNumSelectedCB -= OnOverMaxNumSelected;
            listFrame.maxNumOfSelected = 0;
            listFrame.ResetNumSelected(0);
        }

        //Add Card to Skill Tree
        private bool OnSelectFinish()
        {
            ClearCardSlots();

            ClearLabels();

            ClearSkillLabel();

            TowerSkillTabFrame tabframe = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTowerSkillTabFrame) as TowerSkillTabFrame;
            int skill_type = tabframe.skill_type;

            // A skill type with no saved entry gets an empty one, keyed like the server's entries,
            // so the picks below have somewhere to be stored.
            if (!LocalUserData.GetInstance().skillListDic.ContainsKey(skill_type))
            {
                skill_list.skill_list_data sdata = new skill_list.skill_list_data();
                sdata.id = skill_type;
                sdata.skill_type = skill_type;
                LocalUserData.GetInstance().AddSkillData(sdata);
            }

            // All five stored ids are zeroed first, so cards dropped from the selection leave the
            // saved entry; MountCard then writes back the id of each pick it mounts.
            SkillListData skilldata = LocalUserData.GetInstance().skillListDic[skill_type];
            skilldata.skillData.card1 = 0;
            skilldata.skillData.card2 = 0;
            skilldata.skillData.card3 = 0;
            skilldata.skillData.card4 = 0;
            skilldata.skillData.card5 = 0;

            // Picks fill slots in order from 1, whatever slot was clicked: three picks land in
            // slots 1, 2 and 3 and leave 4 and 5 empty.
            int i = 1;
            foreach (GridContentUserData one in card_selected)
            {
                UserDataForCardList data = (UserDataForCardList)one;

                card_slot = i;
                MountCard(data.roleData.cardListData.id);

                i++;
            }

            //Determine the skill's level.
            if (card_selected.Count == 5)
            {
                // Only a full set of five picks sets a skill id; with fewer, the stored skill id
                // is left as it was and the labels stay cleared.
                BuildSkill();
            }

            // Emptied once applied, so the same picks are not mounted again by a later activation.
            card_selected.Clear();

            return true;
        }

        /// <summary>
        /// Checks each item the player picks. A card already mounted by a role is held as uncertain
        /// while a confirm box asks, and the Yes and No handlers then tell the list the outcome;
        /// any other card is accepted at once.
        /// </summary>
        public RoleListFrame.ESelectState OnSelectItem(GridContentUserData selectedItem)
        {
            UserDataForCardList ud = (UserDataForCardList)selectedItem;
            if (ud.roleData.cardListData.used_by == (int)ECardUsedBy.role)    //Has been mounted by some role.
            {
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuildSkillCardUsedByOtherSys), EMsgBoxType.eOkAndCancelBtn, OnDetermineFrameYes, OnDetermineFrameNo);
                return RoleListFrame.ESelectState.eUnCertain;
            }
            return RoleListFrame.ESelectState.eTrue;
        }

        public void OnDetermineFrameYes()
        {
            RoleListFrame listFrame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListFrame);

            // Yes marks the held card as used by nobody and then confirms it to the list; No only
            // rejects it.
            listFrame.ChangeUncertainItemUsedBy((int)ECardUsedBy.nobody);

            listFrame.NotifyUncertainItem(true);
        }

        public void OnDetermineFrameNo()
        {
            RoleListFrame listFrame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListFrame);

            listFrame.NotifyUncertainItem(false);
        }

        /// <summary>
        /// Accepts every item the list adds.
        /// </summary>
        public bool OnAddItem(int tabIdx, string itemPrefabFile, GridContentUserData data)
        {
            UserDataForCardList one = (UserDataForCardList)data;
            return true;
        }

        /// <summary>
        /// Shows the need-five-cards error whatever limit is passed in.
        /// </summary>
        public bool OnOverMaxNumSelected(int max)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuildSkillNeedFiveCards), EMsgBoxType.eOkBtn, null, null);
            return true;
        }

        //Mount Card
        private void MountCard(int card_id)
        {
            // An id of 0 marks an empty slot in the stored skill data and is skipped.
            if (card_id == 0)
            {
                return;
            }

            TowerSkillTabFrame tabframe = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTowerSkillTabFrame) as TowerSkillTabFrame;
            int skill_type = tabframe.skill_type;

            // The indexer throws if the current skill type has no entry; InitSkillSlot checks for
            // one and OnSelectFinish creates one before mounting.
            SkillListData skill_data = LocalUserData.GetInstance().skillListDic[skill_type];

            //Process GameObject according to slot index.
            GameObject go = null;
            string card_addition = string.Empty;

            // The slot number picks the container, its addition label path and the stored card
            // field that takes the id; e.g. card_slot 3 uses Grid/Grid3 and writes card3.
            if (card_slot == 1)
            {
                if (null != card_slot_1)
                {
                    go = card_slot_1;
                    card_addition = CARD_ADDITION1;
                    skill_data.skillData.card1 = card_id;
                }
            }
            else if (card_slot == 2)
            {
                if (null != card_slot_2)
                {
                    go = card_slot_2;
                    card_addition = CARD_ADDITION2;
                    skill_data.skillData.card2 = card_id;
                }
            }
            else if (card_slot == 3)
            {
                if (null != card_slot_3)
                {
                    go = card_slot_3;
                    card_addition = CARD_ADDITION3;
                    skill_data.skillData.card3 = card_id;
                }
            }
            else if (card_slot == 4)
            {
                if (null != card_slot_4)
                {
                    go = card_slot_4;
                    card_addition = CARD_ADDITION4;
                    skill_data.skillData.card4 = card_id;
                }
            }
            else if (card_slot == 5)
            {
                if (null != card_slot_5)
                {
                    go = card_slot_5;
                    card_addition = CARD_ADDITION5;
                    skill_data.skillData.card5 = card_id;
                }
            }

            //Mount card to go
            RoleData rd = LocalUserData.GetInstance().roleDatasDic[card_id];

            // The card id must be a key in roleDatasDic, or the lookup above throws.
            UICommonUtil.MakeCard(rd, go, true);

            // Add throws if this slot is already present, which is why every remount starts with
            // ClearCardSlots.
            cardDatasDic.Add(card_slot, rd);
            
            // With a RoleData given, SetCardAdditionLabel leaves the label text as it is; only the
            // clearing path writes it.
            SetCardAdditionLabel(card_addition, rd);
        }

        private void ClearSkillLabel()
        {
            GameObject temp1 = root.transform.Find(SKILL_EXPLAIN_NAME).gameObject;
            UILabel title = temp1.GetComponent<UILabel>();
            title.text = string.Empty;

            GameObject temp2 = root.transform.Find(SKILL_EXPLAIN).gameObject;
            UILabel lb = temp2.GetComponent<UILabel>();
            lb.text = string.Empty;

            GameObject temp3 = root.transform.Find(SKILL_ICON).gameObject;
        }
        
        /// <summary>
        /// Empties all five slot containers and forgets the mounted cards; the dictionary is
        /// cleared together with the visuals so the two stay in step.
        /// </summary>
        private void ClearCardSlots()
        {
            ClearCardSlots(card_slot_1);
            ClearCardSlots(card_slot_2);
            ClearCardSlots(card_slot_3);
            ClearCardSlots(card_slot_4);
            ClearCardSlots(card_slot_5);
            cardDatasDic.Clear();
        }
        
        private void ClearLabels()
        {
            //Addition labels should be cleared.
            SetCardAdditionLabel(CARD_ADDITION1_NUM);
            SetCardAdditionLabel(CARD_ADDITION2_NUM);
            SetCardAdditionLabel(CARD_ADDITION3_NUM);
            SetCardAdditionLabel(CARD_ADDITION4_NUM);
            SetCardAdditionLabel(CARD_ADDITION5_NUM);
        }

        /// <summary>
        /// Finds the label at the given path under the root and blanks its text when rd is null,
        /// changing nothing otherwise; a missing path throws at .gameObject.
        /// </summary>
        private void SetCardAdditionLabel(string card_index, RoleData rd = null)
        {
            GameObject go = root.transform.Find(card_index).gameObject;
            UILabel addition_num_label = go.GetComponent<UILabel>();

            if (null != addition_num_label)
            {
                if (null == rd)
                {
                    addition_num_label.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Removes a mounted card from one container by the clone names of the four quality
        /// prefabs. Find returns only the first child with a given name, and Destroy takes effect
        /// at the end of the frame, so the old objects still exist while new cards are mounted in
        /// the same call chain.
        /// </summary>
        private void ClearCardSlots(GameObject go)
        {
            GameObject one = null;

            Transform trans_white = go.transform.Find(prefab_WhiteCardPath);
            Transform trans_green = go.transform.Find(prefab_GreenCardPath);
            Transform trans_blue = go.transform.Find(prefab_BlueCardPath);
            Transform trans_purple = go.transform.Find(prefab_PupleCardPath);
            if (null != trans_white)
            {
                one = trans_white.gameObject;
                GameObject.Destroy(one);
            }
            if (null != trans_green)
            {
                one = trans_green.gameObject;
                GameObject.Destroy(one);
            }
            if (null != trans_blue)
            {
                one = trans_blue.gameObject;
                GameObject.Destroy(one);
            }
            if (null != trans_purple)
            {
                one = trans_purple.gameObject;
                GameObject.Destroy(one);
            }
        }

        //Build the passive skill according to the card-list
        //Every skill needs 5 cards
        public void BuildSkill()
        {
            // Stays 0 if the hand matches none of the branches below.
            int skill_id = 0;

            //Calculate which dish is it.
            EShowHand eShowHand = Formula.CalculateShowHand(cardDatasDic, null);
            // The hand is ranked from the mounted cards keyed by slot, and each rank maps to one
            // skill id from 10201 up to 10219; e.g. a full house gives 10206 and a royal flush of
            // hearts 10218.
            if (eShowHand == EShowHand.eNo_pair)
            {
                skill_id = 10201;
            }
            else if (eShowHand == EShowHand.eOne_pair)
            {
                skill_id = 10202;

            }
            else if (eShowHand == EShowHand.eTwo_pairs)
            {
                skill_id = 10203;
            }
            else if (eShowHand == EShowHand.eThree_of_a_kind)
            {
                skill_id = 10204;
            }
            else if (eShowHand == EShowHand.eStraight)
            {
                skill_id = 10205;

            }
            else if (eShowHand == EShowHand.eFull_house)
            {
                skill_id = 10206;

            }
            else if (eShowHand == EShowHand.eFlush_diamond)
            {
                skill_id = 10207;

            }
            else if (eShowHand == EShowHand.eFlush_club)
            {
                skill_id = 10208;

            }
            else if (eShowHand == EShowHand.eFlush_heart)
            {
                skill_id = 10209;

            }
            else if (eShowHand == EShowHand.eFlush_spade)
            {
                skill_id = 10210;

            }
            else if (eShowHand == EShowHand.eFour_of_a_kind)
            {
                skill_id = 10211;

            }
            else if (eShowHand == EShowHand.eStraight_flush_diamond)
            {
                skill_id = 10212;

            }
            else if (eShowHand == EShowHand.eStraight_flush_club)
            {
                skill_id = 10213;

            }
            else if (eShowHand == EShowHand.eStraight_flush_heart)
            {
                skill_id = 10214;

            }
            else if (eShowHand == EShowHand.eStraight_flush_spade)
            {
                skill_id = 10215;

            }
            else if (eShowHand == EShowHand.eRoyal_flush_diamond)
            {
                skill_id = 10216;

            }
            else if (eShowHand == EShowHand.eRoyal_flush_club)
            {
                skill_id = 10217;

            }
            else if (eShowHand == EShowHand.eRoyal_flush_heart)
            {
                skill_id = 10218;

            }
            else if (eShowHand == EShowHand.eRoyal_flush_spade)
            {
                skill_id = 10219;
            }

            TowerSkillTabFrame tabframe = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTowerSkillTabFrame) as TowerSkillTabFrame;
            int skill_type = tabframe.skill_type;

            // The new id is saved in the local skill entry, so InitSkillSlot shows this skill on
            // later openings.
            SkillListData sk_data = LocalUserData.GetInstance().skillListDic[skill_type];
            sk_data.skillData.skill_id = skill_id;

            InitSkillProperty(skill_id);
        }

        //Refresh the passive-skill's name, description, icon and so on.
        private void InitSkillProperty(int skill_id)
        {
            // Name and description are looked up by skill id and translated through the language
            // manager before display.
            skill_passive_info.skill_passive_info_data pd = Formula_cs.GetPassiveSkillByID(skill_id);

            GameObject temp1 = root.transform.Find(SKILL_EXPLAIN_NAME).gameObject;
            UILabel title = temp1.GetComponent<UILabel>();
            title.text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(pd.skill_name);

            GameObject temp2 = root.transform.Find(SKILL_EXPLAIN).gameObject;
            UILabel lb = temp2.GetComponent<UILabel>();
            lb.text = Welvavex.Base.MLan.MLangMgr.Inst().GetText(pd.skill_description);

            GameObject temp3 = root.transform.Find(SKILL_ICON).gameObject;
        }

        private void OnBack(GameObject go, UnityEngine.Object obj, string command)
        {
            // Reset runs before leaving, so the role list drops this frame's selection and the
            // next opening reloads saved cards.
            Reset();

            GUIFrameMgrFactory.GetInstance().BackFrame();

            // After going back, the tower info frame is switched to its tower skill content.
            TowerInfoTabFrame towerInfo = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTowerInfoTabFrame) as TowerInfoTabFrame;
            towerInfo.ContentType = (int)TowerInfoTabFrame.EContentType.towerSkill;
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            Reset();

            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        private void Reset()
        {
            // Returns the role list to its defaults: no selection, zero count, fight power tab and
            // no single-tab mode.
            RoleListFrame listFrame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListFrame);
            listFrame.selected.Clear();
			listFrame.ResetNumSelected (0);
            listFrame.cur_tab = (int)Commands.EFPNType.ePower;       //Fight-power as default tab.
            listFrame.DisenableShowAlone();

            init = false;
        }

        /// <summary>
        /// Stores the tab widget that ReFresh forwards to; ReFresh does nothing until one is set.
        /// </summary>
        public void SetWidget(TabWidgets aWidget)
        {
            tabWidget = aWidget;
        }
        public void SetTabBaseFrame(GUIFrame frame)
        {

        }

        public void ReFresh()
        {
            if (tabWidget != null)
            {
                tabWidget.ReFreshSomething();
            }
        }
    }
}
