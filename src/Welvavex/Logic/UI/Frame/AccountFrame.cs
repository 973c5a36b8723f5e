/*
 * Runs the account login screen: it loads the Account prefab, caches the account and password
 * labels, and forwards button events, which are subscribed only while active, to StageLogin.
 * Entering the game passes AgentRegisterAccount to LoginAccount as a callback, so registration can
 * run with the same label text. The "login first" event goes back to the previous frame.
 */
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using UnityEngine;

using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;



namespace  Welvavex.Logic.UI.Frame
{
	public class AccountFrame : GUIFrameDefaultImpl
	{

		UILabel lab_account= null;
		UILabel lab_password = null;
		
		BoxCollider enterBtnCollider= null;
		
		public AccountFrame(int id)	: base(id)
		{
		}
		
		public override void OnActive()
		{
			base.OnActive();
			
			// Handlers are attached here and detached in OnDeactive, so the buttons act only while
			// the frame is active.
			GUIEventMgr.funcs[GUIFrameEventID.eAccountEntryGame] += OnEntryGame;
			GUIEventMgr.funcs[GUIFrameEventID.eLoginfirst] += OnLoginfirst;
			GUIEventMgr.funcs[GUIFrameEventID.eLoginRegister] += OnRegisterAccount;
		}
		
		public override void OnDeactive()
		{
			base.OnDeactive();
			
			
			GUIEventMgr.funcs[GUIFrameEventID.eAccountEntryGame] -= OnEntryGame;
			GUIEventMgr.funcs[GUIFrameEventID.eLoginfirst] -= OnLoginfirst;
			GUIEventMgr.funcs[GUIFrameEventID.eLoginRegister] -= OnRegisterAccount;
		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Login/Account.prefab", this,"OnLoadFinished",true);
		}
		
		void OnLoadFinished(string name,AssetRef asset)
		{
			GameObject go			= Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			SetRoot(go);

			// The labels exist only after the async load, so OnEntryGame and OnRegisterAccount
			// need the prefab to have finished loading.
			lab_account				= go.transform.FindChild("account/LabelInput/Label").gameObject.GetComponent<UILabel>(); 
			lab_password			= go.transform.FindChild("password/Label").gameObject.GetComponent<UILabel>(); 
		}
		
		public override void OnRelease()
		{
			base.OnRelease();
			
		}
		
		void OnLoginfirst(GameObject go,Object obj,string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}
		
		void OnEntryGame(GameObject go,Object obj,string command)
		{
			string account		= lab_account.text;
			string password	= lab_password.text;
			
			// AgentRegisterAccount is handed to LoginAccount as its callback.
			Welvavex.Logic.Stage.StageLogin.GetInstance().LoginAccount(account,password,AgentRegisterAccount);
		}
		
		public void AgentRegisterAccount()
		{
			// Adapts the parameterless callback to the event-handler signature; none of the
			// arguments are read.
			OnRegisterAccount(null,null,string.Empty);
		}
		
		void OnRegisterAccount(GameObject go,Object obj,string command)
		{
			string account		= lab_account.text;
			string password	= lab_password.text;
			
			Logger.LogMsg(" Register  "+account);
			
			
			Welvavex.Logic.Stage.StageLogin.GetInstance().RegisterAccount(account,password);

		}
	}
	
}
