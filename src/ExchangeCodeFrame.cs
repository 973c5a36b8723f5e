/*
 * Lets the player redeem an activation code. While the frame is active, the eSendExchangeCode GUI
 * event sends the text of the input label to the server, and the reply leads either to the award
 * frame or to a tip message. The handler is bound in OnActive and unbound in OnDeactive, so codes
 * go out only while the frame is active. The prefab loads asynchronously, and OnLoadFinished
 * installs it as the root that the handler later searches for the input label.
 */
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using SimpleJson;
using System;
using UnityEngine;

public class ExchangeCodeFrame : GUIFrameDefaultImpl
{
    public ExchangeCodeFrame(int id)
        : base(id)
    {

    }

    public override void OnRelease()
    {
        base.OnRelease();
    }

    public override void OnActive()
    {
        base.OnActive();
        GUIEventMgr.funcs[GUIFrameEventID.eSendExchangeCode] += OnSendExchangeCode;
    }

    public override void OnDeactive()
    {
        GUIEventMgr.funcs[GUIFrameEventID.eSendExchangeCode] -= OnSendExchangeCode;
        base.OnDeactive();
    }

    public override void OnLoadAsset()
    {
        base.OnLoadAsset();
        // The callback is given by name as a string, so renaming OnLoadFinished means changing
        // this argument too.
        IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ActivityReward/GiftBag/ActivityGiftBag.prefab", this, "OnLoadFinished");
    }

    protected virtual void OnLoadFinished(string name, AssetRef asset)
    {
        GameObject go = InstantiateFrame(asset.Asset);
        SetRoot(go);
    }




    private void OnSendExchangeCode(GameObject go, UnityEngine.Object obj, string command)
    {
        UILabel label = GetRoot().transform.FindChild("input/Label").gameObject.GetComponent<UILabel>();
        // An empty label sends nothing.
        if (0 < label.text.Length)
        {
            int log;
            // TryParse leaves 0 when the text isn't a number, so only text that parses exactly to
            // -1 is held back; every other non-empty text, numeric or not, is sent unchanged.
            int.TryParse(label.text, out log);
            if (-1 == log)
                return;
            CTSuseActivationCode msg = new CTSuseActivationCode();
            msg.ActivationCode = label.text;
            SocketClient.ShareInstance().SendMsg(msg, (JsonObject jd) =>
            {
                STCuseActivationCode stc = new STCuseActivationCode();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    // A successful reply that carries no AwardInfo shows message 101169 instead of
                    // opening the award frame.
                    if (null == stc.AwardInfo)
                    {
                        MessageBox.Show(Formula_cs.GetErrorStringByID(101169), EMsgBoxType.eTips, null);
                    }
                    else
                    {
                        GetFourGiftsFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetFourGiftsFrame) as GetFourGiftsFrame;
                        // The award frame is brought forward first, and actAward is set to the
                        // reply's award right after.
                        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGetFourGiftsFrame);
                        LocalUserData.GetInstance().actAward = stc.AwardInfo;
                    }
                }
                else if (stc.code == ErrorCode.ACTIVATION_CODE_TYPE_ERR)
                {
                    // Type errors and invalid codes both show message 70159; any code not listed
                    // in this chain shows nothing.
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
