/*
 * Shows a beginner tutorial popup that pages through up to four lessons: move, attack, sneak
 * attack and attacking a tower. The popup prefab loads asynchronously and becomes the frame root.
 * On activation the frame subscribes to the close, left and right GUI events and finds its labels
 * and arrow buttons. It sets arrow visibility and highlight halos from index, begin and end, then
 * shows lesson index. Each page change destroys the previous lesson animation, creates the next
 * one and sets the title and body text. Callers set the public fields index, begin, end,
 * close_type and reset_time before the frame is activated.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.MLan;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class TeachMoveFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Both arrays are indexed by page minus one, so pages must lie in 1..4.
        /// </summary>
        private int[] title_id = { 21077, 21078, 21079,21080 }; //标 题
        private int[] content_id = { 21081, 21082, 21083, 21084 };//内 容
        private const string HALO_CLOSE = "background/OKbtn/Missions_Effect_delete/Effect";//关闭按钮光环
        private const string HALO_RIGHT = "background/OKbtn1/Missions_Effect_selec01";//右滑按钮光环
        private const string HALO_LEFT = "background/OKbtn2/Missions_Effect_selec01";//左滑按钮光环

        private const string MOVE = "UI/Prefab/Layer_Background/Animation_Missions.prefab";
        private const string ATTACK = "UI/Prefab/Layer_Background/Attact_Missions_kezhionly";
        private const string SNEAK_ATTACK = "UI/Prefab/Layer_Background/Attact_Missions02";
        private const string ATTACK_TOWER = "UI/Prefab/Layer_Background/AttactTower_Missions";
        private const string LEFT = "background/OKbtn2";
        private const string RIGHT = "background/OKbtn1";
        private const string TITLE = "background/Title";
        private const string CONTENT = "background/Content";
        private GameObject go_move;
        private GameObject go_attack;
        private GameObject go_attack_tower;
        private GameObject go_sneak_attack;
        private GameObject go_left;
        private GameObject go_right;
        private UILabel title;
        private UILabel content;
        /// <summary>
        /// Becomes true once paging right reaches end and is reset only in OnActive. Until then,
        /// stepping left turns the right arrow's halo off.
        /// </summary>
        private bool closeRightHalo = false;//右滑的时候，光环是否已经设置为false
        public bool reset_time = false;
        /// <summary>
        /// This is the 1-based page shown now. begin and end bound the arrows, and the content
        /// arrays limit all three to 1..4.
        /// </summary>
        public int index = 1;//从那个标题开始
        public int begin = 1;//开始
        public int end = 4;//结束
        public int close_type = 1;

        public TeachMoveFrame(int id)
            :base(id)
        {

        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BG_Missions.prefab", this, "OnLoadUIFinished", true);
        }

        private void OnLoadUIFinished(string name, AssetRef asset)
        {
            // The loaded asset gets an extra reference before the instance becomes the frame root.
            GameObject go = InstantiateFrame(asset.Asset);
            asset.AddRef();
            SetRoot(go);
        }

        public override void OnActive()
        {
            base.OnActive();
            // Each handler added here is removed in OnDeactive; without that, repeated activations
            // would fire the handler more than once.
            GUIEventMgr.funcs[GUIFrameEventID.eIKown] += OnCloseFrame;
            GUIEventMgr.funcs[GUIFrameEventID.eNewbieTeachLeft] += OnLeft;
            GUIEventMgr.funcs[GUIFrameEventID.eNewbieTeachRight] += OnRight;
            title = GetRoot().transform.Find(TITLE).gameObject.GetComponent<UILabel>();
            content = GetRoot().transform.Find(CONTENT).gameObject.GetComponent<UILabel>();
            go_left = GetRoot().transform.Find(LEFT).gameObject;
            // The left arrow is hidden on the first allowed page.
            if (index <= begin)
            {
                go_left.SetActive(false);
            }
            else
            {
                go_left.SetActive(true);
            }
            go_right = GetRoot().transform.Find(RIGHT).gameObject;
            // The right-halo flag is reset on each activation so the halo behaves fresh for this
            // run.
            closeRightHalo = false;
            SetHaloActive(HALO_CLOSE, false);
            // Example: begin=1, end=4, index=1 hides the left arrow, shows the right arrow with
            // its halo, and leaves the close halo off.
            if (index >= end)
            {
                go_right.SetActive(false);
            }
            else
            {
                go_right.SetActive(true);
                SetHaloActive(HALO_RIGHT, true);
            }
            // With a single page there is nothing to page through, so only the close button is
            // highlighted.
            if (begin == end)
            {
                SetHaloActive(HALO_CLOSE, true);//如果从第一个就是最后一个，关闭按钮要高亮
            }
            ChangeTeachContent(index);
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eIKown] -= OnCloseFrame;
            GUIEventMgr.funcs[GUIFrameEventID.eNewbieTeachLeft] -= OnLeft;
            GUIEventMgr.funcs[GUIFrameEventID.eNewbieTeachRight] -= OnRight;
            // The current lesson animation lives outside the frame root, so it is destroyed
            // explicitly here.
            DestoryTeachContent();
            base.OnDeactive();
        }

        private void OnLeft(GameObject go, UnityEngine.Object obj, string command)
        {
            // No lower bound is checked here; stepping below begin is prevented only by hiding the
            // left arrow at begin.
            index--;
            go_right.SetActive(true);
            // Once the end has been reached, stepping back shows the right arrow without its halo.
            if (closeRightHalo)//从最后一个光环退到倒数第二个
            {
                SetHaloActive(HALO_RIGHT, false);
            }
            if (index <= begin)
            {
                go_left.SetActive(false);
            }
            ChangeTeachContent(index);
        }

        private void OnRight(GameObject go, UnityEngine.Object obj, string command)
        {
            index++;
            go_left.SetActive(true);
            // On reaching the last page the right arrow is hidden and the close button is
            // highlighted instead.
            if (index >= end)
            {                
                go_right.SetActive(false);
                SetHaloActive(HALO_CLOSE,true);
                closeRightHalo = true;
            }
            ChangeTeachContent(index);
        }

        /// <summary>
        /// The name is a path relative to the frame root.
        /// </summary>
        private void SetHaloActive(string name, bool b)
        {
            GetRoot().transform.Find(name).gameObject.SetActive(b);
        }

        /**
        * 销毁已有的教学内容
        * 
        * */
        private void DestoryTeachContent()
        {
            // Each field is set to null after Destroy, so a repeated call does nothing and the
            // next lesson starts from an empty slot.
            if (go_move != null)
            {
                GameObject.Destroy(go_move);
                go_move = null;
            }
            if (go_attack != null)
            {
                GameObject.Destroy(go_attack);
                go_attack = null;
            }
            if (go_attack_tower != null)
            {
                GameObject.Destroy(go_attack_tower);
                go_attack_tower = null;
            }
            if (go_sneak_attack != null)
            {
                GameObject.Destroy(go_sneak_attack);
                go_sneak_attack = null;
            }     
        }

        /**
         * 切换教学内容
         * 
         * */
        private void ChangeTeachContent(int index)
        {
            // Only one lesson animation exists at a time.
            DestoryTeachContent();
            // The animation is placed two levels above the frame root rather than inside it.
            Transform parent = GetRoot().transform.parent.parent;
            // An index outside 1..4 creates no animation, and the array lookups below then throw
            // IndexOutOfRangeException.
            if (index == 1)
            {
                go_move = UICommonUtil.CreateGo(MOVE, parent);
            }
            if (index == 2)
            {
                go_attack =UICommonUtil.CreateGo(ATTACK, parent);               
            }
            if (index == 3)
            {
                go_sneak_attack = UICommonUtil.CreateGo(SNEAK_ATTACK, parent);
            }
            if (index == 4)
            {
                go_attack_tower = UICommonUtil.CreateGo(ATTACK_TOWER, parent);
            }

            // Example: index 3 reads title_id[2] = 21079 and content_id[2] = 21083.
            title.text = MLangMgr.Inst().GetText(title_id[index - 1]);
            content.text = MLangMgr.Inst().GetText(content_id[index - 1]);

        }


        private void OnCloseFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            // If requested, a Step_PauseTime with timePauseOrRun set to false is entered once, and
            // the flag is cleared so it is not repeated.
            if (reset_time)
            {
                Step_PauseTime step = new Step_PauseTime();
                step.timePauseOrRun = false;
                step.Enter();
                reset_time = false;
            }
            // Event_IKown is sent before the frame is closed.
            Event_IKown kendata = new Event_IKown();
            Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(kendata);
            // close_type 1 goes back one frame; any other value deactivates eTeachMoveFrame directly.
            if (close_type == 1)
                GUIFrameMgrFactory.GetInstance().BackFrame();
            else
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eTeachMoveFrame, true);
        }
    }
}
