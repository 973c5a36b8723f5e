/*
 * Shows the social energy tab: the received and sent energy counts, and one row per friend in the
 * list the server returns, each row with a button to accept that friend's energy and give one
 * back, plus a right-hand button that accepts from all listed friends. The layout prefab loads
 * asynchronously, and OnLoadUIFinished sets the root that every later GetRoot lookup needs. Each
 * activation subscribes the row-button event and requests the energy list. A successful reply
 * stores the counts and friends, then OnShow rebuilds the scroll list. Both accept paths update
 * the counters, labels and rows locally after an OK reply, without requesting the list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Event;

namespace Welvavex.Logic.UI.Frame
{
    public class SocialPowerFrame : GUIFrameDefaultImpl, TabContentFrameBase
    {
        /// <summary>
        /// Cached "right" child of the root, found on the first OnShow. It holds the drag area, the
        /// viewport corner markers, the energy panels and the accept-all button.
        /// </summary>
        GameObject background;
        /// <summary>
        /// Instance of the scroll prefab, created with no parent under the frame root, so OnShow
        /// and OnRelease destroy it themselves.
        /// </summary>
        GameObject scroll;
        protected TabWidgets tabWidget;
        /// <summary>
        /// Set from the energy list reply. Both accept paths refuse to send while it is zero or
        /// less, and each accepted friend lowers it by one, floored at zero.
        /// </summary>
        int recieve;
        /// <summary>
        /// Set from the same reply. It drops by one when an accepted friend is not yet marked with
        /// gift 1, floored at zero.
        /// </summary>
        int send;

        /// <summary>
        /// Friends from the last successful reply. Accepted entries are removed, so the list tracks
        /// rows that are still waiting.
        /// </summary>
        List<playerFriend> recommendFriend = new List<playerFriend>();
        /// <summary>
        /// Row object per player_id, filled in OnShow and read by both accept handlers.
        /// Dictionary.Add throws if the server list repeats a player_id.
        /// </summary>
        public Dictionary<string, GameObject> gameObjectsDic = new Dictionary<string, GameObject>();

        string Scroll_Prefab = "UI/Prefab/Layer_Background/Social/FriendRootScrollPower.prefab";
        string Friend_Prefab = "UI/Prefab/Layer_Background/Social/FindFriendpower.prefab";

        public SocialPowerFrame(int id)
            : base(id)
        {
        }

		/// <summary>
		/// The loader calls back the method named by the string, so OnLoadUIFinished must keep that
		/// name and signature.
		/// </summary>
		override public void OnLoadAsset() {
			base.OnLoadAsset();
			string prefab = "UI/Prefab/Layer_Background/Social/socialprower.prefab";
			IResFact.Inst().LoadAssetAsync(prefab, this, "OnLoadUIFinished");
		}

        private void OnLoadUIFinished(string name, AssetRef asset)
        {           
			GameObject go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			asset.AddRef();
			SetRoot(go);

			// Only the accept-all button is wired directly. The row buttons raise the global
			// eGivePowerToFriend event instead.
			buindBtnHandle(go.transform.FindChild("right/Button").gameObject,acceptAllEnergy);
        }

        #region override
        public override void OnActive()
        {
            base.OnActive();
			// Paired with the removal in OnDeactive, so handlers do not pile up across
			// activations.
			GUIEventMgr.funcs[GUIFrameEventID.eGivePowerToFriend] += OnGivePowerToFriend;
            // updata answers asynchronously: ReFresh fills the id and friend count at once, while
            // the energy labels and rows appear only when the reply arrives.
            updata();
            ReFresh();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
			GUIEventMgr.funcs[GUIFrameEventID.eGivePowerToFriend] -= OnGivePowerToFriend;
        }

        public override void OnRelease()
        {
            if (scroll != null)
            {
                GameObject.Destroy(scroll);
            }
            base.OnRelease();
        }
        #endregion

        void OnShow()
        {
            // OnShow rebuilds from scratch: the old scroll and its rows are destroyed here, and
            // gameObjectsDic is cleared below before new rows are added.
            if(scroll != null){
                GameObject.Destroy(scroll);
                scroll = null;
            }            

            AssetRef asset = IResFact.Inst().LoadAssetImmediately(Scroll_Prefab);            
			scroll = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            GameObject anchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor scroll_UIAnchor = anchor.GetComponent<UIAnchor>();            
            Camera UI_Camera = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            scroll_UIAnchor.uiCamera = UI_Camera;

            GameObject Offset = anchor.transform.FindChild("Offset").gameObject;
            Offset.transform.localPosition = new Vector3(Offset.transform.localPosition.x, 1000, Offset.transform.localPosition.z);
            GameObject viewcamera = anchor.transform.FindChild("View Camera").gameObject;
            UIViewport viewport = viewcamera.GetComponent<UIViewport>();
            viewport.sourceCamera = UI_Camera;

            // Looked up once and reused. It must be set before RePowList runs below, because
            // RePowList reads it.
            if (null == background)
            {
                background = GetRoot().transform.FindChild("right").gameObject;
            }

            // Dragging on the background and on each row moves the same view camera, and the
            // viewport clips to the TopLeft and BottomRight markers under background.
            UIDragCamera dragcamera = background.GetComponent<UIDragCamera>();
            UIDraggableCamera draggablecamera = viewcamera.GetComponent<UIDraggableCamera>();
            dragcamera.draggableCamera = draggablecamera;
            viewport.topLeft = background.transform.FindChild("TopLeft");
            viewport.bottomRight = background.transform.FindChild("BottomRight");

            // set the number of power show
            RePowList();            

            gameObjectsDic.Clear();

            Debug.Log("RF : " + recommendFriend.Count.ToString());
            foreach (playerFriend pf in recommendFriend)
            {

                AssetRef resAsset = IResFact.Inst().LoadAssetImmediately(Friend_Prefab);
				GameObject friend = GameObject.Instantiate(resAsset.Asset, Vector3.zero, Quaternion.identity) as GameObject; 
                UICheckbox checkbox = friend.GetComponent<UICheckbox>();

                // Every row uses Offset as its radio root, so all the row checkboxes form one
                // group.
                checkbox.radioButtonRoot = Offset.transform;
                friend.transform.parent = Offset.transform;
                friend.transform.localScale = Vector3.one;
                // Scale and position are reset after parenting. UITable.Reposition below lays the
                // rows out.
                friend.transform.localPosition = Vector3.zero;

                UIDragCamera f_darg = friend.GetComponent<UIDragCamera>();
                f_darg.draggableCamera = draggablecamera;

                // set content of each child
                friend.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = "Lv." + pf.level.ToString();
                friend.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = pf.player_name;
                friend.transform.FindChild("content").gameObject.GetComponent<UILabel>().text = pf.self_status;
                UITextureWrap uiTexture = (UITextureWrap)friend.transform.Find("Friend_Icon/Army_Icon").GetComponent("UITextureWrap");
                // The head icon comes from the role info of the friend's show_hero_id, in the
                // large size.
                uiTexture.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(UData.Formula_cs.GetRoleInfo(pf.show_hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);

                // Hidden until an accept path enables it for this row.
                friend.transform.FindChild("gotit").gameObject.GetComponent<UILabel>().enabled = false;

                // set the event handle
                BtnMonoHandler monohandle = friend.transform.FindChild("GiveButton").GetComponent<BtnMonoHandler>();
				monohandle.eventID = GUIFrameEventID.eGivePowerToFriend;
				// The row button raises eGivePowerToFriend with the player_id as its message,
				// which OnGivePowerToFriend receives as command and uses to find this row in
				// gameObjectsDic.
				monohandle.EventMsg=  pf.player_id;

                gameObjectsDic.Add(pf.player_id, friend);
            }

            // Runs once, after all rows are parented, so the table lays them out together.
            UITable ut = Offset.GetComponent<UITable>();
            ut.Reposition();

            scroll.transform.localPosition = new Vector3(0, 0, -10);
            anchor.transform.localScale = new Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1);
            
        }

        //this is the function depend on the number of recommend playerfriend list
        public void RePowList()
        {
            // With at least one friend, shows the power panel and the accept-all button. With an
            // empty list, shows the tips panel and hides the button.
            if (0 < recommendFriend.Count)
            {
                background.transform.FindChild("background/social_power").gameObject.SetActiveRecursively(true);
                background.transform.FindChild("background/social_energy_tips").gameObject.SetActiveRecursively(false);
                background.transform.FindChild("Button").gameObject.SetActiveRecursively(true);
            }
            else
            {
                background.transform.FindChild("background/social_power").gameObject.SetActiveRecursively(false);
                background.transform.FindChild("background/social_energy_tips").gameObject.SetActiveRecursively(true);
                background.transform.FindChild("Button").gameObject.SetActiveRecursively(false);
            }
        }

        #region TabContentFrameBase
        public void SetWidget(TabWidgets aWidget)
        {
            tabWidget = aWidget;
        }

        public void SetTabBaseFrame(GUIFrame frame)        {
        }

        #endregion
        public void ReFresh()
        {
            Welvavex.Base.Util.Logger.LogMsg("ReFresh RoleAttribute");
            // Stays null until SetWidget is called, so the refresh is skipped before then.
            if (tabWidget != null)
            {
                tabWidget.ReFreshSomething();
            }

            GetRoot().transform.
            	FindChild("left/id").
                gameObject.GetComponent<UILabel>().text = UData.LocalUserData.GetInstance().userid;
            // The count comes from the full friend list in SocialData, not from recommendFriend.
            GetRoot().transform.
            	FindChild("left/num").
                gameObject.GetComponent<UILabel>().text = UData.SocialData.Get().friend.Count.ToString();
            
        }

        void updata()
        {
            // The callback lifts the block before checking the code, so it is released on both
            // success and error.
            UIUtil.BlockScreenForWaiting(true);
            CTSlistEnergy msg = new CTSlistEnergy();

            SocketClient.ShareInstance().SendMsg(msg, (Jd) =>
            {
                STClistEnergy st = new STClistEnergy();
                st.Parse(Jd);
                UIUtil.BlockScreenForWaiting(false);
                // Only a success reply replaces the counts and rebuilds the rows. An error leaves
                // the previous screen as it is and dispatches "nethint" with the code.
                if (st.code == ErrorCode.OK)
                {   
                    recieve = st.Recieve_count;
                    send = st.Send_count;
                    GetRoot().transform.FindChild("left/InputName/Label").GetComponent<UILabel>().text = recieve.ToString();
                    GetRoot().transform.FindChild("left/InputID/Label").GetComponent<UILabel>().text = send.ToString();
                    recommendFriend.Clear();
                    recommendFriend.AddRange(st.Friends);
                    OnShow();
                }
                else
                {
                    Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("nethint", st.code);
                }
            }
            );
        }
        // Build event and delegate
        void buindBtnHandle(GameObject btn, Welvavex.Logic.UI.MonoHandler.EventDelegate cb,string EventMsg = "")
        {
            BtnMonoHandler handler = null;
            if (null == (handler = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
            {
                handler = btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            }
            handler.EventMsg = EventMsg;
            handler.Attach(cb);
        }

        //accept the energy of all recommend friends
        void acceptAllEnergy(string command)
        {
            // With no energy left, a tip is shown and nothing is sent. An empty friend list
            // returns without any message.
            if (recieve <= 0)
            {                
                MessageBox.Show(UData.Formula_cs.GetErrorStringByErrorCode(UData.ELogicErrorCode.eAcceptEnergy_NotExistEnergy), EMsgBoxType.eTips);
                return;
            }

            if (recommendFriend.Count <= 0)
            {
                return;
            }
            UIUtil.BlockScreenForWaiting(true);
            CTSacceptAllEnergy msg = new CTSacceptAllEnergy();
            SocketClient.ShareInstance().SendMsg(msg, (Jd) =>
            {
                 
                STCacceptAllEnergy st = new STCacceptAllEnergy();
                st.Parse(Jd);
                UIUtil.BlockScreenForWaiting(false);
                if (st.code == ErrorCode.OK)
                {
                    playerFriend pf;
                    GameObject _go;
                    List<playerFriend> list = new List<playerFriend>();

                    // A friend is accepted only while recieve is above zero and the friend is
                    // still found in SocialData. Example: recieve 2, send 5, three friends with
                    // gift 0, 1, 0. The first leaves recieve 1 and send 4. The second leaves
                    // recieve 0 and send 4. The third is skipped and stays listed.
                    foreach (playerFriend p in recommendFriend)
                    {
                        pf = UData.SocialData.Get().getFrindbyId(p.player_id);                        

                        if (pf != null && 0 < recieve)
                        {
                            
                            _go = gameObjectsDic[p.player_id];
                            if (_go != null)
                            {

                                _go.transform.FindChild("GiveButton").gameObject.SetActiveRecursively(false);
                                _go.transform.FindChild("gotit").gameObject.GetComponent<UILabel>().enabled = true;

                                list.Add(p);
                                if (0 < send && pf.gift!=1)
                                {
                                    send = send - 1;
                                    pf.gift = 1;
                                }
                                
                                if (send < 0)
                                {
                                    send = 0;
                                }

                                recieve = recieve - 1;
                                if (recieve < 0)
                                { recieve = 0; }
                            }
                        }
                    }

                    // Removal waits until after the loop because a List cannot be changed while
                    // foreach enumerates it.
                    foreach (playerFriend accepted in list)
                    {
                        recommendFriend.Remove(accepted);
                    }

                    GetRoot().transform.FindChild("left/InputName/Label").GetComponent<UILabel>().text = recieve.ToString();
                    GetRoot().transform.FindChild("left/InputID/Label").GetComponent<UILabel>().text = send.ToString();

                    // The success message is shown even when the loop accepted no friend.
                    MessageBox.Show(UData.Formula_cs.GetErrorStringByErrorCode(UData.ELogicErrorCode.eAcceptEnergy_Success), EMsgBoxType.eTips);
                }
                else
                {
                    Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("nethint", st.code);
                }
            }
            );
        }
        //accept one friend's energy and give back
        void OnGivePowerToFriend(GameObject go, UnityEngine.Object obj, string command)
        {
            // Same guard as the accept-all path: with no energy left, nothing is sent.
            if (recieve <= 0)
            {                
                MessageBox.Show(UData.Formula_cs.GetErrorStringByErrorCode(UData.ELogicErrorCode.eAcceptEnergy_NotExistEnergy),  EMsgBoxType.eTips);
                return;
            }
                    

            // Both lookups happen before sending, and the callback uses these captured values.
            playerFriend pf = UData.SocialData.Get().getFrindbyId(command);
            GameObject _go = gameObjectsDic[command];

            UIUtil.BlockScreenForWaiting(true);
            CTSacceptEnergyAndGiveBack msg = new CTSacceptEnergyAndGiveBack();
            msg.PlayerId = command;
            SocketClient.ShareInstance().SendMsg(msg, (Jd) =>
            {
                STCacceptEnergyAndGiveBack st = new STCacceptEnergyAndGiveBack();
                st.Parse(Jd);
                UIUtil.BlockScreenForWaiting(false);
                if (st.code == ErrorCode.OK)
                {
                    if (pf != null)
                    {
                        _go.transform.Find("GiveButton").gameObject.SetActiveRecursively(false);
                        _go.transform.Find("gotit").gameObject.GetComponent<UILabel>().enabled = true;

                        recieve = recieve - 1;
                        if (recieve < 0)
                        { recieve = 0; }
                        
                        // Unlike the accept-all path, send drops here without first checking that
                        // it is above zero, and the floor below then brings it back. Example: send
                        // 0 with gift 0 becomes -1, then 0.
                        if (pf.gift != 1)
                            send = send - 1;

                        if (send < 0)
                        {
                            send = 0;
                        }

                        // Marks this friend as already given to, so a later accept does not lower
                        // send again.
                        pf.gift = 1;
                        GetRoot().transform.FindChild("left/InputName/Label").GetComponent<UILabel>().text = recieve.ToString();
                        GetRoot().transform.FindChild("left/InputID/Label").GetComponent<UILabel>().text = send.ToString();
                        
                        RePowList();

                        // Removes the first entry whose id matches. If none matches, Find returns
                        // null and Remove leaves the list unchanged.
                        recommendFriend.Remove(recommendFriend.Find((playerFriend p) => { return p.player_id == command; }));

                        MessageBox.Show(UData.Formula_cs.GetErrorStringByErrorCode(UData.ELogicErrorCode.eAcceptEnergy_Success),EMsgBoxType.eTips);
                    }
                }
                else
                {
                 
                }
            });
        }
    }
}
