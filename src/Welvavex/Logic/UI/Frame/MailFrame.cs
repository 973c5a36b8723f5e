/*
 * Shows the player's mail tab. On activation it registers two GUI event handlers, sorts the local
 * mail list by id from highest to lowest, builds a scrollable list with one entry per mail and
 * opens the first entry. Selecting an entry marks it read locally, sends a read request, and
 * rebuilds the content panel with the body, title, unread counter and up to four gift slots.
 * Claiming gifts sends a request; on success the mail is flagged as got, the slots are cleared and
 * the tab widget is asked to refresh. The list and content scroll objects are destroyed on rebuild
 * and on release.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using System;
using Welvavex.Base.NetWork ;

namespace Welvavex.Logic.UI.Frame
{
	public class MailFrame : GUIFrameDefaultImpl , TabContentFrameBase
	{
		#region 物品路径
		public const string GIFT_1 = "right/gift1";
		public const string GIFT_2 = "right/gift2";
		public const string GIFT_3 = "right/gift3";
		public const string GIFT_4 = "right/gift4";
		#endregion
		
		/// <summary>
		/// Per-entry "new" and "read" markers, in the same order as the sorted mail list, so a
		/// selection index can swap them.
		/// </summary>
		private List<GameObject> newSp = new List<GameObject>();
		private List<GameObject> readSp = new List<GameObject>();
		
		/// <summary>
		/// List scroll instance; updataMailList destroys and replaces it on each rebuild.
		/// </summary>
		private GameObject scroll;
		/// <summary>
		/// Content scroll instance for the selected mail.
		/// </summary>
		private GameObject scroll3;
		
		private UILabel title;
		private UILabel mailCount;
		
		private GameObject gift1;
		private GameObject gift2;
		private GameObject gift3;
		private GameObject gift4;
		
		/// <summary>
		/// Containers that gift icons are drawn into and cleared from.
		/// </summary>
		private GameObject root1;
		private GameObject root2;
		private GameObject root3;
		private GameObject root4;

		private UISprite frame1;
		private UISprite frame2;
		private UISprite frame3;
		private UISprite frame4;
		
		/// <summary>
		/// Unread count shown as "unread/total"; recomputed when the list is built and decremented
		/// when an unread mail is opened.
		/// </summary>
		private int unReadMailCount;
		
		/// <summary>
		/// Index into the sorted mail list of the mail on display.
		/// </summary>
		private int selectIndex;
		
		protected TabWidgets tabWidget;
		
		//---------------------------逻辑开始----------------------//
		public MailFrame(int id) : base(id)
		{
			
		}
		public override void OnInitOnce ()
		{
		}
		
		public override void OnActive ()
		{
			base.OnActive ();
			
			// Registered before the empty-list early return, so the removal in OnDeactive always
			// has a matching addition.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eMaillGetGift] += OnMaillGetGift;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eMaillistSelect] += OnMaillistSelect;
			
			// With no mail only the claim button is hidden; no list or content is built.
			if (LocalUserData.GetInstance().mails.Count == 0)
			{
				NoMails();
				return;
			}
			
			updataMailList();
			// The default argument opens index 0, the highest id after sorting.
			MaillistSelect();
		}
		public override void OnDeactive ()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eMaillGetGift] -= OnMaillGetGift;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eMaillistSelect] -= OnMaillistSelect;

			base.OnDeactive ();
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			
			// OnLoadFinished is named as the callback; it sets the root and caches the labels,
			// gift roots and frames the other methods use.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Intelligence/MailFrame.prefab", this, "OnLoadFinished", true);
		}
		
		private void OnLoadFinished(string name, AssetRef asset)
		{
			GameObject prefab = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			SetRoot(prefab);
			
			title = prefab.transform.FindChild("right/mail_title").gameObject.GetComponent(
				typeof(UILabel)) as UILabel;
			
			// Unread counter label, filled by updataMailcontentScroll.
			mailCount = prefab.transform.FindChild("left/num").gameObject.GetComponent<UILabel>();
			gift1 = prefab.transform.FindChild(GIFT_1).gameObject;
			gift2 = prefab.transform.FindChild(GIFT_2).gameObject;
			gift3 = prefab.transform.FindChild(GIFT_3).gameObject;
			gift4 = prefab.transform.FindChild(GIFT_4).gameObject;
			
			root1 = prefab.transform.FindChild("right/root1").gameObject;
			root2 = prefab.transform.FindChild("right/root2").gameObject;
			root3 = prefab.transform.FindChild("right/root3").gameObject;
			root4 = prefab.transform.FindChild("right/root4").gameObject;
			
			frame1 = prefab.transform.FindChild("right/gift1/Icon_under/frame").gameObject.GetComponent<UISprite>();
			frame2 = prefab.transform.FindChild("right/gift2/Icon_under/frame").gameObject.GetComponent<UISprite>();
			frame3 = prefab.transform.FindChild("right/gift3/Icon_under/frame").gameObject.GetComponent<UISprite>();
			frame4 = prefab.transform.FindChild("right/gift4/Icon_under/frame").gameObject.GetComponent<UISprite>();
		}
		
		/// <summary>
		/// Rebuilds the mail list from LocalUserData, one instantiated entry per mail under the
		/// Offset table.
		/// </summary>
		public void updataMailList ()
		{
			if (null != scroll)
			{
				UnityEngine.Object.Destroy (scroll);
				scroll = null;
			}
			
			List<Mail> mails = LocalUserData.GetInstance().mails;
			if(mails.Count < 1)
				return;
			
			// Sorts the shared list in place, so selectIndex, newSp, readSp and each entry's
			// EventMsg all refer to this order.
			mails.Sort(SortMailList);
		
			AssetRef res = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/mail/themeScroll.prefab", true);
			scroll = UnityEngine.Object.Instantiate(res.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			GameObject Anchor = scroll.transform.FindChild("Anchor").gameObject;
			UIAnchor uai = Anchor.GetComponent<UIAnchor>();
			
			Camera cam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
			// The anchor and viewport both follow the default UI camera.
			uai.uiCamera = cam;
			
			GameObject item_offset = Anchor.transform.FindChild("Offset").gameObject;
			GameObject size_object = uai.transform.FindChild("View Camera").gameObject;
			
			UIViewport uiv = size_object.GetComponent<UIViewport>();
			uiv.sourceCamera = cam;
			
			GameObject left = GetRoot().transform.FindChild("left").gameObject;
			
			UIDraggableCamera uiperson = size_object.GetComponent<UIDraggableCamera>();
			// The viewport's clip corners come from marker objects in the frame's left panel.
			uiv.topLeft = left.transform.FindChild("TopLeft");
			uiv.bottomRight = left.transform.FindChild("BottomRight");
			// Starts at the total and drops by one per read mail; e.g. 5 mails with 2 read gives
			// 3.
			unReadMailCount = mails.Count;
			newSp.Clear();
			readSp.Clear();
			for(int i = 0;i<mails.Count;i++)
			{
				AssetRef pREs = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/mail/theme.prefab", true);
				GameObject mail = UnityEngine.Object.Instantiate(pREs.Asset, Vector3.zero, Quaternion.identity) as GameObject;
				
				//add the checkbox to the content,
				UICheckbox group = mail.GetComponent<UICheckbox>();
				// A shared radio root makes the entries act as one radio group.
				group.radioButtonRoot = item_offset.transform;
				
				UILabel title = mail.transform.FindChild("GameObject/name").gameObject.GetComponent<UILabel>();
				title.text = mails[i].mail.title;
				
				UILabel sender = mail.transform.FindChild("GameObject/content").gameObject.GetComponent<UILabel>();
				sender.text = mails[i].mail.sender;

				UILabel time = mail.transform.FindChild("GameObject/time").gameObject.GetComponent<UILabel>();
				time.text = UICommonUtil.GetUnixTimeStamp(mails[i].mail.gapTime);
					
				// Parented under Offset with unit scale so UITable can lay it out.
				mail.transform.parent = item_offset.transform;
				mail.transform.localScale = Vector3.one;
				
				UIDragCamera udc = mail.GetComponent<UIDragCamera>();
				udc.draggableCamera = uiperson;
				
				// The entry index travels as the event string; OnMaillistSelect turns it back into
				// an int.
				mail.GetComponent<BtnMonoHandler>().EventMsg = string.Empty + i;
				mail.GetComponent<BtnMonoHandler>().eventID = Welvavex.Base.UI.GUIFrameEventID.eMaillistSelect;
				
				GameObject contentNew = mail.transform.FindChild("GameObject/newa").gameObject;
				
				newSp.Add(contentNew);
				
				GameObject contentRead = mail.transform.FindChild("GameObject/read").gameObject;

				readSp.Add(contentRead);
				
				// Any nonzero isread counts as read here.
				if(mails[i].mail.isread!=0)
				{
					unReadMailCount--;
					contentNew.active = false;
					contentRead.active = true;
				}
				
				else
				{
					contentNew.active = true;
					contentRead.active = false;
				}
			}
			
			// Laid out once, after every entry is parented.
			item_offset.GetComponent<UITable>().Reposition();
			
			// Scaled to the current resolution factor.
			Anchor.transform.localScale = new Vector3 (
				assetResoType.resolutionScale.x, 
				assetResoType.resolutionScale.y, 
				1);
		}
		
		/// <summary>
		/// Rebuilds the content panel for selectIndex and refreshes the title, unread counter and
		/// gifts.
		/// </summary>
		private void updataMailcontentScroll ()
		{
			if (null != scroll3) 
			{
				UnityEngine.Object.Destroy (scroll3);
			}
			
			// With no mail there is nothing to index, so the content stays unbuilt.
			if(LocalUserData.GetInstance().mails.Count < 1)
				return; 
			
			AssetRef res = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/mail/mailcontentScroll.prefab", true);
			
			scroll3 = UnityEngine.Object.Instantiate(res.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			
			GameObject Anchor = scroll3.transform.FindChild("Anchor").gameObject;
			UIAnchor uai = Anchor.GetComponent<UIAnchor>();
			
			Camera cam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
			uai.uiCamera = cam;
			
			GameObject item_offset = Anchor.transform.FindChild("Offset").gameObject;
			GameObject size_object = Anchor.transform.FindChild("View Camera").gameObject;
			
			UIViewport uiv1 = size_object.GetComponent<UIViewport>();
			uiv1.sourceCamera = cam;
			
			GameObject right = GetRoot().transform.FindChild("right").gameObject;
			UIDragCamera udc = right.GetComponent<UIDragCamera>();
			UIDraggableCamera uiperson = size_object.GetComponent<UIDraggableCamera>();
			// Dragging on the right panel drives this scroll's camera.
			udc.draggableCamera = uiperson;
			
			// Clip corners come from markers in the right panel.
			uiv1.topLeft = right.transform.FindChild("TopLeft");
			uiv1.bottomRight = right.transform.FindChild("BottomRight");
			
			scroll3.transform.localPosition = new Vector3(0,0,-10);
			
			UILabel content = item_offset.transform.FindChild("mailcontent/text").gameObject.GetComponent(
				typeof(UILabel)) as UILabel;
			
			content.text = LocalUserData.GetInstance().mails[selectIndex].mail.contents;
			// e.g. 3 unread of 5 shows "3/5".
			mailCount.text = string.Format("{0}/{1}",unReadMailCount,LocalUserData.GetInstance().mails.Count );
			
		
			title.text = LocalUserData.GetInstance().mails[selectIndex].mail.title;
			
			updataTitleGoods();
		}
		
		/// <summary>
		/// Clears the old icons first, then draws the gift slots only when some id is nonzero and
		/// the gifts have not been taken; otherwise the claim button is hidden.
		/// </summary>
		private void updataTitleGoods()
		{
			RemoveAllItem(root1.transform);
			RemoveAllItem(root2.transform);
			RemoveAllItem(root3.transform);
			RemoveAllItem(root4.transform);
			int id1 = LocalUserData.GetInstance().mails[selectIndex].mail.id1 ;
			int id2 = LocalUserData.GetInstance().mails[selectIndex].mail.id2 ;
			int id3 = LocalUserData.GetInstance().mails[selectIndex].mail.id3 ;
			int id4 = LocalUserData.GetInstance().mails[selectIndex].mail.id4 ;
			
			int num1 = LocalUserData.GetInstance().mails[selectIndex].mail.num1 ;
			int num2 = LocalUserData.GetInstance().mails[selectIndex].mail.num2 ;
			int num3 = LocalUserData.GetInstance().mails[selectIndex].mail.num3 ;
			int num4 = LocalUserData.GetInstance().mails[selectIndex].mail.num4 ;
			
			if (!MailHasGifts(id1, id2, id3, id4) || LocalUserData.GetInstance().mails[selectIndex].got )
			{
				EnableGiftsBackground(false);
			}
			else 
			{
				UpdateGift(1, id1, num1, root1);
				UpdateGift(2, id2, num2, root2);
				UpdateGift(3, id3, num3, root3);
				UpdateGift(4, id4, num4, root4);
				EnableGiftsBackground(true);
			}
		}
		
		//删除类目
		private void RemoveAllItem(Transform lister)
		{
			if(lister != null)
			{
				Transform item = null;
				// Child count is read once; Unity's Destroy takes effect after the current frame,
				// so each child can still be reached by index inside the loop.
				for(int i = 0, count = lister.GetChildCount(); i < count; i++)
				{
					item = lister.GetChild(i);
					UnityEngine.Object.Destroy(item.gameObject);
				}
			}
		}
		
		private bool MailHasGifts(int id1, int id2, int id3, int id4)
		{
			// An id of 0 marks an empty slot, so a mail with all four at 0 has no gifts.
			if (id1 != 0 || id2 != 0 || id3 != 0 || id4 != 0)
			{
				return true;
			}
			return false;
		}
	
		private void UpdateGift(int index, int id, int num, GameObject root)
		{
			// The type derived from the id decides how DrawGiftByType renders the slot.
			EIDType type = Formula_cs.GetIdType(id);
			UICommonUtil.DrawGiftByType(type,id,num,root);
		}
		
		private void EnableGiftsBackground(bool b)
		{
			// The claim button at right/Button is switched along with all its children.
			GetRoot().transform.FindChild("right/Button").gameObject.SetActiveRecursively(b);
		}
		
		private void OnMaillistSelect (GameObject go, UnityEngine.Object obj, string command)
		{
			// The command carries the index that updataMailList stored in the entry's EventMsg.
			int select = Convert.ToInt32(command);
			MaillistSelect(select);
		}
		
		private void MaillistSelect (int select = 0)
		{
			if ( LocalUserData.GetInstance().mails.Count > selectIndex){
				selectIndex = select;
				// Only a mail not marked 1 triggers the request, the counter decrement and the
				// marker swap; reopening it later skips all three.
				if (LocalUserData.GetInstance().mails[selectIndex].mail.isread !=1)
				{
					unReadMailCount--;
					CTSreadMail c = new CTSreadMail();
					c.MailIndex = LocalUserData.GetInstance().mails[selectIndex].mail.id;
					
					SocketClient.ShareInstance().SendMsg(c);
					newSp[select].active = false;
					readSp[select].active = true;
					// Marked locally so later selections of this mail send nothing.
					LocalUserData.GetInstance().mails[selectIndex].mail.isread = 1;
				}
				updataMailcontentScroll ();
				
				return;
			}
		}
		
		//领取当前邮件物品
		private void OnMaillGetGift (GameObject go, UnityEngine.Object obj, string command)
		{
			if (LocalUserData.GetInstance().mails.Count > selectIndex)
			{
				// The screen stays blocked until the reply arrives.
				UIUtil.BlockScreenForWaiting(true);
				CTSgetGift ctsGift = new CTSgetGift();
				ctsGift.MailIndex = LocalUserData.GetInstance().mails[selectIndex].mail.id;
				Debug.Log(LocalUserData.GetInstance().mails[selectIndex].mail.id.ToString());
				// The reply handler reads selectIndex when the reply arrives, not when the request
				// was sent.
				SocketClient.ShareInstance().SendMsg(ctsGift, delegate(SimpleJson.JsonObject jo)
				{
					STCgetGift getGift = new STCgetGift();
					getGift.Parse(jo);
					if(getGift.code == ErrorCode.OK)
					{
						UIUtil.BlockScreenForWaiting(false);
						// With got set, updataTitleGoods hides this mail's gifts from now on.
						LocalUserData.GetInstance().mails[selectIndex].got = true;
						ClearGiftSlots();
						EnableGiftsBackground(false);
						ReFresh();
					}
					else
					{
						// The error code is dispatched as a "nethint" event.
						Welvavex.Base.Event.EventSystem.Instance().DispatchEvent("nethint", getGift.code);
					}
				});
			}
		}
		
		private void ClearGiftSlots()
		{
			ClearGiftSlot(root1.transform);
			ClearGiftSlot(root2.transform);
			ClearGiftSlot(root3.transform);
			ClearGiftSlot(root4.transform);
		}
		
		private void ClearGiftSlot(Transform lister)
		{
			Transform item = null;
			// Same deferred-destroy pattern as RemoveAllItem.
			for(int i = 0, count = lister.GetChildCount(); i < count; i++)
			{
				item = lister.GetChild(i);
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
		
		private void NoMails()
		{
			EnableGiftsBackground(false);
		}
		
		/// <summary>
		/// Orders by id from highest to lowest; e.g. ids 3 and 7 put 7 first, and equal ids compare
		/// as 0.
		/// </summary>
		private int SortMailList(Mail a, Mail b)
		{
			int ida = a.mail.id ;
			int idb = b.mail.id ;
			if(ida>idb)
			{
				return -1;
			}
			if(ida<idb)
			{
				return 1;
			}
			if(ida == idb)
			{
				return 0;
			}
			return 0;
		}

		//---------------------------逻辑结束----------------------//			
		public override void OnRelease ()
		{
			base.OnRelease ();

			// Both scroll instances sit outside the frame root, so they are destroyed here.
			UnityEngine.Object.Destroy (scroll);
			UnityEngine.Object.Destroy (scroll3);
		}		

		#region TabContentFrameBase Impl
		public void SetTabBaseFrame( GUIFrame frame )
		{
			
		}
		
		public void SetWidget(TabWidgets aWidget)
		{
			tabWidget 		= aWidget;
		}
		
		/// <summary>
		/// Delegates to the tab widget passed to SetWidget; without one it only logs.
		/// </summary>
		public void ReFresh()
		{
			Welvavex.Base.Util.Logger.LogMsg("ReFresh RoleAttribute");
			
			if( tabWidget != null )
			{
				tabWidget.ReFreshSomething();
			}
		}
		#endregion
	}
}
