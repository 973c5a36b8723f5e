/*
 * Shows an activity's description, picture, award icons and action button, and sends the player to
 * the frame registered as ROB_SET. The prefab loads asynchronously into the root. Each activation
 * runs Ref to fill the view and subscribes Join to the TakingAct GUI event, which OnDeactive
 * removes again. Join refuses while the user's RobNet collection is empty, showing a tip instead;
 * otherwise it forwards.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Base.MLan;
using Welvavex.Base.Db;
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UI.Frame
{
    public class ActivityTakingFrame : ActivityContentFrame
    {
        private string prefabPath = "UI/Prefab/Layer_Background/Activity/ActivityFrame/Prefab/ActivityInfo.prefab";
        private string picPath = "right/Picture";
        private string titlePath = "title";
        private string openLimitLabelPath = "lable/time";
        private string ContentLabelPath = "right/ContentPanel/Text/text";
        private string giftRoot = "Gift/root{0}";
        /// <summary>
        /// Empty, so the activity's pic1 value is used unchanged as the texture file name.
        /// </summary>
        private string picFileRootPath = string.Empty;

        public ActivityTakingFrame(int id): base(id)
        { }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Ref returns early if the prefab root isn't loaded yet, and then nothing is filled on
            // that activation.
            Ref();
            // Subscribed after the base activation and removed in OnDeactive. If it stayed
            // attached, handlers would stack and Join would run more than once per click.
            GUIEventMgr.funcs[(int)GUIEventType.TakingAct] += Join;
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIEventType.TakingAct] -= Join;
        }

        public void Join(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // With no RobNet entries, tip text 101220 is shown and the frame stays where it is.
            if (0 >= LocalUserData.GetInstance().GameActInstance.RobNet.Count )
            {
                MessageBox.Show(MLangMgr.Inst().GetText(101220), EMsgBoxType.eTips, null, null);
                return;
            }

            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)EFrameIndex.ROB_SET);
        }

        public void Ref()
        {
            if (null == GetRoot())
            {
                return;
            }
            UILabel label = GetRoot().transform.FindChild(ContentLabelPath).GetComponent(typeof(UILabel)) as UILabel;
            label.text = MLangMgr.Inst().GetText(GetActivityInfo().info.des);
            label = GetRoot().GetComponent(typeof(UILabel)) as UILabel;


            UITextureWrap rightPic = GetRoot().transform.FindChild("right/Pic1").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            rightPic.textureFileName = picFileRootPath + GetActivityInfo().info.pic1;

            // The time and limit labels of the shared prefab are hidden, so this frame shows
            // neither.
            GetRoot().transform.FindChild("lable/time1").gameObject.SetActive(false);
            GetRoot().transform.FindChild("lable/title_limit").gameObject.SetActive(false);


            label = GetRoot().transform.FindChild(openLimitLabelPath).GetComponent(typeof(UILabel)) as UILabel;
            label.gameObject.SetActive(false);

            // The button caption comes from text 101221.
            GetRoot().transform.FindChild("okBtn/text").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(101221);
            GameObject btnGo = GetRoot().transform.FindChild("okBtn").gameObject;
            if (null != btnGo)
            {
                // The button is enabled only while IsActVaild reports this activity's type as
                // valid.
                UtilForFrame.EnableButtonGo(LocalUserData.GetInstance().GameActInstance.IsActVaild((EActivityType)GetActivityInfo().info.act_type), btnGo);
            }

            ShowAwardItem();
        }

        /// <summary>
        /// Reads columns reward1 to reward4 of the activity info through GetSpeColValue, drops
        /// negative values and duplicates, and draws one icon per remaining id into Gift/root1
        /// onward. For example, reward values 101, -1, 101, 205 give the list [101, 205] and fill
        /// root1 and root2. A value of 0 is kept, since only negatives are skipped.
        /// </summary>
        private void ShowAwardItem()
        {
            int maxShowAward = 4;
            ActivityInfo tmpAct = GetActivityInfo();
            if (tmpAct == null)
            {
                return;
            }
            List<int> infoAward = new List<int>();
            int tmpVar = -1;
            for (int i = 0; i < maxShowAward; i++)
            {
                tmpVar = (int)Formula_cs.GetSpeColValue(tmpAct.info, "reward" + (i + 1));
                if (0 > tmpVar) { continue; }
                if ( infoAward.Contains(tmpVar)) { continue;}
                infoAward.Add(tmpVar);
                // Collection stops once four distinct ids are found.
                if (maxShowAward <= infoAward.Count )
                {
                    break;
                }
            }
            // With no ids, nothing is drawn.
            if (0 >= infoAward.Count) { return;}
            // One slot per collected id, never more than four.
            maxShowAward = Mathf.Min(maxShowAward, infoAward.Count);
            GameObject iconRootGo;
            for (int i = 1; i <= maxShowAward; i++)
            {
                // giftRoot is formatted with the 1-based slot number, giving Gift/root1,
                // Gift/root2 and so on.
                iconRootGo = GetRoot().transform.FindChild(string.Format(giftRoot, i)).gameObject;

                // The handlers come in the same order as in the stage info frame, but every icon
                // gets amount 0. The fifth handler, which draws materials in the stage info frame,
                // is null here.
                Formula_cs.GetItemDataByID(infoAward[i-1],
                (object obj) =>{
                    all_cards_info.all_cards_info_data itemdb = (all_cards_info.all_cards_info_data)obj;
                    switch (itemdb.card_type)
                    {
                        case ((int)CardType.Hero):
                            GameObject icon_hero = UICommonUtil.MakeHeroCard(itemdb, iconRootGo);
                            (icon_hero.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                            break;
                        case ((int)CardType.Soul):
                            GameObject icon_soul = UICommonUtil.MakeSoulCard(itemdb,  0,  iconRootGo, true);
                            (icon_soul.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                            break;
                        case ((int)CardType.Soldier):
                            GameObject icon_soldier = UICommonUtil.MakeSoldierCard(itemdb, 0, iconRootGo, false , true);
                            (icon_soldier.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                            break;
                        default:
                            break;
                    }
                },
                (object obj) => {
                    itemInfo tmpInfo = new itemInfo();
                    tmpInfo.item_id = infoAward[i-1];
                    tmpInfo.type = (int)EItemTypeForIcon.eEquipCard;
                    GameObject icon_equip = UICommonUtil.MakeEquipCardSquare(tmpInfo, iconRootGo);
                    (icon_equip.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                },
                (object obj) => {
                    GameObject icon_rune = UICommonUtil.MakeRuneSquareCard(infoAward[i - 1], 0, iconRootGo, true);
                    (icon_rune.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                },
                (object obj) => {
                    itemInfo tmpInfo = new itemInfo();
                    tmpInfo.item_id = infoAward[i - 1];
                    tmpInfo.type = (int)EItemTypeForIcon.eEquipCard;
                    GameObject icon_equipfrag = UICommonUtil.MakeEquipFragSquare(tmpInfo, iconRootGo);
                    (icon_equipfrag.transform.FindChild("Label")).gameObject.SetActiveRecursively(false);
                },
                null,
                (object obj) =>
                {
                    EIDType type = Formula_cs.GetIdType(infoAward[i - 1]);
                    UICommonUtil.DrawGiftByType(type, infoAward[i - 1], 0, iconRootGo);
                });
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The completion callback is named by string, so OnLoadFinished must keep this name.
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
        }

        protected void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef asset)
        {
            // The instantiated prefab becomes the root in which Ref and ShowAwardItem look up
            // their paths.
            GameObject frameRoot = InstantiateFrame(asset.Asset);

            SetRoot(frameRoot);
        }
    }
}
