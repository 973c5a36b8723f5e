/*
 * Runs character creation. The name field is filled from LocalUserData's pending names; when none
 * is pending, a CTSgetNames request is sent, and a successful reply stores the names and
 * dispatches "OUTOName", which calls AUTOName again to show one. Switching gender clears the
 * pending names and requests a name again. Entering submits the label text to
 * LoginHandler.NewEntryGame unless it is empty.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using UnityEngine;
using Welvavex.Base.Event;
using SimpleJson;
using Welvavex.Base.NetWork;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UData;


namespace Welvavex.Logic.UI.Frame
{
	public class CreatePlayerFrame : GUIFrameDefaultImpl
	{

	
		UILabel lab_name = null;
		
		/// <summary>
		/// Set to 1 or 0 by the two gender buttons; starting at 1 means the guy button does nothing
		/// until the lady button has been pressed.
		/// </summary>
		int gender = 1;
		public CreatePlayerFrame(int id)	: base(id)
		{
		}
		
		public override void OnInitOnce()
		{
		}
		
		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eCreatePlayerEntry] += OnEntryGame;
			GUIEventMgr.funcs[GUIFrameEventID.eCreatePlayerGuy] += OnPlayerGuy;
			GUIEventMgr.funcs[GUIFrameEventID.eCreatePlayerlady] += OnPlayerlady;
			GUIEventMgr.funcs[GUIFrameEventID.eCreatePlayerNextName] += OnNextName;
			// The server reply dispatches this event, so the listener must be active for the
			// fetched names to reach the label.
			EventSystem.Instance().RegistEventListener("OUTOName",AUTOName);
		}
		
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[GUIFrameEventID.eCreatePlayerEntry] -= OnEntryGame;
			GUIEventMgr.funcs[GUIFrameEventID.eCreatePlayerGuy] -= OnPlayerGuy;
			GUIEventMgr.funcs[GUIFrameEventID.eCreatePlayerlady] -= OnPlayerlady;
			GUIEventMgr.funcs[GUIFrameEventID.eCreatePlayerNextName] -= OnNextName;
			EventSystem.Instance().UnregistEventListener("OUTOName",AUTOName);
			base.OnDeactive();
		}

		~CreatePlayerFrame()
		{
		}
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Login/createPlayer.prefab", this,"OnLoadFinished",true);
		}
		
		void OnLoadFinished(string name,AssetRef asset)
		{
			GameObject go			= Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			SetRoot(go);
			lab_name				= go.transform.FindChild("Input/Label").gameObject.GetComponent<UILabel>(); 
			// Requests the first name once lab_name exists.
			OnNextName(null,null,null);

		}

		public override void OnRelease()
		{
			base.OnRelease();
			
		}

		void OnPlayerGuy(GameObject go,Object obj,string command)
		{
			// Acts only on a real change, so repeated clicks keep the shown name.
			if(gender != 1)
			{
				LocalUserData.GetInstance().removePendingPlayerName();
				gender = 1;
				AUTOName(null);
			}
		}
		
		void OnPlayerlady(GameObject go,Object obj,string command)
		{
			if(gender != 0)
			{
				LocalUserData.GetInstance().removePendingPlayerName();
				gender = 0;
				AUTOName(null);
			}
		}
		
		void OnNextName(GameObject go,Object obj,string command)
		{
			AUTOName(null);
		}
		
		void OnEntryGame(GameObject go,Object obj,string command)
		{
			string name = lab_name.text;
			// An empty name is ignored and nothing is sent.
			if(name.Length <1) return;
			LoginHandler.NewEntryGame(name);
		}

		public void AUTOName(EventBase eb)
		{
			string playerName = LocalUserData.GetInstance().getPendingPlayerName();
			// An empty result triggers a server request; otherwise the pending name goes straight
			// into the label.
			if(playerName.Equals(string.Empty))
			{
				CTSgetNames cts = new CTSgetNames();
				cts.Serverid = ServerData.GetInstance().currentServerId;
				// On ErrorCode.OK the names are stored and "OUTOName" re-enters AUTOName; any
				// other code is dispatched as "nethint" with the code as its argument.
				SocketClient.ShareInstance().SendMsg(cts,(JsonObject jd) => {
					STCgetNames s = new STCgetNames();
					s.Parse(jd);
					
					if( s.code == ErrorCode.OK)
					{
						LocalUserData.GetInstance().AddPendingPlayerName(s.Names);
						EventSystem.Instance().DispatchEvent("OUTOName",null);
					}
					else
					{
						EventSystem.Instance().DispatchEvent("nethint",s.code);
					}
				});				 
			}
			else
			{
				lab_name.text = playerName;
			}
		}
	}
}
