/*
 * Shows a five-slot card grid with bonus percentages and a pattern name, all read from
 * LocalUserData's towerForm, and lets the player change the card in a slot through the shared card
 * list frame. OnLoadAsset loads the prefab asynchronously and OnLoadFinished sets the root.
 * OnActive then subscribes handlers in GUIEventMgr.funcs, caches widgets with InitGo, blanks the
 * labels and calls Show. Clicking a card raises eChangCardForTowerSkill with the zero-based slot,
 * which OnChangCardForTowerSkill stores in index before configuring RoleListFrame callbacks.
 * OnSelectItem then leads to OnSelectFinish, which unhooks those callbacks, goes back and calls
 * TowerHandler.SetTowerForm with the chosen card id and that stored index.
 */
using System;
using Welvavex.Base.UI;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;
using D = Welvavex.Base.UI.GUIEventMgr;
namespace Welvavex.Logic.UI.Frame
{
    public class RingSkillFrame : GUIFrameDefaultImpl, TabContentFrameBase
    {

        /// <summary>
        /// Red marker objects, one per slot; OnActive switches on each slot's marker while that
        /// slot's EHomeFeature.eHaloPos feature is still reported as a first click.
        /// </summary>
        private const string CARD_REMIND1 = "Grid/Grid1/Remind"; //关键字_pos1的红色提示号
        private const string CARD_REMIND2 = "Grid/Grid2/Remind"; //关键字_pos2的红色提示号
        private const string CARD_REMIND3 = "Grid/Grid3/Remind";    //关键字_pos3的红色提示号
        private const string CARD_REMIND4 = "Grid/Grid4/Remind"; //关键字_pos4的红色提示号
        private const string CARD_REMIND5 = "Grid/Grid5/Remind"; //关键字_pos5的红色提示号

        /// <summary>
        /// Containers that receive the card model for each slot; ShowCard builds the same paths
        /// from the slot number 1 to 5 with String.Format, so the two must stay in step.
        /// </summary>
        private const string CARD_POS1 = "Grid/Grid1/CardBack/background/cardPos";
        private const string CARD_POS2 = "Grid/Grid2/CardBack/background/cardPos";
        private const string CARD_POS3 = "Grid/Grid3/CardBack/background/cardPos";
        private const string CARD_POS4 = "Grid/Grid4/CardBack/background/cardPos";
        private const string CARD_POS5 = "Grid/Grid5/CardBack/background/cardPos";

        /// <summary>
        /// Labels for the overall totals, which Show fills with a leading "+".
        /// </summary>
        private const string PHY_ATTACK = "Skill_Explain/skill_result1";
        private const string PHY_DEF = "Skill_Explain/skill_result2";
        private const string MAGIC_ATTACK = "Skill_Explain/skill_result3";
        private const string MAGIC_DEF = "Skill_Explain/skill_result4";
        private const string HP_ENHANCE = "Skill_Explain/skill_result5";

        /// <summary>
        /// Labels filled from towerform.suitBuffer, shown without a plus sign.
        /// </summary>
        private const string CARD_PHY_ATTACK = "Skill_Explain/Label_explain_1";
        private const string CARD_PHY_DEF = "Skill_Explain/Label_explain_2";
        private const string CARD_MAGIC_ATTACK = "Skill_Explain/Label_explain_3";
        private const string CARD_MAGIC_DEF = "Skill_Explain/Label_explain_4";
        private const string CARD_HP_ENHANCE = "Skill_Explain/Label_explain_5";

        /// <summary>
        /// Per-slot labels filled from towerform.forceBuffer, shown without a plus sign.
        /// </summary>
        private const string FORCE_PHY_ATTACK = "Grid/Grid1/num";
        private const string FORCE_PHY_DEF = "Grid/Grid2/num";
        private const string FORCE_MAGIC_ATTACK = "Grid/Grid3/num";
        private const string FORCE_MAGIC_DEF = "Grid/Grid4/num";
        private const string FORCE_HP_ENHANCE = "Grid/Grid5/num";

        /// <summary>
        /// Label that shows the localized name of the current pattern (towerform.formula).
        /// </summary>
        private const string CARD_FORM = "Skill_Explain/patterns";


        /// <summary>
        /// Widget references cached by InitGo; they are only valid once the root from
        /// OnLoadFinished exists.
        /// </summary>
        UnityEngine.GameObject go_card_pos1;
        UnityEngine.GameObject go_card_pos2;
        UnityEngine.GameObject go_card_pos3;
        UnityEngine.GameObject go_card_pos4;
        UnityEngine.GameObject go_card_pos5;

        UILabel label_phy_attack;
        UILabel label_phy_def;
        UILabel label_magic_attack;
        UILabel label_magic_def;
        UILabel label_hp_enhance;

        UILabel label_card_phy_attack;
        UILabel label_card_phy_def;
        UILabel label_card_magic_attack;
        UILabel label_card_magic_def;
        UILabel label_card_hp_enhance;

        UILabel label_force_phy_attack;
        UILabel label_force_phy_def;
        UILabel label_force_magic_attack;
        UILabel label_force_magic_def;
        UILabel label_force_hp_enhance;

        UILabel label_patterns;

        //当前点击上一位置
        int index;

        /// <summary>
        /// Keeps RegisterEvent from running more than once across repeated activations; the handler
        /// stays registered after deactivation, so towerFormFrameActive decides whether it redraws.
        /// </summary>
        bool towerFormEventRegistered;
        bool towerFormFrameActive;

        /// <summary>
        /// Passes the frame id straight to the base class; all real setup happens in OnLoadAsset
        /// and OnActive.
        /// </summary>
        public RingSkillFrame(int id)
            : base(id)
        {

        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        /// <summary>
        /// Order matters here: InitGo needs the root set in OnLoadFinished, and DisableUILabel runs
        /// before Show so labels stay blank when towerform is null and Show writes nothing.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            // Each += here has a matching -= in OnDeactive. Without that pairing, every activation
            // would add another delegate, and one click would run the handler several times.
            D.funcs[(int)GUIFrameEventID.eBack] += OnBack;
            D.funcs[(int)GUIFrameEventID.eClose] += OnClose;
            D.funcs[(int)GUIFrameEventID.eChangCardForTowerSkill] += OnChangCardForTowerSkill;
            D.funcs[(int)GUIFrameEventID.eClickTowerSkillHelp] += ClickTowerSkillHelp;

            // The form-update event is registered once only, and it redraws only while this frame
            // is active.
            if (!towerFormEventRegistered)
            {
                Welvavex.Base.Event.IEventFactory.GetInstance().RegisterEvent(Welvavex.Base.Event.EventType.ET_UpdateTowerForm_Notice, OnUpdateTowerFormNotice);
                towerFormEventRegistered = true;
            }
            towerFormFrameActive = true;
            InitGo();
            DisableUILabel();
            Show();
            // The first slot's first-click case also opens the assistant with the feature's unlock
            // tutorial message, besides showing its marker.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos1))
            {
                int secondaryTitleId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHaloPos1);
                UICommonUtil.ShowAssistant(secondaryTitleId, true);

                GetRoot().transform.FindChild(CARD_REMIND1).gameObject.SetActive(true);

            }
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos2))
            {
                GetRoot().transform.FindChild(CARD_REMIND2).gameObject.SetActive(true);
            }
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos3))
            {
                GetRoot().transform.FindChild(CARD_REMIND3).gameObject.SetActive(true);
            }
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos4))
            {
                GetRoot().transform.FindChild(CARD_REMIND4).gameObject.SetActive(true);
            }
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos5))
            {
                GetRoot().transform.FindChild(CARD_REMIND5).gameObject.SetActive(true);
            }

        }

        //显示标签页的按钮
        public void SetWidget(TabWidgets widget)
        {

        }

        /// <summary>
        /// Redraws from current user data without re-caching widgets, so it needs OnActive to have
        /// run first.
        /// </summary>
        public void ReFresh()
        {
            Show();
        }

        //赋值标签页的父级面板
        public void SetTabBaseFrame(GUIFrame baseFrame)
        {

        }

        /// <summary>
        /// Reacts to ET_UpdateTowerForm_Notice; the check skips Show while the frame is
        /// deactivated, because the subscription is never removed.
        /// </summary>
        private void OnUpdateTowerFormNotice(Welvavex.Base.Event.EventDataBase data)
        {
            if (towerFormFrameActive)
                Show();
        }

        /// <summary>
        /// Removes the four handlers added in OnActive and clears the active flag before letting
        /// the base class deactivate.
        /// </summary>
        public override void OnDeactive()
        {
            D.funcs[(int)GUIFrameEventID.eBack] -= OnBack;
            D.funcs[(int)GUIFrameEventID.eClose] -= OnClose;
            D.funcs[(int)GUIFrameEventID.eChangCardForTowerSkill] -= OnChangCardForTowerSkill;
            D.funcs[(int)GUIFrameEventID.eClickTowerSkillHelp] -= ClickTowerSkillHelp;
            towerFormFrameActive = false;
            base.OnDeactive();
        }
        /// <summary>
        /// The completion callback is passed by its name as a string, so renaming OnLoadFinished
        /// means changing this literal too.
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/RingFrame.prefab",
                    this,
                    "OnLoadFinished",
                    true);
        }
        /// <summary>
        /// Registers the asset with the frame's cacher and adds a reference after instantiating,
        /// then makes the new object the frame root used by every FindChild call.
        /// </summary>
        private void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef asset)
        {
            this.assetCacher.Register(name, asset);

            UnityEngine.GameObject goRoot = this.InstantiateFrame(asset.Asset);
            asset.AddRef();

            this.SetRoot(goRoot);
        }

        /// <summary>
        /// Unity's FindChild returns null for a missing path, so any prefab path change makes the
        /// .gameObject access here throw a NullReferenceException.
        /// </summary>
        private void InitGo()
        {
            go_card_pos1 = GetRoot().transform.FindChild(CARD_POS1).gameObject;
            go_card_pos2 = GetRoot().transform.FindChild(CARD_POS2).gameObject;
            go_card_pos3 = GetRoot().transform.FindChild(CARD_POS3).gameObject;
            go_card_pos4 = GetRoot().transform.FindChild(CARD_POS4).gameObject;
            go_card_pos5 = GetRoot().transform.FindChild(CARD_POS5).gameObject;

            label_phy_attack = GetRoot().transform.FindChild(PHY_ATTACK).gameObject.GetComponent<UILabel>();
            label_phy_def = GetRoot().transform.FindChild(PHY_DEF).gameObject.GetComponent<UILabel>();
            label_magic_attack = GetRoot().transform.FindChild(MAGIC_ATTACK).gameObject.GetComponent<UILabel>();
            label_magic_def = GetRoot().transform.FindChild(MAGIC_DEF).gameObject.GetComponent<UILabel>();
            label_hp_enhance = GetRoot().transform.FindChild(HP_ENHANCE).gameObject.GetComponent<UILabel>();

            label_card_phy_attack = GetRoot().transform.FindChild(CARD_PHY_ATTACK).gameObject.GetComponent<UILabel>();
            label_card_phy_def = GetRoot().transform.FindChild(CARD_PHY_DEF).gameObject.GetComponent<UILabel>();
            label_card_magic_attack = GetRoot().transform.FindChild(CARD_MAGIC_ATTACK).gameObject.GetComponent<UILabel>();
            label_card_magic_def = GetRoot().transform.FindChild(CARD_MAGIC_DEF).gameObject.GetComponent<UILabel>();
            label_card_hp_enhance = GetRoot().transform.FindChild(CARD_HP_ENHANCE).gameObject.GetComponent<UILabel>();

            label_force_phy_attack = GetRoot().transform.FindChild(FORCE_PHY_ATTACK).gameObject.GetComponent<UILabel>();
            label_force_phy_def = GetRoot().transform.FindChild(FORCE_PHY_DEF).gameObject.GetComponent<UILabel>();
            label_force_magic_attack = GetRoot().transform.FindChild(FORCE_MAGIC_ATTACK).gameObject.GetComponent<UILabel>();
            label_force_magic_def = GetRoot().transform.FindChild(FORCE_MAGIC_DEF).gameObject.GetComponent<UILabel>();
            label_force_hp_enhance = GetRoot().transform.FindChild(FORCE_HP_ENHANCE).gameObject.GetComponent<UILabel>();

            label_patterns = GetRoot().transform.FindChild(CARD_FORM).gameObject.GetComponent<UILabel>();
        }
        /// <summary>
        /// Blanks all sixteen labels so values from an earlier activation are not shown if
        /// towerform has no data yet.
        /// </summary>
        private void DisableUILabel()
        {
            label_phy_attack.text = string.Empty;
            label_phy_def.text = string.Empty;
            label_magic_attack.text = string.Empty;
            label_magic_def.text = string.Empty;
            label_hp_enhance.text = string.Empty;

            label_card_phy_attack.text = string.Empty;
            label_card_phy_def.text = string.Empty;
            label_card_magic_attack.text = string.Empty;
            label_card_magic_def.text = string.Empty;
            label_card_hp_enhance.text = string.Empty;

            label_force_phy_attack.text = string.Empty;
            label_force_phy_def.text = string.Empty;
            label_force_magic_attack.text = string.Empty;
            label_force_magic_def.text = string.Empty;
            label_force_hp_enhance.text = string.Empty;

            label_patterns.text = string.Empty;
        }

        /// <summary>
        /// 九宫格说明
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void ClickTowerSkillHelp(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // The help frame is a generic CommonFrame; prefabPath must be set before ForwardFrame
            // so that it loads this prefab.
            CommonFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ERingSkillHelp) as CommonFrame;
            frame.prefabPath = "UI/Prefab/Layer_Background/RingHelpFrame.prefab";
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)FrameID.ERingSkillHelp, false);
        }



        //主技展示模块拼title
        public string AssemblyTitle(string str, bool isbai = true)
        {
            // Builds a percentage text: AssemblyTitle("12") gives "+12%", and AssemblyTitle("12",
            // false) gives "12%".
            string head = string.Empty;
            if (isbai)
            {
                head = "+";
            }
            return head + str + "%";
        }

        private void Show()
        {
            // With no towerform, nothing is drawn and the existing card models and label text stay
            // as they are.
            if (LocalUserData.GetInstance().towerForm.towerform != null)
            {
                // Cards are rebuilt first; ShowCard dereferences towerform.cards, which is why it
                // sits inside this null check.
                ShowCard();

                label_force_phy_attack.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.forceBuffer.ph_atk_enhance.ToString(), false);
                label_force_phy_def.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.forceBuffer.ph_def_enhance.ToString(), false);
                label_force_magic_attack.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.forceBuffer.mg_atk_enhance.ToString(), false);
                label_force_magic_def.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.forceBuffer.mg_def_enhance.ToString(), false);
                label_force_hp_enhance.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.forceBuffer.hp_enhance.ToString(), false);

                label_card_phy_attack.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.suitBuffer.ph_atk_enhance.ToString(), false);
                label_card_phy_def.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.suitBuffer.ph_def_enhance.ToString(), false);
                label_card_magic_attack.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.suitBuffer.mg_atk_enhance.ToString(), false);
                label_card_magic_def.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.suitBuffer.mg_def_enhance.ToString(), false);
                label_card_hp_enhance.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.towerform.suitBuffer.hp_enhance.ToString(), false);

                // The stored formula value is cast to EShowHand, mapped by
                // Formula.CalculateShowHand to a message id, and that id is looked up in MLangMgr
                // for the localized pattern name.
                EShowHand shape = (EShowHand)LocalUserData.GetInstance().towerForm.towerform.formula;
                int iPatternsMsgId = Formula.CalculateShowHand(shape);
                string patterns = MLangMgr.Inst().GetText(iPatternsMsgId);
                label_patterns.text = patterns;



                // The totals are read from towerForm itself rather than from towerform, and are
                // the only values shown with a "+".
                label_phy_attack.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.ph_atk_All.ToString(), true);
                label_phy_def.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.ph_def_All.ToString(), true);
                label_magic_attack.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.mg_atk_All.ToString(), true);
                label_magic_def.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.mg_def_All.ToString(), true);
                label_hp_enhance.text = AssemblyTitle(LocalUserData.GetInstance().towerForm.hp_All.ToString(), true);


            }


        }

        /// <summary>
        /// Destroys only the first child, which is enough as long as each slot holds at most one
        /// card model. DestroyImmediate takes it out of the hierarchy at once, so a card made in
        /// the same frame is the only child left.
        /// </summary>
        protected virtual void ClearChild(UnityEngine.GameObject rootGo)
        {
            int childCount = rootGo.transform.childCount;
            if (0 < childCount)
            {
                UnityEngine.GameObject childGo = rootGo.transform.GetChild(0).gameObject;
                if (null != childGo)
                {
                    UnityEngine.GameObject.DestroyImmediate(childGo);
                }
            }
        }

        //显示卡牌
        private void ShowCard()
        {
            // Every slot is emptied first so a slot whose card was removed does not keep its old
            // model.
            if (null != GetRoot())
            {
                for (int i = 0; i < 5; i++)
                {
                    UnityEngine.GameObject leGoPos = GetRoot().transform.FindChild(String.Format("Grid/Grid{0}/CardBack/background/cardPos", i + 1)).gameObject;
                    ClearChild(leGoPos);
                }
            }



            // iIndex is incremented before any skip so it always matches the slot position. For
            // cards {0, 17, …}, the 0 is skipped as an empty slot and card 17 goes to Grid2 with
            // page 1.
            int iIndex = 0;
            foreach (int iItem in LocalUserData.GetInstance().towerForm.towerform.cards)
            {
                iIndex++;
                if (iItem == 0)
                {
                    continue;
                }
                string strName = String.Format("Grid/Grid{0}/CardBack/background/cardPos", iIndex);
                if (null == GetRoot())
                {
                    continue;
                }
                // Card ids with no entry in roleDatasDic are skipped and leave the already-cleared
                // slot empty.
                if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(iItem))
                {
                    continue;
                }

                UnityEngine.GameObject leGoPos = GetRoot().transform.FindChild(strName).gameObject;
                ReFreshCard(leGoPos, LocalUserData.GetInstance().roleDatasDic[iItem], iIndex - 1);
            }

        }



        //卡牌的展示
        private void ReFreshCard(UnityEngine.GameObject leGoRoot, RoleData rd, int iPage)
        {
            // Returns quietly when the role or its card data is missing, leaving the slot empty.
            if (rd == null)
                return;
            if (rd.cardListData == null)
                return;

            // The click handler on the new card carries the zero-based slot as EventMsg and
            // eChangCardForTowerSkill as its event, which routes the click to
            // OnChangCardForTowerSkill through GUIEventMgr.
            UnityEngine.GameObject leGoCard = UICommonUtil.MakeCard(rd, leGoRoot, true);
            BtnMonoHandler click_handler = leGoCard.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            click_handler.EventMsg = iPage.ToString();
            click_handler.eventID = GUIFrameEventID.eChangCardForTowerSkill;
        }


        /// <summary>
        /// 装备技能卡
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnChangCardForTowerSkill(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // The slot parsed from the card's EventMsg is kept in index for OnSelectFinish. The
            // feature checked is the slot plus 41, so slot 0 checks feature 41, and a locked
            // feature ends the click here.
            index = Convert.ToInt32(command);
            if (!UICommonUtil.UnlockNewFeature((EHomeFeature)index + 41, true))
            {
                return;
            }
            // Callbacks are added on every click and removed only in OnSelectFinish or
            // OnListFrameBack. Any other way out of the list frame would leave them attached, so
            // the next click would add a second set.
            RoleListFrame roleListFrame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ENormalCardList);
            roleListFrame.ClearSelected();         //清空当前的选择项
            roleListFrame.curTab = 1;
            roleListFrame.cur_tab = 1;

            roleListFrame.EnableShowAlone(1);
            roleListFrame.GetID = RoleListFrame.EFrameState.ERing;
            roleListFrame.maxNumOfSelected = 2;
            roleListFrame.onSelectItemCheckCB += OnSelectItem;
            roleListFrame.onOverMaxNumSelectedCB += OnOverMaxNumSelected;
            roleListFrame.onCloseCB += OnListFrameBack;
            roleListFrame.onBackCB += OnListFrameBack;

            //当前选择卡编号为0，则此时只显示为战过的卡牌，若当前编号不为0，则显示的是当前卡牌以及未展出的卡牌
            if (LocalUserData.GetInstance().towerForm.towerform.cards[index] == 0)
            {
                // An empty slot (card id 0) opens the list with isDown false; a filled slot sets
                // it true.
                roleListFrame.isDown = false;
            }
            else
            {
                roleListFrame.isDown = true;
            }
            // Opens the card list on top of this frame; control comes back through the callbacks
            // hooked above.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)FrameID.ENormalCardList,true);
        }


        /// <summary>
        /// 选择结束，装备试炼卡牌
        /// </summary>
        /// <param name="selected"></param>
        private void OnSelectFinish(GridContentUserData selected)
        {
            // Unhooks the same four callbacks as OnListFrameBack and also resets isDown, then
            // leaves the list frame before sending the change.
            RoleListFrame roleList = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ENormalCardList);
            roleList.onOverMaxNumSelectedCB -= OnOverMaxNumSelected;
            roleList.onSelectItemCheckCB -= OnSelectItem;
            roleList.onBackCB -= OnListFrameBack;
            roleList.onCloseCB -= OnListFrameBack;
            roleList.maxNumOfSelected = 0;
            roleList.ResetNumSelected(0);
            roleList.DisenableShowAlone();
            roleList.isDown = false;
            GUIFrameMgrFactory.GetInstance().BackFrame();

            int CardId = 0;
            // A selection with no roleData is sent as card id -1 for the stored slot. The cast
            // throws if the selection is not a UserDataForCardList.
            if (((Welvavex.Logic.UI.Frame.UserDataForCardList)(selected)).roleData == null)
            {
                CardId = -1;
            }
            else
            {

                CardId = ((Welvavex.Logic.UI.Frame.UserDataForCardList)(selected)).roleData.cardListData.id;


                // The first-click notice goes out only when a real card is placed, and only for
                // the slot stored in index.
                if (index == 0 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos1))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHaloPos1);
                }
                if (index == 1 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos2))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHaloPos2);
                }
                if (index == 2 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos3))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHaloPos3);
                }
                if (index == 3 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos4))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHaloPos4);
                }
                if (index == 4 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHaloPos5))
                {
                    UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHaloPos5);
                }
            }

            // Sends the chosen card id, or -1, together with the slot index stored by
            // OnChangCardForTowerSkill.
            TowerHandler.SetTowerForm(CardId, index);

        }
        /// <summary>
        /// 选中卡牌
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        public RoleListFrame.ESelectState OnSelectItem(GridContentUserData selectedItem)
        {
            // Rejects a card with page 0 or more that is already used by EUW_Ring: it shows a tip
            // and returns eUnCertain without finishing. Any other card completes the selection and
            // returns eTrue. When page is below zero the check short-circuits and roleData is not
            // read.
            UserDataForCardList item = (UserDataForCardList)selectedItem;
            if (0 <= item.page && item.roleData.cardListData.used_by == (int)EUsedWhichSys.EUW_Ring)  //已被圣魂使用
            {
                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuildSkillCardUsedByOtherSys), EMsgBoxType.eTips);
                return RoleListFrame.ESelectState.eUnCertain;
            }
            OnSelectFinish(selectedItem);
            return RoleListFrame.ESelectState.eTrue;
        }
        public bool OnDetermineFrameYes()
        {
            // Resets the pending item's used_by to EUW_None and then confirms it to the list
            // frame.
            RoleListFrame roleListFrame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ENormalCardList);
            roleListFrame.ChangeUncertainItemUsedBy((int)EUsedWhichSys.EUW_None);
            roleListFrame.NotifyUncertainItem(true);


            return true;

        }
        public bool OnDetermineFrameNo()
        {
            // Tells the list frame the pending item was declined, without changing its used_by.
            RoleListFrame roleListFrame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ENormalCardList);
            roleListFrame.NotifyUncertainItem(false);
            return true;
        }
        public bool OnOverMaxNumSelected(int max)
        {
            // Shows the same tip whatever max is, and returns true.
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuildSkillNeedFiveCards), EMsgBoxType.eTips);
            return true;

        }
        public void OnListFrameBack()
        {
            // Undoes the setup done in OnChangCardForTowerSkill for the back and close paths;
            // unlike OnSelectFinish it neither resets isDown nor calls BackFrame.
            RoleListFrame roleList = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameID.ENormalCardList);
            roleList.onOverMaxNumSelectedCB -= OnOverMaxNumSelected;
            roleList.onSelectItemCheckCB -= OnSelectItem;
            roleList.onBackCB -= OnListFrameBack;
            roleList.onCloseCB -= OnListFrameBack;
            roleList.maxNumOfSelected = 0;
            roleList.ResetNumSelected(0);
            roleList.DisenableShowAlone();
        }

        void OnBack(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Back and close both reset the frame stack with Bottom4FrameStack(false).
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        void OnClose(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

    } //end class
} //end namespace
