/*
 * Shows the details of one treasure fragment and opens the arena for it. TreaData must be set
 * before activation: OnActive looks up the fragment's record by its id, then the whole item's
 * record through the whole field, and Ref writes both into the prefab. The refresh button requests
 * targets for the fragment, stores them through RefRobArenaList, passes the fragment record to the
 * RobArena frame as DataInfo and forwards to that frame. The close button deactivates this frame.
 */
using System;
using static Welvavex.Base.Db.equipment_info;
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class RobFragInfo : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Text id passed to MLangMgr.GetText and placed into the description as its second
        /// argument.
        /// </summary>
        public int treaName;
        /// <summary>
        /// Fragment cell; its id keys every lookup and request here, and its num decides what Ref
        /// shows.
        /// </summary>
        private cellMap treaData;

        public cellMap TreaData
        {
            get { return treaData; }
            set { treaData = value; }
        }

        private equipment_info_data equip;
        /// <summary>
        /// Record of the whole item, used only for the texture shown in the icon slot.
        /// </summary>
        private equipment_info_data treaDataInfo;
        public RobFragInfo(int id)
            : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // Both subscriptions are undone in OnDeactive. RobArena also subscribes to
            // CLICK_CLOSE_FRAG_BTN, so if both frames are active, one click runs both handlers.
            GUIEventMgr.funcs[EventConstant.CLICK_REFRESH_FRAG_BTN] += GetTargetInof;
            GUIEventMgr.funcs[EventConstant.CLICK_CLOSE_FRAG_BTN] += BackFrame;
            equip = Base.Db.equipment_info.GetDataById(treaData.id);
            treaDataInfo = Base.Db.equipment_info.GetDataById(equip.whole);
            // Only the child named after the fragment's own skill_icon is switched on, and Ref
            // fills that child with the whole item's texture.
            GetRoot().transform.FindChild("cimelia_frag/" + equip.skill_icon).gameObject.SetActive(true);
            Ref();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[EventConstant.CLICK_REFRESH_FRAG_BTN] -= GetTargetInof;
            GUIEventMgr.funcs[EventConstant.CLICK_CLOSE_FRAG_BTN] -= BackFrame;
            base.OnDeactive();
        }

        public void BackFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eRobFragInfo, true);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/TreasureInfo.prefab", this, "OnLoadFinished", true);
        }

        /// <summary>
        /// Called by name from the async load in OnLoadAsset; the instance becomes the root that
        /// OnActive and Ref search.
        /// </summary>
        public void OnLoadFinished(string name, AssetRef ass)
        {
            var root = UnityEngine.Object.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;
          
            SetRoot(root);
        }


        public void Ref()
        {
            
            GetRoot().transform.FindChild("cimelia_frag/around").GetComponent<EquipUnderHandler>().SetState(equip.quality);
            GetRoot().transform.FindChild("cimelia_frag/under").GetComponent<EquipUnderHandler>().SetState(equip.quality);
            GetRoot().transform.FindChild("cimelia_frag/" + equip.skill_icon).GetComponent<UITextureWrap>().textureFileName = "UI/Textures/EquipmentIcon/"+treaDataInfo.skill_icon;
            // The description text gets two arguments: the synthetic count as a string and the
            // text for treaName.
            GetRoot().transform.FindChild("explain").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(equip.description, new[] { equip.synthetic.ToString(), MLangMgr.Inst().GetText(treaName) });
            GetRoot().transform.FindChild("name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(equip.name);
                // "hold" and "fightbtn" are exclusive and follow IsNull, which is true when num is
                // above zero. With num 2 the hold group shows "2" and the fight button is hidden;
                // with num 0 only the fight button shows.
                GetRoot().transform.FindChild("hold").gameObject.SetActive(IsNull());
                GetRoot().transform.FindChild("fightbtn").gameObject.SetActive(!IsNull());
                if (IsNull())
                {
                    GetRoot().transform.FindChild("hold/num").GetComponent<UILabel>().text = TreaData.num.ToString();
                }

        }

        public bool IsNull()
        {
            return (0 < TreaData.num);
        }
        /// <summary>
        /// Requests targets for this fragment's id; on OK the list is stored and RobArena is given
        /// its DataInfo before being forwarded, so its OnActive finds both ready.
        /// </summary>
        public void GetTargetInof(GameObject go, UnityEngine.Object obj, string command)
        {
            var proto = new CTSgetTreasureTarget();
            proto.TreasureChipID = treaData.id;
            SocketClient.ShareInstance().SendMsg(proto,
                (jd) =>
                {
                    var rec = new STCgetTreasureTarget();
                    rec.Parse(jd);
                    if (rec.code == ErrorCode.OK)
                    {
                        LocalUserData.GetInstance().RefRobArenaList(rec.Targets,rec.SuccessChance);
                        var rank = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRobArenaFrame) as RobArena;
                        // Must come before ForwardFrame, since RobArena.OnActive reads DataInfo
                        // immediately.
                        rank.DataInfo = Base.Db.equipment_info.GetDataById(treaData.id);
                        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRobArenaFrame, true);
                    }
                    else
                    {
                        // A failed request stays on this frame and only raises a "nethint" event
                        // with the code.
                        EventSystem.Instance().DispatchEvent("nethint", rec.code);
                    }
                }
            );
        }
    }
}
