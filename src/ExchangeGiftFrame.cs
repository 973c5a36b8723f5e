/*
 * Shows the gift-bag screen. The prefab loads asynchronously and is instantiated at the origin as
 * the root. While the frame is active, GUI event 544 makes it leave through the frame manager.
 * OnSendExchangeCode redeems the code in the Window_Up label as an activation-code request, but
 * any OK reply opens the award frame without a separate branch for a missing award.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using System;
using UnityEngine;
using Welvavex.Logic.Util;
using SimpleJson;

public class ExchangeGiftFrame : GUIFrameDefaultImpl
{
    public ExchangeGiftFrame(int id)
        : base(id)
    {

    }


    public override void OnLoadAsset()
    {

        base.OnLoadAsset();
        IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/GiftBag.prefab", this, "OnLoadUIFinished");

    }

    void OnLoadUIFinished(string name, AssetRef asset)
    {
        GameObject go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
        asset.AddRef();
        SetRoot(go);
    }

    public override void OnActive()
    {
        base.OnActive();
        // Removal in OnDeactive uses a new delegate of the same method, which C# treats as equal
        // to this one, so the handler is detached correctly.
        GUIEventMgr.funcs[544] += new GUIEventMgr.EventFunction(OnCloseFrame);
    }

    public override void OnDeactive()
    {
        base.OnDeactive();
        GUIEventMgr.funcs[544] -= new GUIEventMgr.EventFunction(OnCloseFrame);
    }

    void OnCloseFrame(GameObject go, UnityEngine.Object obj, string command)
    {
        // Leaves this frame through the frame manager's BackFrame rather than deactivating it by
        // id.
        GUIFrameMgrFactory.GetInstance().BackFrame();
    }

    void OnSendExchangeCode(GameObject go, UnityEngine.Object obj, string command)
    {
        UILabel label = GetRoot().transform.FindChild("Window_Up/Text/Text/Label").gameObject.GetComponent<UILabel>();
        if (0 < label.text.Length)
        {
            int log;
            int.TryParse(label.text, out log);
            // TryParse leaves 0 for non-numeric text, so only text that parses exactly to -1 stops
            // the request; any other non-empty text is sent as typed.
            if (-1 == log)
                return;
            CTSuseActivationCode msg = new CTSuseActivationCode();
            msg.ActivationCode = label.text;
            SocketClient.ShareInstance().SendMsg(msg, (JsonObject jd) =>
            {
                STCuseActivationCode stc = new STCuseActivationCode();
                stc.Parse(jd);
                // Any OK reply opens the award frame and stores AwardInfo, even when it is null.
                if (stc.code == ErrorCode.OK)
                {
                    GetFourGiftsFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetFourGiftsFrame) as GetFourGiftsFrame;
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGetFourGiftsFrame);
                    LocalUserData.GetInstance().actAward = stc.AwardInfo;
                }
                else if (stc.code == ErrorCode.ACTIVATION_CODE_TYPE_ERR)
                {
                    // Type errors and invalid codes share message 70159; reply codes not listed
                    // here show nothing.
                    MessageBox.Show(Formula_cs.GetErrorStringByID(70159), EMsgBoxType.eTips, null);
                }
                else if (stc.code == ErrorCode.ACTIVATION_CODE_INVALID)
                {
                    MessageBox.Show(Formula_cs.GetErrorStringByID(70159), EMsgBoxType.eTips, null);
                }
                else if (stc.code == ErrorCode.ACTIVATION_CODE_TIMES_LIMIT)
                {
                    MessageBox.Show(Formula_cs.GetErrorStringByID(70160), EMsgBoxType.eTips, null);
                }
                else if (stc.code == ErrorCode.ACTIVATION_CODE_USED)
                {
                    MessageBox.Show(Formula_cs.GetErrorStringByID(70161), EMsgBoxType.eTips, null);
                }
            });
        }
    }

}
