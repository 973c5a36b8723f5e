/*
 * Opens one of three GUI frames for a message through the singleton frame manager: a single-button
 * message box, a yes/no determine frame, or a screen tip. Each path looks the frame up by its
 * GUIFrameID and builds it with auto-scaled assets if it is missing. It then sets the text and
 * callbacks, and shows the frame modally only if it is not already active. A repeat call on an
 * open frame therefore just replaces its text and callbacks. ShowByActive opens the single-button
 * frame through ForwardFrame, and ShowCustomBtn reuses the yes/no path before relabelling its
 * buttons.
 */
using GUIFrameID = Welvavex.Base.UI.GUIFrameID;
namespace Welvavex.Logic.UI.Frame
{
    public class MessageBox
    {
		public delegate void OnClickMsgBtnCB();

		/// <summary>
		/// Only the eOkAndCancelBtn case uses noCb, and eTips uses neither callback. A type with no
		/// matching case opens nothing.
		/// </summary>
		public static void Show(string msg, EMsgBoxType type = EMsgBoxType.eOkBtn, MessageBox.OnClickMsgBtnCB okCb = null , MessageBox.OnClickMsgBtnCB noCb = null)
		{
            int msgBoxID = 0;
			switch(type)
			{
			    case EMsgBoxType.eOkBtn:

                    msgBoxID = (int)GUIFrameID.eMessageBoxFrame;

                    MessageBoxFrame frame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(msgBoxID) as MessageBoxFrame;

                    // An existing frame is reused, so repeated calls do not build a second
                    // instance.
                    if (frame == null)
                    {
                        frame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().BuildFrame<MessageBoxFrame>(msgBoxID, Welvavex.Base.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                    }
                    frame.SetText(msg);
                    // The callback is overwritten on every call, so passing a null okCb clears any
                    // callback left from an earlier message.
                    frame.onMessageOKCB = okCb;

                    // If the frame is already open, the new text and callback take effect in place
                    // without a second ShowModal.
                    if (!frame.IsActive())
                        Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ShowModal(msgBoxID);

			        break;

                case EMsgBoxType.eOkAndCancelBtn:

                    msgBoxID = (int)GUIFrameID.eDetermineFrame;

                    DetermineFrame determineFrame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(msgBoxID) as DetermineFrame;

                    if (determineFrame == null)
                    {
                        determineFrame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().BuildFrame<DetermineFrame>(msgBoxID, Welvavex.Base.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                    }

                    determineFrame.SetText(msg);
                    determineFrame.onDetermineFrameYesCB = okCb;
                    determineFrame.onDetermineFrameNoCB = noCb;

                    if (!determineFrame.IsActive())
                        Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ShowModal(msgBoxID);

                    break;

                case EMsgBoxType.eTips:

                    msgBoxID = (int)GUIFrameID.eScreenTipsFrame;

                    ScreenTipsFrame tipsFrame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(msgBoxID) as ScreenTipsFrame;

                    if (tipsFrame == null)
                    {
                        tipsFrame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().BuildFrame<ScreenTipsFrame>(msgBoxID, Welvavex.Base.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                    }

                    // The tips frame is given only text. No callback is attached, whatever okCb
                    // and noCb hold.
                    tipsFrame.SetText(msg);

                    if (!tipsFrame.IsActive())
                        Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ShowModal(msgBoxID);

                    break;
			}
		}

        /// <summary>
        /// Only eOkBtn is handled. Any other type reaches Logger.Assert with false and opens no
        /// frame.
        /// </summary>
        public static void ShowByActive(string msg, EMsgBoxType type = EMsgBoxType.eOkBtn, MessageBox.OnClickMsgBtnCB okCb = null, MessageBox.OnClickMsgBtnCB noCb = null)
        {
            int msgBoxID = 0;
            switch (type)
            {
                case EMsgBoxType.eOkBtn:

                    msgBoxID = (int)GUIFrameID.eMessageBoxFrame;

                    MessageBoxFrame frame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(msgBoxID) as MessageBoxFrame;

                    if (frame == null)
                    {
                        frame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().BuildFrame<MessageBoxFrame>(msgBoxID, Welvavex.Base.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                    }
                    frame.SetText(msg);
                    frame.onMessageOKCB = okCb;
                    // isUseForward is set on every call, including when the frame is already
                    // active and ForwardFrame is skipped.
                    frame.isUseForward = true;

                    if (!frame.IsActive())
                        Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().ForwardFrame(msgBoxID,false);
                    break;

                default:
                    Welvavex.Base.Util.Logger.Assert(false, " ShowByActive Only Deal the Type : eOkBtn!");
                    break;
            }
        }

        //不使用注册回调函数, 强制使用启用新选框的方式(同时可以自定义按钮内容)
        public static void ShowCustomBtn(string msg, EMsgBoxType type = EMsgBoxType.eOkBtn, MessageBox.OnClickMsgBtnCB okCb = null,
            MessageBox.OnClickMsgBtnCB noCb = null, string noStr = "", string okStr = "")
        {
            // Show always opens the yes/no frame, whatever type was passed; the frame is then
            // fetched again and set up.
            Show(msg, EMsgBoxType.eOkAndCancelBtn, okCb, noCb);

            int msgBoxID = 0;

            // The lookup below finds the frame that Show just built or reused, so the build branch
            // is only a fallback. The text and both callbacks are then set a second time with the
            // same values.
            msgBoxID = (int)GUIFrameID.eDetermineFrame;

            DetermineFrame determineFrame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(msgBoxID) as DetermineFrame;

            if (determineFrame == null)
            {
                determineFrame = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().BuildFrame<DetermineFrame>(msgBoxID, Welvavex.Base.UI.GUIAssetType.EResoType.EGAT_AUTO_SCALE);
            }

            determineFrame.SetText(msg);
            determineFrame.onDetermineFrameYesCB = okCb;
            determineFrame.onDetermineFrameNoCB = noCb;

            // A null or empty string skips relabelling and leaves that button's label as it is.
            if (string.IsNullOrEmpty(noStr) == false)
            {
                // The cancel label is found under the frame root by the path Cancelbtn/Label. The
                // OK label below uses OKbtn/Label.
                global::UILabel labelSprite = determineFrame.GetRoot().transform.FindChild("Cancelbtn/Label").GetComponent(typeof(global::UILabel)) as global::UILabel;
                labelSprite.text = noStr;
            }

            if (string.IsNullOrEmpty(okStr) == false)
            {
                global::UILabel labelSprite = determineFrame.GetRoot().transform.FindChild("OKbtn/Label").GetComponent(typeof(global::UILabel)) as global::UILabel;
                labelSprite.text = okStr;
            }
        }
    }
}
