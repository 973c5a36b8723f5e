/*
 * Shows the activation award as up to four rewards, using the same four-slot prefab as the daily
 * gift pop-up. Activation adds the close handler and calls Show. Show reads the four id and count
 * pairs from LocalUserData's actAward and fills slots 1 to 4. Closing returns to the previous
 * frame through BackFrame.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.NetWork;
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Logic.UData;
    using System;
    using UnityEngine;

    public class GetFourGiftsFrame : GUIFrameDefaultImpl
    {
        public GetFourGiftsFrame(int id) : base(id)
        {
        }

        /// <summary>
        /// An id of 0 leaves the slot untouched. Otherwise the icon, an "x"-prefixed count (for
        /// example "x5") and the name go into main/DailyGift/Gift{index}.
        /// </summary>
        public void MakeGift(int _id, int _num, int index = 1)
        {
            if (_id != 0)
            {
                int id = _id;
                int count = _num;
                EIDType idType = Formula_cs.GetIdType(id);
                UICommonUtil.DisenableSquareCardNum(UICommonUtil.DrawGiftByType(idType, id, count, GetRoot().transform.Find("main/DailyGift/Gift" + index.ToString()).gameObject));
                GetRoot().transform.Find(string.Concat(new object[] { "main/DailyGift/Gift", index, "/gift_num" })).gameObject.GetComponent<UILabel>().text = "x" + count.ToString();
                GetRoot().transform.Find(string.Concat(new object[] { "main/DailyGift/Gift", index, "/gift_name" })).gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(idType, id);
            }
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject root = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(root);
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] += new GUIEventMgr.EventFunction(this.OnClose);
            // Show runs on every activation, so the slots always reflect the award data held at
            // that moment.
            this.Show();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] -= new GUIEventMgr.EventFunction(this.OnClose);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/GetDailyGiftFrame4.prefab", this, "OnLoadFinished", true);
        }

        public void Show()
        {
            activationAward actAward = LocalUserData.GetInstance().actAward;
            this.MakeGift(actAward.awardID1, actAward.num1, 1);
            this.MakeGift(actAward.awardID2, actAward.num2, 2);
            this.MakeGift(actAward.awardID3, actAward.num3, 3);
            this.MakeGift(actAward.awardID4, actAward.num4, 4);
        }
    }
}
