/*
 * Drives a hero card's star-up screen. For the card on the current Page it shows the gold and soul
 * fragments the next star costs, a bar of fragments held against fragments needed, and a max-star
 * state at five stars. The grow-star handler checks Formula_cs.CanCardGrowStar, applies the star
 * locally with ProcessStar, then sends CTSgrowStar; the reply either refreshes this frame and the
 * hero tab or restores the card and gold. OnActive and ChangePage show or close the first-time
 * grow-star assistant depending on whether the current card can grow a star. Event handlers are
 * added in OnActive and removed in OnDeactive, so both must list the same delegates.
 */
using UnityEngine;
using System.Collections.Generic;

using Welvavex.Base.UI;
using Welvavex.Base.Db;
using Welvavex.Base.Res;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;
using static Welvavex.Base.Db.card_list;
using static Welvavex.Base.Db.role_info;
using static Welvavex.Base.Db.role_level_info;

namespace Welvavex.Logic.UI.Frame
{
    public class AddStarFrame : RoleAttribBaseFrame
    {
        /// <summary>
        /// Set to true each time OnClickOk_GrowStar starts a grow-star request.
        /// </summary>
        private bool growStar = false;

        private List<GridContentUserData> mSelectedItem = new List<GridContentUserData>();

        public AddStarFrame(int id)
            : base(id)
        {
            freshSoldierPlus = true;
        }

        public override void OnActive()
        {
            base.OnActive();

            // Handlers are added on every activation and OnDeactive removes the same three;
            // without that removal a second activation would run each handler twice.
            GUIEventMgr.funcs[(int)EventId.SHOW_DROP_INFO] += OnShowDropInfo;
            GUIEventMgr.funcs[(int)EventId.UPDATA_GROW_STAR_MESSAGE] += OnClickOk_GrowStar;
            GUIEventMgr.EventRefreshUICB += OnEventRefreshUICB;

            // The tutorial assistant is only managed while the grow-star feature has not yet been
            // clicked for the first time.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHeroGrowStar))
            {
                // When army_or_form is 2 and the first equipment slot feature is also still
                // unclicked, the assistant is left as it is.
                if (UICommonUtil.army_or_form == 2 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos1))
                {
                    return;
                }

                //只有达到条件的能显示，否则引导消失
                RoleData data = GetRoleListRoleData(Page);
                // A card that fails the grow-star check hides the assistant, so the guide only
                // points at a star-up that can pass that check.
                ELogicErrorCode errCode = Formula_cs.CanCardGrowStar(data);
                if (errCode != ELogicErrorCode.eOK)
                {
                    UICommonUtil.CloseAssistant();
                    return;
                }

                int tutorial = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHeroGrowStar);
                UICommonUtil.ShowAssistant(tutorial, false);
                
            }
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[(int)EventId.SHOW_DROP_INFO] -= OnShowDropInfo;
            GUIEventMgr.funcs[(int)EventId.UPDATA_GROW_STAR_MESSAGE] -= OnClickOk_GrowStar;
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshUICB;

            // Leaving the frame closes an assistant that OnActive may have opened.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHeroGrowStar))
            {
                UICommonUtil.CloseAssistant();
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The callback is named by string, so renaming OnLoadFinished would break the load
            // notification.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/AddStar.prefab", this, "OnLoadFinished");
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            base.OnLoadFinished(name, asset);
        }

        public void OnShowDropInfo(GameObject go, object obj, string command)
        {
            // Maps the current card's id to its soul id and hands that to the drop-info frame
            // before activating it, so that frame opens already filled.
            CardDropInfoFrame cardDropInfoFrame = (CardDropInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameDefine.CartDropInfoFrame);
            int iCardId = GetRoleListRoleData(Page).cardInfoData.id;
            Logger.LogError(" card_info_id:" + iCardId.ToString());
            int iSoulId = Formula_cs.GetCardSoulIdByCardId(iCardId);
            Logger.LogError(" cardSoulId:" + iSoulId.ToString());
            cardDropInfoFrame.SetDropInfo(iSoulId);
            GUIFrameMgrFactory.GetInstance().Active((int)FrameDefine.CartDropInfoFrame);
        }

        public override void ChangePage()
        {
            // Repeats the OnActive assistant check for the newly selected page, so the guide
            // follows whichever card is now shown.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHeroGrowStar))
            {
                if (UICommonUtil.army_or_form == 2 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos1))
                {
                    return;
                }

                //只有达到条件的能显示，否则引导消失
                RoleData data = GetRoleListRoleData(Page);
                ELogicErrorCode errCode = Formula_cs.CanCardGrowStar(data);
                if (errCode != ELogicErrorCode.eOK)
                {
                    UICommonUtil.CloseAssistant();
                    return;
                }

                int tutorial = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHeroGrowStar);
                UICommonUtil.ShowAssistant(tutorial, false);

            }
        }

        public override void updataUI_property()
        {
            base.updataUI_property();
            RoleData roleListRoleData = GetRoleListRoleData(Page);

            //升星
            GameObject oFragment = root.transform.FindChild("PromotionInfo/Material_Icon").gameObject;

            // Builds the fragment icon under Material_Icon from the first soul card entry for the
            // hero, showing the soul count the card holds.
            GameObject oSoulObjNeeded = UICommonUtil.MakeSoulCard(Formula_cs.GetCardSoul_AllCardInfoByHeroId(roleListRoleData.roleHeroInfo.id)[0]
                                                                   , roleListRoleData.cardListData.soul_num, oFragment, false);

            int star = roleListRoleData.cardListData.star;
            // Five stars is treated as the cap; at the cap there is no next-star cost, so the
            // labels are cleared instead.
            bool bMaxStar = star == 5;

            UILabel labelPropertyText = null;
            role_level_info_data roleLevelInfoData = Formula_cs.GetRoleLevelInfo(roleListRoleData.cardListData.level);
            role_info_data cardData = roleListRoleData.roleHeroInfo;
            // Max-star or missing-data branch: bonus and number labels are blanked, text2 gets a
            // localized string and the bar is shown full.
            if (null == roleListRoleData || null == cardData || bMaxStar)
            {
                SetLabelText("Property/HP/add", string.Empty);
                SetLabelText("Property/Atk/add", string.Empty);
                SetLabelText("Property/Def/add", string.Empty);

                SetLabelText("Property/HP/num", string.Empty);
                SetLabelText("Property/Atk/num", string.Empty);
                SetLabelText("Property/Def/num", string.Empty);

                SetLabelText("PromotionInfo/Exp/text1", string.Empty);
                SetLabelText("PromotionInfo/Exp/text2", MLangMgr.Inst().GetText(70111));
                SetLabelText("PromotionInfo/Exp/text3", string.Empty);
                SetLabelText("PromotionInfo/Exp/text3", string.Empty);
                UISlider uiProgress = root.transform.FindChild("PromotionInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>();
                uiProgress.sliderValue = 1.0f;

                SetLabelText("PromotionInfo/UpdateExpend/gold_num", string.Empty);
            }
            else
            {
                //Gold_Num
                int propGoldNumber = Formula_cs.GetGoldNeededForGrowStar(roleListRoleData, roleListRoleData.cardListData.star + 1);
                // Costs are looked up for star + 1, the next star; a negative gold value from the
                // formula is shown as 0.
                labelPropertyText = root.transform.Find("PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
                labelPropertyText.text = (0 > propGoldNumber ? 0 : propGoldNumber).ToString();

                //debris_num/max
                int propDebrisNumber = roleListRoleData.cardListData.soul_num;
                int propDebrisNumberMax = Formula_cs.GetSoulNeededForGrowStar(roleListRoleData, roleListRoleData.cardListData.star + 1);
                // Example: 30 fragments held with 50 needed gives 0.6; 80 held with 50 needed
                // gives 1.6, which is capped to 1.0 so the bar never overfills.
                float fPercent = (float)propDebrisNumber / (float)propDebrisNumberMax;
                if (fPercent > 1.0f)
                {
                    fPercent = 1.0f;
                }
                UISlider uiProgress = root.transform.FindChild("PromotionInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>();
                uiProgress.sliderValue = fPercent;

                labelPropertyText = root.transform.Find("PromotionInfo/Exp/text1").GetComponent("UILabel") as UILabel;
                // The three labels read as held / needed, for example 30 / 50.
                labelPropertyText.text = propDebrisNumber.ToString();

                labelPropertyText = root.transform.Find("PromotionInfo/Exp/text2").GetComponent("UILabel") as UILabel;
                labelPropertyText.text = "/";

                labelPropertyText = root.transform.Find("PromotionInfo/Exp/text3").GetComponent("UILabel") as UILabel;
                labelPropertyText.text = (0 > propDebrisNumberMax ? 0 : propDebrisNumberMax).ToString();
            }
            UpdateUI_Soldier();
            //添加红点提示
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleGrowStar, 
                new RoleRemindParam(roleListRoleData), root.transform.FindChild("PromotionInfo/UpdateBtn/RemindRoot").gameObject);
        }

        /// <summary>
        /// Sets a label's text by child path under root; an object at that path without a UILabel
        /// is left unchanged.
        /// </summary>
        public void SetLabelText(string rootPathStr, string valueText)
        {
            UILabel lableText = root.transform.Find(rootPathStr).GetComponent(typeof(UILabel)) as UILabel;
            if (null != lableText)
            {
                lableText.text = valueText;
            }
        }

        /// <summary>
        /// Grow-star button handler. The order matters: the first-click notice goes out, the card
        /// is checked, the star is applied locally and the pre-star data stored, and only then is
        /// the request sent, so the UI can show the new star at once and still roll back if the
        /// server refuses.
        /// </summary>
        void OnClickOk_GrowStar(GameObject go, object obj, string command)
        {
            // Any press while the feature is still first-click closes the assistant and tells the
            // server the feature was used, even if the star-up then fails its check.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHeroGrowStar))
            {
                UICommonUtil.CloseAssistant();
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHeroGrowStar);
            }

            growStar = true;
            RoleData currentRoleData = GetRoleListRoleData(Page);

            //1.qeury promote need.
            ELogicErrorCode errCode = Formula_cs.CanCardGrowStar(currentRoleData);
            if (errCode != ELogicErrorCode.eOK)
            {
                // Too little gold opens the buy-gold dialog; every other failure code goes to the
                // error message box. Either way nothing is changed locally or sent.
                if (errCode == ELogicErrorCode.eNotEnoughGold)
                {
                    UICommonUtil.OnBuyGold(null, null, string.Empty); //when gold not enough just open the buy gold dialog
                }
                else
                {
                    ErrorMessageBox.GetInstance().MsgBox(errCode);
                }
                return;
            }

            card_list_data preCardListData = null;
            // Gold is read before ProcessStar so the reply callback can put back the exact amount.
            int oldGold = LocalUserData.GetInstance().userListData.gold;
            // ProcessStar fills preCardListData with the card's state from before the star; the
            // same object is used by RestoreCardList if the server refuses.
            Formula_cs.ProcessStar(currentRoleData, ref preCardListData);
            SetDataSrc(preCardListData);//设置升星之前的数据

            //2.notice the server.
            CTSgrowStar notice = new CTSgrowStar();
            notice.Target_id = currentRoleData.cardListData.id;
            // The reply callback runs Response_growStar first, which refreshes the UI only on OK;
            // any other code then restores the card and gold and refreshes again.
            SocketClient.ShareInstance().SendMsg(notice, (SimpleJson.JsonObject jd) =>
            {
                Response_growStar(jd);
                if (SocketClient.ShareInstance().ParseNetMsg<STCgrowStar>(jd).code != ErrorCode.OK)
                {
                    // A refused star gives back the star, souls, values and gold ProcessStar took.
                    Formula_cs.RestoreCardList(currentRoleData, preCardListData);
                    LocalUserData.GetInstance().userListData.gold = oldGold;
                    ReFresh();
                }
            });
        }

        /// <summary>
        /// Only an OK code reaches updataUIbySucceed; other codes do nothing here because the send
        /// callback handles the rollback.
        /// </summary>
        void Response_growStar(object jd)
        {
            STCgrowStar response = SocketClient.ShareInstance().ParseNetMsg<STCgrowStar>(jd);
            switch (response.code)
            {
                case ErrorCode.OK:
                    {
                        updataUIbySucceed();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Forwards the star count to the Hero frame's star animation.
        /// </summary>
        private void PlayStarAnim(int starNum)
        {
            TabFrameBaseImpl frameBase = GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameDefine.Hero) as TabFrameBaseImpl;
            frameBase.PlayStarAnim(starNum);
        }

        /// <summary>
        /// Success refresh in order: this frame, then the hero tab (tabBaseImpl if set, otherwise
        /// the frame registered as Hero), then tab widgets, then the property change display, and
        /// last a star-up effect under the hero tab's effect child when that child exists.
        /// </summary>
        public void updataUIbySucceed()
        {
            //通知控件刷新星级
            ReFresh();
            //UI刷新
            TabFrameBaseImpl frameBase = null == tabBaseImpl
                ? (GUIFrameMgrFactory.GetInstance().GetFrame((int)FrameDefine.Hero) as TabFrameBaseImpl)
                : tabBaseImpl;
            frameBase.updataUI_Hero();
            //tab界面若有控件需要刷新时刷新：（比如：tab武将界面的星级控件会在每次菜单栏光标移动后刷新的时候刷新下）
            TabWidgetFact.GetInstance().Widgets.ReFreshSomething();

            FlyPropertyChange();

            Transform arrStarNumlabel = frameBase.GetRoot().transform.Find("effect");
            if (null != arrStarNumlabel)
            {
                // The effect is requested through the event system rather than created here; the
                // event carries the prefab path and the transform to attach it to.
                Event_TowerOrRoleLevelupOrEvolve eve = new Event_TowerOrRoleLevelupOrEvolve();
                eve.effect_name = "UI/Effect/Fx_CardEquipment_effect_addStar.prefab";
                eve.root_transform = arrStarNumlabel;
                Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(eve);
            }
        }

        /// <summary>
        /// On the global refresh event, broadcasts updataUI to event system listeners and then
        /// redraws this frame.
        /// </summary>
        public override void OnEventRefreshUICB()
        {
            Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("updataUI", null);
            //升级再刷新界面中的英灵刷新
            ReFresh();
        }
    }
}
