/*
 * Shows a role's soldier-raising panel on top of the RoleAttribBaseFrame attribute view and
 * handles the raise request. updataUI_property fills the property, cost and card-count widgets
 * from the role at this.Page, then redraws the soldier block and the remind marker. CanAddSoldier
 * holds the local rules. It is called silently to decide whether the first-use tutorial assistant
 * appears on activation or page change, and with feedback when the raise button is pressed. A
 * press runs those rules, updates the display and triggers the add-soldier effect through
 * updataUIbySucceed, then sends the raise request; the reply only produces error boxes.
 */
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
    public class AddSoldier_New : RoleAttribBaseFrame
    {
        /// <summary>
        /// Limit on member_num. updataUI_property and CanAddSoldier each recompute it with their
        /// own formula before reading it.
        /// </summary>
        private int SOLDIER_MAX = 0;

        public AddSoldier_New(int id)
            : base(id)
        {
            freshSoldierPlus = false;
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eAddSoldier] += OnAddSoldier;
            GUIEventMgr.funcs[GUIFrameEventID.eShowSoldierCardDropInfo] += ShowSoldierDropInfo;

            GUIEventMgr.EventRefreshUICB += OnEventRefreshUICB;

            // The tutorial runs only while the add-soldier feature still counts as a first click.
            // It is skipped when the form view is active and the first equipment slot is also
            // waiting for its first click. Otherwise, the assistant shows the unlock tutorial if
            // the role can raise a soldier right now, and is closed if not. ChangePage repeats
            // this logic on page switches.
            if (LocalUserData.GetInstance().IsFirstClickFeature(Welvavex.Logic.UData.EHomeFeature.eHeroAddSoldier))
            {
                if (UICommonUtil.army_or_form == AddSoldierOrEquForm.Form
                    && LocalUserData.GetInstance().IsFirstClickFeature(Welvavex.Logic.UData.EHomeFeature.eEquipmentPos1))
                {
                    return;
                }


                RoleData rd = GetRoleListRoleData(this.Page);
                // show_msg is false, so this check opens neither a message box nor the gold
                // purchase.
                if (!CanAddSoldier(rd, false))
                {
                    UICommonUtil.CloseAssistant();
                    return;
                }

                int id = Formula_cs.GetFeatureUnlockTutorialMsg(
                    Welvavex.Logic.UData.EHomeFeature.eHeroAddSoldier);
                UICommonUtil.ShowAssistant(id, false);
            }
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eAddSoldier] -= OnAddSoldier;
            GUIEventMgr.funcs[GUIFrameEventID.eShowSoldierCardDropInfo] -= ShowSoldierDropInfo;
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshUICB;

            // Closes any assistant that OnActive's tutorial branch may have opened, as long as the
            // feature still counts as a first click.
            if (LocalUserData.GetInstance().IsFirstClickFeature(Welvavex.Logic.UData.EHomeFeature.eHeroAddSoldier))
            {
                UICommonUtil.CloseAssistant();
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/AddSoldier.prefab", this, "OnLoadFinished", true);
        }

        protected void OnLoadFinished(string name, AssetRef asset)
        {
            // Hands the loaded prefab to the base frame, which sets it up.
            base.OnLoadFinished(name, asset);
        }

        protected void UpdateAddSoldierRemind()
        {
            UnityEngine.GameObject root = GetRoot();
            // Returns without change before the prefab has loaded, because the remind marker lives
            // under the root.
            if (null == root)
            {
                return;
            }

            // Refreshes the add-soldier remind marker under the raise button, using the current
            // page's role data.
            RemindShowFactory.GetPromptShow().UpdateRemind(
                ERemindType.eAddSoldier,
                new RoleRemindParam(GetRoleListRoleData(this.Page)),
                root.transform.FindChild("PromotionInfo/UpdateBtn/RemindRoot").gameObject,
                false);
        }

        public override void ChangePage()
        {
            if (LocalUserData.GetInstance().IsFirstClickFeature(Welvavex.Logic.UData.EHomeFeature.eHeroAddSoldier))
            {
                if (UICommonUtil.army_or_form == AddSoldierOrEquForm.Form
                    && LocalUserData.GetInstance().IsFirstClickFeature(Welvavex.Logic.UData.EHomeFeature.eEquipmentPos1))
                {
                    return;
                }

                RoleData rd = GetRoleListRoleData(this.Page);
                if (!CanAddSoldier(rd, false))
                {
                    UICommonUtil.CloseAssistant();
                    return;
                }

                int id = Formula_cs.GetFeatureUnlockTutorialMsg(
                    Welvavex.Logic.UData.EHomeFeature.eHeroAddSoldier);
                UICommonUtil.ShowAssistant(id, false);
            }
        }

        public override void updataUI_property()
        {
            // The base frame draws its fields first; the rest of this method then overwrites the
            // soldier-specific parts.
            base.updataUI_property();

            UILabel lName = null;

            // A level at or beyond the row count of role_level_info is treated as max level. In
            // that case every property bonus and value label and the gold cost are blanked, and
            // the button sprite is reset.
            RoleData roleData = GetRoleListRoleData(this.Page);

            //满级情况
            if (roleData.cardListData.level >= role_level_info.GetDataCount())
            {
                //HP
                lName = root.transform.Find("Property/HP/add").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //攻击
                lName = root.transform.Find("Property/Atk/add").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //魔攻
                lName = root.transform.Find("Property/MAtk/add").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //防御
                lName = root.transform.Find("Property/Def/add").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //魔防
                lName = root.transform.Find("Property/Mdef/add").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //hp
                lName = root.transform.Find("Property/HP/num").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //攻击
                lName = root.transform.Find("Property/Atk/num").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //魔攻
                lName = root.transform.Find("Property/MAtk/num").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //防御
                lName = root.transform.Find("Property/Def/num").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //魔防
                lName = root.transform.Find("Property/Mdef/num").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;




                //需要升级所需金币
                lName = root.transform.Find(
                    "PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
                lName.text = string.Empty;

                //升级按钮
                UISprite spBtn = root.transform.FindChild("PromotionInfo/UpdateBtn/Background").gameObject.GetComponent<UISprite>();
                UnityEngine.Color all;
                all = new UnityEngine.Color();
                all.a = 1.0f;
                all.r = 1.0f;
                all.g = 1.0f;
                all.b = 1.0f;
                // Opaque white, so the button sprite is drawn with no tint.
                spBtn.color = all;
            }
            else
            {
                // Level row for the current level. If the role, its hero info or this row is null,
                // the early return below also skips UpdateUI_Soldier and the remind update at the
                // end.
                role_level_info.role_level_info_data roleLevelData = Formula_cs.GetRoleLevelInfo(roleData.cardListData.level);

                role_info.role_info_data roleHeroData = roleData.roleHeroInfo;
                if (roleData == null || roleHeroData == null || roleLevelData == null)
                    return;

                RoleData rd = GetRoleListRoleData(this.Page);

                SOLDIER_MAX = Formula_cs.GetArmyCount();

                int army_id = rd.cardListData.army_id;
                SoldierCardData soldier = null;
                int now_num = rd.cardListData.member_num;
                int soldier_card_num = Formula_cs.GetSoldierCardNum(army_id, out soldier);


                //1.战兵头像
                UnityEngine.GameObject btn = root.transform.FindChild(
                    "PromotionInfo/Material_Icon").gameObject;
                // Builds the soldier card under Material_Icon from the first card returned for
                // this army id, with now_num as its count.
                UnityEngine.GameObject icon = UICommonUtil.MakeSoldierCard(
                    Formula_cs.GetCardSoul_AllCardInfoByArmyId(army_id)[0],
                    now_num, btn, false, false);


                int need_card_num = Formula_cs.GetNeedArmyCardNum(now_num + 1);
                // Below the limit, the gold cost, the owned cards and the cards needed for member
                // now_num + 1 are shown. At or above the limit, these three labels are blanked.
                if (now_num < SOLDIER_MAX)
                {
                    //2.金币
                    root.transform.Find(
                    "PromotionInfo/UpdateExpend/gold_num").gameObject.GetComponent<UILabel>().text = Formula_cs.GetNeedArmyCardMoney(now_num + 1).ToString();

                    //3.当前战兵拥有的战兵卡
                    root.transform.Find(
                    "PromotionInfo/Exp/text1").gameObject.GetComponent<UILabel>().text = soldier_card_num.ToString();

                    //4.需要的战兵卡
                    root.transform.Find(
                    "PromotionInfo/Exp/text3").gameObject.GetComponent<UILabel>().text = need_card_num.ToString();
                }
                else
                {
                    root.transform.Find(
                    "PromotionInfo/UpdateExpend/gold_num").gameObject.GetComponent<UILabel>().text = string.Empty;
                    root.transform.Find(
                    "PromotionInfo/Exp/text1").gameObject.GetComponent<UILabel>().text = string.Empty;
                    root.transform.Find(
                    "PromotionInfo/Exp/text3").gameObject.GetComponent<UILabel>().text = string.Empty;
                }

                //5战兵卡数量进度条
                float rate = (float)soldier_card_num / (float)need_card_num;
                // Card bar fill: owned cards over needed cards, capped at 1. For example, 4 owned
                // and 8 needed gives 0.5, and 12 of 8 gives 1.0.
                if (rate > 1.0f) rate = 1.0f;

                root.transform.FindChild(
                    "PromotionInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>().sliderValue = rate;

                //6.战兵头像
                UITextureWrap text = root.transform.Find(
                    "PromotionInfo/Material_Icon/head").GetComponent("UITextureWrap") as UITextureWrap;
                // The head texture comes from the icon name of the role's army data.
                text.textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(rd.roleArmyInfo.icon_name);




                //需要升级所需金币
                lName = root.transform.Find(
                    "PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
                // Writes gold_num again after the branch above, so the label ends with this value
                // whatever now_num is. A negative cost is shown as 0, for example -20 shows 0.
                int fGold = Formula_cs.GetNeedArmyCardMoney(now_num + 1);
                fGold = fGold < 0 ? 0 : fGold;
                lName.text = fGold.ToString();
            }

            //战兵
            UpdateUI_Soldier();
            UpdateAddSoldierRemind();
        }

        private bool CanAddSoldier(RoleData rd,bool show_msg = true)
        {
            // Checks run in this order: the card record exists, the count is below the limit
            // derived from hero info and star, there are enough cards for member now_num + 1, and
            // there is enough gold. The first check that fails returns false. For example, 7 cards
            // against 10 needed fails at the third check, and gold is never examined.
            SOLDIER_MAX = Formula_cs.GetMaxSoldierCountByArmyLimit(rd.roleHeroInfo, rd.cardListData.star);

            int army_id = rd.cardListData.army_id;
            int now_num = rd.cardListData.member_num;

            SoldierCardData soldier = null;
            int soldier_card_num = Formula_cs.GetSoldierCardNum(army_id, out soldier);

            if (soldier == null)
            {
                if (show_msg)
                {
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier);
                }
                return false;
            }

            if (now_num >= SOLDIER_MAX)
            {
                if (show_msg)
                {
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eSoldierCountMaxThisQuality);
                }
                return false;
            }

            int need_card_num = Formula_cs.GetNeedArmyCardNum(now_num + 1);
            int this_hero_gold = LocalUserData.GetInstance().userListData.gold;
            int need_gold = Formula_cs.GetNeedArmyCardMoney(now_num + 1);

            if (soldier_card_num < need_card_num)
            {
                if (show_msg)
                {
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughSoldierCardForAddSouldier);
                }
                return false;
            }
            if (this_hero_gold < need_gold)
            {
                // A gold shortfall opens the buy-gold flow instead of an error box, and only when
                // show_msg is true.
                if (show_msg)
                {
                    UICommonUtil.OnBuyGold(null, null, "");
                }
                return false;
            }
            return true;
        }

        private void OnAddSoldier(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // The first press ends the tutorial: it closes the assistant and reports the first
            // click to the server, whether or not the checks below pass.
            if (LocalUserData.GetInstance().IsFirstClickFeature(Welvavex.Logic.UData.EHomeFeature.eHeroAddSoldier))
            {
                UICommonUtil.CloseAssistant();
                UICommonUtil.NoticeServerFirstClickNewFeature(
                        Welvavex.Logic.UData.EHomeFeature.eHeroAddSoldier);
            }

            RoleData rd = GetRoleListRoleData(this.Page);

            if (!CanAddSoldier(rd,true))
            {
                return;
            }

            //1.显示临时数值
            //提升战兵等级：将现在已有的战兵数+1
            card_list.card_list_data dds = new card_list.card_list_data();
            // An object whose only set field is member_num = 1 goes to SetDataSrc, and the display
            // is redrawn before the request is sent. On a failure code, the reply callback below
            // only shows a message box.
            dds.member_num = 1;
            SetDataSrc(dds);
            updataUIbySucceed();

            //2.发起请求
            CTSraiseArmy ctsObj = new CTSraiseArmy();
            // The request carries the card id from cardListData, not the page index.
            ctsObj.Id = rd.cardListData.id;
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

        private void ShowSoldierDropInfo(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            CardDropInfoFrame info = (CardDropInfoFrame)Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(EUIID.eCardDropInfo);

            int army_id = GetRoleListRoleData(this.Page).roleArmyInfo.id;
            // The army id is converted through GetSoldierAllCardId before the drop-info frame
            // receives it, and that frame is filled before it is shown as a modal.
            army_id = Formula_cs.GetSoldierAllCardId(army_id);
            info.SetDropInfo(army_id);
            Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ShowModal(EUIID.eCardDropInfo, true);
        }

        public void updataUIbySucceed()
        {
            // Uses this frame's own tabBaseImpl when it is set and its root is loaded. Otherwise
            // it falls back to the registered eRole frame cast with as, which gives null when that
            // frame is not a TabFrameBaseImpl.
            TabFrameBaseImpl tabFrame = this.tabBaseImpl == null || null == tabBaseImpl.GetRoot() ? 
                Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(Welvavex.Logic.UI.EUIID.eRole) as TabFrameBaseImpl : tabBaseImpl;

            ReFresh();

            // Runs after ReFresh, so the property change plays on the redrawn panel.
            FlyPropertyChange();


            // With no tab frame, the redraw above has already happened and only the effect is
            // skipped.
            if(tabFrame == null)
            {
                return;
            }

            UnityEngine.Transform root_transform = tabFrame.GetRoot().transform.Find("effect");

            // The effect is sent only when the tab root has a child named "effect". The event
            // carries the prefab path and that transform to use as its location.
            if(root_transform != null)
            {
                //增兵特效的显示不应该在角色或者是装备页面： 应该在底层显示
                Event_TowerOrRoleLevelupOrEvolve lvlUp_effect_param = new Event_TowerOrRoleLevelupOrEvolve();
                lvlUp_effect_param.effect_name = "UI/Effect/Fx_CardEquipment_effect_addSoldier.prefab";
                lvlUp_effect_param.root_transform = root_transform;

                IEventFactory.GetInstance().SendEvent(lvlUp_effect_param);
            }
        }

        public override void OnEventRefreshUICB()
        {
            // Tells the level-up frame through "updataLevelUI" that data changed, then redraws
            // this frame directly.
            Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("updataLevelUI", null); //通知升级框架有数据更新
            
            ReFresh();
        }
    }
}
