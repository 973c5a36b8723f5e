/*
 * Shows a PVP stage's details in a panel, and lets the player attack, gather, refresh or close it.
 * The panel prefab is chosen by the stage's occupy status and loaded asynchronously. Its instance
 * becomes the frame root, and every later UI lookup depends on that root. OnActive subscribes the
 * button handlers and the stage-data event, then fills the panel through OnShow. OnDeactive
 * removes the same subscriptions and timers, so the two calls must stay paired. The play button's
 * action and the detail layout both depend on whether our side or another player occupies the
 * stage.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Stage;
using Welvavex.Base.MLan;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Base.Event;

namespace Welvavex.Logic.UI.Frame
{
    public class PvpStageInfoFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Stage being displayed. Its pvpStageListData.status is read in OnLoadAsset, so it must be
        /// filled in before the asset loads.
        /// </summary>
        public StageListData stageListData = new StageListData();

        /// <summary>
        /// Timer handle cancelled in OnDeactive together with tiemrIdRes.
        /// </summary>
        int tiemrId;

        int tiemrIdRes;

        public PvpStageInfoFrame(int id)
            : base(id)
        {
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The path stays empty for an unrecognised status, so after the assert nothing is
            // loaded and the frame gets no root.
            string path = string.Empty;
            switch ((EPvpOccupyStatus)(stageListData.pvpStageListData.status))
            {
                case EPvpOccupyStatus.eOurOccupied:
                    path = "UI/Prefab/Layer_Background/PvP_GameLevelInfo_Self.prefab";
                    break;
                case EPvpOccupyStatus.eOtherOccupied:
                    path = "UI/Prefab/Layer_Background/PvP_GameLevelInfo_Enemy.prefab";
                    break;
                default:
                    Welvavex.Base.Util.Logger.Assert(false, "error! unknown data pvp_stage_list_data.status = " + stageListData.pvpStageListData.status.ToString());
                    break;
            }

            // Completion is delivered by method name to OnLoadUIFinished on this frame.
            if (!string.IsNullOrEmpty(path))
                IResFact.Inst().LoadAssetAsync(path, this, "OnLoadUIFinished");

        }

        void OnLoadUIFinished(string name, AssetRef asset)
        {
            // Instantiated at the origin with no rotation; a non-GameObject asset yields null
            // here.
            GameObject obj = Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // Takes a reference on the loaded asset for as long as the instance uses it.
            asset.AddRef();
            SetRoot(obj);
        }

        public override void OnActive()
        {
            base.OnActive();
            // Each += here has a matching -= in OnDeactive; activating twice without deactivating
            // would run each handler twice per click.
            GUIEventMgr.funcs[(int)GUIEventID.BTN_ClickUI_SelectMap2Play] += OnSelectMapPlay;
            GUIEventMgr.funcs[(int)GUIEventID.BTN_ClickUI_SelectMap2Home] += OnClickBtn_SelectMap2home;
            GUIEventMgr.funcs[(int)GUIEventID.BTN_RefreshPvpStage] += OnClickBtn_RefreshPvpStage;
            GUIEventMgr.funcs[(int)GUIEventID.FRAME_Close] += OnFrame_Close;

            IEventFactory.GetInstance().RegisterEvent(EventID.UI_PVP_STAGE_DATA, OnPvpStageDataChanged);
            // Fills the panel right away; OnShow does nothing if the prefab has not finished
            // loading and no root exists yet.
            OnShow();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIEventID.BTN_ClickUI_SelectMap2Play] -= OnSelectMapPlay;
            GUIEventMgr.funcs[(int)GUIEventID.BTN_ClickUI_SelectMap2Home] -= OnClickBtn_SelectMap2home;
            GUIEventMgr.funcs[(int)GUIEventID.BTN_RefreshPvpStage] -= OnClickBtn_RefreshPvpStage;
            GUIEventMgr.funcs[(int)GUIEventID.FRAME_Close] -= OnFrame_Close;

            // Cancels any pending timers so they cannot fire into an inactive frame.
            TimerFactory.GetInstance().Remove(tiemrId);
            TimerFactory.GetInstance().Remove(tiemrIdRes);
            IEventFactory.GetInstance().UnregisterEvent(EventID.UI_PVP_STAGE_DATA, OnPvpStageDataChanged);
        }

        void OnSelectMapPlay(GameObject go, UnityEngine.Object obj, string command)
        {
            // In single mode play starts directly and the return skips the battle-data setup
            // below.
            if (SysUtil.isSingle)
            {
                StageSelectMap.GetInstance().Play(null);
                return;
            }
            else
            {
                switch ((EPvpOccupyStatus)(stageListData.pvpStageListData.status))
                {
                    case EPvpOccupyStatus.eOurOccupied:
                        // A stage our side occupies is gathered from, while a stage another player
                        // holds is attacked.
                        MapHandler.GatherStage(stageListData);
                        break;
                    case EPvpOccupyStatus.eOtherOccupied:
                        MapHandler.PvpStart(stageListData);
                        break;
                    // An unknown status only asserts, so execution still reaches the stage-info
                    // setup below.
                    default:
                        Welvavex.Base.Util.Logger.Assert(false, "unknow data pvp_stage_list_data.status = " + stageListData.pvpStageListData.status.ToString());
                        break;
                }
            }

            // Overwrites the stage's map id before the data is handed to BattleData as a PVP
            // level.
            stageListData.stageInfoData.map_id = 13;
            BattleData.GetInstance().SetStageInfo(ELevelType.ePvpLevel, stageListData);
        }

        void OnPvpStageDataChanged(EventDataBase data)
        {
            // Rebuilds the whole panel whenever new stage data is announced.
            OnShow();
        }

        void OnClickBtn_RefreshPvpStage(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Sends only the stage id; the refreshed data comes back through the UI_PVP_STAGE_DATA
            // event.
            CardHandler.RefreshPvpStage(stageListData.pvpStageListData.stage_id);
        }

        void OnClickBtn_SelectMap2home(GameObject go, UnityEngine.Object obj, string command)
        {
            StageHome.GetInstance().ShowMap2Home();
        }

        void OnFrame_Close(GameObject go, UnityEngine.Object obj, string command)
        {
            SelectMapFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.SELECT_MAP) as SelectMapFrame;
            // Resets the map screen underneath first, so it is ready before the frame is backed
            // out.
            frame.ResetMapUI();

            int timerID = 0;
            // A one-shot timer of 500 TimerFactory units delays BackFrame; its id lives only in
            // this local, so OnDeactive does not cancel it.
            TimerFactory.GetInstance().Create(500, OnDelayTime, out timerID, false);
            TimerFactory.GetInstance().Start(timerID);
        }

        void OnDelayTime()
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// Thin wrapper that forwards every argument unchanged to
        /// UICommonUtil.ShowPvpStageProductInfo.
        /// </summary>
        void ShowStageProductInfo(StageListData stageListData, UISlider curCapSlider, UILabel capacity, UILabel prodSpeed, UISprite iconGold, UISprite iconDiamond, UILabel unit)
        {
            UICommonUtil.ShowPvpStageProductInfo(stageListData, curCapSlider, capacity, prodSpeed, iconGold, iconDiamond, unit);
        }

        void OnShow()
        {
            // Without data or a loaded root there is nothing to fill, so the call returns quietly.
            if (stageListData == null)
                return;

            GameObject obj = GetRoot();
            if (null == obj)
                return;

            UILabel moneyLabel = null;
            // Shared by both branches and by the common section at the end, which all pass it as
            // the unit label.
            UILabel curCap = obj.transform.FindChild("Award/pipe2/attack_txt3").GetComponent<UILabel>();

            switch ((EPvpOccupyStatus)(stageListData.pvpStageListData.status))
            {
                case EPvpOccupyStatus.eOurOccupied:
                    {
                        Transform trans = obj.transform.FindChild("PlayerInfo");
                        // The PlayerInfo block is optional; if it is absent, the name and force
                        // labels are skipped.
                        if (null != trans)
                        {
                            UILabel name = trans.FindChild("name").GetComponent<UILabel>();
                            // Own stage: the name comes from local user data and the force is the
                            // player's own total force.
                            name.text = LocalUserData.GetInstance().userListData.user_name;

                            moneyLabel = trans.FindChild("Fight_Num").GetComponent("UILabel") as UILabel;
                            moneyLabel.text = LocalUserData.GetInstance().GetSelfTotalForce().ToString();
                        }

                        UILabel prodSpeed = obj.transform.FindChild("Award/pipe1/attack_txt2").GetComponent<UILabel>();

                        UILabel capCount = obj.transform.FindChild("Award/pipe2/attack_txt2").GetComponent<UILabel>();
                        UISlider capSlider = obj.transform.FindChild("Award/pipe1/Progress Bar").GetComponent<UISlider>();
                        // First fill of the production info, without currency icons; the call at
                        // the end repeats it with icons.
                        ShowStageProductInfo(stageListData, capSlider, prodSpeed, capCount, null, null, curCap);

                        string headIcon =  UtilForFrame.GetPlayerHeadIcon();
                        UITextureWrap userTex = obj.transform.Find("PlayerInfo/Army").GetComponent("UITextureWrap") as UITextureWrap;

                        userTex.textureFileName = headIcon;
                    }
                    break;
                case EPvpOccupyStatus.eOtherOccupied:
                    {
                        int raid;
                        EMoneyType raidType = EMoneyType.eNone;

                        UILabel name = obj.transform.Find("EnemyInfo/name").GetComponent<UILabel>();
                        name.text = stageListData.pvpStageListData.s_player_name;

                        moneyLabel = obj.transform.Find("EnemyInfo/Fight_Num").GetComponent("UILabel") as UILabel;
                        // player_force is passed by reference, so RoundUp can change the stored
                        // value as well as the displayed one.
                        moneyLabel.text = MathUtil.RoundUp(ref stageListData.pvpStageListData.player_force, 2).ToString();

                        UITextureWrap roleTex = obj.transform.Find("EnemyInfo/Icon/Army").GetComponent("UITextureWrap") as UITextureWrap;

                        RoleData role = Formula_cs.GetRoleDataByCardId(stageListData.pvpStageListData.player_role_id);
                        // If the card id maps to no role, the portrait and the quality frame are
                        // left as they were.
                        if (null != role)
                        {
                            roleTex.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(role.roleHeroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
                            obj.GetComponent<EquipUnderHandler>().SetState(role.cardListData.quality);
                        }

                        // Fills raid and raidType with the amount and currency that can be
                        // plundered from this stage.
                        Formula_cs.GetPvpStageCanBeRaid(stageListData, out raid, out raidType);

                        UISprite moneytype = obj.transform.Find("Award/ExpAndGold/Gold_Icon").gameObject.GetComponent<UISprite>();
                        moneytype.spriteName = UICommonUtil.GetMoneyIconName(raidType);

                        moneyLabel = obj.transform.Find("Award/ExpAndGold/Gold_Num").GetComponent(typeof(UILabel)) as UILabel;
                        // The plunder amount is adjusted by the Indulge rule, truncated to int and
                        // concatenated to make the label text.
                        moneyLabel.text = (int)Indulge.GetInstance().ChangeWithIndulge(raid) + UIConstString.STRING_EMPTY;

                        Transform refreshBtn = obj.transform.Find("Button/Refresh_button");

                        moneyLabel = obj.transform.Find("Button/Refresh_button/Gold_Num").GetComponent(typeof(UILabel)) as UILabel;
                        moneytype = obj.transform.Find("Button/Refresh_button/Gold_Icon").GetComponent(typeof(UISprite)) as UISprite;

                        // raid and raidType are reused as out values for the refresh cost; the
                        // refresh button is shown with that cost only when the result is eOk.
                        if (Formula_cs.GetPvpStageRefreshMoney(stageListData, out raid, out raidType) == PvpRefreshResult.eOk)
                        {
                            if (null != refreshBtn)
                                refreshBtn.gameObject.SetActiveRecursively(true);
                            moneyLabel.text = raid.ToString();
                            moneytype.spriteName = UICommonUtil.GetMoneyIconName(raidType);
                        }
                        else
                        {
                            if (null != refreshBtn)
                                refreshBtn.gameObject.SetActiveRecursively(false);
                        }
                    }
                    break;
            }

            // From here on the code runs for any status, including unknown ones that matched no
            // case above.
            moneyLabel = obj.transform.Find("background/Tittle_Name").GetComponent("UILabel") as UILabel;
            moneyLabel.text = MLangMgr.Inst().GetText(stageListData.stageInfoData.name);

            UILabel capCount1 = obj.transform.Find("Award/pipe2/attack_txt2").GetComponent("UILabel") as UILabel;
            UILabel prodSpeed1 = obj.transform.Find("Award/pipe1/attack_txt2").GetComponent("UILabel") as UILabel;
            UISlider capSlider1 = obj.transform.FindChild("Award/pipe1/Progress Bar").gameObject.GetComponent<UISlider>();

            Transform trans3 = obj.transform.FindChild("Award/pipe2/icon_gold/Sprite");
            // The currency icons may be missing from the prefab, in which case null is passed on
            // instead.
            UISprite iconGold = null != trans3 ? trans3.GetComponent<UISprite>() : null;
            trans3 = obj.transform.FindChild("Award/pipe2/icon_diamond/Sprite");
            UISprite iconDiamond = null != trans3 ? trans3.GetComponent<UISprite>() : null;
            
            ShowStageProductInfo(stageListData, capSlider1, prodSpeed1, capCount1, iconGold, iconDiamond, curCap);
        }
    }
}
