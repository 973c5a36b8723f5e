/*
 * Runs a reward window with four tabs, and each tab opens its own sub-frame when selected. On
 * activation the window subscribes to the close and tab-click events. It hides the announcement
 * and coupon buttons when they do not apply, registers one selection callback per tab, and picks
 * and highlights the starting tab before passing its index to CommonTab.ChangeTab. The current tab
 * is kept in tab.mCurTabIndex. Nothing in this class resets that field on deactivation, so
 * reopening the window shows the tab used last.
 */
using UnityEngine;
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.NetWork;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
		public class ActitRewdConl : GUIFrameDefaultImpl
		{
				/// <summary>
				/// Values 1 to 4 serve as the suffix of the GridBtn/BtnItemN buttons and as the
				/// text of tab-click commands; eMax is the exclusive upper bound of the loop in
				/// GetRewardTab.
				/// </summary>
				public enum TabType
				{
						AnnounTabIndex = 1,
						SignTabIndex = 2,
						ExchangeCodeTabindex = 3,
						StartServerRewardsTabindex = 4,
						eMax = 5,
				}
				private int cur_tab;
				public CommonTab tab = new CommonTab ();

				public ActitRewdConl (int id)
						: base (id)
				{
				}

				public override void OnActive ()
				{
						// OnDeactive removes these same two handlers, so keep the two lists
						// matched.
						GUIEventMgr.funcs [GUIFrameEventID.eCloseActitRewdConl] += CloseFrame;
						GUIEventMgr.funcs [GUIFrameEventID.eActTabClick] += OnSelectedTab;
						ShowTab ();
						// ResetTab must run before ChangeTab, because it registers the tab
						// callbacks and sets the default index that ChangeTab receives.
						ResetTab ();          
						tab.ChangeTab (this.GetTabNum ());

						base.OnActive ();
				}

				public override void OnDeactive ()
				{
						GUIEventMgr.funcs [GUIFrameEventID.eCloseActitRewdConl] -= CloseFrame;
						GUIEventMgr.funcs [GUIFrameEventID.eActTabClick] -= OnSelectedTab;
						base.OnDeactive ();
				}

				public override void OnLoadAsset ()
				{
						base.OnLoadAsset ();
						IResFact.Inst ().LoadAssetAsync ("UI/Prefab/Layer_Background/ActivityReward/ActivityRewardFarme.prefab", this, "LoadFinis", true);
				}

				/// <summary>
				/// Called through the name string passed to LoadAssetAsync, so renaming it breaks
				/// the load callback.
				/// </summary>
				public void LoadFinis (string name, AssetRef ast)
				{
						GameObject CurFarme = this.InstantiateFrame (ast.Asset);
						SetRoot (CurFarme);
				}

				public void CloseFrame (GameObject btnGo, UnityEngine.Object obj, string command)
				{
						// Hides this frame first, then the sub-frame of the tab that is still
						// recorded as current.
						GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.ACTITREWDCONL_FRAME,
                                true);
						this.HideItemFrame ();
				}

				public void HideItemFrame ()
				{
						// Deactivates only the sub-frame for the current index; an index outside 1
						// to 4 matches no case and hides nothing.
						switch (this.GetTabNum ()) {
						case (int)TabType.AnnounTabIndex:
								GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.GAME_ANNOUN);
								break;

						case (int)TabType.SignTabIndex:
								GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.SIGNRESULT_FRAME);
								break;
						case (int)TabType.ExchangeCodeTabindex:
								GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.EXCHANGECODE_FRAME);
								break;
						case (int)TabType.StartServerRewardsTabindex:
								GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.STARTSERVERREWARDS_FRAME);
								break;
						}
				}

				public int GetTabNum ()
				{
						return tab.mCurTabIndex;
				}

				public void ShowTab ()
				{
						// BtnItem1 is the announcement tab, hidden when the notice list is null or
						// empty.
						if (null == GameNoticeData.GetInstance ().GetListData () || 0 >= GameNoticeData.GetInstance ().GetListData ().Count) {
								GetRoot ().transform.FindChild ("GridBtn/BtnItem1").gameObject.SetActive (false);
						}
        
						// The coupon button (BtnItem3) shows only when the config value equals 1;
						// any other value hides it.
						ShowHidenCoupon (1 == LocalUserData.GetInstance ().currGameConfig.coupon);

						GetRoot ().transform.FindChild ("GridBtn").GetComponent<UIGrid> ().Reposition ();
				}

				void ShowHidenCoupon (bool flag)
				{
						Transform hidenTran = GetRoot ().transform.FindChild ("GridBtn/BtnItem3");

						if (hidenTran != null) {
								hidenTran.gameObject.SetActive (flag);
						} else {
								Logger.LogError ("Error:ActitRewdConl.cs ,GridBtn/BtnItem3 is null");
						}
				}

				void ResetTab ()
				{
						if (null == tab) {
								tab = new CommonTab ();
						}

						// Each TabParam wraps a callback that opens its sub-frame when selected,
						// does nothing when deselected, and returns true in both cases.
						tab.SetTabData ((int)TabType.SignTabIndex, new TabParam (SignTabSele));
						tab.SetTabData ((int)TabType.AnnounTabIndex, new TabParam (AnnounTabSele));
						tab.SetTabData ((int)TabType.ExchangeCodeTabindex, new TabParam (ExchangeCodeTabSele));
						tab.SetTabData ((int)TabType.StartServerRewardsTabindex, new TabParam (StartServerRewardsTabSele));
            
						// Zero means no tab has been chosen yet, so the first opening lands on the
						// sign tab (2).
						if (this.tab.mCurTabIndex == 0) {
								this.tab.mCurTabIndex = (int)TabType.SignTabIndex;
						}
						GetRewardTab (this.tab.mCurTabIndex);
				}

				public bool SignTabSele (bool selected)
				{
						if (selected) {
								GUIFrameMgrFactory.GetInstance ().Active ((int)GUIFrameID.SIGNRESULT_FRAME);
						}
						return true;
				}

				public bool AnnounTabSele (bool selected)
				{
                                                                                               if (selected) {
                                                                                                       GUIFrameMgrFactory.GetInstance ().Active ((int)GUIFrameID.GAME_ANNOUN);
						}

						return true;

				}

				public bool ExchangeCodeTabSele (bool selected)
				{
						if (selected) {
								GUIFrameMgrFactory.GetInstance ().Active ((int)GUIFrameID.EXCHANGECODE_FRAME);
						}
						return true;
				}

				public bool StartServerRewardsTabSele (bool selected)
				{
						if (selected) {
								GUIFrameMgrFactory.GetInstance ().Active ((int)GUIFrameID.STARTSERVERREWARDS_FRAME);
						}

						return true;                
				}

				public void GetRewardTab (int index)
				{
						// Trace for index 3: BtnItem3 gets Selected(true, true), while BtnItem1, 2
						// and 4 get Selected(false, true). Only the matching button is marked
						// selected.
						for (int i = (int)TabType.AnnounTabIndex; i < (int)TabType.eMax; i++) {
								if (i == index) {
										GetRoot ().transform.FindChild ("GridBtn/BtnItem" + i).GetComponent<TabSelectedMono> ().Selected (true, true);
								} else { 
										GetRoot ().transform.FindChild ("GridBtn/BtnItem" + i).GetComponent<TabSelectedMono> ().Selected (false, true);
								}
						}
				}

				void OnSelectedTab (GameObject go, UnityEngine.Object obj, string command)
				{
						if (string.IsNullOrEmpty (command))
								return;

						// The command carries the tab number as text, for example "4" for the
						// start-server rewards tab.
						int tabIndex = -1;
						Int32.TryParse (command, out tabIndex);
            
						if (tabIndex == -1) {
								return;
						}
						// Clicking the current tab does nothing. Otherwise HideItemFrame must run
						// before ChangeTab, while GetTabNum still returns the old index, so that
						// the outgoing sub-frame is the one closed.
						if (tabIndex != tab.mCurTabIndex) {
								GetRewardTab (tabIndex);                
								this.HideItemFrame ();
								tab.ChangeTab (tabIndex);
						}
				}
		}
}
