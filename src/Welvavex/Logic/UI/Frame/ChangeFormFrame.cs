/*
 * A formation-editing screen built on CommonChangeRoleFrame. OnLoadAsset loads the frame prefab
 * asynchronously, and OnLoadFinished instantiates it and sets it as root. OnActive then subscribes
 * the button handlers and calls LoadFormCard, which rebuilds the team, the cards and the five slot
 * reminders; every method that reads root needs that load to have finished first. ReFreshCard
 * instantiates one card per role from a quality-specific prefab and caches each prefab's AssetRef
 * by path. OnRelease frees those cached refs and the frame asset. The one-key change sends a
 * request to the server, stores the returned form and redraws the cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.MLan;
using Welvavex.Base.Event;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    public class ChangeFormFrame : CommonChangeRoleFrame
    {
        /// <summary>
        /// Path of the change button in each slot; the {0} placeholder takes a slot number, and the
        /// slot grids are named Grid1 to Grid5 as in InitRemind.
        /// </summary>
        private static string goPath_ChangeBtn = "Grid/Grid{0}/CardBack/background/cardPos";
        public const string forceGoPath = "fighting_capacity/num";
        public const string poketTextGoPath = "patterns";
        /// <summary>
        /// Set in OnLoadFinished with an added reference, and released and nulled in OnRelease.
        /// </summary>
        private AssetRef frameAsset = null;

        private string prefabPath = "UI/Prefab/Layer_Background/EditBattleForm.prefab";
        /// <summary>
        /// Card prefab refs keyed by prefab path, so each quality prefab is loaded once however
        /// many cards use it; emptied in OnRelease.
        /// </summary>
        private Dictionary<string, AssetRef> cardAssetRef = new Dictionary<string, AssetRef>();

        public ChangeFormFrame(int id)
            : base(id)
        {
        }

        protected override string mGoPath_ChangeBtn
        {
            get
            {
                return goPath_ChangeBtn;
            }
        }

        #region GUIFrame接口

        /// <summary>
        /// 开始显示
        /// </summary>
        public override void OnActive()
        {
            // Every handler added here is removed in OnDeactive; without that pairing, each later
            // activation would add one more copy and a click would run the handler several times.
            base.OnActive();
            //按钮事件处理
            GUIEventMgr.funcs[(int)EventType.form_back] += FormBack;
            GUIEventMgr.funcs[(int)EventType.form_backbottom] += BackBottom;
            GUIEventMgr.funcs[(int)EventType.form_change_legion] += ChangeLegion;
            GUIEventMgr.funcs[(int)EventType.form_pat_describe] += ShowPokerDescribe;
            GUIEventMgr.funcs[(int)EventType.form_fast_change] += FastChangeLegion;
            GUIEventMgr.funcs[(int)EventType.form_ShowCardAttrWithEquip] += ShowCardAttrWithEquip;
            GUIEventMgr.funcs[(int)EventType.BaseFrame_ShowCostDiamond] += UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;

            // Runs last, after the handlers are attached, so the cards it builds can already raise
            // the events above.
            LoadFormCard();
        }

        /// <summary>
        /// 显示某张小卡牌的属性
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command">当前卡片页码</param>
        public void ShowCardAttrWithEquip(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                return;
            }
            int id = -1;
            // TryParse writes 0 into id when the text is not a number, so only the literal text
            // "-1" reaches the assert below.
            int.TryParse(command, out id);

            if (id == -1)
            {
                Welvavex.Base.Util.Logger.Assert(false, "ShowCardAttr with Equip command wrong : command == -1!!");
                return;
            }
            TabCardEquipAttr tcea = GUIFrameMgrFactory.GetInstance().GetFrame((int)FRAME_IDENTIFIER.TabCardEquipAttr) as TabCardEquipAttr;
            // The command holds a one-based page and the attribute frame takes a zero-based one:
            // command "3" gives Page 2.
            tcea.Page = id - 1;
            tcea.ContentType = 1;
            // Page and ContentType are set on the shared frame instance before it is forwarded, so
            // it opens on the chosen card.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)FRAME_IDENTIFIER.TabCardEquipAttr, true);
        }

        private void InitRemind()
        {
            // One reminder per slot; the number passed to HeroPosRemindParam matches the grid
            // index in the path (1 for Grid1 up to 5 for Grid5).
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(1), root.transform.FindChild("Grid/Grid1/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(2), root.transform.FindChild("Grid/Grid2/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(3), root.transform.FindChild("Grid/Grid3/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(4), root.transform.FindChild("Grid/Grid4/RemindRoot").gameObject);
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eForm, new HeroPosRemindParam(5), root.transform.FindChild("Grid/Grid5/RemindRoot").gameObject);
        }

        /// <summary>
        /// 退出展示
        /// </summary>
        public override void OnDeactive()
        {
            base.OnDeactive();
            // Mirrors the subscriptions in OnActive one for one, so an inactive frame gets no
            // button or purchase callbacks.
            GUIEventMgr.funcs[(int)EventType.form_back] -= FormBack;
            GUIEventMgr.funcs[(int)EventType.form_backbottom] -= BackBottom;
            GUIEventMgr.funcs[(int)EventType.form_change_legion] -= ChangeLegion;
            GUIEventMgr.funcs[(int)EventType.form_pat_describe] -= ShowPokerDescribe;
            GUIEventMgr.funcs[(int)EventType.form_fast_change] -= FastChangeLegion;
            GUIEventMgr.funcs[(int)EventType.form_ShowCardAttrWithEquip] -= ShowCardAttrWithEquip;
            GUIEventMgr.funcs[(int)EventType.BaseFrame_ShowCostDiamond] -= UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
        }

        /// <summary>
        /// Subscribed to the after-purchase callback; rewrites the gold and diamond labels from the
        /// local user data.
        /// </summary>
        public void RefreshRes()
        {
            UILabel goldLabel = root.transform.FindChild("TeamCommon/Title/Gold/num").gameObject.GetComponent<UILabel>();
            goldLabel.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel DiamondLabel = root.transform.FindChild("TeamCommon/Title/diamond/num").gameObject.GetComponent<UILabel>();
            DiamondLabel.text = LocalUserData.GetInstance().userListData.diamond.ToString();
        }
        /// <summary>
        /// 异步加载Asset
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is named by string, so renaming OnLoadFinished would stop it being
            // called.
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");
        }

        /// <summary>
        /// 加载资源成功的回调函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="asset"></param>
        protected void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            // Keeps the asset alive while the frame exists; the matching Release is in OnRelease.
            frameAsset.AddRef();
            UnityEngine.GameObject leGo = InstantiateFrame(asset.Asset);
            // From here on, root is this instance, and InitRemind, RefreshRes and the base card
            // code search it by path.
            SetRoot(leGo);
        }

        /// <summary>
        /// 释放界面资源
        /// </summary>
        public override void OnRelease()
        {
            base.OnRelease();

            if (null != frameAsset)
            {
                frameAsset.Release();
                frameAsset = null;
            }

            // Each cached path is released once, however many card objects were made from it; null
            // entries are skipped.
            if (null != cardAssetRef && 0 < cardAssetRef.Count)
            {
                Dictionary<string, AssetRef>.ValueCollection vc = cardAssetRef.Values;
                foreach (AssetRef refItem in vc)
                {
                    if (null == refItem) continue;
                    refItem.Release();
                }
                // Clearing lets the next ReFreshCard load the prefabs again instead of reusing
                // released refs.
                cardAssetRef.Clear();
            }
        }
        #endregion

        #region override接口

        public override void LoadFormCard()
        {
            // Team data first, then the cards built from it, then the slot reminders, which look
            // up children of the fresh grids.
            InitBattleTeam();
            ReFreshUIPoker();
            InitRemind();
        }

        protected override void ReFreshCard(UnityEngine.GameObject leGoRoot, RoleData rd)
        {
            if (null == rd || null == rd.cardListData)
            {
                // A role with no card data gets no card object in its slot.
                return;
            }
            string cardPrefabPath = string.Empty;
            // Each of the four qualities maps to its own card prefab.
            Int32 grade = rd.cardListData.quality;
            if (grade == (int)Role.CoDef.EQuality.eWhite)
            {
                cardPrefabPath = prefab_WhiteCardPath;
            }
            else if (grade == (int)Role.CoDef.EQuality.eGreen)
            {
                cardPrefabPath = prefab_GreenCardPath;
            }
            else if (grade == (int)Role.CoDef.EQuality.eBlue)
            {
                cardPrefabPath = prefab_BlueCardPath;
            }
            else if (grade == (int)Role.CoDef.EQuality.ePurple)
            {
                cardPrefabPath = prefab_PupleCardPath;
            }
            AssetRef asset = null;
            // The first card of a quality loads its prefab synchronously and stores the ref; later
            // cards of that quality reuse it.
            if (cardAssetRef.ContainsKey(cardPrefabPath))
            {
                asset = cardAssetRef[cardPrefabPath];
            }
            else
            {
                asset = IResFact.Inst().LoadAssetImmediately(cardPrefabPath, true);
                cardAssetRef.Add(cardPrefabPath, asset);
            }
            UnityEngine.GameObject cardGo = UnityEngine.Object.Instantiate(asset.Asset) as UnityEngine.GameObject;

            BtnMonoHandler handler = cardGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            // The card carries its page as the message and eFormFrameShowCardAttr as its event, so
            // a click reports which card was pressed.
            handler.EventMsg = rd.page.ToString();
            handler.eventID = Welvavex.Base.UI.GUIFrameEventID.eFormFrameShowCardAttr;
            UtilForFrame.AddParent(cardGo, leGoRoot.transform);

            // Fills the card's visuals from the role data and its page.
            UtilForFrame.MakeCard(rd, cardGo.transform, rd.page);

            // The status text is blanked on every card in this frame.
            cardGo.transform.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = string.Empty;
        }

        #endregion
        protected override string GetForceGoPath()
        {
            return forceGoPath;
        }
        protected override string GetPokerTextGoPath()
        {
            return poketTextGoPath;
        }
        #region "事件"
        /// <summary>
        /// 查看花色组合介绍
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void ShowPokerDescribe(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The battle frame is reused as a generic CommonFrame: its prefabPath is switched to
            // the suit-pattern help prefab before it is forwarded.
            CommonFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)FRAME_IDENTIFIER.BattleFrame) as CommonFrame;
            frame.prefabPath = "UI/Prefab/Layer_Background/SuitPatternsHelp.prefab";
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)FRAME_IDENTIFIER.BattleFrame, false);
        }

        /// <summary>
        /// 一键换阵
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void FastChangeLegion(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            //弹屏蔽层
            UIUtil.BlockScreenForWaiting(true);
            // The request has no fields; the server picks the formation and reports whether it
            // changed.
            CTSform1key req = new CTSform1key();

            // The waiting block set just above is lifted first thing in the reply callback,
            // whatever the result code.
            SocketClient.ShareInstance().SendMsg(req, (JsonObject jd) =>
            {
                //去掉屏蔽层
                UIUtil.BlockScreenForWaiting(false);
                STCform1key stc = new STCform1key();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    // A zero flag means the server kept the current formation, so only a message
                    // is shown and the cards are left as they are.
                    if (stc.IsFormChanged == 0)
                    {
                        MessageBox.Show(MLangMgr.Inst().GetTextByAlias("msg_legion_is_strongest"));
                    }
                    else
                    {
                        // The new form is stored locally first, because LoadFormCard rebuilds the
                        // team from that local data.
                        LocalUserData.GetInstance().NetUpdatePlayerForm(stc.Form);
                        LoadFormCard();
                    }
                }
                else
                {
                    // Any code other than OK goes to the shared "nethint" event with that code.
                    EventSystem.Instance().DispatchEvent("nethint", stc.code);
                }
            });
        }

        /// <summary>
        /// 返回事件
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void FormBack(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Returns to the previous frame on the frame stack.
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        /// <summary>
        /// 回到主页面事件
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void BackBottom(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Goes back to the bottom of the frame stack.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }
        #endregion

        protected override void InitArmyBtnUIGo(Dictionary<int, String> strList)
        {
            // Empties the list, so no army buttons are set up for this frame.
            strList.Clear();
        }

        public override void OnInitOnce()
        {
            // Paired with the unregister in OnDestroy, so the form remind check lives as long as
            // the frame.
            RemindJudge.GetInstance().RegisterRemindJudge_Form();
        }
        public override void OnDestroy()
        {
            RemindJudge.GetInstance().UnRegisterRemindJudge_Form();
            base.OnDestroy();
        }
    }
}
