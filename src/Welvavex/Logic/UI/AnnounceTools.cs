/*
 * Shows the announcement tab and the server maintenance notice, and reports how the notice ended
 * through the onAnnounceExit callback. ShowServerFixAnnounce decides whether the notice appears
 * and records in ExitGame whether the network is unreachable. The OK handler it wires up,
 * OnServerFixOkClick, reads that flag, so it gives the right result only after
 * ShowServerFixAnnounce has run.
 */
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Base.MLan;
using UnityEngine;


namespace Welvavex.Logic.UI
{
	public class AnnounceTools
	{
		private AnnounceTools()
		{
		}

		public OnAnnounceExitCb onAnnounceExit
		{
			get { return _onAnnounceExit; }
			set { _onAnnounceExit = value; }
		}
		private OnAnnounceExitCb _onAnnounceExit = null;
		
		/// <summary>
		/// show announce frame it depend on whether it is announce or not
		/// </summary>
		
		public void ShowAnnounce()
		{
			if(GameNoticeData.GetInstance().HasNoticeData())
			{
				// The tab index is set before activation so the frame opens on the announcement
				// tab.
				ActitRewdConl gf = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eLabourActivityFrame) as ActitRewdConl;
				gf.tab.mCurTabIndex = (int)ActitRewdConl.TabType.AnnounTabIndex;
				GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eLabourActivityFrame);
			}
		}
		private static AnnounceTools instance = null;

		/// <summary>
		/// AnnounceTools Single Instance
		/// </summary>
		
		public static AnnounceTools GetInstance()
		{
			if(null == instance)
			{
				instance = new AnnounceTools();    
			}
			
			return instance;
		}

		private bool ExitGame = false;
		public bool ShowServerFixAnnounce()
		{
			ExitGame = false;

			if (!GateServerConnector.GetInstance().NetReachable()) 
			{
				GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
				ExitGame = true;
			}
			
			// With no server message and a working network there is nothing to show, so the
			// callback gets eNothing and false is returned. With the network down, a localized
			// text is put in as the message so the notice still shows.
			if (string.IsNullOrEmpty(GateServerConnector.GetInstance().serverMsg)) 
			{
				if(!ExitGame)
				{
					AnnounceExit(EAnnounceEndType.eNothing);
					return false;
				}
				else
				{
					GateServerConnector.GetInstance().serverMsg = MLangMgr.Inst().GetText(50029);
				}
			}
			
			//add frame
			GUIFrameMgrFactory.GetInstance().
				BuildFrame<ServerFixAnnounFrame>((int)GUIFrameID.eServerFixFrame, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
			ServerFixAnnounFrame fixData = GUIFrameMgrFactory.GetInstance().
				GetFrame((int)GUIFrameID.eServerFixFrame) as ServerFixAnnounFrame;
			
			fixData.mData = new ServerFixAnnounFrameData();
			fixData.onOkBtnClick = this.OnServerFixOkClick;
			GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eServerFixFrame);
			return true;
		}
		
		public void OnServerFixOkClick()
		{
			EAnnounceEndType eeType = EAnnounceEndType.eNothing;
			//Close Frame
			if(String.IsNullOrEmpty(GateServerConnector.GetInstance().urlInMsg))
			{
				CloseServerFixFrame();
				eeType = EAnnounceEndType.eCloseAnnounceFrame;
			}
			else 
			{
				CloseServerFixFrame(); 
				Application.OpenURL(GateServerConnector.GetInstance().urlInMsg);
				eeType = EAnnounceEndType.eShowWeb;
			}

			// The quit case comes last and overrides eCloseAnnounceFrame or eShowWeb, so the
			// callback sees eQuitGame whenever the network was unreachable.
			if (ExitGame)
			{
				Logger.LogError("OnServerFixOkClick : Quit Game!");
				Application.Quit();
				eeType = EAnnounceEndType.eQuitGame;
			}
			
			AnnounceExit(eeType);
		}
		
		public void CloseServerFixFrame()
		{
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eServerFixFrame, true);
			GUIFrameMgrFactory.GetInstance().DestroyFrame((int)GUIFrameID.eServerFixFrame);
		}
		
		public void AnnounceExit(EAnnounceEndType eeType)
		{
			// Does nothing when no callback is set.
			if(_onAnnounceExit != null)
			{
				_onAnnounceExit(eeType);
			}
		}
	}
}
