/*
 * Content frame for battle-type activities. It loads its prefab asynchronously, then fills in the
 * description, picture, remaining attempts, opening time, OK button state and up to four reward
 * icons from the activity's data. On the Join event it checks the entry conditions before moving
 * to the time-limited battle frame. The prefab asset is held with AddRef from load until
 * OnRelease. Join is attached in OnActive and removed in OnDeactive, so it is live only while the
 * frame is active. GetLimitTimes and ForwardActFrame are virtual so subclasses can change where
 * counts come from and which frame opens.
 */
using System;
using UnityEngine;

using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class ActivityBattleFrame : ActivityContentFrame
    {
        private AssetRef    frameAsset;
        /// <summary>
        /// Prefab loaded in OnLoadAsset; the strings below are child paths under its root, and
        /// giftRoot is a format string filled with 1 to 4 in ShowAwardItem.
        /// </summary>
        private string      prefabPath = "UI/Prefab/Layer_Background/Activity/ActivityFrame/Prefab/ActivityInfo.prefab";

        private string      picPath = "right/Picture";
        private string      titlePath = "title";
        private string      openLimitLabelPath = "lable/time";
        private string      ContentLabelPath = "right/ContentPanel/Text/text";
        private string      giftRoot = "Gift/root{0}";
        private string      picFileRootPath = string.Empty;


        public ActivityBattleFrame(int id) : base(id)
        {
        }
        #region    override
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Subscribing here and unsubscribing in OnDeactive keeps one Join handler per
            // activation; without the removal, each reactivation would add another and Join would
            // run several times.
            GUIEventMgr.funcs[(int)EVENT_SGUI.Join] += Join;
            FreshContent();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)EVENT_SGUI.Join] -= Join;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
        }

        protected  void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            // This reference is balanced by Release in OnRelease.
            frameAsset.AddRef();
            
            // The instantiated object becomes the root that FreshContent and EnableReward search
            // by child path.
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            // The field is cleared after release, so a second OnRelease does nothing.
            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }
        }
        #endregion
        /// <summary>
        /// Checks run in order and the first failure stops: feature unlocked, stage open time,
        /// player level at least the stage's level (shown in the tip), then at least one attempt
        /// left. The battle frame opens only when all of them pass.
        /// </summary>
        public virtual void Join(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eGoldInstance, true))
                return;

            // open time
            if (!Formula_cs.IsLimitStageOpen(activityId, true))
                return;

            int limit = 0;
            int left = 0;
            StageActivityInfo info = LocalUserData.GetInstance().GameActInstance.
				GetActLimitById(activityId, out limit, out left);

			if(LocalUserData.GetInstance().userListData.level < info.stageInfoData.level)
			{
                MessageBox.Show(MLangMgr.Inst().GetTextById(60001, new string[] { info.stageInfoData.level.ToString() }), 
					EMsgBoxType.eTips);
				return;
			}

            if (left <= 0)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(101113), EMsgBoxType.eTips);
                return;
            }

            ForwardActFrame();
        }

        //There are different skips for power control
        protected virtual void ForwardActFrame()
        {
            // The activity id is set on the target frame before ForwardFrame so it is in place
            // when that frame opens.
            TimeLimitBattleBaseFrame frame = GUIFrameMgrFactory.GetInstance().
                                                                            GetFrame((int)GUIFrameID.eTimeLimitBattleBaseFrame) as TimeLimitBattleBaseFrame;

            frame.ActivityId = activityId;

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eTimeLimitBattleBaseFrame, true);
        }


        private void FreshContent()
        {
            // When GetRoot is null, none of the content below is filled in.
            if (null == GetRoot())
            {
                Logger.Assert(false, " Root Go is Null! ");
                return;
            }

            //set content
            UILabel content = GetRoot().transform.FindChild(ContentLabelPath).GetComponent<UILabel>();
            content.text = MLangMgr.Inst().GetText(GetActivityInfo().info.des);

            content = GetRoot().GetComponent<UILabel>();



            //set Picture
            UITextureWrap picow = GetRoot().transform.FindChild("right/Pic1").GetComponent<UITextureWrap>();
            picow.textureFileName = picFileRootPath + GetActivityInfo().info.pic1;

            //set Limit 
            int  limit = 0;
            int  left  = 0;
            int  open_time = 0;
            GetLimitTimes(out limit, out left, out open_time);
            content = GetRoot().transform.FindChild("lable/time1").GetComponent<UILabel>();
            // Shown as left over limit, e.g. "2/5" for 2 attempts left out of 5.
            content.text = left  + "/"+ limit;
            content = (GetRoot().transform.FindChild(openLimitLabelPath)).GetComponent<UILabel>();
            // An open_time of 0 hides the label; any other value is used as a text id for the
            // localized opening-time text.
            if (open_time == 0)
            {
                content.gameObject.SetActive(false);
            }
            else
            {
                content.gameObject.SetActive(true);
                content.text = MLangMgr.Inst().GetText(open_time);
            }

            //Function Open Flag
            GameObject okBtn = (GetRoot().transform.FindChild("okBtn")).gameObject;
            if (null != okBtn)
            {
                // The button is enabled or disabled by whether the activity's type is currently
                // valid.
                UtilForFrame.EnableButtonGo(LocalUserData.GetInstance().GameActInstance.IsActVaild((EActivityType)GetActivityInfo().info.act_type), okBtn);
            }

            // Gift
            ShowAwardItem();
        }

        /// <summary>
        /// Default source: attempt counts come from GetActLimitById, and the opening-time text id
        /// comes from the stage data.
        /// </summary>
        protected virtual void GetLimitTimes(out int limit, out int left, out int open_time)
        {
            limit = 0;
            left = 0;
            StageActivityInfo info = LocalUserData.GetInstance().GameActInstance.GetActLimitById(activityId, out limit, out left);
            open_time = info.stageInfoData.open_time;
        }


        private void ShowAwardItem()
        {
            GameObject iconRootGo;
            int count = 4;

            ActivityInfo info = GetActivityInfo();
            if(info == null){
                Logger.Assert(false, " No data for StageActivityInfo! ");
                return;
            }
            System.Collections.Generic.List<int> infoAward = new System.Collections.Generic.List<int>();

            int id = -1;
            for (int i = 0; i < count; i++ )
            {
                // Reads columns reward1 to reward4, skipping negative ids and repeats while
                // keeping first-seen order. Example: 100, -1, 100, 200 gives [100, 200].
                id = (int)Formula_cs.GetSpeColValue(info.info, "reward" + (i + 1));
                if (0 > id)
                    continue;
                if (infoAward.Contains(id))
                    continue;

                infoAward.Add(id);
                if (count <= infoAward.Count) { break; }
            }

            // With no rewards, the reward title and divider line are hidden and the gift slots are
            // left untouched.
            if (0 >= infoAward.Count)
            {
                this.EnableReward(false);
                return;
            }


            //Make Icon
            this.EnableReward(true);
            // Slot n gets the nth collected id, so with two ids only root1 and root2 are filled.
            count = Mathf.Min(count, infoAward.Count);
            for (int index = 1; index <= count; ++index)
            {
                iconRootGo = GetRoot().transform.FindChild(string.Format(this.giftRoot, index)).gameObject;
                // GetItemDataByID is given one callback per item kind, and each builds its icon
                // under iconRootGo and hides the icon's Label child. The first handles cards by
                // card_type (1 hero, 2 soul, 3 soldier); any other card_type draws nothing. The
                // rest build an equipment square, a rune square and an equipment fragment square,
                // pass null for one slot, and the last draws by the id's own type.
                Formula_cs.GetItemDataByID(
                    infoAward[index - 1],
                    (object obj) =>
                    {
                        all_cards_info.all_cards_info_data itemData = (all_cards_info.all_cards_info_data)obj;

                        switch (itemData.card_type)
                        {
                            case 1:
                                {
                                    // hero
                                    GameObject goIcon = UICommonUtil.MakeHeroCard(itemData, iconRootGo);
                                    goIcon.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                                    break;
                                }
                            case 2:
                            {
                                // soul
                                GameObject goIcon = UICommonUtil.MakeSoulCard(itemData, 0, iconRootGo, true);
                                goIcon.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                                break;
                            }
                            case 3:
                                {
                                    // soldier
                                    GameObject goIcon = UICommonUtil.MakeSoldierCard(itemData, 0, iconRootGo, false, true);
                                    goIcon.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                                    break;
                                }
                        }
                    },
                   (object obj) =>
                   {
                       itemInfo itemInfo = new itemInfo();
                       itemInfo.item_id = infoAward[index - 1];
                       itemInfo.type = (int)EIDType.SEID_EQUIPMENT;

                       GameObject goEquip = UICommonUtil.MakeEquipCardSquare(itemInfo, iconRootGo);
                       goEquip.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                   },
                   (object obj) =>
                   {
                       GameObject goRune = UICommonUtil.MakeRuneSquareCard(infoAward[index - 1], 0, iconRootGo, true);
                       goRune.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                   },
                   (object obj) =>
                   {
                       itemInfo itemInfo = new itemInfo();
                       itemInfo.item_id = infoAward[index - 1];
                       itemInfo.type = (int)EIDType.SEID_EQUIPMENT;

                       GameObject goEquip = UICommonUtil.MakeEquipFragSquare(itemInfo, iconRootGo);
                       goEquip.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                   }, null,
                   (object obj) =>
                   {
                       Welvavex.Logic.UData.EIDType type = Welvavex.Logic.UData.Formula_cs.GetIdType(infoAward[index - 1]);
                       UICommonUtil.DrawGiftByType(type, infoAward[index - 1], 0, iconRootGo);
                   }
                    );
            }

            
        }

        /// <summary>
        /// Shows or hides the reward title and its divider line together.
        /// </summary>
        public void EnableReward(bool enable)
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, "activityBattleFrame root is Null!");
                return;
            }
            (GetRoot().transform.FindChild("lable/title_reward")).gameObject.SetActive(enable);
            (GetRoot().transform.FindChild("lable/line")).gameObject.SetActive(enable);
        }
    }
}
