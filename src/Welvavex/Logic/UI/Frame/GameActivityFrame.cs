/*
 * Shows the list of game activities and the content page of the one selected. OnLoadAsset starts
 * an async load of the frame prefab; its callback instantiates the root and then loads the scroll
 * list, whose camera is fitted to that root. Each activation registers the back and item-click
 * handlers and builds one row and one tab entry per activity in the shared ActivityDataList, then
 * opens the first activity. Clicks arrive with the row index in the command string and pass a
 * feature-unlock check and first-click tutorials before the tab switches. Deactivation unregisters
 * the handlers and sets the home frame's activity highlight flag.
 */
using Welvavex.Base;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;
using System;
using Welvavex.Logic.Audio;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Content pages are shown and hidden through ActivityContent by activity id; this frame itself
    /// only owns the list, the tabs and the title.
    /// </summary>
    public class GameActivityFrame : GUIFrameDefaultImpl
    {
        #region Fileds

        private const int firstIndex = 0;
        private AssetRef frameAsset;
        private AssetRef listScrollAssetRef;

        /// <summary>
        /// 图鉴List
        /// </summary>
        private CommonList commonList;

        /// <summary>
        /// Created lazily in ShowListItems on the first non-null activity. It stays null when the
        /// list is empty, in which case ShowFirstTab only asserts.
        /// </summary>
        private CommonTab commonTab;

        private string activityPrefabRoot;
        private string prefabPath;

        #endregion

        #region Construct

        public GameActivityFrame(int id)
            : base(id)
        {
            activityPrefabRoot = "UI/Prefab/Layer_Background/Activity/ActivityFrame/Prefab";
            prefabPath = activityPrefabRoot + "/ActivityFrame.prefab";
            // The list is configured with its scroll and row prefabs plus the child paths it uses
            // for camera and bounds. The scroll prefab itself is loaded later, once the frame root
            // exists.
            commonList = new CommonList(activityPrefabRoot + "/ActivityListScroll.prefab", activityPrefabRoot + "/ActivityItem.prefab",
                "Anchor/View Camera", "Anchor/Offset", "left/TopLeft", "left/BottomRight");
        }
        #endregion

        #region UI functional handlers

        /// <summary>
        /// 返回
        /// </summary>
        public virtual void FormBack(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        /// <summary>
        /// 返回底栏
        /// </summary>
        public virtual void BackBottom(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        #endregion

        #region Life Cycle

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[(int)EUIEventID.eUIEID_Back] += this.FormBack;
            GUIEventMgr.funcs[(int)EUIEventID.eUIEID_ActivityItemClick] += this.OnListItemClick;

            // Rows and tabs are rebuilt on each activation from the current activity data, and
            // then the first activity is opened.
            OnGetEnd();
        }

        public override void OnDeactive()
        {
            // Set on every deactivation, whichever way the frame was left.
            HomeFrame.activity_hightlight = true;
            GUIEventMgr.funcs[(int)EUIEventID.eUIEID_Back] -= this.FormBack;
            GUIEventMgr.funcs[(int)EUIEventID.eUIEID_ActivityItemClick] -= this.OnListItemClick;

            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The callback is named by string, so renaming OnLoadFinished breaks the load.
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            // Held until OnRelease, which releases this one reference.
            frameAsset.AddRef();

            UnityEngine.GameObject frameGo = InstantiateFrame(asset.Asset);

            SetRoot(frameGo);

            if (commonList != null)
            {
                // The scroll list loads only after the root exists, because OnLoadListScrollFinish
                // fits the list camera to that root.
                commonList.LoadListAssetRef(OnLoadListScrollFinish);
            }
        }

        private void OnLoadListScrollFinish(UnityEngine.GameObject listGo)
        {
            if (null == listGo)
            {
                Logger.Assert(false, " OnLoadListScroll:listGo is null!");
                return;
            }

            if (null == GetRoot())
            {
                Logger.Assert(false, " Frame GetRoot() is Null! ");
                return;
            }

            if (commonList != null)
            {
                commonList.FreshListCameraSetting(GetRoot());
            }
        }

        public override void OnRelease()
        {
            base.OnRelease();

            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }

            if (commonList != null)
            {
                commonList.Release();
            }

            if (commonTab != null)
            {
                // Only cleared, not set to null, so ShowListItems reuses the same CommonTab
                // instance on the next activation.
                commonTab.Clear();
            }
        }

        #endregion

        #region Other Functions

        private void OnGetEnd()
        {
            ShowListItems();

            ShowFirstTab();
        }

        /// <summary>
        /// 显示列表UI
        /// </summary>
        private void ShowListItems()
        {
            int count = GetActivityDataListCount();

            ActivityInfo info = null;
            UnityEngine.GameObject item = null;
            for (int i = 0; i < count; i++)
            {
                info = GetActivityData(i);

                // Null entries are skipped without shifting indices, so later rows keep their
                // position in ActivityDataList and EventMsg, tab index and data index stay in
                // step. Example: if entry 1 is null, rows exist only for 0 and 2, with EventMsg
                // "0" and "2".
                if (info == null) continue;

                item = commonList.AddItem(null, true);

                FreshListItem(item, info, i);

                if (commonTab == null)
                {
                    commonTab = new CommonTab();
                }
                // Every tab uses OnSelectListItem as its selection handler, and the tab index
                // equals the data index i.
                commonTab.SetTabData(i, new TabParam(OnSelectListItem));
            }

            UIAnchor anchor = commonList.GetScrollListRoot().transform.FindChild("Anchor").GetComponent(typeof(UIAnchor)) as UIAnchor;

            // Scales the scroll list's anchor by the resolution scale on x and y, leaving z at 1.
            anchor.transform.localScale = new UnityEngine.Vector3(assetResoType.resolutionScale.x, assetResoType.resolutionScale.y, 1);
        }

        private void FreshListItem(UnityEngine.GameObject itemGo, ActivityInfo info , int i)
        {
            if (null == itemGo || info == null)
            {
                Logger.Assert(null != itemGo, " FreshListItem ItemGo is Null!");
                Logger.Assert(null != info, " FreshListItem Item info is Null!");
                return;
            }

            // Row 5 is tied to the defend-tower feature. It shows an effect until that feature's
            // first click is recorded, matching the tutorial in OnListItemClick.
            if (i == 5 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDefendTower))
            {
                itemGo.transform.FindChild("UI_Effect001").gameObject.SetActive(true);
            }
            
            
            UISprite sprite = itemGo.transform.FindChild("item/icon").GetComponent(typeof(UISprite)) as UISprite;
            if( null != sprite )
            {
                sprite.spriteName = info.info.icon;
            }

            UILabel name = itemGo.transform.FindChild("item/text").GetComponent(typeof(UILabel)) as UILabel;
            if (name != null)
            {
                name.text = MLangMgr.Inst().GetText(info.info.name);
            }

            BtnMonoHandler btn = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            Logger.Assert(null != btn, " ItemGo not found BtnMonoHandler! Wrong prefab ActivityItem.prefab ");

            // OnListItemClick reads this back as the row's data index.
            btn.EventMsg = i.ToString();

            UICheckbox checkbox = itemGo.GetComponent(typeof(UICheckbox)) as UICheckbox;
            // 默认选择第一个活动
            if (null != checkbox)
                checkbox.isChecked = 0 == i;

            UITextureWrap wrap = itemGo.transform.FindChild("item/icon").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            if (null != wrap)
            {
                // The icon texture is looked up under the portrait folder, while pic1 is used as a
                // complete path for the background.
                wrap.textureFileName = "UI/Textures/Potrait/" + info.info.icon;
            }
            wrap = itemGo.transform.FindChild("item/item_bg").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            if (null != wrap)
                wrap.textureFileName = info.info.pic1;
        }

        /// <summary>
        /// 显示第一个Tab的页面
        /// </summary>
        public void ShowFirstTab()
        {
            if (commonTab == null)
            {
                Logger.Assert(false, " CommonTab is Null!");
                return;
            }
            // Sets the index directly and runs the selection handler itself, rather than going
            // through ChangeTab.
            commonTab.mCurTabIndex = 0;
            OnSelectListItem(true);
        }

        private bool OnSelectListItem(bool selected)
        {
            if (!selected)
            {
                // On deselection, hides the content of whichever tab is current at the time of the
                // call and returns false.
                ShowContent(commonTab.mCurTabIndex, false);
                return false;
            }
            if(commonTab == null || GetActivityData(commonTab.mCurTabIndex) == null)
            {
                Logger.Assert(false, " OnSelectedListItem Null! ");
                return false;
            }

            // The title shows the selected activity's name, and the content is then opened by the
            // activity's id rather than by its list index.
            UILabel title = GetRoot().transform.FindChild("title").GetComponent(typeof(UILabel)) as UILabel;
            title.text = MLangMgr.Inst().GetText(GetActivityData(commonTab.mCurTabIndex).info.name);

            ActivityContent.GetInstance().ShowContentFrame(GetActivityData(commonTab.mCurTabIndex).info.id, true);
            return true;
        }

        private void ShowContent(int index, bool show=true)
        {
            ActivityInfo activityData = GetActivityData(index);
            if (activityData == null)
            {
                Logger.Assert(false, " activityData is Null! ");
                return;
            }
            int contentFrameId = activityData.info.id;
            ActivityContent.GetInstance().ShowContentFrame(contentFrameId, show);
        }

        /// <summary>
        /// 返回指定序号的活动数据
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private ActivityInfo GetActivityData(int index)
        {
            // Returns null when the list is missing, empty, or the index is at or past the end.
            // With Count 3, index 3 gives null after an assert that logs the count and the index.
            if (LocalUserData.GetInstance().GameActInstance.ActivityDataList == null ||
                0 >= LocalUserData.GetInstance().GameActInstance.ActivityDataList.Count ||
                index >= LocalUserData.GetInstance().GameActInstance.ActivityDataList.Count)
            {
                Logger.Assert(false, " activityDataList null!" + 
                    (LocalUserData.GetInstance().GameActInstance.ActivityDataList == null ? string.Empty : LocalUserData.GetInstance().GameActInstance.ActivityDataList.Count.ToString()) + 
                    "index:" + index);
                return null;
            }

            return LocalUserData.GetInstance().GameActInstance.ActivityDataList[index];
        }

        /// <summary>
        /// 获取活动数据数量
        /// </summary>
        /// <returns></returns>
        private int GetActivityDataListCount()
        {
            // Zero when the list is missing, so ShowListItems then builds no rows.
            return LocalUserData.GetInstance().GameActInstance.ActivityDataList == null ? 0 : LocalUserData.GetInstance().GameActInstance.ActivityDataList.Count;
        }

        private void OnListItemClick(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            int index = -1;
            int.TryParse(command, out index);

            // Rejects -1 and any index at or beyond the activity count.
            if (-1 == index || index >= GetActivityDataListCount())
            {
                Logger.Assert(false, " OnListItemClick command wrong! ");
                return;
            }

            // Each row index maps onto a feature value offset from eOther, so row 2 checks eOther
            // + 2. If that feature is still locked, nothing else happens.
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eOther + index, true))
            {
                return;
            }

            // Indexes 5 and 6 show an assistant tutorial while their feature's first click is
            // unrecorded. The end-of-dialogue callback is a single shared slot, so each assignment
            // replaces any earlier one.
            if (index == 5 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDefendTower))
            {
                int id = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eDefendTower);
                UICommonUtil.ShowAssistant(id);
                DialogueSystem.Def.DialogueSystemEventMgr.onAssistantDialogueEndCB = OnDTAssistantDialogueEndCB;
            }

            if (index == 6 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eGoForRes))
            {
                int id = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eGoForRes);
                UICommonUtil.ShowAssistant(id);
                DialogueSystem.Def.DialogueSystemEventMgr.onAssistantDialogueEndCB = OnResAssistantDialogueEndCB;
            }

            // Re-clicking the current row stops here, after the tutorial checks, so tutorials
            // still appear for the row that is already open.
            if (index == commonTab.mCurTabIndex)
            {
                return;
            }

            // Activities of type AT_TVT show a tip and never become the selected tab.
            if( GetActivityData( index ) != null && GetActivityData( index ).info != null &&
                GetActivityData( index ).info.act_type == (int)ActivityType.AT_TVT )
            {
                MessageBox.Show( MLangMgr.Inst().GetText( 70158 ), EMsgBoxType.eTips, null, null );
                return;                
            }

            commonTab.ChangeTab(index);
        }

        private void OnDTAssistantDialogueEndCB()
        {
            // The shared callback is cleared first so that it fires only once. The server is
            // notified only if the first click is still unrecorded.
            DialogueSystem.Def.DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDefendTower))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eDefendTower);
            }
        }
        private void OnResAssistantDialogueEndCB()
        {

            // Follows the same pattern as OnDTAssistantDialogueEndCB, here for the resource
            // feature.
            DialogueSystem.Def.DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eGoForRes))
            {
                //本次點擊到13特性 發送 
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eGoForRes);
            }
        }
        #endregion
    }
}
