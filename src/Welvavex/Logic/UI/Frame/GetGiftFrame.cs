/*
 * Shows a single reward in a pop-up loaded from the DailyGetGift prefab. Both MakeGift overloads
 * draw the icon into main/DailyGift and write the count and name labels, one taking the
 * DailyGift's item and num, the other a raw id and count. Closing releases all modal frames
 * instead of deactivating only this one.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Res;
    using Welvavex.Base.UI;
    using Welvavex.Logic.UData;
    using System;
    using UnityEngine;

    public class GetGiftFrame : GUIFrameDefaultImpl
    {
        public GetGiftFrame(int id) : base(id)
        {
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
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
            // Added with += so other handlers on the shared eCloseGetGift slot are kept.
            // OnDeactive removes it again.
            GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] += new GUIEventMgr.EventFunction(this.OnClose);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] -= new GUIEventMgr.EventFunction(this.OnClose);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/DailyGetGift.prefab", this, "OnLoadFinished", true);
        }

        public void MakeGift(DailyGift dg)
        {
            int id = dg.data.item;
            int count = dg.data.num;
            EIDType idType = Formula_cs.GetIdType(id);
            UICommonUtil.DisenableSquareCardNum(UICommonUtil.DrawGiftByType(idType, id, count, GetRoot().transform.Find("main/DailyGift").gameObject));
            // The count is written without a prefix, unlike the four-gift frame's "x" labels.
            GetRoot().transform.Find("main/num").gameObject.GetComponent<UILabel>().text = count.ToString();
            GetRoot().transform.Find("main/text2").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(idType, id);
        }

        public void MakeGift(int _id, int _num, int index = 1)
        {
            int id = _id;
            int count = _num;
            EIDType idType = Formula_cs.GetIdType(id);
            UICommonUtil.DisenableSquareCardNum(UICommonUtil.DrawGiftByType(idType, id, count, GetRoot().transform.Find("main/DailyGift").gameObject));
            GetRoot().transform.Find("main/num").gameObject.GetComponent<UILabel>().text = count.ToString();
            GetRoot().transform.Find("main/text2").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(idType, id);
        }
    }
}
