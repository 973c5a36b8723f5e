/*
 * Shows the stages of one time-limited activity as a scrolling list and opens the stage detail
 * frame when a stage is clicked. ActivityId must be set before activation, because FreshFrame and
 * ShowListItem read the activity's data by that ID. Loading happens in two steps: the frame prefab
 * loads asynchronously, then CommonList loads its scroll and cell prefabs and aligns its cameras
 * with the frame root. Each activation fills the header labels and adds one cell per stage. Each
 * cell stores its stage ID as the message that OnItemClicked later parses back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;
using SimpleJson;
using Welvavex.Logic.UI;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UI.Frame
{
	public class TimeLimitBattleBaseFrame : GUIFrameDefaultImpl
	{
		private string prefabPath = string.Empty;
		/// <summary>
		/// Folder from which the frame, scroll and cell prefab paths are built; for example, the
		/// frame path ends in TimeLimitInstance.prefab.
		/// </summary>
		protected string TimeLimitBattlePrefabRoot = "UI/Prefab/Layer_Background/Activity/TimeLimitBattle/";
		private AssetRef frameAsset = null;
		private CommonList commonList = null;

        /// <summary>
        /// Selects which activity is shown, and is passed on to ActStageInfoFrame when a stage is
        /// clicked.
        /// </summary>
        protected int mActivityId;
        public int ActivityId
        {
            get
            {
                return mActivityId;
            }
            set
            {
                mActivityId = value;
            }
        }

		public TimeLimitBattleBaseFrame (int id)
				:base(id)
		{
			prefabPath = TimeLimitBattlePrefabRoot + "TimeLimitInstance" + ".prefab";
		}

		public override void OnInitOnce ()
		{
			base.OnInitOnce ();
			InitCommonList ();
		}

		public override void OnActive ()
		{
			base.OnActive ();
			// Both handlers are removed again in OnDeactive.
			GUIEventMgr.funcs[FormEventID.eBack] += FormBack;
			GUIEventMgr.funcs[GUIFrameEventID.eOnActivityStageItemClick] += OnItemClicked;

			// FreshFrame fills the header labels, and ShowListItem adds one cell per stage of
			// ActivityId.
			FreshFrame ();
			ShowListItem ();
		}

		public override void OnDeactive ()
		{
			base.OnDeactive ();
			GUIEventMgr.funcs[FormEventID.eBack] -= FormBack;
			GUIEventMgr.funcs[GUIFrameEventID.eOnActivityStageItemClick] -= OnItemClicked;
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			IResFact.Inst ().LoadAssetAsync (prefabPath, this, "OnLoadFinished", true);
		}

		private void OnLoadFinished (string name, AssetRef asset)
		{
			// This AddRef is balanced by the Release in OnRelease.
			frameAsset = asset;
			frameAsset.AddRef ();

			GameObject go = InstantiateFrame (asset.Asset);
			SetRoot (go);

			// OnRelease sets commonList to null, so a later load re-creates it before loading the
			// list assets.
			if (commonList == null) {
					
				InitCommonList ();
			}
			if (commonList != null) {
					
				commonList.LoadListAssetRef (OnLoadListFinish);
			}
		}

		/// <summary>
		/// Callback for LoadListAssetRef. With no list object or no frame root it asserts and
		/// returns, skipping the camera setup.
		/// </summary>
		private void OnLoadListFinish (GameObject listGo)
		{
			if (null == listGo) {

				Logger.Assert (false, " OnLoadListScroll:listGo is null!");
				return;
			}

			if (null == GetRoot ()) {

				Logger.Assert (false, " Frame GetRoot() is Null! ");
				return;
			}

			if (commonList != null) {
					
				commonList.FreshListCameraSetting (GetRoot ());
			}
		}

		public override void OnRelease ()
		{
			base.OnRelease ();
			if (frameAsset != null) {
					
				frameAsset.Release ();
				frameAsset = null;
			}

			if (commonList != null) {

				commonList.Release ();
				commonList = null;
			}
		}

		private void ShowListItem ()
		{
			List<StageActivityInfo> infos = LocalUserData.GetInstance ().GameActInstance.GetActListById (ActivityId);

			GameObject ItemGo = null;
			for (int i = 0; i < infos.Count; i++) {

				ItemGo = commonList.AddItem ();
				FreshItem (ItemGo, infos [i], i);
			}
			// Scales the list's anchor by assetResoType.resolutionScale in x and y.
			GameObject scroll = commonList.GetScrollListRoot ();
			UIAnchor ScrollAnchor = scroll.transform.FindChild ("Anchor").GetComponent (typeof(UIAnchor)) as UIAnchor;
			ScrollAnchor.transform.localScale = new Vector3 (assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1.0f);
		}

		private void FreshFrame ()
		{
			if (null == GetRoot ()) {

				Logger.Assert (false, " GetRoot is Null!! ");
				return;
			}

            //init name
            UILabel nameLabel = this.GetRoot().transform.FindChild("text/Instance_name").GetComponent(typeof(UILabel)) as UILabel;
            // Indexed by ActivityId, so the activity must already be present in ActivityDataDic.
            var activityItem = LocalUserData.GetInstance().GameActInstance.ActivityDataDic[ActivityId];
            nameLabel.text = MLangMgr.Inst().GetText(activityItem.info.name);
            //init challenge count
            int totalLimit = 0;
            int curLimit = 0;
            LocalUserData.GetInstance().GameActInstance.GetActLimitById(ActivityId, out curLimit, out totalLimit);

            nameLabel = this.GetRoot().transform.FindChild("text/left_time_num").GetComponent(typeof(UILabel)) as UILabel;
            // Shows the total before the current value, so curLimit 2 and totalLimit 5 give "5/2".
            nameLabel.text = totalLimit.ToString() + "/" + curLimit.ToString();
		}

		private void FreshItem (GameObject itemGo, StageActivityInfo info, int i)
		{
			if (null == itemGo) {

				Logger.Assert (false, " FreshItem ItemGo is Null! ");
				return;
			}

			if (null == info) {

				Logger.Assert (false, " FreshItem StageActivityInfo is Null! ");
				return;
			}

			//init name
			UILabel nameLabel = itemGo.transform.FindChild ("item_name").GetComponent (typeof(UILabel)) as UILabel;
			nameLabel.text = MLangMgr.Inst ().GetText (info.stageInfoData.name);
			//init icon
			UITextureWrap icon = itemGo.transform.FindChild ("icon").GetComponent (typeof(UITextureWrap)) as UITextureWrap;
			if (null != icon) {
					
				icon.textureFileName = info.stageInfoData.pic;
			}

			//init button
			BtnMonoHandler btn = itemGo.GetComponent (typeof(BtnMonoHandler)) as BtnMonoHandler;
			btn.eventID = GUIFrameEventID.eOnActivityStageItemClick;
			// The stage ID becomes the cell's message. A click raises eOnActivityStageItemClick,
			// and OnItemClicked receives that ID as its command.
			btn.EventMsg = info.stageInfoData.stage_id.ToString ();

			//init level
			nameLabel = itemGo.transform.FindChild ("lv").GetComponent (typeof(UILabel)) as UILabel;
			nameLabel.text = info.stageInfoData.level.ToString ();

			//init enemy fighting
			nameLabel = itemGo.transform.FindChild ("Button/fighting_num").GetComponent (typeof(UILabel)) as UILabel;
			// enemy_power is passed by reference to MathUtil.RoundUp with 2, so that call can
			// change the stored value as well as the shown text.
			nameLabel.text = MathUtil.RoundUp (ref info.stageInfoData.enemy_power, 2).ToString ();
		}

		private StageActivityInfo GetActivityStageInfo (int stageId)
		{
			// Asserts that the stage exists, then indexes StageActivityDataDic with the same ID.
			Logger.Assert (LocalUserData.GetInstance ().GameActInstance.StageActivityDataDic.ContainsKey (stageId), " not found StageActivityInfo for Stageid:" + stageId.ToString ());

			return LocalUserData.GetInstance ().GameActInstance.StageActivityDataDic [stageId];
		}

		private void OnItemClicked (GameObject btnGo, UnityEngine.Object obj, string command)
		{
			int stageid = -1;
			Int32.TryParse (command, out stageid);

			if (stageid == -1) {

				Logger.Assert (false, " OnItemClicked: Int32.TryParseFailed:" + command);
				return;
			}

			StageActivityInfo stageinfo = GetActivityStageInfo (stageid);

			// A stage opens only when the player's level is at or above the stage's level. At
			// level 20, a level-25 stage shows the unlock message with "25" and stops; at level 25
			// it passes.
			if (LocalUserData.GetInstance ().userListData.level < stageinfo.stageInfoData.level) {
						
				MessageBox.Show(MLangMgr.Inst().GetTextByAlias ("feature_unlock_msg", new string[]{stageinfo.stageInfoData.level.ToString ()}), EMsgBoxType.eTips);
				return;
			} 
			ActStageInfoFrame frame = GUIFrameMgrFactory.GetInstance ().GetFrame ((int)GUIFrameID.ACTSTAGEINFO_FRAME) as ActStageInfoFrame;
			if (frame == null) {

				Logger.Assert (false, " ActStageInfoFrame is Null! Can't Start Battle!");
				return;
			}
            // The detail frame receives the activity and the stage before ForwardFrame shows it.
            frame.ActivityId = ActivityId;
			frame.stageListData = stageinfo;
			GUIFrameMgrFactory.GetInstance ().ForwardFrame ((int)GUIFrameID.ACTSTAGEINFO_FRAME, true);
		}
			
		private void InitCommonList ()
		{
			// The null check means the calls from OnInitOnce and OnLoadFinished create only one
			// list.
			if (commonList == null) {
				commonList = new CommonList (	
						TimeLimitBattlePrefabRoot + "TimeLimitInstanceScroll" + ".prefab",
						TimeLimitBattlePrefabRoot + "TimeLimitInstanceCell" + ".prefab",
						"Anchor/View Camera",
						"Anchor/Offset",
						"content/TopLeft",
						"content/BottomRight");
			}
		}

		public virtual void FormBack (GameObject btnGo, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance ().BackFrame ();
		}

		/// <summary>
		/// Delegates to the frame manager's Bottom4FrameStack; like FormBack, it is virtual so
		/// subclasses can override it.
		/// </summary>
		public virtual void BackBottom (GameObject btnGo, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance ().Bottom4FrameStack ();

		}
	}
}
