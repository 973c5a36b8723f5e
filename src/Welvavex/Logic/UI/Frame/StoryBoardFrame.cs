/*
 * Plays a story dialogue one row at a time. The session id set before activation selects the story
 * rows, and each STORY_ENTENCE_CLICK advances through them. A click first calls QuickShow for the
 * side that spoke last; if that label still has a TypewriterEffect, the click only completes its
 * text. Otherwise the next row adds a TypewriterEffect to the left or right label, sets the
 * portrait and name, and moves curDialogueIdx on. After the last row, the index resets, a
 * dialogue-end event is sent, the frame deactivates itself and the battle-end callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welvavex.Logic.DialogueSystem.Def;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;
using Welvavex.Base.Event;

namespace Welvavex.Logic.UI.Frame
{
	public class StoryBoardFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Run on the next deactivation and then cleared, so each assignment fires at most once.
		/// </summary>
		public Void_Void onFrameDeactive;

		/// <summary>
		/// Story rows for session_id, loaded on activation. A null list makes the next click end
		/// the dialogue.
		/// </summary>
		private List<Base.Db.story_info.story_info_data> saylist;
		/// <summary>
		/// Index of the next row to show. It is reset to 0 only when the rows run out.
		/// </summary>
		private int curDialogueIdx;
		/// <summary>
		/// avatar_position of the last shown row, or -1 when none has been shown. It chooses which
		/// label QuickShow checks.
		/// </summary>
		private int lastPositionId=-1;
		private StoryBoardInfo storyBoardInfo;
		private int session_id=-1;
		private bool isTransparent=true;
	
		public int last_side=-1;
		public int last_name=-10;
		private float offset;

		public StoryBoardFrame (int id):base(id) {
		}

		public override void OnInitOnce ()
		{
		}
	
		/// <summary>
		/// Must be called before activation, because OnActive loads the rows from session_id.
		/// </summary>
		public void SetSessionId(int id)
		{
			session_id=id;
		}
	
		/// <summary>
		/// Read in OnLoadFinished, so it must be set before the asset finishes loading.
		/// </summary>
		public void SetTransparent(bool bFlag)
		{
			isTransparent=bFlag;
		}

		public override void OnActive () {
			base.OnActive ();
			GUIEventMgr.funcs[(int)GUIEventID.STORY_ENTENCE_CLICK] +=OnNextEntenceClick;
			saylist=Formula_cs.GetStoryListByStoryId(session_id);
		    

			// StoryBoardInfo is initialised before the first row so that ShowOrHide can toggle the
			// boards.
			storyBoardInfo=GetRoot().GetComponent(typeof(StoryBoardInfo)) as StoryBoardInfo;
			storyBoardInfo.Init();
			
			// Cleared so that the opening call skips QuickShow and shows the first row at once.
			lastPositionId=-1;
			OnNextEntenceClick(null,null,null);
		}

		public override void OnDeactive ()
		{
			GUIEventMgr.funcs[(int)GUIEventID.STORY_ENTENCE_CLICK] -=OnNextEntenceClick;
			base.OnDeactive ();			

			if(onFrameDeactive!=null)
				onFrameDeactive();
			onFrameDeactive=null;

		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset ();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/storyBoard/storyboard.prefab", this, "OnLoadFinished", true);
		}

		public override void OnRelease ()
		{
			base.OnRelease ();
		}
	
		private void OnLoadFinished(string name, AssetRef asset)
		{
			GameObject root = (UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity)) as GameObject;
			asset.AddRef ();
			SetRoot (root);
			root.transform.FindChild("leftAnchor/background/blackBG").gameObject.SetActiveRecursively(true) ;
			// When transparent, the black background's animation plays. Otherwise its alpha is set
			// straight to 1.
			if(isTransparent)
				(GetRoot().transform.FindChild("leftAnchor/background/blackBG").gameObject.GetComponent(typeof(Animation)) as Animation).Play ();
			else
				(root.transform.FindChild("leftAnchor/background/blackBG").gameObject.GetComponent(typeof(AnimatedAlpha)) as AnimatedAlpha).alpha=1;
 		}

		public void OnNextEntenceClick(GameObject go, UnityEngine.Object obj, string command)
		{
			GameObject root = GetRoot ();
			
			string mainPlayerName=LocalUserData.GetInstance().userListData.user_name;
			// If the previous speaker's label still holds a TypewriterEffect, this click only
			// completes that text.
			if(lastPositionId!=-1 && QuickShow(lastPositionId)) return;
			if(saylist!=null&&curDialogueIdx<saylist.Count) {
				Debug.Log ("screen "+ Screen.width+"  mainCamera.pixelWidth   "+UICamera.mainCamera.pixelWidth+"  offset "+offset);
				Base.Db.story_info.story_info_data data=saylist[curDialogueIdx];
				TypewriterEffect typeTextEffect=null;
				
				// Left and right rows each add a new TypewriterEffect and advance the index. Any
				// other avatar_position fails the assert without advancing.
				if(data.avatar_position==(int)ESpeakFrame.LEFT_SPEAK) {
					typeTextEffect=(GetRoot().transform.FindChild("leftAnchor/common/leftLabel").gameObject.AddComponent("TypewriterEffect")) as TypewriterEffect;
					typeTextEffect.SetSrcText(MLangMgr.Inst().GetText(data.info_describe));
					curDialogueIdx++;
					showAvatarbothside(data);
				}
				else if(data.avatar_position==(int)ESpeakFrame.RIGHT_SPEAK) {
					typeTextEffect=(GetRoot().transform.FindChild("leftAnchor/common/rightLabel").gameObject.AddComponent("TypewriterEffect")) as TypewriterEffect;
					typeTextEffect.SetSrcText(MLangMgr.Inst().GetText(data.info_describe));
					curDialogueIdx++;
					showAvatarbothside(data);
				}else{
					Logger.Assert(false,"data error! field avatar_position="+data.avatar_position+" in table stage_info id="+data.id);
				}
	
				lastPositionId=data.avatar_position;
			}else {
				// Resetting before deactivating lets the same frame replay from the first row.
				curDialogueIdx=0;
				Base.Event.IEventFactory.GetInstance().SendEvent(new Welvavex.Logic.Util.Event_NewbieDialogueEnd());
				GUIFrameMgrFactory.GetInstance().Deactive(GetID(),true);
				if(DialogueSystemEventMgr.onBattleEndDialogueCB!=null)
					DialogueSystemEventMgr.onBattleEndDialogueCB();
			}
		}
	
		/// <summary>
		/// Returns true, after forcing the full text, when the label for positionId has a
		/// TypewriterEffect. It returns false when there is no component or for any other position.
		/// </summary>
		private bool QuickShow(int positionId)
		{
			TypewriterEffect typeTextEffect=null;
			if(positionId==(int)ESpeakFrame.LEFT_SPEAK) {
				if((GetRoot().transform.FindChild("leftAnchor/common/leftLabel").gameObject.GetComponent(
					"TypewriterEffect"))!=null) {
					typeTextEffect=((GetRoot().transform.FindChild("leftAnchor/common/leftLabel").gameObject.GetComponent(
						"TypewriterEffect"))) as TypewriterEffect;
					
					typeTextEffect.quickShow();
					return true;
				}
			}else if(positionId==(int)ESpeakFrame.RIGHT_SPEAK) {
				if((GetRoot().transform.FindChild("leftAnchor/common/rightLabel").gameObject.GetComponent(
					"TypewriterEffect"))!=null) {
					typeTextEffect=((GetRoot().transform.FindChild("leftAnchor/common/rightLabel").gameObject.GetComponent(
						"TypewriterEffect"))) as TypewriterEffect;
					typeTextEffect.quickShow();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Fills the speaking side's portrait and name. An avatar of Icon_Player uses the player's
		/// head icon, and any other avatar is a path under UI/Textures/Potrait. A name of 0 shows
		/// the player's own user name; any other name is a localized text id.
		/// </summary>
		private void showAvatarbothside(Base.Db.story_info.story_info_data data) {
			UITextureWrap tureCmp=null;
			Transform  leftAnchor=root.transform.FindChild("leftAnchor");
			Transform rightAnchor=root.transform.FindChild("rightAnchor");
						
			string avatar=data.avatar;
			int avatar_position=data.avatar_position;
 			if(avatar.Equals("Icon_Player")) {
				avatar=UtilForFrame.GetPlayerHeadIcon();
				
			}else {
				avatar="UI/Textures/Potrait/"+data.avatar;
			}			

			
			string avatar_name=string.Empty;
			if(data.name==0){
				avatar_name=LocalUserData.GetInstance().userListData.user_name;
			}else{
				avatar_name=MLangMgr.Inst().GetText(data.name);
			}
			
			if(avatar_position==(int)ESpeakFrame.LEFT_SPEAK){
				// Left rows show board 4097 and hide 4098, and right rows do the reverse.
				ShowOrHide(4097,true);
				ShowOrHide(4098,false);
				tureCmp=(leftAnchor.FindChild("leftBoard/ManSprite/Sprite").GetComponent<UITextureWrap>());
				tureCmp.textureFileName=avatar;
				Vector3 scale=tureCmp.gameObject.transform.localScale;
				scale.x=-scale.x;
 				
				UILabel lbuilabel=(leftAnchor.FindChild("leftBoard/NameRoot/name").gameObject.GetComponent(typeof(UILabel))) as UILabel;
				lbuilabel.text=avatar_name;

			}else if(avatar_position==(int)ESpeakFrame.RIGHT_SPEAK){
				ShowOrHide(4097,false);
				ShowOrHide(4098,true);
				tureCmp=(rightAnchor.FindChild("rightBoard/ManSprite/Sprite").GetComponent<UITextureWrap>());
				tureCmp.textureFileName=avatar;

				UILabel ruilabel=(rightAnchor.FindChild("rightBoard/NameRoot/name").gameObject.GetComponent(typeof(UILabel))) as UILabel;
				ruilabel.text=avatar_name;
			}

		}

		private void ShowOrHide(int side,bool bShow)
		{
			storyBoardInfo.ShowBoard(side,bShow);
		}

	}
}
