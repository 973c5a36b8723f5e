/*
 * Drives the hero evolve screen for the role on the current page. It shows the rune material, the
 * progress toward the next rank's rune need and the gold cost, and it evolves on the
 * eEvolutionConfirm event. CanEvolve is the shared gate: with evolve false it only tests the
 * requirements for the tutorial assistant, and with evolve true it reports failures and applies
 * the new rank and costs locally before any request is sent. OnClickOk_evolve snapshots the card
 * and gold first, then on the reply either runs updataUIbySucceed or restores the snapshot.
 */
using UnityEngine;
using Welvavex.Logic.Role;
using Welvavex.Logic.Util;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using System;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Logic.NetWork;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Event;
namespace Welvavex.Logic.UI.Frame
{
    public class EvolveFrame : RoleAttribBaseFrame
    {
        private bool growStar = false;	//记录这一次是否增加了新星
        private List<GridContentUserData> mSelectedItem = new List<GridContentUserData>();

        /// <summary>
        /// Raised through GUIEventMgr.EventRefreshUICB while the frame is active; the "updataUI"
        /// event is dispatched before this frame refreshes itself.
        /// </summary>
        public override void OnEventRefreshUICB()
        {
            EventSystem.Instance().DispatchEvent("updataUI", null);
            ReFresh();
        }

        public EvolveFrame(int id) : base(id)
        {
            freshSoldierPlus = true;
        }

        #region 生命周期
        public override void OnActive()
        {
            base.OnActive();
            // Each subscription here is undone in OnDeactive with a new delegate of the same
            // method, which C# treats as equal, so the handlers run only while the frame is
            // active.
            GUIEventMgr.funcs[GUIFrameEventID.eEvolutionConfirm] += new GUIEventMgr.EventFunction(OnClickOk_evolve);
            GUIEventMgr.funcs[GUIFrameEventID.eShowDropCardInfo] += new GUIEventMgr.EventFunction(OnShowDropInfo);
            GUIEventMgr.EventRefreshUICB += OnEventRefreshUICB;
            /*** 添加新手引导Feature ***/
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHeroEvolve))
            {
                // 点击了进阶引导就不显示第一个小红点失去红点
                if (UICommonUtil.army_or_form == 2)
                {
                    // When army_or_form is 2 and the eEquipmentPos1 tutorial is still pending, the
                    // method returns early and leaves the assistant as it is.
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos1))
                    {
                        return;
                    }
                }

                RoleData roleData = GetRoleListRoleData(Page);
                // With evolve false, CanEvolve only tests the requirements and shows no messages
                // or changes any data; the assistant appears only when the current role could
                // evolve now and is closed otherwise.
                if (!CanEvolve(roleData, false))
                {
                    UICommonUtil.CloseAssistant();
                    return;
                }
                int AssistantID = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHeroEvolve);
                UICommonUtil.ShowAssistant(AssistantID);
            }
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eEvolutionConfirm] -= new GUIEventMgr.EventFunction(OnClickOk_evolve);
            GUIEventMgr.funcs[GUIFrameEventID.eShowDropCardInfo] -= new GUIEventMgr.EventFunction(OnShowDropInfo);
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshUICB;
            /*** 添加新手引导Feature ***/
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHeroEvolve))
            {
                // Closes the assistant when leaving while the evolve tutorial is still pending.
                UICommonUtil.CloseAssistant();
            }
        }
        #endregion

        #region 引用资源
        public override void OnLoadAsset()
        {

            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Evolve.prefab", this, "OnLoadFinished");
        }
        protected override void OnLoadFinished(string name, AssetRef asset)
        {

            base.OnLoadFinished(name, asset);
        }
        #endregion

        #region 事件回调

        #region ui刷新
        /// <summary>
        /// 符文掉落信息
        /// </summary>
        /// <param name="go"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void OnShowDropInfo(GameObject go, object obj, string command)
        {
            // The drop frame gets the rune id before it is activated, so it is already set up when
            // shown; the rune comes from the current role's suit, the same lookup CanEvolve uses
            // for the rune count.
            CardDropInfoFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardDropInfoFrame) as CardDropInfoFrame;
            int rune_id = Formula_cs.GetRuneId((Role.CoDef.ESuit)GetRoleListRoleData(Page).cardInfoData.suits);
            Logger.LogError("runeId" + rune_id.ToString());
            frame.SetDropInfo(rune_id);
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCardDropInfoFrame);
        }

        /// <summary>
        /// Repeats the tutorial check from OnActive when the page changes, so the assistant follows
        /// the newly selected role.
        /// </summary>
        public override void ChangePage()
        {
            // 新手引导
            /*** 添加新手引导Feature ***/
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHeroEvolve))
            {
                // 点击了进阶引导就不显示第一个小红点失去红点
                if (UICommonUtil.army_or_form == 2)
                {
                    if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos1))
                    {
                        return;
                    }
                }
                RoleData roleData = GetRoleListRoleData(Page);
                if (!CanEvolve(roleData, false))
                {
                    UICommonUtil.CloseAssistant();
                    return;
                }
                int AssistantID = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHeroEvolve);
                UICommonUtil.ShowAssistant(AssistantID);
            }
        }

        /// <summary>
        /// 更新hero进阶界面
        /// </summary>
        public override void updataUI_property()
        {
            // 基础属性
            base.updataUI_property();

            // 进阶材料
            RoleData roleData = GetRoleListRoleData(Page);
            rune_info.rune_info_data rune_info = Formula_cs.GetRuneInfo(roleData);
            GameObject oldItem = root.transform.FindChild("PromotionInfo/Material_Icon").gameObject;
            // The material icon reuses the existing Material_Icon object and shows how many of the
            // role's evolve rune the player holds, read from runeListDatasDic by rune id.
            GameObject materialNeed = UICommonUtil.MakeRuneSquareCard(rune_info.id, LocalUserData.GetInstance().runeListDatasDic[rune_info.id].runeListData.num, oldItem);

            bool isMaxQuality = Formula_cs.CardQualityNGradeMax(roleData);
            // 根据进阶条件 获取进阶经验以及是否满足经验条件
            UILabel textLabel = null;
            role_level_info.role_level_info_data raceSect = Formula_cs.GetRoleLevelInfo(roleData.cardListData.level);
            role_info.role_info_data roleInfo = roleData.roleHeroInfo;
            // At the maximum rank the property and progress labels are blanked, text 70111 is
            // shown and the bar is drawn full.
            if (roleData == null || roleInfo == null || isMaxQuality)
            {
                textLabel = root.transform.Find("Property/HP/add").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
                textLabel = root.transform.Find("Property/Atk/add").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
                textLabel = root.transform.Find("Property/Def/add").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
                textLabel = root.transform.Find("Property/HP/num").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
                textLabel = root.transform.Find("Property/Atk/num").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
                textLabel = root.transform.Find("Property/Def/num").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
                textLabel = root.transform.Find("PromotionInfo/Exp/text1").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
                textLabel = root.transform.Find("PromotionInfo/Exp/text2").GetComponent("UILabel") as UILabel;
                textLabel.text = MLangMgr.Inst().GetText(70111);
                textLabel = root.transform.Find("PromotionInfo/Exp/text3").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
                root.transform.FindChild("PromotionInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>().sliderValue = 1;
                textLabel = root.transform.Find("PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
                textLabel.text = string.Empty;
            }
            else
            {
                int quality = roleData.cardListData.quality;
                int grade = roleData.cardListData.grade;
                // Evolve advances these local copies to the next quality and grade, so the need
                // and cost below are for the target rank; the card data itself isn't touched here.
                Formula_cs.Evolve(ref quality, ref grade);

                int belong = Formula_cs.GetRuneBelong(roleData);
                int belongNeed = Formula_cs.RuneEvolveNeed(roleData.cardListData.card_id, quality, grade);
                // Progress is the runes held over the runes needed, capped at 1: holding 30 of a
                // needed 20 gives 1.5, which is drawn as 1, while 10 of 20 gives 0.5.
                float progressValue = (float)belong / (float)belongNeed;
                if (progressValue > 1)
                {
                    progressValue = 1;
                }

                root.transform.FindChild("PromotionInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>().sliderValue = progressValue;
                textLabel = root.transform.Find("PromotionInfo/Exp/text1").GetComponent("UILabel") as UILabel;
                textLabel.text = belong.ToString();
                textLabel = root.transform.Find("PromotionInfo/Exp/text3").GetComponent("UILabel") as UILabel;
                textLabel.text = belongNeed.ToString();

                int[] attrib = Formula_cs.GetRolePropertyResult(roleData.roleHeroInfo.id, roleData.cardListData.level, roleData.cardInfoData.id,
                            quality, grade, roleData.cardListData.star);
                int money_need = Formula_cs.MoneyEvolveNeed(roleData.cardListData.card_id, quality, grade);
                textLabel = root.transform.Find("PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
                // A negative cost is displayed as 0.
                textLabel.text = (money_need < 0 ? 0 : money_need).ToString();
            }

            // Runs after both branches, so the soldier info and the evolve remind marker refresh
            // even at the maximum rank.
            UpdateUI_Soldier();
            InitEvolutionRemind();
        }

        public void InitEvolutionRemind()
        {
            // Updates the evolve remind marker under UpdateBtn/RemindRoot for the role on the
            // current page.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleEvolve, new RoleRemindParam(GetRoleListRoleData(Page)),
                root.transform.FindChild("PromotionInfo/UpdateBtn/RemindRoot").gameObject, false);
        }

        private void PlayStarAnim(int starNum)
        {
            TabFrameBaseImpl tab = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTabFrameBaseImple) as TabFrameBaseImpl;
            tab.PlayStarAnim(starNum);
        }
        /// <summary>
        /// Checks in a fixed order: maximum rank, the level limit of the next quality, gold, then
        /// runes, and returns false at the first failure. With evolve true each failure is reported
        /// (a gold shortfall opens the gold purchase instead), and success writes the new quality
        /// and grade into roleData and lets ProcessEvolveCard apply the costs. With evolve false
        /// nothing is shown or changed.
        /// </summary>
        private bool CanEvolve(RoleData roleData, bool evolve = true)
        {
            int quality = roleData.cardListData.quality;
            int grade = roleData.cardListData.grade;

            // 判断卡牌是否满级
            bool isMaxQuality = Formula_cs.CardQualityNGradeMax(roleData);
            if (isMaxQuality)
            {
                if (evolve)
                {
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eCardQualityMax, null);
                }
                return false;
            }

            Formula_cs.Evolve(ref quality, ref grade);

            // The limit is looked up for the quality after evolving: with a limit of 30, a
            // level-20 card fails and message 50008 gets "30" as its argument.
            int level_limit = Formula_cs.GetCardLevelLimitForEvolve(quality);
            Debug.Log("level_limit : " + level_limit);
            if (roleData.cardListData.level < level_limit)
            {
                if (evolve)
                {
                    MessageBox.Show(MLangMgr.Inst().GetTextById(50008, new string[] { level_limit.ToString() }), EMsgBoxType.eTips, null);
                }
                return false;
            }

            int money_need = Formula_cs.MoneyEvolveNeed(roleData.cardListData.card_id, quality, grade);
            int soul_need = Formula_cs.RuneEvolveNeed(roleData.cardListData.card_id, quality, grade);
            Logger.LogMsg(money_need + "  money_need : " + LocalUserData.GetInstance().userListData.gold);
            // Gold must cover the cost; an equal amount passes.
            if (money_need > LocalUserData.GetInstance().userListData.gold)
            {
                if (evolve)
                {
                    UICommonUtil.OnBuyGold(null, null, string.Empty);
                    return false;
                }
                return false;
            }
            Logger.LogMsg(soul_need + "  soul_num : " + roleData.cardListData.soul_num);


            // The rune count comes from the rune tied to the card's suit, not from the soul_num
            // logged above; holding exactly soul_need passes.
            int RuneCount = Formula_cs.GetRuneCount(Formula_cs.GetRuneId((Role.CoDef.ESuit)roleData.cardInfoData.suits));
            if (soul_need > RuneCount)
            {
                if (evolve)
                {
                    ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eNotEnoughRune, null);
                    return false;
                }
                return false;
            }

            if (evolve)
            {
                // These writes happen before the server answers; OnClickOk_evolve copied the card
                // beforehand, so a failed reply can undo them.
                roleData.cardListData.quality = quality;
                roleData.cardListData.grade = grade;
                card_list.card_list_data oldCardListData = null;
                // ProcessEvolveCard receives both costs and fills oldCardListData, which then
                // becomes this frame's data source.
                Formula_cs.ProcessEvolveCard(roleData, soul_need, money_need, ref oldCardListData);

                this.SetDataSrc(oldCardListData);
            }
            return true;
        }

        /// <summary>
        /// Runs after the server confirms an evolve: it refreshes this frame, the hero panel on the
        /// tab frame, the bottom widgets and the floating property changes, then requests the
        /// evolve effect.
        /// </summary>
        public void updataUIbySucceed()
        {
            ReFresh();

            // Falls back to eTabFrameBaseImple when no tab reference is held.
            TabFrameBaseImpl tab = (tabBaseImpl == null) ? GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTabFrameBaseImple) as TabFrameBaseImpl : tabBaseImpl;
            //更新Hero属性
            tab.updataUI_Hero();
            //更新底部按钮
            TabWidgetFact.GetInstance().Widgets.ReFreshSomething();

            FlyPropertyChange();

            if (growStar)
            {
                int star = GetRoleListRoleData(Page).cardListData.star;
            }
            // The effect event is sent only if the tab root has an "effect" child to attach it to.
            Transform fxTran = tab.GetRoot().transform.Find("effect");
            if (fxTran != null)
            {
                Event_TowerOrRoleLevelupOrEvolve levelupOrEvolveEvent = new Event_TowerOrRoleLevelupOrEvolve();
                levelupOrEvolveEvent.effect_name = "UI/Effect/Fx_CardEquipment_effect_evolve.prefab";
                levelupOrEvolveEvent.root_transform = fxTran;
                IEventFactory.GetInstance().SendEvent(levelupOrEvolveEvent);
            }

        }

        /// <summary>
        /// Handle evolve button click event
        /// </summary>
        private void OnClickOk_evolve(GameObject go, object obj, string command)
        {
            // 新手引导[点击进阶后立刻屏蔽向上向下的引导]
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHeroEvolve))
            {
                // On the first evolve click the assistant is closed and the server is told the
                // feature was used, before any requirement check.
                UICommonUtil.CloseAssistant();
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHeroEvolve);
            }

            //是否发送进阶请求
            growStar = false;
            RoleData roleData = GetRoleListRoleData(Page);
            // The card copy and the gold are taken before CanEvolve because CanEvolve with evolve
            // true changes both; the reply handler restores them on failure.
            card_list.card_list_data oldCard = Formula_cs.CopyCardList(roleData);
            var oldGold = LocalUserData.GetInstance().userListData.gold;
            if (!CanEvolve(roleData))
            {
                // A failed check sends no request; CanEvolve has already shown the reason when
                // there is one to show.
                return;
            }

            CTSevolution msg = new CTSevolution();
            // The request carries only the card's id.
            msg.Target_id = roleData.cardListData.id;
            SocketClient.ShareInstance().SendMsg(msg, (JsonObject jd) =>
           {
               STCevolution stc = new STCevolution();
               stc.Parse(jd);
               if (stc.code == ErrorCode.OK)
               {
                   updataUIbySucceed();
               }
               else
               {
                   // Failures are reported through the "nethint" event. The rank, soul count, values
                   // and gold changed locally in CanEvolve are restored here.
                   Formula_cs.RestoreCardList(roleData, oldCard);
                   LocalUserData.GetInstance().userListData.gold = oldGold;
                   ReFresh();
                   EventSystem.Instance().DispatchEvent("nethint", stc.code);
               }
               return;
           });
        }

        #endregion

        #endregion
    }
}
