/*
 * Hosts the social screen, whose four tabs are each shown by their own sub-frame. OnInitOnce maps
 * tab numbers as strings to sub-frame ids. Each activation registers the event handlers, collects
 * the four banner buttons and opens the sub-frame for ContentType. A tab click deactivates the
 * current sub-frame, activates the one mapped from the command and highlights the clicked button;
 * back and close also deactivate the current sub-frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	public partial class SocialCommonTabFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Id of the sub-frame shown now, 0 before the first switch; it is deactivated before every
		/// switch and on back or close.
		/// </summary>
		private int currentSubFrame = 0;
		/// <summary>
		/// The tab numbers, 1 to 4 as the buttons BannerBtn1 to BannerBtn4 send them.
		/// </summary>
		public enum EContentType
		{
			friendList = 1,
			addFriend = 2,
			applyFriend = 3,
			socialPower = 4,
		}
		protected	int	contentType = (int)EContentType.friendList;
		
		/// <summary>
		/// Keys are the tab numbers as strings, "1" to "4", matching the command the tab buttons
		/// send.
		/// </summary>
		private	Dictionary<string,GUIFrameID> subFrameDict	= new Dictionary<string, GUIFrameID>();
		
		private List<GameObject> btns = new List<GameObject>(4);
		private List<Vector3> btnPoss = new List<Vector3>(4);
		
		public int ContentType
		{
			get { return contentType; }
			set { contentType = value; }
		}
		
		public SocialCommonTabFrame(int _id) : base( _id ) 
		{
		}
		
		public override void OnInitOnce()
		{
			base.OnInitOnce();
			// Runs once per frame object; a second Add of the same key would throw.
			subFrameDict.Add(((int)EContentType.friendList).ToString(),GUIFrameID.eFriendListFrame);
			subFrameDict.Add(((int)EContentType.addFriend).ToString(),GUIFrameID.eAddFriendFrame);
			subFrameDict.Add(((int)EContentType.applyFriend).ToString(),GUIFrameID.eApplyFriendFrame);
			subFrameDict.Add(((int)EContentType.socialPower).ToString(),GUIFrameID.eSocialPower);
		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			
			Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Social/SocialCommon.prefab", this, "OnLoadFinished", true); 
		}
		
		private void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef asset)
		{
			GameObject root = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity); 
			SetRoot(root);
		}
		
		public override void OnActive ()
		{
			base.OnActive();
			
			GUIEventMgr.funcs[(int)Commands.MenuCommand.Back] += OnBack;
			GUIEventMgr.funcs[(int)Commands.MenuCommand.Close] += OnClose;
			GUIEventMgr.funcs[(int)Commands.MenuCommand.ChangeContent] += OnChangeTabClick;
			GUIEventMgr.funcs[(int)Commands.MenuCommand.BuyGold] += UICommonUtil.OnBuyGold;
            GUIEventMgr.EventRefreshUIAfterBuyCB +=RefreshRes;
			
			// The button list is rebuilt on each activation and emptied in OnDeactive, so it holds
			// the four buttons only while the frame is active.
			for (int i=1; i<=4; i++)
			{
				btns.Add(GetRoot().transform.Find(string.Format("Tab/BannerBtn{0}",i.ToString())).gameObject);
			}

            RefreshRes();
			
			// ContentType 1 to 4 gives button index 0 to 3; e.g. applyFriend, 3, uses btns[2] and
			// key "3", which opens eApplyFriendFrame.
			ChangeBtnSelected(btns[ContentType-1],ContentType.ToString());
		}
		
		public override void OnDeactive ()
		{
			base.OnDeactive();
			
			GUIEventMgr.funcs[(int)Commands.MenuCommand.Back] -= OnBack;
			GUIEventMgr.funcs[(int)Commands.MenuCommand.Close] -= OnClose;
			GUIEventMgr.funcs[(int)Commands.MenuCommand.ChangeContent] -= OnChangeTabClick;
			GUIEventMgr.funcs[(int)Commands.MenuCommand.BuyGold]       -=UICommonUtil.OnBuyGold;
			GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
			btns.Clear();
		}
		
		public override void OnRelease()
		{
			base.OnRelease ();
		}
		
		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}
		
		
		private void OnBack(GameObject go, Object obj, string command)
		{
			// The manager steps back first, then the sub-frame this frame opened is closed.
			GUIFrameMgrFactory.GetInstance().BackFrame();
			
			GUIFrameMgrFactory.GetInstance().Deactive(currentSubFrame, true);
		}

		private void OnClose(GameObject go, Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().Deactive(currentSubFrame, true);

			GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
		}

		public void OnChangeTabClick(GameObject _go, Object obj, string command)
		{
			ChangeBtnSelected(_go,command);
		}
		
		private void ChangeBtnSelected(GameObject _go, string command)
		{
			GUIFrameMgrFactory.GetInstance().Deactive(currentSubFrame, true);
			
			// A command outside "1" to "4" throws KeyNotFoundException here, after the old
			// sub-frame has already been closed.
			GUIFrameMgrFactory.GetInstance().Active((int)subFrameDict[command]);
			
			currentSubFrame = (int)subFrameDict[command];
			
			if( null != _go && null != btns && 0 < btns.Count)
			{
				foreach (GameObject  item in btns) 
				{
					TabSelectedMono selectedMono = item.GetComponent(typeof(TabSelectedMono)) as  TabSelectedMono ;
					if(null != selectedMono)
					{
						// Only the clicked button is marked selected; the other three are cleared.
						selectedMono.Selected(item == _go , true, false);
					}
				}
			}
		}

        public void RefreshRes()
        {
        }
	}
}
