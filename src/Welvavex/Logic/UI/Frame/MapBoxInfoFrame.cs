/*
 * Shows one map reward box for a given map and difficulty: its rewards, the stars it needs, and
 * which of the open button, locked button or opened label is visible. The map, difficulty and box
 * type are set (for example through SetActiveNecessaryData) before activation, because OnActive
 * reads them to refresh the UI and fill itemList and itemNumList. While active, the frame handles
 * the back and open-box UI events. Opening checks eligibility and sends a reward request with the
 * screen blocked. On success it updates local user data, swaps to the gift frame and has the map
 * selection frame refresh its box states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Audio;
using Welvavex.Logic.Stage;


namespace Welvavex.Logic.UI.Frame
{
    public class MapBoxInfoFrame : GUIFrameDefaultImpl
    {
        public int mapId;
        public EStageDifficulty mapDiff;
        public EBoxType boxType;
        private string prefabPath = "UI/Prefab/Layer_Background/BoxGift.prefab";
        private List<int> itemList = null;
        private List<int> itemNumList = null;
        private string starNumNeededGoPath = "num";
        private string Btn_EnableGoPath = "BannerBtn1/btn1";
        private string Btn_DisableGoPath = "BannerBtn1/btn2";
        private string labelOpened = "getgift1";
        /// <summary>
        /// Slot path format; slots are numbered from 1, so index 1 gives Gift/Gift1.
        /// </summary>
        private string giftGift = "Gift/Gift{0}";

        /// <summary>
        /// Number of gift slots UpdateAward handles; slots beyond the reward count are hidden.
        /// </summary>
        public int MAX_REWARD_COUNT = 4;
        /// <summary>
        /// Holds the extra reference taken in OnLoadFinished until OnRelease releases it.
        /// </summary>
        private AssetRef frameAsset = null;

        public MapBoxInfoFrame(int id) : 
            base(id)
        {
        }

        /// <summary>
        /// Bound to MAP_INFO_BACK while active; returns to the previous frame.
        /// </summary>
        public virtual void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        public virtual void OpenBox(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Eligibility is computed again on click, so a request is sent only if the formula
            // still allows it at that moment.
            EOpenState openEnableState = Formula_cs.IsBoxOpenEnable(mapId, mapDiff,boxType);
            switch (openEnableState)
            {
                case EOpenState.eOpenEnabel:
                    Logger.LogMsg(" Open Box! ");

                    //发送服务器数据
                    CTSgetMapReward sendMsg = new CTSgetMapReward();
                    sendMsg.MapID = mapId;
                    // The difficulty sent comes from the current map state, not from mapDiff.
                    sendMsg.Difficult = (int)IGameMapFactory.GetInstance().GetCurMapDifficulty();
                    // The box index sent is boxType minus one, so a box type whose value is 1
                    // becomes index 0.
                    sendMsg.BoxIndex = (int)boxType - 1;                    

                    // Blocks input until the reply arrives; the callback unblocks first, so the
                    // screen is freed on both error and success.
                    UIUtil.BlockScreenForWaiting(true);

                    IGameNetFactory.GetInstance().SendMsg(sendMsg, (SimpleJson.JsonObject jo) => {

                        UIUtil.BlockScreenForWaiting(false);

                        STCgetMapReward ret = new STCgetMapReward();
                        ret.Parse(jo);

                        if (ret.code != ErrorCode.OK)
                        {
                            // On error the code is only dispatched as a nethint event; local data
                            // and the UI stay unchanged.
                            EventSystem.Instance().DispatchEvent("nethint", ret.code);
                        }
                        else
                        {
                            //更新UData Api
                            LocalUserData.GetInstance().UpdateMapRewardData(mapId, (int)mapDiff, (int)boxType - 1);                            

                            // Uses the reward lists filled by UpdateAward during the last refresh.
                            ForwardGetGiftFrame();
                            
                            // The result is cast and used directly, so this path relies on the map
                            // selection frame being registered.
                            SelectMapFrame smFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectMapFrame) as SelectMapFrame;
                            smFrame.UpdateMapBoxState();
                        }

                    });

                    break;
                case EOpenState.eOpenDisable:
                    Logger.LogMsg(" eOpenDisable ! ");
                    break;
                case EOpenState.eNull:
                    Logger.LogMsg(" eNull ! ");
                    break;
                default:
                    Logger.Assert(false, " EOpenState type :" + openEnableState + "  not found!");
                    break;
            }
        }

        /// <summary>
        /// Reads itemList.Count directly, so UpdateAward must have filled the list. With no rewards
        /// it asserts and stays on this frame; otherwise it backs out and opens the gift frame with
        /// the parallel item and count lists.
        /// </summary>
        public void ForwardGetGiftFrame()
        {
            int itemCount = itemList.Count;
            if (0 >= itemCount)
            {
                Logger.Assert(false, "no reward data!");
                return;
            }

            GUIFrameMgrFactory.GetInstance().BackFrame();
            UICommonUtil.ForwardGetGiftFrame(itemList , itemNumList );

        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();

            // Drops the previous box's rewards; ReFreshUI reloads them for the current box.
            itemList = null;
            itemNumList = null;

            // Handlers are added here and removed in OnDeactive, so one activation adds each
            // handler once.
            GUIEventMgr.funcs[(ushort)EUIEvent.MAP_INFO_BACK] += FormBack;
            GUIEventMgr.funcs[(ushort)EUIEvent.MAP_GET_BOX] += OpenBox;

            ReFreshUI();

        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(ushort)EUIEvent.MAP_INFO_BACK] -= FormBack;
            GUIEventMgr.funcs[(ushort)EUIEvent.MAP_GET_BOX] -= OpenBox;
            
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
            
        }

        /// <summary>
        /// Keeps an extra asset reference and starts with all three state controls hidden, since
        /// every HideOpenBtn flag defaults to false.
        /// </summary>
        private void OnLoadFinished( string name, AssetRef asset )
        {
            frameAsset = asset;
            frameAsset.AddRef();

            GameObject obj = InstantiateFrame(asset.Asset);
            SetRoot(obj);

            HideOpenBtn();
        }

        public override void OnRelease() 
        {
            base.OnRelease();
            if (null != frameAsset)
            {
                frameAsset.Release();
                frameAsset = null;
            }

        }

        public void SetActiveNecessaryData(int aMapId, EStageDifficulty diff, EBoxType eBoxType )
        {
            mapId = aMapId;
            mapDiff = diff;
            boxType = eBoxType;
        }


        /// <summary>
        /// Each flag sets the visibility of one control: the enabled button, the disabled button
        /// and the opened label. A child that is not found is skipped.
        /// </summary>
        private void HideOpenBtn(bool enable = false, bool disable = false, bool aNull = false  )
        {

            GameObject root = GetRoot();
            if (null == root)
            {
                Logger.Assert(false, " MapBoxFrame dog is Null! ");
                return;
            }
            
            UnityEngine.Transform tran = root.transform.FindChild(Btn_EnableGoPath);
            HiddenTranGo(tran, enable);
            
            tran = root.transform.FindChild(Btn_DisableGoPath);
            HiddenTranGo(tran, disable);

            tran = root.transform.FindChild(labelOpened);
            HiddenTranGo(tran , aNull);

        }

        /// <summary>
        /// Shows exactly one state control: eNull shows the opened label, eOpenDisable the disabled
        /// button and eOpenEnabel the enabled button. It then refreshes rewards and the star count.
        /// </summary>
        private void ReFreshUI()
        {
            EOpenState openEnableState = Formula_cs.IsBoxOpenEnable(mapId, mapDiff, boxType );
            switch (openEnableState)
            {
                case EOpenState.eNull:
                    HideOpenBtn(false, false, true);
                    break;
                case EOpenState.eOpenDisable:
                    HideOpenBtn(false,true,false);
                    break;
                case EOpenState.eOpenEnabel:
                    HideOpenBtn(true, false, false);
                    break;
                default:
                    Logger.Assert(false, " EOpenState type :" + openEnableState + "  not found!");
                    break;
            }


            //设置奖励内容
            UpdateAward();
            UpdateStar();

        }

        /// <summary>
        /// Returns quietly if the root or the num child is missing.
        /// </summary>
        private void UpdateStar()
        {
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }
            Transform starNumNeededTran = root.transform.FindChild(starNumNeededGoPath);
            if( null == starNumNeededTran )
            {
                return;
            }

            UILabel text = starNumNeededTran.GetComponent(typeof(UILabel)) as UILabel;
            // Shows the number of stars this box needs, as given by Formula_cs.
            text.text = Formula_cs.GetBoxStarOpenNeeded(mapId, mapDiff, boxType).ToString();
        }

        private void UpdateAward()
        {
            // Fills itemList and itemNumList as parallel lists: item i pairs with count i.
            Formula_cs.GetBoxRewardList(mapId, mapDiff, boxType, out itemList, out itemNumList);

            int itemCount = 0;
            int validItemCount = 0;

            // Slots are numbered from 1, so reward 0 goes to Gift1. After the loop, validItemCount
            // equals the reward count.
            for (int i = 0, iEnd = itemList.Count; i < iEnd; ++i)
            {
                itemCount = i + 1;
                ShowOneAward(itemCount, itemList[i], itemNumList[i]);
                validItemCount = itemCount;
            }

            // Hides the remaining slots. With 2 rewards and MAX_REWARD_COUNT 4, Gift3 and Gift4
            // are deactivated; slots that are not found are skipped.
            if (validItemCount < MAX_REWARD_COUNT)
            {
                for (; validItemCount < MAX_REWARD_COUNT; validItemCount++)
                {
                    string goPath = string.Format(giftGift, validItemCount + 1);
                    Transform tran = GetRoot().transform.FindChild(goPath);
                    if (null == tran)
                    {
                        continue;
                    }
                    tran.gameObject.SetActiveRecursively(false);
                }
            }
        }

        /// <summary>
        /// Activates slot Gift{index}, draws the item according to the type derived from its id,
        /// and sets the slot's name label.
        /// </summary>
        private void ShowOneAward(int index , int itemId , int itemNum )
        {
           
            GameObject root = GetRoot();
            if (null == root)
            {
                return;
            }

            string goPath = string.Format(giftGift, index);
            Transform tran = root.transform.FindChild(goPath);
            tran.gameObject.SetActiveRecursively(true);
            

             EIDType type = Formula_cs.GetIdType(itemId);

             UICommonUtil.DrawGiftByType(type, itemId, itemNum, tran.gameObject);
             UILabel name = GetRoot().transform.Find(goPath + "/name").gameObject.GetComponent<UILabel>();
             name.text = UICommonUtil.GetGiftName(type, itemId);

        }

        /// <summary>
        /// Visibility toggle that ignores a null transform.
        /// </summary>
        private void HiddenTranGo(UnityEngine.Transform tran, bool active)
        {
            if (null != tran)
            {
                tran.gameObject.SetActiveRecursively(active);
            }
        }


    }
}
