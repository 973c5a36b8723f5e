/*
 * Shows the details of one bag item held in pdata and routes its buttons. On activation it
 * subscribes three handlers to the shared GUIEventMgr table and fills the loaded prefab with the
 * item's icon, count, name, description and sell price. On deactivation it removes those handlers.
 * The sell button hands the same pdata to the use-item frame and opens it modally. pdata and the
 * root from OnLoadFinished must both exist before OnActive.
 */
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using SimpleJson;
using Welvavex.Base.Util;
using UnityEngine;
using MLan = Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 背包，通用UI展示界面
    /// </summary>
    public class PropInfoConl : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Item to display; it must be assigned before activation because RefpropFrame reads its
        /// cellMapNet and GetItemInfo right away.
        /// </summary>
        public PropData pdata;

        public PropInfoConl(int id) : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            //添加事件
            GUIEventMgr.funcs[GUIFrameEventID.ePropConl] += ShowSell;
            GUIEventMgr.funcs[GUIFrameEventID.ePropConlUse] += PropConlUse;
            GUIEventMgr.funcs[GUIFrameEventID.eFormBack] += BackFrame;
            RefpropFrame();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            // Removes exactly the handlers OnActive added, so repeated show and hide cycles do not
            // stack duplicate subscriptions.
            GUIEventMgr.funcs[GUIFrameEventID.ePropConl] -= ShowSell;
            GUIEventMgr.funcs[GUIFrameEventID.ePropConlUse] -= PropConlUse;
            GUIEventMgr.funcs[GUIFrameEventID.eFormBack] -= BackFrame;
        }

        public void BackFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive(SystemFrameDefine.eFrameID.ePropInfoTips, true);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is found by its string name, so OnLoadFinished must keep that exact
            // name.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ItemControl"+".prefab", this, "OnLoadFinished", true);
        }
        //使用道具
        public void PropConlUse(GameObject btnGo, UnityEngine.Object obj, string command)
        {
        }
        //展示使用界面
        public void ShowSell(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            UsePropFrame tmp = GUIFrameMgrFactory.GetInstance().GetFrame(SystemFrameDefine.eFrameID.eUsePropFrame) as UsePropFrame;
            // The PropData reference is set before ShowModal, so the use frame already has it when
            // it opens.
            tmp.pdata = pdata;
            GUIFrameMgrFactory.GetInstance().ShowModal(SystemFrameDefine.eFrameID.eUsePropFrame);
        }
        #region IResLoader
        public void RefpropFrame()
        {
            UICommonUtil.MakePeopCard(pdata.cellMapNet.id, GetRoot().transform.FindChild("Up/Equip_Icon/Icon").gameObject, pdata.cellMapNet.num, true);
            // The sell button is shown only for a positive sell price; 0 or less hides it.
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/Sell").gameObject.SetActive(pdata.GetItemInfo.sell_num > 0);
            GetRoot().transform.FindChild("Up/ItemName").GetComponent<UILabel>().text = MLan.MLangMgr.Inst().GetText(pdata.GetItemInfo.name);
            GetRoot().transform.FindChild("Up/EquipDesc").GetComponent<UILabel>().text = MLan.MLangMgr.Inst().GetText(pdata.GetItemInfo.des);
            GetRoot().transform.FindChild("Price/num").GetComponent<UILabel>().text = pdata.GetItemInfo.sell_num.ToString();
        }
        public void OnLoadFinished(string name, AssetRef ass)
        {
            GameObject go = UnityEngine.Object.Instantiate(ass.Asset, UnityEngine.Vector3.zero, Quaternion.identity) as GameObject;
            //加载成功，初始化数据
            this.SetRoot(go);
        }
        #endregion
    }
}
