/*
 * Shows and raises the soldier count of the role stored under key page in
 * LocalUserData.roleDatasDic. The frame loads its prefab asynchronously. While active, it listens
 * for the add-soldier and drop-info GUI events and for the "updataUI" event. Pressing the add
 * button runs local card, count and gold checks, then sends a raise request keyed by page, and the
 * server reply only produces error boxes. The display is redrawn on a separate path:
 * OnEventRefreshUICB dispatches "updataUI", and its handler updataUIbySucceed redraws this frame,
 * the role tab and the tab widgets.
 */
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    public class AddSoldierFrame : Welvavex.Base.UI.GUIFrameDefaultImpl
    {
        /// <summary>
        /// Upper bound on member_num. Refresh and OnAddSoldier each overwrite it with their own
        /// formula before reading it, so no value carries over between calls.
        /// </summary>
        private int SOLDIER_MAX = 0;
        /// <summary>
        /// Key into roleDatasDic for the shown role. It must be present, or the dictionary indexer
        /// throws. OnAddSoldier also sends it as the request Id.
        /// </summary>
        public int page = 0;
        public AddSoldierFrame(int id)
            : base(id)
        {

        }

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // Every += here has a matching -= in OnDeactive. Without that, each activation would
            // add the same handler again, and one event would run it several times.
            GUIEventMgr.funcs[GUIFrameEventID.eAddSoldier] += OnAddSoldier;
            GUIEventMgr.funcs[GUIFrameEventID.eShowSoldierCardDropInfo] += ShowSoldierDropInfo;
            EventSystem.Instance().RegistEventListener("updataUI", updataUIbySucceed);

            GUIEventMgr.EventRefreshUICB += OnEventRefreshUICB;
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eAddSoldier] -= OnAddSoldier;
            GUIEventMgr.funcs[GUIFrameEventID.eShowSoldierCardDropInfo] -= ShowSoldierDropInfo;
            EventSystem.Instance().UnregistEventListener("updataUI", updataUIbySucceed);
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshUICB;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The completion callback is named by the string "OnLoadFinished", so the method name
            // and this string must stay in step.
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/AddSoldier.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            // The instantiated prefab, placed at the origin, becomes the frame root. Refresh looks
            // up all its labels and the slider under root, so this load must have finished before
            // Refresh runs.
            UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            this.SetRoot(obj);
        }

        public void Refresh()
        {
            RoleData roleData = LocalUserData.GetInstance().roleDatasDic[page];

            SOLDIER_MAX = Formula_cs.GetArmyCount();

            int army_id = roleData.cardListData.army_id;
            SoldierCardData soldier = null;
            int now_num = roleData.cardListData.member_num;
            int soldier_card_num = Formula_cs.GetSoldierCardNum(army_id, out soldier);
            int need_num = Formula_cs.GetNeedArmyCardNum(now_num + 1);

            root.transform.Find("soldier_num_now").gameObject.GetComponent<UILabel>().text = now_num.ToString();

            // Below the limit, the next count, the gold cost and the card counts for the next
            // member are shown. At or above the limit, these four labels are blanked and only the
            // current count stays visible.
            if (now_num < SOLDIER_MAX)
            {
                root.transform.Find("soldier_num_next").gameObject.GetComponent<UILabel>().text = (now_num + 1).ToString();
                root.transform.Find("UpdateExpend/gold_num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetNeedArmyCardMoney(now_num + 1).ToString();
                root.transform.Find("ProgressBar/text1").gameObject.GetComponent<UILabel>().text = soldier_card_num.ToString();
                root.transform.Find("ProgressBar/text3").gameObject.GetComponent<UILabel>().text = need_num.ToString();
            }
            else
            {
                root.transform.Find("soldier_num_next").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("UpdateExpend/gold_num").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("ProgressBar/text1").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("ProgressBar/text3").gameObject.GetComponent<UILabel>().text = string.Empty;
            }

            // Fill of the card bar: owned cards divided by the cards needed for the next member,
            // capped at 1. For example, 3 of 5 gives 0.6 and 7 of 5 gives 1.0. The bar is set even
            // when the labels above were blanked.
            float rate = (float)soldier_card_num / (float)need_num;
            if (rate > 1.0f)
                rate = 1.0f;
            root.transform.FindChild("ProgressBar").gameObject.GetComponent<UISlider>().sliderValue = rate;
        }

        private void OnAddSoldier(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            RoleData roleData = LocalUserData.GetInstance().roleDatasDic[page];

            SOLDIER_MAX = Formula_cs.GetMaxSoldierCountByArmyLimit(roleData.roleHeroInfo, roleData.cardListData.star);

            int army_id = roleData.cardListData.army_id;
            int now_num = roleData.cardListData.member_num;
            SoldierCardData soldier = null;
            int soldier_card_num = Formula_cs.GetSoldierCardNum(army_id, out soldier);
            // A missing card record is reported with the same card-shortage message as a card
            // count that falls below the need further down.
            if (soldier == null)
            {
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier);
                return;
            }

            if (now_num >= SOLDIER_MAX)
            {
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eSoldierCountMaxThisQuality);
                return;
            }
            // need_card_num and need_gold are shortfalls (cost minus what is owned), so any value
            // above zero means not enough. For example, 10 cards needed with 7 owned gives 3 and
            // stops here. Cards are checked before gold, so when both fall short only the card
            // message appears.
            int need_card_num = Formula_cs.GetNeedArmyCardNum(now_num + 1) - soldier_card_num;
            int this_hero_gold = LocalUserData.GetInstance().userListData.gold;
            int need_gold = Formula_cs.GetNeedArmyCardMoney(now_num + 1) - this_hero_gold;
            if (need_card_num > 0)
            {
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier);
                return;
            }
            if (need_gold > 0)
            {
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughMoneyForAddSouldier);
                return;
            }

            CTSraiseArmy ctsObj = new CTSraiseArmy();
            ctsObj.Id = page;
            SocketClient.ShareInstance().SendMsg(ctsObj,
            (JsonObject jd) =>
            {
                STCraiseArmy obj = new STCraiseArmy();
                obj.Parse(jd);
                if (obj.code == ErrorCode.OK)
                {
                    
                }
                else if (obj.code == ErrorCode.CARD_RAISE_ARMY_NOT_ENOUGH_ARMY)
                {
                    //兵卡数量不足
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier);
                }
                else if (obj.code == ErrorCode.MAP_PVP_REFRESH_NOT_ENOUGH_GOLD)
                {
                    //金币数量不足
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughMoneyForAddSouldier);
                }
                else if (obj.code == ErrorCode.CARD_RAISE_ARMY_QUALITY_LIMIT_OVER)
                {
                    //人数超出品质上限
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eSoldierCountMaxThisQuality);
                }
            });
        }

        public void updataUIbySucceed(Welvavex.Base.Event.EventBase eb)
        {
            TabFrameBaseImpl tabFrame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(Welvavex.Logic.UI.EUIID.eRole) as TabFrameBaseImpl;
            // This frame redraws first, then the role tab frame fetched above, then the tab
            // widgets.
            Refresh();
            tabFrame.RefreshSoldierInfo();
            TabWidgetFact.GetInstance().Widgets.ReFreshSomething();
        }

        private void ShowSoldierDropInfo(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            int army_id = LocalUserData.GetInstance().roleDatasDic[page].roleArmyInfo.id;
            CardDropInfoFrame info = (CardDropInfoFrame)Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(EUIID.eCardDropInfo);
            // The army id is set on the drop-info frame before that frame is shown as a modal, so
            // it opens with this role's data.
            info.SetDropInfo(army_id);
            Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ShowModal(EUIID.eCardDropInfo, true);
        }

        public override void OnEventRefreshUICB()
        {
            // Sends "updataUI" instead of refreshing directly, so the redraw happens in
            // updataUIbySucceed.
            Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("updataUI", null);
        }
    }
}
