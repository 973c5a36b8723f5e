/*
 * Drives a social tab page that lists pending friend applications on the right and shows the
 * selected applicant's hero, card, stars and skill on the left. OnLoadAsset loads the page prefab
 * asynchronously, and OnLoadFinished makes it the frame root. ReFresh is run on activation and on
 * the global UI-refresh event; it rebuilds the list and then the detail panel. The yes and no
 * buttons send the decision through SocialData, drop the applicant from the applying list and
 * redraw both sides. The detail panel keeps one quality effect and one 3D model, which are
 * destroyed before each replacement.
 */
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Logic.UData;
using System;
using System.Collections.Generic;
using Welvavex.Base.NetWork;
using Ionic.Zlib;
using static Welvavex.Base.Db.card_info;
using static Welvavex.Base.Db.role_info;
using Welvavex.Base.Event;

namespace Welvavex.Logic.UI.Frame
{
	public class ApplyFriendFrame : GUIFrameDefaultImpl, TabContentFrameBase
	{
		protected const string prefab_3dRolepath = "Role/prefab/";

		protected AssetRef assetRef;

		protected UnityEngine.GameObject last3DroleObject;

		protected TabWidgets tabWidget;

		private role_info_data roleInfoData;

		private card_info_data cardInfoData;

		public UnityEngine.GameObject effect_quality;

		private UnityEngine.GameObject scroll;

		private string Scroll_Prefab = "UI/Prefab/Layer_Background/Social/FriendRootScroll_apply.prefab";

		private string Friend_Prefab = "UI/Prefab/Layer_Background/Social/ApplyFriend.prefab";

		public ApplyFriendFrame(int id) : base(id)
		{
		}

		/// <summary>
		/// Destroys the objects this frame created, then releases the page asset; that Release
		/// pairs with the AddRef taken in OnLoadFinished.
		/// </summary>
		public override void OnRelease()
		{
			if (effect_quality != null)
			{
				UnityEngine.Object.Destroy(effect_quality);
			}

			if (scroll != null)
			{
				UnityEngine.Object.Destroy(scroll);
			}

			base.OnRelease();
			if (assetRef != null)
			{
				assetRef.Release();
				assetRef = null;
			}
		}

		/// <summary>
		/// Subscribes before the first ReFresh, so every later refresh or selection event reaches
		/// this frame while it is active.
		/// </summary>
		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eFriendlistSelect] += new GUIEventMgr.EventFunction(OnFriendlistSelect);
			GUIEventMgr.EventRefreshUICB += new GUIEventMgr.EventRefreshUI(ReFresh);
			ReFresh();
		}

		public override void OnDeactive()
		{
			// Unsubscribes the same handlers added in OnActive; C# removes a delegate by matching
			// target and method, so the new instances still remove the earlier ones.
			GUIEventMgr.funcs[GUIFrameEventID.eFriendlistSelect] -= new GUIEventMgr.EventFunction(OnFriendlistSelect);
			GUIEventMgr.EventRefreshUICB -= new GUIEventMgr.EventRefreshUI(ReFresh);
			base.OnDeactive();
		}

		/// <summary>
		/// Redraws only the detail panel for the applicant named in command; the list is left as it
		/// is.
		/// </summary>
		private void OnFriendlistSelect(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			ReFreshFriendHero(command);
		}

		/// <summary>
		/// Rebuilds the list first, then passes a null id to the detail panel.
		/// </summary>
		public void ReFresh()
		{
			Logger.LogMsg("ReFresh RoleAttribute");

			if (tabWidget != null)
			{
				tabWidget.ReFreshSomething();
			}

			ReFreshFriend(null);
			ReFreshFriendHero(null);
		}

		public void SetTabBaseFrame(GUIFrame frame)
		{
		}

		public void SetWidget(TabWidgets aWidget)
		{
			tabWidget = aWidget;
		}

		/// <summary>
		/// The handler is passed by name as a string, so it has to stay equal to the OnLoadFinished
		/// method name.
		/// </summary>
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Social/ApplyList.prefab", this, "OnLoadFinished", true);
		}

		/// <summary>
		/// Takes its own reference on the asset and keeps it until OnRelease.
		/// </summary>
		protected virtual void OnLoadFinished(string name, AssetRef asset)
		{
			UnityEngine.GameObject unityObj = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			asset.AddRef();
			assetRef = asset;
			SetRoot(unityObj);
		}

		/// <summary>
		/// Fills the left panel for one applying player, looked up by id. If no player is found,
		/// the panel is cleared and the buttons are not rebound. The 3D model loads asynchronously
		/// and uses roleInfoData, which is set here, so the last call wins.
		/// </summary>
		private void ReFreshFriendHero(string id = null)
		{
			// Drops the previous quality effect; MakeFriendsEffectByQuality creates a new one
			// through the ref field at the end.
			if (effect_quality != null)
			{
				UnityEngine.Object.Destroy(effect_quality);
			}

			playerFriend this_playerFriend = SocialData.Get().getApplyingFrindbyId(id);

			if (this_playerFriend == null)
			{
				Clear3DUI();
				return;
			}

			// Both buttons carry this applicant's player_id, and the callbacks receive it as
			// command.
			if (null != GetRoot())
			{
				buindBtnHandle(GetRoot().transform.FindChild("left/YesButton").gameObject, acceptFriendRequest, this_playerFriend.player_id);
				buindBtnHandle(GetRoot().transform.FindChild("left/NoButton").gameObject, refuseFriend, this_playerFriend.player_id);
			}

			int role_id = this_playerFriend.show_hero_id;
			roleInfoData = Formula_cs.GetRoleInfo(role_id);
			string avatar_name = roleInfoData.avatar_name;
			string Prefab_role = prefab_3dRolepath + avatar_name + ".prefab";
			IResFact.Inst().LoadAssetAsync(Prefab_role, this, "OnLoad3DRoleFinished", true);
			int card_id = this_playerFriend.show_card_id;
			cardInfoData = Formula_cs.GetCardInfo(card_id);
			int cardSuit = cardInfoData.suits;
			int cardNumber = cardInfoData.number;

			root.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().enabled = true;
			root.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(cardSuit);
			root.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().enabled = true;
			root.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(cardNumber);
			int role_star = this_playerFriend.star;
			string index = string.Empty;

			// Counts down from star5 to star1, and each star is shown when its number is at most
			// the player's star value. Example: with star 3, star5 and star4 are hidden and star3,
			// star2 and star1 are shown.
			for (int i = 0; i < 5; i++)
			{
				index = (5 - i).ToString();
				root.transform.FindChild("left/Stars/star" + index).gameObject.SetActiveRecursively(5 - i <= role_star);
			}

			root.transform.FindChild("left/Stars/level_Num").gameObject.GetComponent<UILabel>().text = this_playerFriend.level.ToString();
			root.transform.FindChild("left/Card/title/fight_text").gameObject.GetComponent<UILabel>().text = this_playerFriend.show_force.ToString();
			root.transform.FindChild("left/army_info/hero_name1").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleInfoData.role_name);
			// Both army labels take their text from the role looked up by show_army_id, not by
			// show_hero_id.
			root.transform.FindChild("left/army_info/hero_name2").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetRoleInfo(this_playerFriend.show_army_id).nickname);
			root.transform.FindChild("left/army_info/army_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetRoleInfo(this_playerFriend.show_army_id).role_name);
			root.transform.FindChild("left/army_info/Skill/Skill_Icon").gameObject.GetComponent<UITexture>().enabled = true;
			root.transform.FindChild("left/army_info/Skill/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(roleInfoData.skill_id).skill_icon;
			root.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>().enabled = true;
			root.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID(roleInfoData.skill_id).skill_name);
			UtilForFrame.SetCardColorByGradeFriends(root, this_playerFriend.quality);
			UtilForFrame.MakeFriendsEffectByQuality(root, ref effect_quality, this_playerFriend.quality);
		}

		/// <summary>
		/// Recreates the whole list from SocialData.applyingFriend on every call; the previous
		/// scroll object is destroyed first.
		/// </summary>
		private void ReFreshFriend(EventBase eb = null)
		{
			root.transform.FindChild("right/num").gameObject.GetComponent<UILabel>().text = SocialData.Get().applyingFriend.Count.ToString();

			if (scroll != null)
			{
				UnityEngine.Object.Destroy(scroll);
			}

			List<playerFriend> friend = SocialData.Get().applyingFriend;
			UnityEngine.Debug.LogError(friend.Count + ":retFriendCount");

			// An empty list hides the left panel, shows the EmptyLeft node and skips building the
			// scroll.
			if (friend.Count <= 0)
			{
				ShowEmptyTips(true);
				return;
			}

			ShowEmptyTips(false);
			// The scroll prefab brings its own anchor, viewport camera and draggable camera. The
			// code below points them at the shared UI camera and at this page's "right" area.
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(Scroll_Prefab);
			scroll = UnityEngine.Object.Instantiate(assetRef.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			UnityEngine.GameObject Avengers_Anchor = scroll.transform.FindChild("Anchor").gameObject;
			UIAnchor Avengers_Ancher = Avengers_Anchor.GetComponent<UIAnchor>();
			UnityEngine.Camera uicam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
			Avengers_Ancher.uiCamera = uicam;
			UnityEngine.GameObject Avengers_Offset = Avengers_Anchor.transform.FindChild("Offset").gameObject;
			UnityEngine.GameObject Scroll_View_Camera = Avengers_Anchor.transform.FindChild("View Camera").gameObject;
			UIViewport Sroll_View = Scroll_View_Camera.GetComponent<UIViewport>();
			Sroll_View.sourceCamera = uicam;
			UnityEngine.GameObject AvengerContent = GetRoot().transform.FindChild("right").gameObject;
			UIDragCamera View_Drag = AvengerContent.GetComponent<UIDragCamera>();
			UIDraggableCamera Scroll_Drag = Scroll_View_Camera.GetComponent<UIDraggableCamera>();
			View_Drag.draggableCamera = Scroll_Drag;
			// The viewport's corners come from the TopLeft and BottomRight markers in the page's
			// right area, so the list is clipped to that rectangle.
			Sroll_View.topLeft = AvengerContent.transform.FindChild("TopLeft");
			Sroll_View.bottomRight = AvengerContent.transform.FindChild("BottomRight");

			// One row prefab per applicant. Every row shares the Offset node as its radio-button
			// root, so only one row is checked at a time. Each row is also wired to the same
			// draggable camera as the background, so dragging over a row scrolls the list.
			foreach (playerFriend friendData in friend)
			{
				AssetRef uiAssetRef = IResFact.Inst().LoadAssetImmediately(Friend_Prefab);
				UnityEngine.GameObject siglefriend = UnityEngine.Object.Instantiate(uiAssetRef.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
				UICheckbox checkBox = siglefriend.GetComponent<UICheckbox>();
				checkBox.radioButtonRoot = Avengers_Offset.transform;
				siglefriend.transform.parent = Avengers_Offset.transform;
				siglefriend.transform.localScale = UnityEngine.Vector3.one;
				siglefriend.transform.localPosition = UnityEngine.Vector3.zero;
				UIDragCamera per_View_Drag = siglefriend.GetComponent<UIDragCamera>();
				per_View_Drag.draggableCamera = Scroll_Drag;
				// A click raises eFriendSelect with the applicant's player_id as its message.
				siglefriend.GetComponent<BtnMonoHandler>().EventMsg = friendData.player_id;
				siglefriend.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eFriendSelect;
				siglefriend.transform.FindChild("fight/fight_text").gameObject.GetComponent<UILabel>().text = friendData.show_force.ToString();
				siglefriend.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = "Lv." + friendData.level.ToString();
				siglefriend.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = friendData.player_name;
				UnityEngine.Debug.LogError(friendData.level + ":");
				UITextureWrap texture = siglefriend.transform.Find("Friend_Icon/Army_Icon").GetComponent("UITextureWrap") as UITextureWrap;
				texture.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(friendData.show_hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
			}

			// The rows are all placed at zero, so the UITable reposition is what lays them out; it
			// has to run after every row is parented.
			UITable Content_Table = Avengers_Offset.GetComponent<UITable>();
			Content_Table.Reposition();
			scroll.transform.localPosition = new UnityEngine.Vector3(0, 0, -10);
			// Scales the anchor by the resolution factor so the list matches the current screen
			// resolution.
			Avengers_Anchor.transform.localScale = new UnityEngine.Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1);
		}

		/// <summary>
		/// Returns without effect before the root exists; otherwise shows exactly one of the left
		/// panel and EmptyLeft.
		/// </summary>
		private void ShowEmptyTips(bool showEmpty)
		{
			if (null == GetRoot())
			{
				return;
			}

			GetRoot().transform.FindChild("left").gameObject.SetActiveRecursively(!showEmpty);
			GetRoot().transform.FindChild("EmptyLeft").gameObject.SetActiveRecursively(showEmpty);
		}

		private void OnGivePowerToFriend(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
		}

		/// <summary>
		/// Replaces the previous model with the newly loaded one under the left/heroShow/mode node.
		/// That node is turned 200 degrees about Y while the model itself keeps an identity local
		/// rotation.
		/// </summary>
		public virtual void OnLoad3DRoleFinished(string name, AssetRef asset)
		{
			asset.AddRef();

			if (last3DroleObject != null)
			{
				UnityEngine.Object.Destroy(last3DroleObject);
			}

			UnityEngine.GameObject page_7 = GetRoot().transform.FindChild("left/heroShow/mode").gameObject;
			UnityEngine.Quaternion euler = UnityEngine.Quaternion.identity;
			euler.eulerAngles = new UnityEngine.Vector3(0f, 200f, 0f);
			page_7.transform.localRotation = euler;
			UnityEngine.GameObject newRole = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			// Removes the NavMeshAgent so the display copy isn't driven by navigation.
			UnityEngine.Object.Destroy(newRole.GetComponent<UnityEngine.NavMeshAgent>());
			last3DroleObject = newRole;
			newRole.transform.parent = page_7.transform;
			newRole.transform.localScale = UnityEngine.Vector3.one;
			newRole.transform.localPosition = UnityEngine.Vector3.zero;
			newRole.transform.localRotation = UnityEngine.Quaternion.identity;
			// The menu scale comes from roleInfoData as set by the most recent ReFreshFriendHero
			// call.
			float factor = roleInfoData.scale_factor_menu;
			newRole.transform.localScale = new UnityEngine.Vector3(factor, factor, factor);
			newRole.layer = 9;

			// Unity layers are not inherited, so the same layer is set on every child transform.
			foreach (UnityEngine.Transform Item_model in newRole.GetComponentsInChildren<UnityEngine.Transform>())
			{
				Item_model.gameObject.layer = 9;
			}

			newRole.AddComponent("RoleAnimationMonoHandler");
			// Any EffectBlood child is removed at once; its absence only triggers an assertion
			// message.
			EffectBlood eBlood = newRole.GetComponentInChildren(typeof(EffectBlood)) as EffectBlood;

			if (null != eBlood)
			{
				UnityEngine.Object.DestroyImmediate(eBlood.gameObject);
			}
			else
			{
				Logger.Assert(false, " eBlood is null!!! ");
			}
		}

		/// <summary>
		/// Reuses the button's existing BtnMonoHandler, or adds one, then sets the message passed
		/// back to cb and attaches cb.
		/// </summary>
		private void buindBtnHandle(UnityEngine.GameObject btn, MonoHandler.EventDelegate cb, string EventMsg = "")
		{
			BtnMonoHandler oMonoHandle = null;

			if (null == (oMonoHandle = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
			{
				oMonoHandle = btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
			}

			oMonoHandle.EventMsg = EventMsg;
			oMonoHandle.Attach(cb);
		}

		/// <summary>
		/// Empties the detail panel when no applicant is selected and removes the quality effect
		/// and 3D model.
		/// </summary>
		private void Clear3DUI()
		{
			if (effect_quality != null)
			{
				UnityEngine.Object.Destroy(effect_quality);
			}

			if (last3DroleObject != null)
			{
				UnityEngine.Object.Destroy(last3DroleObject);
			}

			root.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().enabled = false;
			root.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = string.Empty;
			root.transform.FindChild("left/army_info/hero_name1").gameObject.GetComponent<UILabel>().text = string.Empty;
			root.transform.FindChild("left/Stars/level_Num").gameObject.GetComponent<UILabel>().text = string.Empty;
			root.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>().text = string.Empty;
			root.transform.FindChild("left/army_info/Skill/Skill_Icon").gameObject.GetComponent<UITexture>().enabled = false;
		}

		/// <summary>
		/// Refuses the request, then removes the applicant locally. The detail panel is cleared
		/// with a null id before the list is rebuilt from the shortened applying list.
		/// </summary>
		private void refuseFriend(string command)
		{
			SocialData.Get().refuseFriend(command);
			SocialData.Get().removeFriendFormApplyingList(command);
			ReFreshFriendHero();
			ReFreshFriend();
		}

		/// <summary>
		/// Same order as refuseFriend, with FindCurAddPlayerId called on the player id before the
		/// acceptance is sent.
		/// </summary>
		private void acceptFriendRequest(string command)
		{
			SocialData.Get().FindCurAddPlayerId(command);
			SocialData.Get().acceptFriendRequest(command);
			SocialData.Get().removeFriendFormApplyingList(command);
			ReFreshFriendHero();
			ReFreshFriend();
		}
	}
}
