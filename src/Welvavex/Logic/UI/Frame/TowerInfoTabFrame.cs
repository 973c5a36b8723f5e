/*
 * Holds the tower info screen as a tab container. The constructor sets the prefab path. On first
 * init the frame registers the level-up frame as tab 1 and the ring skill frame as tab 2, and
 * installs MyWidgets as the shared tab widgets. Each activation subscribes to the back and close
 * events and switches to the tab in ContentType; deactivation unsubscribes from both.
 */
using UnityEngine;
using Welvavex.Base.UI;

namespace Welvavex.Logic.UI.Frame
{
    public class TowerInfoTabFrame : TabFrameBase
    {
        /// <summary>
        /// The tab numbers given to AddTab; the skill tab is the ring skill tab.
        /// </summary>
        public enum EContentType
        {
            /// <summary>
            /// Its value 2 matches the number given to AddTab for the ring skill frame.
            /// </summary>
            eTowerSkillContent = 2,
            towerSkill = eTowerSkillContent,
        }
        /// <summary>
        /// Defaults to 1, the level-up tab. Set ContentType before activation to open another tab.
        /// </summary>
        protected int contentType = 1;
        public TowerInfoTabFrame(int _id)
            : base(_id)
        {
            prefabFileName = "UI/Prefab/Layer_Background/TowerInfo.prefab";
        }
        public int ContentType { get { return contentType;} set { contentType = value; } }
        public override void OnInitOnce()
        {
            base.OnInitOnce();

            AddTab(1, GUIFrameID.eTowerLevelupFrame, "1");
            AddTab(2, GUIFrameID.eRingSkillFrame, "2");

            // This replaces the widget set held by the shared TabWidgetFact instance.
            TabWidgetFact.GetInstance().Widgets = new MyWidgets();
        }

        
        public override void OnActive() 
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eFrame_Back] += OnBack;
            GUIEventMgr.funcs[GUIFrameEventID.eFrame_Close] += OnClose;

            // The tab is chosen on every activation, so a ContentType set while the frame was
            // inactive takes effect here.
            ChangeTab(ContentType);

            
        }
        public override void OnDeactive() 
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eFrame_Back] -= OnBack;
            GUIEventMgr.funcs[GUIFrameEventID.eFrame_Close] -= OnClose;
     }
        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void ReFreshTabContent()
        {
            base.ReFreshTabContent();
        }

        void OnBack(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            // Close clears the frame stack through Bottom4FrameStack, passing false, whereas back
            // steps one frame.
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }


    }
}
