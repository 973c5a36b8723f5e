/*
 * Shows a chosen friend's name, level and force in a modal. OpenOpenPanel listens for the
 * "friendInfo" event from OnInitOnce until OnDestroy; it stores the playerFriend sent with the
 * event and shows this frame modally. OnActive then wires the buttons and fills the labels from
 * that stored selection. Every button path ends in ReleaseAllModal, and the ChangeHeadIcon path
 * first deletes the selected friend.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	public class FriendInfoFrame : GUIFrameDefaultImpl {
		private playerFriend selectPlayer;//鼠标选中的好友
		private UILabel signature;

		public FriendInfoFrame(int id) : base(id) {
		}

		public override void OnLoadAsset() {
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Social/friendInfo.prefab", this, "OnLoadUIFinished");
		}
		
		void OnLoadUIFinished(string name, AssetRef asset)
		{
			GameObject root = (GameObject)GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
			asset.AddRef();
			SetRoot(root);
		}

		public override void OnActive() {
			base.OnActive();
			GUIEventMgr.funcs[EGUIEventFunc.OK] += OnOK;                       // 点击确认
			GUIEventMgr.funcs[EGUIEventFunc.ChangeAccount] += OnChangeAccount; // 修改账号
			GUIEventMgr.funcs[EGUIEventFunc.ChangeHeadIcon] += OnChangeHeadIcon;//修改头像
            GUIEventMgr.funcs[EGUIEventFunc.OnCloseFrame] += OnCloseFrame;
			OnShow();
		}

		public override void OnDeactive() {
			base.OnDeactive();
            GUIEventMgr.funcs[EGUIEventFunc.OK] -= OnOK;                       // 点击确认
            GUIEventMgr.funcs[EGUIEventFunc.ChangeAccount] -= OnChangeAccount; // 修改账号
            GUIEventMgr.funcs[EGUIEventFunc.ChangeHeadIcon] -= OnChangeHeadIcon;//修改头像
            GUIEventMgr.funcs[EGUIEventFunc.OnCloseFrame] -= OnCloseFrame;
		}

		public override void OnInitOnce() {
			EventSystem.Instance().RegistEventListener("friendInfo", OpenOpenPanel);        
		}

		public override void OnDestroy() {
            EventSystem.Instance().UnregistEventListener("friendInfo", OpenOpenPanel);    
		}

		public void OpenOpenPanel(EventBase eb) {
			// A null event value keeps the previous selectPlayer, so the frame reopens showing the
			// last friend.
			if (eb.eventValue != null) {
				selectPlayer = (playerFriend)eb.eventValue;
			}
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.efriendInfoFrame);
		}

		/// <summary>
		/// With no selection yet, the labels keep whatever they held. Each lookup is relative to
		/// Window_Up/Player_Info/ and expects a UILabel there.
		/// </summary>
		private void OnShow() {
			if (selectPlayer == null) {
				return;
			}
			GameObject gameObject = GetRoot();
			string basePath = "Window_Up/Player_Info/";
			UILabel lb;

			// 角色名
			lb = (UILabel)gameObject.transform.Find(basePath + "PlayerName/Name").GetComponent("UILabel");
			lb.text = selectPlayer.player_name;
			// 等级
			lb = (UILabel)gameObject.transform.Find(basePath + "PlayerLevel/Number").GetComponent("UILabel");
			lb.text = selectPlayer.level.ToString();
			// 战力
			lb = (UILabel)gameObject.transform.Find(basePath + "PlayerWild/Number").GetComponent("UILabel");
			lb.text = selectPlayer.show_force.ToString();
		}

		private void OnOK(UnityEngine.GameObject go, UnityEngine.Object obj, string command) {
			OnClose();
		}

		/// <summary>
		/// Steps back with BackFrame before releasing all modals, unlike OnOK, which only releases
		/// them.
		/// </summary>
		private void OnCloseFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command) {
			GUIFrameMgrFactory.GetInstance().BackFrame();
			OnClose();
		}

		private void OnChangeAccount(UnityEngine.GameObject go, UnityEngine.Object obj, string command) {
		}

		/// <summary>
		/// Bound to ChangeHeadIcon, this deletes the selected friend by player_id through
		/// SocialData and then closes; with no selection it only closes.
		/// </summary>
		private void OnChangeHeadIcon(UnityEngine.GameObject go, UnityEngine.Object obj, string command) {
			//点击删除好友
            if (selectPlayer != null)
            {
                SocialData.Get().deleteFriend(selectPlayer.player_id);
            }
			OnClose();
		}

		private void OnClose() {
            GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
		}
	}
}
