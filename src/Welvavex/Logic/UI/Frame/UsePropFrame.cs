/*
 * Runs the batch-sell dialog for one stack, either a prop in pdata or a fragment in fdata, and
 * uses pdata whenever it isn't null. The chosen count curItemNum starts at 1 on each activation
 * and changes through button events whose command strings carry either a step or a new count. The
 * labels show the count against the stack size, along with the total price. Selling sends the
 * request and registers Sellful for the next eEquipDataChanged event, which closes this dialog and
 * its parent frame when gold came back.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Role;
using Welvavex.Base.Event;
using Welvavex.Base.Db;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.UI.Frame
{
    public class UsePropFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// One of pdata and fdata must be set before activation; every read falls back to fdata
        /// when pdata is null.
        /// </summary>
        public PropData pdata;
        public FragData fdata;
        private int curItemNum = 1;
        public UsePropFrame(int id) : base(id)
        {

        }
        public override void OnActive()
        {
            base.OnActive();
            // Reset on each activation so a previous count doesn't carry over to another stack.
            curItemNum = 1;
            // 绑定事件
            GUIEventMgr.funcs[GUIFrameEventID.eBatchUseSell] += new GUIEventMgr.EventFunction(BatchUseSell);
            GUIEventMgr.funcs[GUIFrameEventID.eBatchUseMinAndMax] += new GUIEventMgr.EventFunction(BatchUseMinAndMax);
            GUIEventMgr.funcs[GUIFrameEventID.eBatchUsePlusAndMinus] += new GUIEventMgr.EventFunction(BatchUsePlusAndMinus);
            GUIEventMgr.funcs[GUIFrameEventID.eFrame_Back] += new GUIEventMgr.EventFunction(BackFrame);
            RefLableNum();
            // Both look up children of the root set in OnLoadFinished.
            RefpropFrame();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[GUIFrameEventID.eBatchUseSell] -= new GUIEventMgr.EventFunction(BatchUseSell);
            GUIEventMgr.funcs[GUIFrameEventID.eBatchUseMinAndMax] -= new GUIEventMgr.EventFunction(BatchUseMinAndMax);
            GUIEventMgr.funcs[GUIFrameEventID.eBatchUsePlusAndMinus] -= new GUIEventMgr.EventFunction(BatchUsePlusAndMinus);
            GUIEventMgr.funcs[GUIFrameEventID.eFrame_Back] -= new GUIEventMgr.EventFunction(BackFrame);
        }

        public void BackFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePropFrame);
        }

        // 加载资源
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ItemBatchUse.prefab", this, "OnLoadFinished");
        }

        /// <summary>
        /// The command is a signed step parsed as an int: it is added only while the count lies in
        /// 1..stack size, and the result is then clamped to that range. With 5 in the stack, a
        /// count of 5 plus "1" gives 6, clamped back to 5; a count of 1 plus "-1" gives 0, raised
        /// to 1.
        /// </summary>
        public void BatchUsePlusAndMinus(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (curItemNum <= (pdata != null ? pdata.cellMapNet.num : fdata.fragNet.num) && 0 < curItemNum) // 溢出判断
            {
                curItemNum += int.Parse(command);
            }
            if (curItemNum > (pdata != null ? pdata.cellMapNet.num : fdata.fragNet.num)) //上限处理
            {
                curItemNum = pdata != null ? pdata.cellMapNet.num : fdata.fragNet.num;
            }
            if (1 > curItemNum)// 下限处理
            {
                curItemNum = 1;
            }
            RefLableNum();
        }

        /// <summary>
        /// 设置数量为最小值或最大值
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void BatchUseMinAndMax(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The command replaces the count with no clamping, so it must already be in range, as
            // are the "1" and stack-size values given to the minus10 and plus10 buttons.
            curItemNum = int.Parse(command);
            RefLableNum();

        }
        /// <summary>
        /// 出售
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void BatchUseSell(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // 出售
            if (pdata != null)
            {
                // Sells curItemNum of the prop by its id; the fragment branch below does the same
                // by fragment id.
                EquipmentHandler.PropSell(pdata.cellMapNet.id, curItemNum);
            }
            else
            {
                EquipmentHandler.FragSell(fdata.fragNet.id, curItemNum);
            }
            // The sell result arrives later through eEquipDataChanged, and Sellful handles it.
            IEventFactory.GetInstance().RegisterEvent((int)EEventID.eEquipDataChanged, Sellful);
        }


        public void Sellful(EventDataBase data)
        {
            Event_EquipDataChanged Event_outData = (Event_EquipDataChanged)data;
            // Unregisters on the first event, so each registration from a sell click is handled
            // once.
            IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eEquipDataChanged, Sellful);
            // The dialog and its parent frame (ePropInfoConl for items, eFragConl for fragments) close only when
            // the sale reports gold above zero. Otherwise everything stays open.
            if (0 < Event_outData.gold)
            {
                // 返回上层frame
                BackFrame(null, null, string.Empty);
                if (pdata != null)
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePropInfoConl);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eFragConl);
                }
                // 刷新背包
                EquipTools.GetInstance().RefPack();
            }
        }

        // 刷新lable的数值
        public void RefLableNum()
        {
            // Shows the count over the stack size, for example "3 / 10".
            GetRoot().transform.FindChild("Up/EquipDesc").GetComponent<UILabel>().text = curItemNum + " / " + (pdata != null ? pdata.cellMapNet.num : fdata.fragNet.num).ToString();

            // The total price is written only when the unit price is positive: 50 each times a
            // count of 3 gives 150. Otherwise the label keeps its previous text.
            if (0 < (pdata != null ? pdata.GetItemInfo.sell_num : fdata.frag_Info.sell_consume))
            {
                int num = pdata != null ? pdata.GetItemInfo.sell_num : fdata.frag_Info.sell_consume;
                GetRoot().transform.FindChild("Up/EquipMon").GetComponent<UILabel>().text = (num * curItemNum).ToString();
            }
        }

        public void RefpropFrame()
        {
            RefLableNum();

            // icon
            GameObject go = UICommonUtil.MakePeopCard(pdata != null ? pdata.cellMapNet.id : fdata.fragNet.id, GetRoot().transform.FindChild("Up/Equip_Icon/Icon").gameObject, 0, pdata != null ? true : false);
            // Both background sprites take the quality of the prop, or of the fragment's
            // equipment.
            go.transform.FindChild("around").GetComponent<BgUISpriteHelper>().SetQuality((Role.CoDef.EQuality)(pdata != null ? pdata.GetItemInfo.quality : fdata.fragEquipInfo.quality)); // 背景品质
            go.transform.FindChild("under").GetComponent<BgUISpriteHelper>().SetQuality((Role.CoDef.EQuality)(pdata != null ? pdata.GetItemInfo.quality : fdata.fragEquipInfo.quality)); // 背景品质

            GetRoot().transform.FindChild("Up/ItemName").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(pdata != null ? pdata.GetItemInfo.name : fdata.frag_Info.name);
            //btn
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/minus").GetComponent<BtnMonoHandler>().EventMsg = "-1";
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/plus").GetComponent<BtnMonoHandler>().EventMsg = "1";
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/minus10").GetComponent<BtnMonoHandler>().EventMsg = "1";
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/plus10").GetComponent<BtnMonoHandler>().EventMsg = (pdata != null ? pdata.cellMapNet.num : fdata.fragNet.num).ToString();
        }

        /// <summary>
        /// 资源文件加载完成回调
        /// </summary>
        /// <param name="name"></param>
        /// <param name="ass"></param>
        public void OnLoadFinished(string name, AssetRef ass)
        {
            // 绑定UI
            GameObject go = GameObject.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // The instantiated prefab becomes the root that every GetRoot lookup in this frame
            // searches.
            SetRoot(go);
        }
    }
}
