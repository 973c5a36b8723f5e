/*
 * Popup shown when the player levels up, listing old and new values side by side. A caller sets
 * curUserLv and nextUserLv, then activates the frame. OnActive subscribes to the close event,
 * writes both levels into the level and hero-level-limit labels, writes the power limit computed
 * for each level, hides the unlock section and plays a level-up sound. Closing either goes back
 * through the frame manager or, when back is false, deactivates this frame and sets back to true
 * again.
 */
using System;

using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;
using Welvavex.Logic.Audio.Mgr;
using UnityEngine;
using Welvavex.Base.Res;

namespace Welvavex.Logic.UI.Frame
{
	public class PlayerLevelUpFrame : GUIFrameDefaultImpl
	{
        /// <summary>
        /// These are child paths under the frame root, searched with FindChild in UpdateUI.
        /// </summary>
        public string curUserLvGoPath = "armygrp_lv_pre";
        public string nextUserLvGoPath = "armygrp_lv_after";
        public string heroLvUpLimitpreGoPath = "herolv_uplimit_pre";
        public string herolvUpLimitAfterGoPath = "herolv_uplimit_after";
        public string curPowerGoPath = "power_pre";
        public string powerAfterGoPath = "power_after";
        public string deblock = "deblock";
        public string deblocking_details = "deblock/deblocking_details";

		/// <summary>
		/// 玩家升级前等级
		/// </summary>
		public int curUserLv = -1;
		/// <summary>
		/// 玩家升级后等级
		/// </summary>
		public int nextUserLv = -1;

        /// <summary>
        /// When false, the next close deactivates this frame instead of going back. OnCloseFrame
        /// then sets it to true again, so a false value lasts for one close only.
        /// </summary>
        public bool back = true;

		public PlayerLevelUpFrame(int id)
			: base(id)
		{
		}

		private void UpdateUI()
		{
			// Needs a level set by the caller. The default -1 means none was given, and every
			// label is left untouched.
			if (0 > this.curUserLv)
			{
				Logger.Assert(false, "User Level is -1!!");
				return;
			}
			if (null == this.GetRoot())
			{
				Logger.Assert(false, "GetRoot() is null!!!");
				return;
			}
			Transform tempTran = null;
			tempTran = this.GetRoot().transform.FindChild(this.curUserLvGoPath);
			this.SetUILabelText(tempTran, this.curUserLv.ToString());

			tempTran = this.GetRoot().transform.FindChild(this.nextUserLvGoPath);
			this.SetUILabelText(tempTran, this.nextUserLv.ToString());

			tempTran = this.GetRoot().transform.FindChild(this.heroLvUpLimitpreGoPath);
			// The hero level limit labels show the same before and after user levels as the level
			// labels.
			this.SetUILabelText(tempTran, this.curUserLv.ToString());

			tempTran = this.GetRoot().transform.FindChild(this.herolvUpLimitAfterGoPath);
			this.SetUILabelText(tempTran, this.nextUserLv.ToString());

			tempTran = this.GetRoot().transform.FindChild(this.curPowerGoPath);
			// The power labels show GetUserPowerLimit of each level rather than the level itself.
			this.SetUILabelText(tempTran, UData.Formula_cs.GetUserPowerLimit(this.curUserLv).ToString());

			tempTran = this.GetRoot().transform.FindChild(this.powerAfterGoPath);
			this.SetUILabelText(tempTran, UData.Formula_cs.GetUserPowerLimit(this.nextUserLv).ToString());

            Transform deblockGo = this.GetRoot().transform.FindChild(this.deblock);
            // The unlock section is hidden on each update, and no unlock details are filled in
            // here.
            if (null != deblockGo)
            {
                deblockGo.gameObject.SetActiveRecursively(false);
            }
		}

		private void SetUILabelText(Transform tRoot, string str)
		{
			// A missing transform or label is reported and skipped, so one absent widget does not
			// stop the remaining labels from being set.
			Logger.Assert(null != tRoot, this.GetType().ToString() + " tempTrna is null!!!");
			if (null == tRoot)
			{
				return;
			}
			UILabel uiLabel = tRoot.GetComponent(typeof(UILabel)) as UILabel;
			Logger.Assert(null != uiLabel, this.GetType().ToString() + " uiLabel is null!!!");
			if (null == uiLabel)
			{
				return;
			}
			uiLabel.text = str;
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[(int)GUIEventID.eCloseFrame] += this.OnCloseFrame;
			this.UpdateUI();

            SoundMgr.GetInstance().Play("SE_levelup.ogg", 1.0f, false);
		}

		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIEventID.eCloseFrame] -= this.OnCloseFrame;
			base.OnDeactive();
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/PlayerLvUpFrame.prefab", this, "OnLoadFinished", true);
		}

		private void OnLoadFinished(string name, AssetRef asset)
		{
			UnityEngine.GameObject go = UnityEngine.Object.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
			asset.AddRef();
			this.SetRoot(go);
		}

        private void OnCloseFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            if (this.back)
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePlayerLvUpFrame, true);
                back = true;
            }
        }
	}
}
