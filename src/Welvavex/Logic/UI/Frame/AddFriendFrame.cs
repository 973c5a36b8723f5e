/*
 * Lets the player find other players and send friend requests, either from a server-supplied
 * recommendation list or by searching for an ID or a nickname. After the prefab loads, initLogic
 * binds the three buttons, and each activation shows the user's ID and friend count and requests
 * recommendations. Each successful search or recommendation reply replaces the recommendFriend
 * data and calls ReFreshFriend, which rebuilds the scrolling list of player cells from scratch.
 * Search and recommendation replies are dropped once isFrameActive is false, which OnDeactive and
 * OnRelease set before tearing anything down. A successful friend request removes that player from
 * the list and rebuilds it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Base.Event;

namespace Welvavex.Logic.UI.Frame
{
		public class AddFriendFrame :GUIFrameDefaultImpl , TabContentFrameBase
		{
				/// <summary>
				/// Holds the main prefab asset; the AddRef taken in OnLoadFinished is balanced by
				/// the Release in OnRelease.
				/// </summary>
				protected AssetRef assetRef = null;
                                protected TabWidgets tabWidget = null;
				
				/// <summary>
				/// The result list currently built. ReFreshFriend replaces these two fields, and
				/// OnDeactive destroys and releases them.
				/// </summary>
				private AssetRef scrollRef = null;
				private GameObject scroll = null;	
				
				private string Scroll_Prefab = "UI/Prefab/Layer_Background/Social/FriendRootScroll_add.prefab";
				private string Friend_Prefab = "UI/Prefab/Layer_Background/Social/FindFriend.prefab";
				
				/// <summary>
				/// Players shown in the result list. Search replies replace its contents,
				/// recommendation replies replace the list object itself, and accepted requests
				/// remove entries.
				/// </summary>
				private List<playerFriend> recommendFriend = new List<playerFriend> ();
				/// <summary>
				/// Guards the asynchronous reply handlers so they do not rebuild the UI after the
				/// frame has been deactivated or released.
				/// </summary>
				private bool isFrameActive = false;
				public AddFriendFrame (int id)
						: base(id)
				{
				}

				public override void OnRelease ()
				{
						isFrameActive = false;
						base.OnRelease ();
						if (assetRef != null) {
								assetRef.Release ();
								assetRef = null;
						}
				}
				
				public override void OnActive ()
				{
						base.OnActive ();
						isFrameActive = true;
						ReFresh ();
				}

                        public override void OnDeactive()
				{
						// Cleared first, so any search or recommendation reply that arrives during
						// or after teardown is ignored.
						isFrameActive = false;

						if (null != scroll) {
								UnityEngine.Object.Destroy (scroll);
								scroll = null;
						}

						if (scrollRef != null) {

								scrollRef.Release ();
								scrollRef = null;
						}

										recommendFriend.Clear ();

						base.OnDeactive ();
				}


                  public void SetTabBaseFrame(GUIFrame frame)
                  {

                  }
				public void ReFresh()
				{
						Logger.LogMsg ("ReFresh RoleAttribute");
                                          if (null != tabWidget)
                                         {
                                                  tabWidget.ReFreshSomething();

                                         }

						root.transform.FindChild ("left/id").gameObject.GetComponent<UILabel> ().text = LocalUserData.GetInstance ().userid;
						root.transform.FindChild ("left/num").gameObject.GetComponent<UILabel> ().text = SocialData.Get ().friend.Count.ToString ();
						// The argument is unused; the call fetches a fresh recommendation list on
						// every refresh.
						recommendFriends(null);
				}

			
                         public void SetWidget(TabWidgets aWidget)
                         {
                                 tabWidget = aWidget;
                        }
		

				public override void OnLoadAsset ()
				{
						base.OnLoadAsset ();
						IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Social/AddFriend.prefab", this, "OnLoadFinished", true);
				}
		

				/// <summary>
				/// Called through the name string passed to LoadAssetAsync; its AddRef is balanced
				/// by the Release in OnRelease.
				/// </summary>
				protected virtual void OnLoadFinished (string name, AssetRef asset)
				{
						GameObject go = GameObject.Instantiate (asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
						asset.AddRef ();
						assetRef = asset;
			
						SetRoot (go);
				
						// Buttons are looked up under the root, so initLogic must run after
						// SetRoot.
						initLogic ();
				}
		
				private void initLogic ()
				{
						buindBtnHandle (GetRoot ().transform.FindChild ("left/IDButton").gameObject, OnFindFriendByID);
						buindBtnHandle (GetRoot ().transform.FindChild ("left/NameButton").gameObject, OnFindFriendByNickName);
						buindBtnHandle (GetRoot ().transform.FindChild ("right/Button").gameObject, recommendFriends);
				}

				/// <summary>
				/// Rebuilds the result view in four steps. It destroys any previous scroll object,
				/// instantiates a new scroll prefab, points the anchor and viewport at the default
				/// UI camera, then adds one FindFriend cell per entry and re-lays out the table. An
				/// empty list gives an empty scroll view.
				/// </summary>
				private void ReFreshFriend ()
				{
						//Close Scroll
						if (null != scroll) {
								UnityEngine.Object.Destroy (scroll);
								scroll = null;
						}

						scrollRef = IResFact.Inst().LoadAssetImmediately (Scroll_Prefab, true);
						scroll = GameObject.Instantiate (scrollRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;

						GameObject anchrod = scroll.transform.FindChild ("Anchor").gameObject;
				
						UIAnchor anchor = anchrod.GetComponent<UIAnchor> ();
						Camera defaultCamera = GUIFrameMgrFactory.GetInstance ().GetDefaultUICamera ();
						anchor.uiCamera = defaultCamera;
						GameObject offset = anchrod.transform.FindChild ("Offset").gameObject;
						GameObject viewCamera = anchrod.transform.FindChild ("View Camera").gameObject;
						UIViewport viewPort = viewCamera.GetComponent<UIViewport> ();
						viewPort.sourceCamera = defaultCamera;
						//让位移拖动排序算法正确
						GameObject dragCamera = this.GetRoot ().transform.FindChild ("right").gameObject;
			
						// Dragging on the frame's right area and dragging on any cell both drive
						// the same view camera, so the list scrolls wherever a drag starts. The
						// TopLeft and BottomRight children of that area bound the viewport.
						UIDragCamera parentScrollVew = dragCamera.GetComponent<UIDragCamera> ();
						UIDraggableCamera parentDrag = viewCamera.GetComponent<UIDraggableCamera> ();
						parentScrollVew.draggableCamera = parentDrag;
						
						viewPort.topLeft = dragCamera.transform.FindChild ("TopLeft");
						viewPort.bottomRight = dragCamera.transform.FindChild ("BottomRight");
						
						// Numbers the cells 1, 2, 3 and so on in list order; the number becomes
						// each cell's EventMsg for the eApplyForFriendShip event.
						int count = 1;
						foreach (playerFriend info in recommendFriend) {
                                                                Welvavex.Base.Res.AssetRef fliendRef = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(Friend_Prefab, true);	

                                                                GameObject friendFrame = GameObject.Instantiate(fliendRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;

								UICheckbox checkFriend	= friendFrame.GetComponent<UICheckbox>();
								// Using offset as radioButtonRoot makes all cells one radio group,
								// so checking one cell unchecks the others.
								checkFriend.radioButtonRoot = offset.transform;
								friendFrame.transform.parent = offset.transform;
								friendFrame.transform.localScale = Vector3.one;
								friendFrame.transform.localPosition = Vector3.zero;
								UIDragCamera childScrollVew = friendFrame.GetComponent<UIDragCamera> ();

								childScrollVew.draggableCamera = parentDrag;
								friendFrame.GetComponent<BtnMonoHandler>().EventMsg = ""+count++;
								friendFrame.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eApplyForFriendShip;
			
								// The cell's Button stores player_id as its message, and addFriend
								// reads its command argument as that ID.
								buindBtnHandle (friendFrame.transform.FindChild ("Button").gameObject, addFriend, info.player_id);
								friendFrame.transform.FindChild ("fight/fight_text").gameObject.GetComponent<UILabel> ().text = info.show_force.ToString ();
								friendFrame.transform.FindChild ("level").gameObject.GetComponent<UILabel> ().text = "Lv." + info.level.ToString ();
								friendFrame.transform.FindChild ("name").gameObject .GetComponent<UILabel> ().text = info.player_name;
                                                                 UITextureWrap UItextureWarp = (UITextureWrap)friendFrame.transform.Find("Friend_Icon/Army_Icon").GetComponent("UITextureWrap");								
								// The head icon comes from the role info of show_hero_id, in the
								// large size.
								UItextureWarp.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar (Formula_cs.GetRoleInfo (info.show_hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
						}
						
						UITable table = offset.GetComponent<UITable> ();
						table.Reposition ();
						scroll.transform.localPosition = new Vector3 (0f, 0f, -10f);
                                                UIAnchor ScrollAnchor = scroll.transform.FindChild("Anchor").GetComponent(typeof(UIAnchor)) as UIAnchor;
                                                // Scales the scroll anchor by
                                                // assetResoType.resolutionScale in x and y, leaving
                                                // z at 1.
                                                ScrollAnchor.transform.localScale = new Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1.0f);
						
				}
				
				/// <summary>
				/// Reuses the button's existing BtnMonoHandler or adds one, then sets its message
				/// and attaches cb.
				/// </summary>
				private void buindBtnHandle (GameObject btn, MonoHandler.EventDelegate cb, string EventMsg = "")
				{
						BtnMonoHandler Btnhd = null;
				  
						if (null == (Btnhd = btn.GetComponent (typeof(BtnMonoHandler)) as BtnMonoHandler)) {
								Btnhd = btn.AddComponent (typeof(BtnMonoHandler)) as BtnMonoHandler;
						}
				  
						Btnhd.EventMsg = EventMsg;
						Btnhd.Attach (cb);
				}

				private void OnFindFriendByID (string command)
				{
						UILabel input = GetRoot ().transform.FindChild ("left/InputName/Label").gameObject.GetComponent<UILabel> ();
						// Empty input shows the player-not-exists message and sends no request.
						if (input.text.Length > 0) {
								int playerid = -1;
								Int32.TryParse (input.text, out playerid);
								if (playerid == -1) {
										MessageBox.Show (Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists), EMsgBoxType.eTips);
										return;
								}
								// Convert.ToUInt32 throws for text that parses as an int but is
								// negative, such as "-5". The catch turns that case into the same
								// player-not-exists message.
								try {

										CTSgetFriendByID cts = new CTSgetFriendByID ();
										cts.UserId = Convert.ToUInt32 (input.text);
										SocketClient.ShareInstance().SendMsg(cts, (jd) =>
										{
											STCgetFriendByID stc = new STCgetFriendByID();
											stc.Parse(jd);
						                                    
											// The reply is parsed first, then discarded if the
											// frame has closed. On success the list holds at most
											// the one player found.
											if (!isFrameActive) return;
											if (stc.code == ErrorCode.OK) {
							                                         Debug.LogError("OnFindFrendID3");
												recommendFriend.Clear ();
                                                                                                                if (null != stc.Friend)
                                                                                                                {
                                                                                                                        recommendFriend.Add(stc.Friend);
                                                                                                                }

												ReFreshFriend ();
											} else { 
												MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists), EMsgBoxType.eTips);
										}
										});
								} catch (Exception) {
                                       MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists), EMsgBoxType.eTips);
								}
						} else {
								MessageBox.Show (Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists), EMsgBoxType.eTips);
						}
				}

				private void OnFindFriendByNickName (string command)
				{					
						UILabel input = (UILabel)GetRoot ().transform.FindChild ("left/InputID/Label").gameObject.GetComponent (typeof(UILabel));
						string nickName = input.text;
						Logger.LogWarning (" AddFriend OnFindFriendByNickName nickName : " + nickName);
						if (nickName.Length > 0) {
								// Follows the same flow as the ID search, but SocialData sends the
								// request and passes back a reply object already carrying code and
								// Friend.
								SocialData.Get ().getFriendByNickname (nickName, (stc) => {			
										if (!isFrameActive) return;
										if (stc.code == ErrorCode.OK) {
												recommendFriend.Clear ();
                                                                                                if (null != stc.Friend)
                                                                                                {
                                                                                                        recommendFriend.Add(stc.Friend);
                                                                                                }

												ReFreshFriend ();
                                                                              

										} else {
												MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists), EMsgBoxType.eTips);
										}
					
								});


						} else {
								MessageBox.Show (Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.ePlayerNotExists), EMsgBoxType.eTips);
						}
				}
	
				private void recommendFriends (string command)
				{
						CTSrecommendFriends cts = new CTSrecommendFriends ();
						SocialData.Get ().recommendFriends (cts, (stc) => {
								// Only an OK reply that reaches an active frame replaces the list;
								// any other reply leaves the current results shown.
								if (isFrameActive && stc.code == ErrorCode.OK) {
										recommendFriend = stc.Friends;
										ReFreshFriend ();
								}
						});
				}
				private void addFriend (string command)
				{
						// Sends a friend request for the player ID in command. An OK reply removes
						// the first matching entry, rebuilds the list and confirms. Self-add,
						// already-applied and already-friends codes each get their own message,
						// and any other code goes to the "nethint" event.
						CTSapply4Friend cts = new CTSapply4Friend ();
						cts.PlayerId = command;  
						SocketClient.ShareInstance().SendMsg(cts, (jd) =>
						{
							STCapply4Friend stc = new STCapply4Friend();
							stc.Parse(jd);

							if (stc.code == ErrorCode.OK) {
								playerFriend f = null;
								foreach (playerFriend info in recommendFriend) {

										if (info.player_id.Equals (command)) {
												f = info;
												break;
										}
								}

								if(null != f)
										recommendFriend.Remove (f);
								ReFreshFriend ();
                                                                MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eSendApplySucc), EMsgBoxType.eTips);
							}else if(stc.code==ErrorCode.FRIEND_CANNOT_ADD_SELF) {

					                                    MessageBox.Show (Formula_cs.GetErrorStringByErrorCode (ELogicErrorCode.eCannotAddSelf), EMsgBoxType.eTips);

                                                                } else if (stc.code == ErrorCode.FRIEND_ALREADY_APPLIED) {
					                                  MessageBox.Show (Formula_cs.GetErrorStringByErrorCode (ELogicErrorCode.eFriendAlreadyApplied), EMsgBoxType.eTips);

                                                                } else if (stc.code == ErrorCode.FRIEND_ALREADY_BE_FRIENDS) {
					                                  MessageBox.Show (Formula_cs.GetErrorStringByErrorCode (ELogicErrorCode.eFriendAlreadyBeFriends), EMsgBoxType.eTips);

							} else{
                                                                EventSystem.Instance().DispatchEvent("nethint", stc.code);
							}
						});
				}
		}
}
