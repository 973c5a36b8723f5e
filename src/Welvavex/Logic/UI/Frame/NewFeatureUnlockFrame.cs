/*
 * Shows newly unlocked features one at a time from LocalUserData's NEW_FEATURE_LIST. On activation
 * the list is sorted by each feature's need_go and the entry at index is shown, which requires at
 * least one entry. Each eGotoNewFeatureBtnClicked click clears the HomeFrame highlight flags and
 * shows the next entry. Once the list is used up, the click closes the frame and sends
 * Event_CloseNewFeatureUI. Deactivation empties the list and resets the position so the next
 * activation starts at the first entry.
 */
using System;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic;
using Welvavex.Logic.UData;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Util;
using Welvavex.Logic.Stage;
using Welvavex.Base.Db;
using Welvavex.Base.Event;

namespace Welvavex.Logic.UI.Frame
{
    public class NewFeatureUnlockFrame : GUIFrameDefaultImpl
    {

        public enum EInWhere
        {
            eNone,
            eInHome,
            eInMap,
            eMax,
        }
        public EInWhere in_where = EInWhere.eNone;
        public const string deblocking_details = "deblock/deblocking_details";
        /// <summary>
        /// Position of the next feature to show; ShowNewFeature advances it after reading an entry.
        /// </summary>
        private int index;
        /// <summary>
        /// Set while showing a feature whose need_go is 1, then consumed and reset by
        /// ChangeBtnStatus.
        /// </summary>
        private bool is_ok;
        private GameObject OkBtn;
        private GameObject CancelBtn;
        private GameObject SureBtn;


        #region Constructors

        public NewFeatureUnlockFrame(int id) : base(id)
        {
        }

        #endregion

        #region Override Interface


        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGotoNewFeatureBtnClicked] += OnCloseFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewFeatureGoHome] += On2Home;
            InitBtn();
            //获取新功能解锁提示信息并显示！

            string str = string.Empty;
            string pic = string.Empty;

            // Sorting happens before the first entry is read, so entries show in ascending need_go
            // order.
            LocalUserData.GetInstance().NEW_FEATURE_LIST.Sort(new Comparison<EHomeFeature>(SortRoleDatas));
            ShowNewFeature(ref index);
        }

        /// <summary>
        /// Orders features by their need_go value in feature_unlock_info, ascending: a feature with
        /// need_go 0 comes before one with need_go 1, and equal values compare as 0.
        /// </summary>
        private int SortRoleDatas(EHomeFeature a, EHomeFeature b)
        {

            int battleA = (int)a;
            int battleB = (int)b;

            battleA = Welvavex.Base.Db.feature_unlock_info.GetDataById(battleA).need_go;
            battleB = Welvavex.Base.Db.feature_unlock_info.GetDataById(battleB).need_go;

            if (battleA > battleB)
            {
                return 1;
            }
            else if (battleA == battleB)
            {
                return 0;
            }
            else if (battleA < battleB)
            {
                return -1;
            }
            return 0;
        }

        private void InitBtn()
        {
            OkBtn = GetRoot().transform.Find("OKbtn").gameObject;
            CancelBtn = GetRoot().transform.Find("Cancelbtn").gameObject;
            SureBtn = GetRoot().transform.Find("Surebtn").gameObject;

        }


        /// <summary>
        /// For a need_go feature, OK and Cancel are shown and Event_NewFeatureGoHome is sent.
        /// Otherwise only Sure is shown. The flag is then reset so each feature decides afresh.
        /// </summary>
        private void ChangeBtnStatus()
        {
            if (is_ok)
            {
                OkBtn.SetActive(true);
                CancelBtn.SetActive(true);
                SureBtn.SetActive(false);
                Logic.Util.Event_NewFeatureGoHome tempEvent = new Logic.Util.Event_NewFeatureGoHome();
                Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(tempEvent);
            }
            else
            {
                OkBtn.SetActive(false);
                CancelBtn.SetActive(false);
                SureBtn.SetActive(true);
            }
            is_ok = false;
        }

        /// <summary>
        /// Fills the description label under deblocking_details and sets the icon sprite under
        /// "deblock/icon"; both children must exist under the root.
        /// </summary>
        public void ShowNewFeature(string str, string pic)
        {
            Transform trs = GetRoot().transform.FindChild(deblocking_details);
            UILabel label = trs.GetComponent(typeof(UILabel)) as UILabel;
            label.text = str;

            Transform trs1 = GetRoot().transform.FindChild("deblock/icon");
            UISprite sprite = trs1.GetComponent(typeof(UISprite)) as UISprite;
            sprite.spriteName = pic;

        }

        public override void OnDeactive()
        {
            // Clearing the shared list means the same features are not shown again on the next
            // activation.
            LocalUserData.GetInstance().NEW_FEATURE_LIST.Clear();
            is_ok = false;
            index = 0;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGotoNewFeatureBtnClicked] -= OnCloseFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewFeatureGoHome] -= On2Home;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/FeatureUnlockFrame.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, Base.Res.AssetRef asset)
        {
            GameObject NFU = InstantiateFrame(asset.Asset);
            asset.AddRef();
            SetRoot(NFU);
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Closes this frame, resets the map frame's UI and switches from the map to home. The
        /// eSelectMapFrame entry must be a SelectMapFrame, or the as-cast gives null and the call
        /// throws.
        /// </summary>
        private void On2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eNewFeatureUnlockFrame, true);
            SelectMapFrame mapFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectMapFrame) as SelectMapFrame;
            mapFrame.ResetMapUI();
            StageHome.GetInstance().ShowMap2Home();
            return;
        }


        /// <summary>
        /// Highlights are cleared on every click, so only the flags of the feature now on screen
        /// stay set; the final click leaves them all cleared.
        /// </summary>
        private void OnCloseFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            HomeFrame.ARMY_BTN_HIGHTLIGHT = false;
            HomeFrame.ACTIVITY_BTN_HIGHTLIGHT = false;
            HomeFrame.FORM_BTN_HIGHTLIGHT = false;
            HomeFrame.RING_BTN_HIGHTLIGHT = false;
            HomeFrame.DAILYQUEST_BTN_HIGHTLIGHT = false;

            if (index < LocalUserData.GetInstance().NEW_FEATURE_LIST.Count)
            {

                ShowNewFeature(ref index);

            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eNewFeatureUnlockFrame, true);
                Logic.Util.Event_CloseNewFeatureUI tempEvent = new Logic.Util.Event_CloseNewFeatureUI();
                Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(tempEvent);
            }

        }

        private void ShowNewFeature(ref int i)
        {
            // i must be a valid index; an empty list throws here.
            EHomeFeature feature = LocalUserData.GetInstance().NEW_FEATURE_LIST[i];
            feature_unlock_info.feature_unlock_info_data infor = feature_unlock_info.GetDataById((int)feature);

            #region hightligh the WELFARE_BTN tag
            // Sets the home-screen highlight flag that matches the feature's group; features
            // outside these cases set none.
            if (feature == EHomeFeature.eHeroLevelUp ||
                 feature == EHomeFeature.eHeroEvolve ||
                 feature == EHomeFeature.eHeroAddSoldier ||
                 feature == EHomeFeature.eHeroGrowStar
                )
            {
                HomeFrame.ARMY_BTN_HIGHTLIGHT = true;
            }

            if (feature == EHomeFeature.eDailyQuest)
            {
                HomeFrame.DAILYQUEST_BTN_HIGHTLIGHT = true;
            }

            if (feature == EHomeFeature.eGameAct)
            {
                HomeFrame.ACTIVITY_BTN_HIGHTLIGHT = true;
            }

            if (feature == EHomeFeature.eEquipmentPos1)
            {
                HomeFrame.FORM_BTN_HIGHTLIGHT = true;
            }

            if (feature == EHomeFeature.eHaloPos1)
            {
                HomeFrame.ARMY_BTN_HIGHTLIGHT = true;
            }
            #endregion


            string str = Welvavex.Base.MLan.MLangMgr.Inst().GetText(infor.msg_levelup);
            string pic = infor.pic;
            if (infor.need_go == 1)
            {
                is_ok = true;
            }

            // The index advances before the display and button updates, so the next click reads
            // the following entry.
            ++i;
            ShowNewFeature(str, pic);
            ChangeBtnStatus();

        }


        #endregion
    }
}
