/*
 * Builds the defeat result screen on top of BattleResultFrame. On activation it resets the shared
 * result widgets to zero through InitResultUI, stops the music, plays a one-shot sound and hooks
 * five button events. Each of those handlers clears the current stage map id, sends the battle
 * back to the map and records in UICommonUtil.LOSE_HOME which hero screen was chosen. The handlers
 * are added in OnActive and removed in OnDeactive, so the two calls must stay paired. The root
 * object comes from the lose prefab loaded asynchronously in OnLoadAsset, and it must exist before
 * OnActive runs, because the base class reads it there.
 */
using System;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class BattleLoseResultFrame : BattleResultFrame
    {
        public BattleLoseResultFrame(int id)
            : base(id)
        {
            // InitResultUI in the base class finds its root by this id; if it were left at eNone,
            // the lookup would not reach this frame.
            nn = GUIFrameID.eBattleLoseResultFrame;
        }

        private int resultTimerId = -1;
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnActive()
        {
            base.OnActive();
			// Runs after base.OnActive, so the WindowDown animation has already started when the
			// widgets are reset.
			InitResultUI();
            // Each activation adds these delegates once; OnDeactive removes the same five, so
            // repeated show and hide cycles do not stack handlers.
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultHeroUpdate] += LoseHeroUpdate;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultEvolve]     += LoseHeroEvolve;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultHeroRise]   += LoseHeroGrowStar;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultHeroExpAdd] += LoseHeroAddSoldier;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultHeroReform] += LoseHeroReforce;
            // The music is stopped first so that the defeat sound plays on its own.
            AudioMgr.GetInstance().Stop();
            SoundMgr.GetInstance().Play("SE_18.ogg", 1.0f, false);
			if (null != GetRoot())
			{
				// Only arena PvP and eRob stages lose the refight button. Other stage types keep
				// it, because NeedHiddenBtn below returns false and leaves the Button group
				// visible.
				if (BattleData.GetInstance().stageType == ELevelType.PvpArena ||
    				BattleData.GetInstance().stageType == ELevelType.eRob)
				{
					// The lookup is null-checked because the prefab may not contain this child
					// path.
					Transform tfBtn = GetRoot().transform.FindChild("Button/Refight_button");
					if (null != tfBtn)
					{
						tfBtn.gameObject.SetActiveRecursively(false);
					}
				}
			}
        }

        /// <summary>
        /// The base returns true, which hides the whole Button subtree; the defeat screen keeps its
        /// buttons.
        /// </summary>
        protected override bool NeedHiddenBtn()
        {
            return false;
        }

        public override void OnDeactive()
        {
            // Mirrors the additions in OnActive; a removal without a matching addition has no
            // effect on a multicast delegate.
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultHeroUpdate] -= LoseHeroUpdate;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultEvolve] -= LoseHeroEvolve;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultHeroRise] -= LoseHeroGrowStar;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultHeroExpAdd] -= LoseHeroAddSoldier;
            GUIEventMgr.funcs[(Int32)GUIFrameEventID.eLoseResultHeroReform] -= LoseHeroReforce;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is given by name and resolved on this instance, so renaming
            // OnLoadFinished would break the load.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BattleResultLose.prefab", this, "OnLoadFinished");
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            // The prefab is instantiated at the origin with no rotation, and AddRef then counts
            // this use of the loaded asset.
            GameObject gameObject = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            this.SetRoot(gameObject);
        } 

        private void LoseHeroUpdate(GameObject go, UnityEngine.Object obj, String command)
        {
            // Zeroing the map id before GoBattle2Map means the map view is not tied to the stage
            // that was just lost.
            BattleData.GetInstance().CurStageMapID = 0;
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
            // The destination is stored after the transition call, so whatever reads LOSE_HOME
            // sees the hero-upgrade choice.
            UICommonUtil.LOSE_HOME =  UICommonUtil.ELose2Home.eLose2HeroUpdate;
        }

        private void LoseHeroEvolve(GameObject go, UnityEngine.Object obj, String command)
        {
            BattleData.GetInstance().CurStageMapID = 0;
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
            UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eLose2HeroEvolve;
        }

        private void LoseHeroGrowStar(GameObject go, UnityEngine.Object obj, String command)
        {
            BattleData.GetInstance().CurStageMapID = 0;
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
            UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eLose2HeroGrowStar;
        }

        private void LoseHeroAddSoldier(GameObject go, UnityEngine.Object obj, String command)
        {
            BattleData.GetInstance().CurStageMapID = 0;
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
            UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eLose2HeroAddSoldier;
        }

        private void LoseHeroReforce(GameObject go, UnityEngine.Object obj, String command)
        {
            BattleData.GetInstance().CurStageMapID = 0;
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
            UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eLose2HeroReforce;
        }
    }
}
