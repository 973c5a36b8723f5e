/*
 * Runs the arena shop screen: it draws a currency header and one grid cell for each entry in
 * LocalUserData.arenshop under the current shopType, and it handles the refresh and purchase
 * dialogs. Cells are created through AddItem when the frame activates. After that,
 * OnReFreshShopItem refills them in place, keys each one by its shop position in lShopList and
 * keeps the card object it builds in lShopListItem. A clicked cell carries its position in its
 * button message; ShowBuyBox stores that position in buyindex and BugArenaShop sends it to the
 * server. ArenaDataChanged events reach OpenShop, which either forwards the frame or redraws it in
 * place.
 */
using System.Collections.Generic;
using System;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Base.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class ArenaShop : ListFrameBase
    {
        /// <summary>
        /// Shop position picked in ShowBuyBox. BugArenaShop sends it, and the reply callback reads
        /// it again when the answer arrives, so it must still name the same cell at that point.
        /// </summary>
        private int buyindex;
        /// <summary>
        /// Key into LocalUserData.arenshop and the type sent with purchases and refreshes. It
        /// starts at 1, the only value that triggers the first-visit tutorial and the server
        /// notice.
        /// </summary>
        private int shopType = 1;
        /// <summary>
        /// Filled by Formula_cs.GetShopTypeTab through its ref parameter; a null value hides the
        /// token header in RefShopInfo.
        /// </summary>
        public string shopIcon = string.Empty;
        /// <summary>
        /// Card objects built inside cells, appended in fill order. ReFreshShopList destroys them
        /// by list position i alongside cell key i+1 and then clears the list.
        /// </summary>
        List<GameObject> lShopListItem = new List<GameObject>();  //用来存放商店界面上的Items
        /// <summary>
        /// Maps a shop position (the pos field, read from key 1 upward by ReFreshShopList) to its
        /// cell. Refresh mode looks cells up here, so every position must already be present.
        /// OnDeactive clears it, so each activation rebuilds it.
        /// </summary>
        Dictionary<int, GameObject> lShopList = new Dictionary<int, GameObject>();

        public ArenaShop(int id)    
            : base(id)
        {
        }
        /// <summary>
        /// Registered once for ArenaDataChanged. The cast assumes every event raised on that ID is
        /// an Event_ArenaDataChanged; any other type throws InvalidCastException.
        /// </summary>
        public void OpenShop(EventDataBase eData) 
        {
            Event_ArenaDataChanged vrData = (Event_ArenaDataChanged)eData;
            // The new shopType is used by the redraw below and by later purchases and refreshes.
            shopType = vrData.shopType;
            // refType 0 forwards to another frame. Any other value redraws the currency header and
            // refreshes the existing cells in place.
            if (0 == vrData.refType)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eArenaShop, false);
            }
            else{
                RefShopInfo();
                ReFreshShopList(1); //刷新已经存在的商店列表数据
            }
        }

        /// <summary>
        /// The event handler lives as long as the frame and is removed in OnDestroy, while the
        /// button handlers are tied to activation. The prefab and anchor paths are assigned before
        /// base.OnInitOnce runs.
        /// </summary>
        public override void OnInitOnce()
        {
            IEventFactory.GetInstance().RegisterEvent((int)EEventID.ArenaDataChanged, OpenShop);//商店信息
            framePrefabFile = "UI/Prefab/Layer_Background/ArenaShop/ArenaShop.prefab";
            listerPrefabFile = "UI/Prefab/Layer_Background/ArenaShop/ArenaShopScroll.prefab";
            topLeftGoPath = "content/TopLeft";
            bottomRightGoPath = "content/BottomRight";
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)EEventID.ArenaDataChanged, OpenShop);
            base.OnDestroy();
        }

        public override void OnActive()
        {
            base.OnActive();

            // These are removed in OnDeactive. Adding and removing must stay paired, or a
            // multicast delegate would call a handler twice on the next activation.
            GUIEventMgr.funcs[GUIFrameEventID.eArenaShopClose] += CloseRankFrame;
            GUIEventMgr.funcs[GUIFrameEventID.eBugArenaShop] += ShowBuyBox;
            GUIEventMgr.funcs[GUIFrameEventID.eRefArenaShop] += ShowRefBox;
            GUIEventMgr.EventRefreshUICB += RefAll;


            RefAll();
            // Mode 0 appends new cells through AddCardSoul. lShopList is empty at this point,
            // either after OnDeactive or on the first activation, so the clean-up branch in
            // ReFreshShopList is skipped.
            ReFreshShopList(0); //刷新已经存在的商店列表数据


            // The tutorial shows only for shop type 1 while the home-shop feature is still marked
            // as first-click; the matching notice to the server is sent from OnDeactive.
            if (shopType == 1 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeShop))
            {
                int iTutorialMsgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eHomeShop);
                UICommonUtil.ShowAssistant(iTutorialMsgId, true);
            }
        }

        /// <summary>
        /// Also subscribed to GUIEventMgr.EventRefreshUICB while the frame is active, so a global
        /// UI refresh redraws only the header and not the cells.
        /// </summary>
        public void RefAll()
        {
            RefShopInfo();
        }

        public override void OnDeactive()
        { 
            
            // Uses the same condition as the tutorial in OnActive, so leaving the type 1 shop
            // while the feature is still first-click reports the click to the server.
            if (shopType == 1 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeShop))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eHomeShop);
            }
            

            GUIEventMgr.funcs[GUIFrameEventID.eArenaShopClose] -= CloseRankFrame;
            GUIEventMgr.funcs[GUIFrameEventID.eBugArenaShop] -= ShowBuyBox;
            GUIEventMgr.funcs[GUIFrameEventID.eRefArenaShop] -= ShowRefBox;

            // Only the references are dropped here; the next OnActive builds the cells again from
            // scratch.
            lShopList.Clear();
            lShopListItem.Clear();

            GUIEventMgr.EventRefreshUICB -= RefAll;

            base.OnDeactive();
        }




        //------------------------刷新货币------------------------
        public void ShowRefBox(GameObject btnGo, UnityEngine.Object obj,string command)
        {
            // Text 100036 receives the literal "50" and the shop's currency name. OK calls
            // OnRefShop and cancel calls the empty OnRefShopNo.
            MessageBox.Show(MLangMgr.Inst().GetTextById(100036, new string[] { "50", GetCurRencyRef() }), EMsgBoxType.eOkAndCancelBtn, OnRefShop, OnRefShopNo);
        }
        public void OnRefShopNo()
        {
        }
        //刷新商店请求
        public void OnRefShop()
        {
            // The refresh is requested with mode 1 for the current shop type; the frame is redrawn
            // when the shop event (ArenaDataChanged) comes back.
            arenaHandler.ShowRankList(1, shopType);
        }

        public void AddCardSoul(string itemPrefabFile, GridContentUserData aData, UIGridContent.RefreshContentCallback callbacktion)
        {
            // Passes the fill callback on to base.AddItem with its last flag set to true;
            // ChallengeRecord passes false.
            base.AddItem(itemPrefabFile, aData, callbacktion, true);
        }

        public void RefShopInfo()
        {
            // GetShopTypeTab returns the title text and also writes shopIcon, so the icon check
            // below has to come after this call.
            GetRoot().transform.FindChild("Tittle/arena_shop").GetComponent<UILabel>().text = Welvavex.Logic.UData.Formula_cs.GetShopTypeTab(shopType, ref shopIcon);
            // Formula_cs.GetShopTypeTab fills shopIcon through the ref parameter. A null icon
            // hides the token icon, count and divider; an icon shows them again.
            if (shopIcon != null)
            {
                (GetRoot().transform.FindChild("token/token_icon").GetComponent(typeof(UITextureWrap)) as UITextureWrap).textureFileName = shopIcon;
                GetRoot().transform.FindChild("token/token_icon").gameObject.SetActive(true);
                GetRoot().transform.FindChild("token/num").gameObject.SetActive(true);
                GetRoot().transform.FindChild("token/pipe").gameObject.SetActive(true);
            }
            else
            {
                GetRoot().transform.FindChild("token/token_icon").gameObject.SetActive(false);
                GetRoot().transform.FindChild("token/num").gameObject.SetActive(false);
                GetRoot().transform.FindChild("token/pipe").gameObject.SetActive(false);
            }
            // The count is written even when the header is hidden. GetShopCionCountByType takes
            // the shop type, not a money type.
            GetRoot().transform.FindChild("token/num").GetComponent<UILabel>().text = LocalUserData.GetInstance().GetShopCionCountByType(shopType).ToString();
        }

        /// <summary>
        /// An isRef of 0 creates new cells through AddCardSoul; any other value refills the cells
        /// already in lShopList, found by each entry's pos. Entries are read with keys 1 to Count,
        /// so arenshop[shopType] must be keyed from 1 with no gaps; with 6 entries it reads keys 1
        /// to 6.
        /// </summary>
        private void ReFreshShopList(int isRef)
        {
            // Clean-up before the refill: each existing cell (keys 1 to Count) has its take marker
            // hidden and its collider re-enabled. The card objects built last time are destroyed
            // by list position, which needs lShopListItem to hold at least as many entries as
            // lShopList.
            if (0 < lShopList.Count)
            {
                for (int i = 0; i < lShopList.Count; i++)
                {
                    lShopList[i + 1].transform.FindChild("take").gameObject.SetActiveRecursively(false);
                    if (0 < lShopListItem.Count)
                    {
                        GameObject.Destroy(lShopListItem[i]);
                    }
                    lShopList[i + 1].GetComponent<BoxCollider>().enabled = true;
                }

                // Cleared so that OnReFreshShopItem appends the new card objects from index 0
                // again.
                lShopListItem.Clear();
            }
            for (int i = 0; i < LocalUserData.GetInstance().arenshop[shopType].Count; i++)
            {
                ArenaShopData shopdata = new ArenaShopData();
                // The field mapping is crossed: costNum takes item_num (shown as the "x" quantity)
                // and num takes price (shown on the button). index takes pos, which keys the cell
                // and the buy message.
                shopdata.id = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.item_id;
                shopdata.costNum = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.item_num;
                shopdata.costType = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.money_type;
                shopdata.index = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.pos;
                shopdata.num = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.price;
                shopdata.leftBuy = LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.leftBuy;
                if (isRef == 0)
                {
                    AddCardSoul("UI/Prefab/Layer_Background/ArenaShop/ArenaShopCell.prefab", shopdata, OnReFreshShopItem);
                }
                else
                {
                    // In refill mode the cell must already be in lShopList under this pos, or the
                    // lookup throws KeyNotFoundException.
                    OnReFreshShopItem(shopdata, lShopList[LocalUserData.GetInstance().arenshop[shopType][i + 1].shoplist.pos]);
                }
            }
        }


        /// <summary>
        /// Fills one cell from an ArenaShopData, both as the grid callback and directly during a
        /// refresh. It registers the cell under shopdata.index, sets its buy state, labels and item
        /// card, and then repositions the UIGrid two levels above the cell.
        /// </summary>
        public void OnReFreshShopItem(GridContentUserData userData, GameObject itemGo)
        {
            ArenaShopData shopdata = (ArenaShopData)userData;
           
            BtnMonoHandler btn = null;
            if (null != itemGo.transform.GetComponent<BtnMonoHandler>()){
                btn = itemGo.transform.GetComponent<BtnMonoHandler>();
            }
            // Overwrites on refresh, so each position keeps a single cell.
            if (lShopList.ContainsKey(shopdata.index))
            {
                lShopList[shopdata.index] = itemGo;
            }
            else{
                lShopList.Add(shopdata.index, itemGo);
            }
            // When purchases remain, the take marker is hidden and any old BtnMonoHandler is
            // replaced by a new one whose message is the position; ShowBuyBox parses that back
            // into buyindex. When none remain, the marker shows and the handler is removed, so the
            // cell no longer raises eBugArenaShop.
            if (0 < shopdata.leftBuy)
            {
                itemGo.transform.FindChild("take").gameObject.SetActiveRecursively(false);
                
                if (null != btn)
                {
                    GameObject.Destroy(itemGo.transform.GetComponent<BtnMonoHandler>());
                }
    
                btn = itemGo.AddComponent<BtnMonoHandler>();
                btn.eventID = GUIFrameEventID.eBugArenaShop;
                btn.EventMsg = shopdata.index.ToString();
                }
            else
            {
                itemGo.transform.FindChild("take").gameObject.SetActiveRecursively(true);
                GameObject.Destroy(btn);
            }

            itemGo.transform.FindChild("num").GetComponent<UILabel>().text = "x" + shopdata.costNum;
            itemGo.transform.FindChild("Button/Label").GetComponent<UILabel>().text = shopdata.num.ToString();
            itemGo.transform.FindChild("Button/pricetype").GetComponent<UISprite>().spriteName = Formula_cs.GetCurrencyType(shopdata.costType);
            // The callbacks below capture shopItem. The value added to lShopListItem after
            // GetItemDataByID returns is null unless one of them has already assigned it by then.
            GameObject shopItem = null;
            // One callback per kind of item data, going by the objects they build: card,
            // equipment, rune and equipment fragment; the last two slots are null. Each callback
            // builds an icon under the cell's icon node, hides that icon's Label and sets
            // item_name.
            Formula_cs.GetItemDataByID(shopdata.id,
                obj =>
                {
                    var data = (all_cards_info.all_cards_info_data)obj;
                    // card_type 1, 2 and 3 build hero, soul and soldier cards. Any other type
                    // leaves shopItem null and only sets the name.
                    switch (data.card_type)
                    {
                        case 1:
                            shopItem = UICommonUtil.MakeHeroCard(data, itemGo.transform.FindChild("icon").gameObject);
                            shopItem.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                            break;
                        case 2:
                            shopItem = UICommonUtil.MakeSoulCard(data, shopdata.num, itemGo.transform.FindChild("icon").gameObject,true);
                            shopItem.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                            break;
                        case 3:
                            shopItem = UICommonUtil.MakeSoldierCard(data, shopdata.num, itemGo.transform.FindChild("icon").gameObject, false,true);
                            shopItem.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                            break;
                    }
                    itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.name);
                }, 
                obj =>
                {
                    var data = (equipment_info.equipment_info_data)obj;
                    var itemInfo = new itemInfo { item_id = shopdata.id, num = 0, type = 5 };
                    shopItem = UICommonUtil.MakeEquipCardSquare(itemInfo, itemGo.transform.FindChild("icon").gameObject);
                    shopItem.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                    itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.name);
                },
                obj =>
                {
                    var data = (rune_info.rune_info_data)obj;
                    shopItem = UICommonUtil.MakeRuneSquareCard(shopdata.id, shopdata.num, itemGo.transform.FindChild("icon").gameObject, true);
                    shopItem.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                    itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.name);
                    shopItem.transform.localScale = Vector3.one;
                }, 
                obj =>
                {
                    var data = (equipment_info.equipment_info_data)obj;
                    var itemInfo = new itemInfo { item_id = shopdata.id, num = 0, type = 5 };
                    shopItem = UICommonUtil.MakeEquipFragSquare(itemInfo, itemGo.transform.FindChild("icon").gameObject);
                    shopItem.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                    itemGo.transform.FindChild("item_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.name);
                }, null, null);

            // Appended in fill order, which ReFreshShopList relies on when it destroys these
            // objects by position.
            lShopListItem.Add(shopItem);
            ((itemGo.transform.parent.parent).GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        #region 公共方法

        /// <summary>
        /// Currency name for the refresh dialog, chosen by shop type: type 1 and any unknown type
        /// give text 9002, type 4 gives 9006 and type 5 gives 9007.
        /// </summary>
        public string GetCurRencyRef()
        {
            switch (shopType)
            {
                case 1:
                    return MLangMgr.Inst().GetText(9002);
                case 4:
                    return MLangMgr.Inst().GetText(9006);
                case 5:
                    return MLangMgr.Inst().GetText(9007);
                default:
                    return MLangMgr.Inst().GetText(9002);
            }
        }
        /// <summary>
        /// Currency name for a money type: type 1 gives text 9001, 2 gives 9002, 3 gives 9006, 4
        /// gives 9007 and any other gives 9002. Shop type 4 in GetCurRencyRef and money type 3 here
        /// both map to 9006.
        /// </summary>
        public string GetCurRencyName(int CurrencyType)
        {
            switch (CurrencyType)
            {
                case 1:
                    return MLangMgr.Inst().GetText(9001);
                case 2:
                    return MLangMgr.Inst().GetText(9002);
                case 3:
                    return MLangMgr.Inst().GetText(9006);
                case 4:
                    return MLangMgr.Inst().GetText(9007);
                default:
                    return MLangMgr.Inst().GetText(9002);  
            }
        }
        #endregion

        #region 商店购买按钮处理
        /// <summary>
        /// command is the cell's EventMsg set in OnReFreshShopItem, which holds the shop position;
        /// Convert.ToInt32 throws on non-numeric text. The dialog reads the price, money type and
        /// item_num for that position plus the name already on the cell, so the cell must have been
        /// filled. OK calls BugArenaShop, and cancel passes no callback.
        /// </summary>
        public void ShowBuyBox(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            buyindex = Convert.ToInt32(command);
            MessageBox.Show(MLangMgr.Inst().GetTextById(100038, new string[] { LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.price.ToString(), GetCurRencyName(LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.money_type), LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.item_num.ToString(), lShopList[buyindex].transform.FindChild("item_name").GetComponent<UILabel>().text }), EMsgBoxType.eOkAndCancelBtn, BugArenaShop, null);
        }
        public void BugArenaShop()
        {
            // The purchase request carries the shop type and position; the reply changes the cell
            // and local data only on ErrorCode.OK.
            CTSbuyItem back = new CTSbuyItem();
            back.Type = shopType;
            back.Pos = buyindex;

            // The callback reads shopType and buyindex when the reply arrives, not when the
            // request was sent.
            SocketClient.ShareInstance().SendMsg(back, js => {
                var brm = new STCbuyItem();
                brm.Parse(js);

                if (brm.code == ErrorCode.OK)
                {
                    // Zero or fewer purchases left puts the cell into the same sold-out state that
                    // OnReFreshShopItem uses: take marker shown and button handler removed.
                    if (0 >= brm.LeftBuy)
                    {
                        lShopList[buyindex].transform.FindChild("take").gameObject.SetActiveRecursively(true);
                        GameObject.Destroy(lShopList[buyindex].transform.GetComponent<BtnMonoHandler>());
                    }
                    // Redraws the header so the coin count is read again from LocalUserData.
                    RefShopInfo();
                    // Stored locally so the next ReFreshShopList draws the cell with the server's
                    // remaining count.
                    LocalUserData.GetInstance().arenshop[shopType][buyindex].shoplist.leftBuy = brm.LeftBuy;
                }
                else
                {
                    // Failures go to the nethint event with the server code, and the cell and
                    // local data stay unchanged.
                    EventSystem.Instance().DispatchEvent("nethint", brm.code);
                }
            });
        }
        #endregion

        #region 商店关闭按钮
        /// <summary>
        /// Bound to eArenaShopClose in OnActive; it returns to the previous frame.
        /// </summary>
        public void CloseRankFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {   
            GUIFrameMgrFactory.GetInstance().BackFrame();
           
            }
        #endregion
    }


    /// <summary>
    /// One battle-history row, filled from arenaHistory by ChallengeRecord.RefreshTeam and read
    /// back in its OnReFreshShopItem. playerRoleId is looked up through showCardID rather than
    /// copied from the record.
    /// </summary>
    public class RecordData : GridContentUserData
    {
        public string targetID;
        public int type;
        public int result;
        public int endTime;
        public int rankChange;
        public string targetName;
        public string showCardID;
        public int playerRoleId;
    }
}
