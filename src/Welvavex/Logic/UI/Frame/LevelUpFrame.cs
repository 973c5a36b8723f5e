/*
 * Runs the hero level-up page of the role attribute tabs. It shows the gold cost and stat rows for
 * the role on the current Page, and a confirm levels the card up locally before the server is
 * told. OnActive subscribes the confirm handler and the UI refresh callback, and OnDeactive
 * removes both. While the level-up feature is still unclicked, OnActive and ChangePage show or
 * close the tutorial assistant depending on whether the role can level up. The UI is redrawn
 * straight after the local level-up, and the server reply then dispatches "updataLevelUI" or
 * "nethint".
 */
namespace Welvavex.Logic.UI.Frame
{
    using System;
    using Welvavex.Base.Db;
    using Welvavex.Base.Event;
    using Welvavex.Base.NetWork;
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Logic.UData;
    using SimpleJson;
    using UnityEngine;
    using Welvavex.Logic.Util;

    public class LevelUpFrame : RoleAttribBaseFrame
    {
        public LevelUpFrame(int id) : base(id)
        {
            freshSoldierPlus = false;
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eLevelUpConfirm] += OnClickOk_levelUp;
            GUIEventMgr.EventRefreshUICB += OnEventRefreshUICB;
			// If the level-up feature is not unlocked, the lock sprite on the upgrade button is
			// enabled.
			if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroLevelUp, false))
			{
				GetRoot().transform.Find("PromotionInfo/UpdateBtn/lock/").gameObject.GetComponent<UISprite>().enabled = true;
			}

			// The tutorial hint applies only while the feature is still first-click. If
			// army_or_form is 2 and the equipment slot feature is also unclicked, the method
			// returns and leaves the assistant alone. Otherwise the assistant shows the unlock
			// message when the role on Page can level up, and closes when it cannot.
			if( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eHeroLevelUp ) )
			{
				if( UICommonUtil.army_or_form == 2 )
				{
					if( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eEquipmentPos1 ) )
					{
						return;
					}
				}

				RoleData data = GetRoleListRoleData( Page );

				ELogicErrorCode result = Formula_cs.CardEnableLevelUp( data );
				if( result != ELogicErrorCode.eSucceed )
				{
					UICommonUtil.CloseAssistant();
					return;
				}
				int msg = Formula_cs.GetFeatureUnlockTutorialMsg( EHomeFeature.eHeroLevelUp );
				UICommonUtil.ShowAssistant( msg, false );
			}

            
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eLevelUpConfirm] -= new GUIEventMgr.EventFunction(OnClickOk_levelUp);
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshUICB;

			// The assistant is closed on leaving only while the level-up tutorial is still
			// pending.
			if( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eHeroLevelUp ) )
			{
				UICommonUtil.CloseAssistant();
			}
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/NewLevelUp.prefab", this, "OnLoadFinished", true);
        }

        /// <summary>
        /// Named for the by-name callback that OnLoadAsset registers with the loader; all the work
        /// is done by the base class.
        /// </summary>
        protected void OnLoadFinished(string name, AssetRef asset)
        {
            base.OnLoadFinished(name, asset);
        }

        public override void ChangePage()
        {
			// Same tutorial check as OnActive, run again when the page turns so that the hint
			// follows the role now shown.
			if( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eHeroLevelUp ) )
			{
				if( UICommonUtil.army_or_form == 2 )
				{
					if( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eEquipmentPos1 ) )
					{
						return;
					}
				}

				RoleData data = GetRoleListRoleData( Page );
				ELogicErrorCode result = Formula_cs.CardEnableLevelUp( data );
				if( result != ELogicErrorCode.eSucceed )
				{
					UICommonUtil.CloseAssistant();
					return;
				}
				int msg = Formula_cs.GetFeatureUnlockTutorialMsg( EHomeFeature.eHeroLevelUp );
				UICommonUtil.ShowAssistant( msg, false );
			}
        }

        public override void updataUI_property()
        {
            base.updataUI_property();
            UILabel lab = null;
            RoleData data = GetRoleListRoleData(Page);
            // A level at or above the row count of role_level_info counts as max level. The HP,
            // Atk and Def gains and values and the gold cost are blanked, and the button
            // background is set to white with all channels at 1. For example, with 60 rows, a
            // level-60 card takes this branch.
            if (data.cardListData.level >= role_level_info.GetDataCount())
            {
                lab = root.transform.Find("Property/HP/add").GetComponent("UILabel") as UILabel;
                lab.text = string.Empty;
                lab = root.transform.Find("Property/Atk/add").GetComponent("UILabel") as UILabel;
                lab.text = string.Empty;
                lab = root.transform.Find("Property/Def/add").GetComponent("UILabel") as UILabel;
                lab.text = string.Empty;
                lab = root.transform.Find("Property/HP/num").GetComponent("UILabel") as UILabel;
                lab.text = string.Empty;
                lab = root.transform.Find("Property/Atk/num").GetComponent("UILabel") as UILabel;
                lab.text = string.Empty;
                lab = root.transform.Find("Property/Def/num").GetComponent("UILabel") as UILabel;
                lab.text = string.Empty;
                lab = root.transform.Find("PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
                lab.text = string.Empty;
                UISprite background = root.transform.FindChild("PromotionInfo/UpdateBtn/Background").gameObject.GetComponent<UISprite>();
                Color disColor = new Color();
                disColor.a = 1f;
                disColor.r = 1f;
                disColor.g = 1f;
                disColor.b = 1f;
                background.color = disColor;
            }
            else
            {
                role_level_info.role_level_info_data roleLevelInfo = Formula_cs.GetRoleLevelInfo(data.cardListData.level);
                role_info.role_info_data roleInfoData = data.roleHeroInfo;
                // When the level row or the hero info is missing, the method returns before the
                // soldier rows and the remind marker are updated.
                if ((data == null) || (roleInfoData == null) || (roleLevelInfo == null))
                {
                    return;
                }
                lab = root.transform.Find("PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
                int goldLevelUp = roleLevelInfo.lvup_gold;
                // A negative cost is shown as 0; for example, -5 displays "0" and 120 displays
                // "120".
                lab.text = ((0 > goldLevelUp) ? 0 : goldLevelUp).ToString();
            }
            UpdateUI_Soldier();
            InitLevelUpRemind();
        }

        public void InitLevelUpRemind()
        {
            // Refreshes the remind marker under the upgrade button for the role on Page.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eRoleLevelUp,
                                                           new RoleRemindParam(GetRoleListRoleData(Page)),
                                                           root.transform.FindChild("PromotionInfo/UpdateBtn/RemindRoot").gameObject,
                                                           false);
        }

        public void DisenableSoldierInfo()
        {
            // The labels are disabled first, and then their text is emptied.
            root.transform.FindChild("army1_info/attack_army/add").gameObject.GetComponent<UILabel>().enabled = false;
            root.transform.FindChild("army1_info/attack_army/num").gameObject.GetComponent<UILabel>().enabled = false;
            root.transform.FindChild("army1_info/Health_army/add").gameObject.GetComponent<UILabel>().enabled = false;
            root.transform.FindChild("army1_info/Health_army/num").gameObject.GetComponent<UILabel>().enabled = false;

            root.transform.FindChild("army1_info/attack_army/add").gameObject.GetComponent<UILabel>().text = string.Empty;
            root.transform.FindChild("army1_info/attack_army/num").gameObject.GetComponent<UILabel>().text = string.Empty;
            root.transform.FindChild("army1_info/Health_army/add").gameObject.GetComponent<UILabel>().text = string.Empty;
            root.transform.FindChild("army1_info/Health_army/num").gameObject.GetComponent<UILabel>().text = string.Empty;
        }

        public void EnableSoldierInfo(string attack, string health)
        {
            root.transform.FindChild("army1_info/attack_army/add").gameObject.GetComponent<UILabel>().enabled = true;
            root.transform.FindChild("army1_info/attack_army/num").gameObject.GetComponent<UILabel>().enabled = true;
            root.transform.FindChild("army1_info/Health_army/add").gameObject.GetComponent<UILabel>().enabled = true;
            root.transform.FindChild("army1_info/Health_army/num").gameObject.GetComponent<UILabel>().enabled = true;
            // The "+" goes in its own label next to each number; for example, attack "12" shows
            // "+" beside "12".
            root.transform.FindChild("army1_info/attack_army/add").gameObject.GetComponent<UILabel>().text = "+";
            root.transform.FindChild("army1_info/attack_army/num").gameObject.GetComponent<UILabel>().text = attack;
            root.transform.FindChild("army1_info/Health_army/add").gameObject.GetComponent<UILabel>().text = "+";
            root.transform.FindChild("army1_info/Health_army/num").gameObject.GetComponent<UILabel>().text = health;
        }

        private void OnClickOk_levelUp(GameObject go, UnityEngine.Object obj, string command)
        {
			// When the feature is locked, the click ends here and nothing is checked or sent.
			if( !UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroLevelUp, true) )
			{
				return;
			}

			// On first use, the tutorial is closed and the first click is reported to the server
			// before the max-level and gold checks run.
			if( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eHeroLevelUp ) )
			{
				UICommonUtil.CloseAssistant();
				UICommonUtil.NoticeServerFirstClickNewFeature( EHomeFeature.eHeroLevelUp );
			}

            RoleData userData = GetRoleListRoleData(Page);
            // Same max-level rule as updataUI_property; a card at max level gets the eCardLevelMax
            // message and no request is sent.
            if (userData.cardListData.level >= role_level_info.GetDataCount())
            {
                ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eCardLevelMax, null);
                return;
            }
            // Id and level are read before ProcessLevelUp_Card, which takes userData by ref. The
            // request therefore carries the level the card had before the local upgrade.
            int req_id = userData.cardListData.id;
            int req_LevelSave = userData.cardListData.level;
            card_list.card_list_data card_list_data = null;
            // Levels the card up locally by the count of 1 passed last. On failure, eNotEnoughGold
            // opens the gold-buying flow, any other code shows a message box, and no request is
            // sent.
            ELogicErrorCode ret = Formula_cs.ProcessLevelUp_Card(ref userData, out card_list_data, 1);
            if (ret != ELogicErrorCode.eSucceed)
            {
                if (ret == ELogicErrorCode.eNotEnoughGold)
                {
                    UICommonUtil.OnBuyGold(null, null, string.Empty);
                }
                else
                {
                    ErrorMessageBox.GetInstance().MsgBox(ret, null);
                }
                return;
            }
            // The new card data becomes the data source and the UI is redrawn before the server
            // answers, so the result appears at once.
            SetDataSrc(card_list_data);
            updataUIbySucceed(null);
			// The reply callback captures saveNow to log the round-trip time in milliseconds.
			DateTime saveNow = DateTime.Now;
            CTSupgrade cTSupgrade = new CTSupgrade();
            cTSupgrade.Id = req_id;
            cTSupgrade.Level = req_LevelSave;
            SocketClient.ShareInstance().SendMsg(cTSupgrade, delegate(JsonObject jd)
            {
				TimeSpan interval = DateTime.Now - saveNow;
				Debug.Log( "---------------TOS_upgrade  >  " + interval.ToString() + " TotalMilliseconds  " + interval.TotalMilliseconds );

                STCupgrade sTCupgrade = new STCupgrade();
                sTCupgrade.Parse(jd);
                // An OK code dispatches "updataLevelUI" so that listeners redraw; any other code
                // is dispatched as "nethint" with the code. The reply does not undo the local
                // change.
                if (sTCupgrade.code == Welvavex.Base.NetWork.ErrorCode.OK)
                {
                    EventSystem.Instance().DispatchEvent("updataLevelUI", null);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", sTCupgrade.code);
                }
            }); 
        }

        /// <summary>
        /// Redraws the tab frame's hero panel, refreshes this frame and flies the property changes.
        /// It then sends the level-up effect event, aimed at the tab frame's "effect" child when
        /// that child exists.
        /// </summary>
        public void updataUIbySucceed(EventBase eb)
        {
            TabFrameBaseImpl tfb = GetTabBaseFrame();
            tfb.updataUI_Hero();
            ReFresh();
            FlyPropertyChange();
            if (tfb == null)
            {
                return;
            }
            Transform parentTransform = tfb.GetRoot().transform.Find("effect");
            if (parentTransform != null)
            {
                Event_TowerOrRoleLevelupOrEvolve evt = new Event_TowerOrRoleLevelupOrEvolve();
                evt.effect_name = "UI/Effect/Fx_CardEquipment_effect_levelUp.prefab";
                evt.root_transform = parentTransform;
                Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(evt);
            }
        }

        public override void OnEventRefreshUICB()
        {
            // Dispatches "updataLevelUI" and then refreshes this frame, the same event a
            // successful server reply sends.
            EventSystem.Instance().DispatchEvent("updataLevelUI", null);
            ReFresh();
        }
    }
}
