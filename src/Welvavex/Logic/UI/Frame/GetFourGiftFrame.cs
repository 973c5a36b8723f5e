/*
 * Shows up to four rewards in a pop-up built from an asynchronously loaded prefab. OnLoadFinished
 * instantiates the prefab and sets it as the root, and every MakeGift overload leads into the
 * eight-argument version, which needs that root. The close handler is added on activation and
 * removed on deactivation. Deactivation also clears UICommonUtil.PREVENT_ONCLICK.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Db;
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Logic.UData;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Pop-up that shows up to four rewards. Closing it refreshes the main info and deactivates
    /// the frame.
    /// </summary>
    public class GetFourGiftFrame : GUIFrameDefaultImpl
    {
        public GetFourGiftFrame(int id) : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // Added with += so other handlers on this shared slot are kept.
            GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] += new GUIEventMgr.EventFunction(this.OnClose);
        }

        public override void OnDeactive()
        {
            // Removal works with a new delegate instance because C# delegates compare equal when
            // target and method match.
            GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] -= new GUIEventMgr.EventFunction(this.OnClose);
            UICommonUtil.PREVENT_ONCLICK = false;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/GetDailyGiftFrame4.prefab", this, "OnLoadFinished", true);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            // Takes a reference on the loaded asset before cloning it. The clone becomes the frame
            // root that MakeGift fills.
            asset.AddRef();
            GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(root);
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            UICommonUtil.UpdateMainInfo();
            // Deactivating through the manager leads to OnDeactive, which unhooks this handler.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eGetFourGiftFrame, true);
        }

        public void MakeGift(quest_activity_info.quest_activity_info_data _data)
        {
            this.MakeGift(_data.id1, _data.num1, _data.id2, _data.num2, _data.id3, _data.num3, _data.id4, _data.num4);
        }

        public void MakeGift(MissionData _data)
        {
            this.MakeGift(_data.data.id1, _data.data.num1, _data.data.id2, _data.data.num2, _data.data.id3, _data.data.num3, _data.data.id4, _data.data.num4);
        }

        public void MakeGift(DailyMissionData _data)
        {
            this.MakeGift(_data.data.id1, _data.data.num1, _data.data.id2, _data.data.num2, _data.data.id3, _data.data.num3, _data.data.id4, _data.data.num4);
        }

        /// <summary>
        /// Missing entries are padded with id 0 and count 0. For example, two items give count = 1,
        /// so slots 3 and 4 get zeros. itemNumList must have at least as many entries as itemList.
        /// A null or empty itemList draws nothing, and entries past the fourth are ignored.
        /// </summary>
        public void MakeGift(List<int> itemList, List<int> itemNumList)
        {
            if ((itemList != null) && (0 < itemList.Count))
            {
                int count = itemList.Count - 1;
                this.MakeGift(itemList[0], itemNumList[0], (1 <= count) ? itemList[1] : 0, (1 <= count) ? itemNumList[1] : 0, (2 <= count) ? itemList[2] : 0, (2 <= count) ? itemNumList[2] : 0, (3 <= count) ? itemList[3] : 0, (3 <= count) ? itemNumList[3] : 0);
            }
        }

        /// <summary>
        /// Fills slots Gift1 to Gift4 the same way: pick the type from the id, draw the icon, write
        /// the plain count and the name. All four slots are drawn even when an id is 0.
        /// </summary>
        public void MakeGift(int id, int count, int id2, int count2, int id3, int count3, int id4, int count4)
        {
            EIDType idType = Formula_cs.GetIdType(id);
            UICommonUtil.DisenableSquareCardNum(UICommonUtil.DrawGiftByType(idType, id, count, GetRoot().transform.Find("main/DailyGift/Gift1").gameObject));
            GetRoot().transform.Find("main/DailyGift/Gift1/gift_num").gameObject.GetComponent<UILabel>().text = count.ToString();
            GetRoot().transform.Find("main/DailyGift/Gift1/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(idType, id);
            EIDType giftType = Formula_cs.GetIdType(id2);
            UICommonUtil.DisenableSquareCardNum(UICommonUtil.DrawGiftByType(giftType, id2, count2, GetRoot().transform.Find("main/DailyGift/Gift2").gameObject));
            GetRoot().transform.Find("main/DailyGift/Gift2/gift_num").gameObject.GetComponent<UILabel>().text = count2.ToString();
            GetRoot().transform.Find("main/DailyGift/Gift2/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(giftType, id2);
            EIDType idType3 = Formula_cs.GetIdType(id3);
            UICommonUtil.DisenableSquareCardNum(UICommonUtil.DrawGiftByType(idType3, id3, count3, GetRoot().transform.Find("main/DailyGift/Gift3").gameObject));
            GetRoot().transform.Find("main/DailyGift/Gift3/gift_num").gameObject.GetComponent<UILabel>().text = count3.ToString();
            GetRoot().transform.Find("main/DailyGift/Gift3/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(idType3, id3);
            EIDType eidType = Formula_cs.GetIdType(id4);
            UICommonUtil.DisenableSquareCardNum(UICommonUtil.DrawGiftByType(eidType, id4, count4, GetRoot().transform.Find("main/DailyGift/Gift4").gameObject));
            GetRoot().transform.Find("main/DailyGift/Gift4/gift_num").gameObject.GetComponent<UILabel>().text = count4.ToString();
            GetRoot().transform.Find("main/DailyGift/Gift4/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(eidType, id4);
        }
    }
}
