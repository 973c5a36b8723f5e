/*
 * Shows a paged server picker. After the prefab loads, OnLoadFinished collects eight server cells,
 * binds the previous/next buttons and dispatches "updataSelectServer", so updataServer fills the
 * cells from ServerData. Cell 0 is bound separately from the FirstServerName entry, and cells 1 to
 * 8 show the current page of the server list. Clicking a server cell stores its id as
 * currentServerId, deactivates the frame and dispatches "OnUpdataServers". The update listener is
 * registered in OnLoadAsset and removed in OnDeactive, while the close handler is tied to OnActive
 * and OnDeactive.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;

public class SelectServer : GUIFrameDefaultImpl
{
		
		GameObject Btn_next;
		GameObject Btn_Prev;
		/// <summary>
		/// Holds cells 1 to 8 in order, so index i-1 is Btn_serverCell i; it is filled in
		/// OnLoadFinished and cleared on release.
		/// </summary>
		List<GameObject> serverBtn = new List<GameObject>(10);
		/// <summary>
		/// Zero-based page number, changed only by the prev/next handler and clamped there to the
		/// range 0 to maxPage.
		/// </summary>
		int page = 0;
		public SelectServer(int id)	: base(id)
		{	
		}
		
		public override void OnInitOnce()
		{
		}
		
		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eLoginSelectServerClose] += OnClose;
		}
		
		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[GUIFrameEventID.eLoginSelectServerClose] -= OnClose;
			// Pairs with the registration made in OnLoadAsset.
			EventSystem.Instance().UnregistEventListener("updataSelectServer",updataServer);
		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// Registered before the async load starts, so the dispatch at the end of
			// OnLoadFinished reaches updataServer.
			EventSystem.Instance().RegistEventListener("updataSelectServer",updataServer);
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Login/selectServer.prefab", this,"OnLoadFinished",true);
	}
		
		void OnLoadFinished(string name,AssetRef asset)
		{
			GameObject go				= Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			SetRoot(go);
			serverBtn.Clear();
			
			// Gathers Btn_serverCell1 to Btn_serverCell8; Btn_serverCell0 is looked up on its own
			// in updataServer.
			for(int i = 1 ; i < 9; i++)
			{
				GameObject btn	= go.transform.FindChild("servers/Btn_serverCell"+i).gameObject;
				serverBtn.Add(btn);
			}
			
			// Tag 0 steps back a page and tag 1 steps forward; the handler parses the tag back out
			// of EventMsg.
			buindingSwitchPageHandle(go.transform.FindChild("Btn_Prev").gameObject,0);
			buindingSwitchPageHandle(go.transform.FindChild("Btn_next").gameObject,1);

			// First fill of the cells, once they are all collected and bound.
			EventSystem.Instance().DispatchEvent("updataSelectServer",null);
		}
		
		void OnClose(GameObject go,Object obj,string command)
		{
			Debug.Log("server Count OnClose ");
			GUIFrameMgrFactory.GetInstance().Deactive(GetID(),true);
		
		}
		
		public override void OnRelease()
		{
			serverBtn.Clear();
			base.OnRelease();
		}

		public void updataServer(EventBase eb)
		{
			List<serverStatus> serverList =  ServerData.GetInstance().GetServerData();

			// If FirstServerName is null, the method asserts and returns before any page cell is
			// filled.
			if(serverList.Count > 0)
			{
				GameObject cell = GetRoot().transform.FindChild("servers/Btn_serverCell0").gameObject;//first server
				if(ServerData.GetInstance().FirstServerName != null)
				{
					buindingServerCellHandle(cell,ServerData.GetInstance().FirstServerName);
				}
				else
				{
					Logger.Assert(false,"Error: ServerData.GetInstance().FirstServerName is null at File:SelectServer function:updataServer line:85");
					return;
				}
			}
			else
			{
				// With no servers every page cell is also hidden below, because Count 0 fails each
				// index test.
				GetRoot().transform.FindChild("servers/Btn_serverCell0").gameObject.SetActiveRecursively(false);
			}
			
			for(int i = 1 ; i < 9; i++)
			{
				// Pages step by 8 to match the 8 cells: page 1 shows entries 9 to 16.
				int index = i+page*8;
				GameObject cell = serverBtn[i-1];

				// Example: with 3 servers on page 0, cells 1 to 3 show entries 0 to 2, and from
				// cell 4 on 3 > 3 is false, so cells 4 to 8 are hidden.
				if(serverList.Count > index -1)
				{
					cell.SetActiveRecursively(true);
					serverStatus s = serverList[index-1];
					buindingServerCellHandle(cell,s);
				}
				else
				{
					cell.SetActiveRecursively(false);
				}
			}
		}
		
		private void buindingServerCellHandle(GameObject btn,serverStatus s)
		{
			UILabel btn_lab	= btn.transform.FindChild("Label").gameObject.GetComponent(typeof(UILabel)) as UILabel;
			btn_lab.text = s.server_name;
			
			UILabel state	= btn.transform.FindChild("Lab_state").gameObject.GetComponent<UILabel>(); 
			state.text = Device.GetServerState(s.status);
			
			// Reuses an existing handler on repeat refreshes and adds one only the first time.
			BtnMonoHandler com = null;
			if( null == (com = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
			{ 
				com					= btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
			}
			// The server id travels as a string in EventMsg and is parsed back to an int when
			// clicked.
			com.EventMsg		= s.server_id.ToString();
			com.Attach( delegate(string msg){
				GUIFrameMgrFactory.GetInstance().Deactive(GetID(),true);
				ServerData.GetInstance().currentServerId = System.Convert.ToInt32(msg);
				EventSystem.Instance().DispatchEvent("OnUpdataServers",null);
			});
		}

		private void buindingSwitchPageHandle(GameObject btn, int tag)
		{
			BtnMonoHandler com = null;
			if( null == (com = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
			{ 
				com					= btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
			}
			
			com.EventMsg		= tag.ToString();
			com.Attach( delegate(string msg){
				int	_tag = System.Convert.ToInt32(msg);
				if(_tag == 0)
				{
					page--;
				}
				else
				{
					page++;
				}
				if(page < 0)
				{
					page = 0;
				}
				// With 25 servers maxPage is (25-1)/8 = 3; with none it is 0 after the clamp,
				// since -1/8 truncates to 0.
				int maxPage = (ServerData.GetInstance().GetServerCount()-1) / 8 ;
				if(page > maxPage)
				{
					page = maxPage;
				}
				
				// Redraws the cells for the clamped page.
				EventSystem.Instance().DispatchEvent("updataSelectServer",null);
				
			});
		}
}
