/*
 * Turns server and client error codes into in-game reactions: a dialog, a sound, a network action
 * or a raised event. Both MsgBox overloads go through one lazily created shared instance. The
 * server-code overload either acts on the network directly or shows the localized server text. The
 * logic-code overload plays a sound, picks the text and buttons for each code, and wires button
 * callbacks to the handler methods below. Those handlers either raise events through the event
 * factory or act on the game network factory.
 */
using Welvavex.Base.Event;
using Welvavex.Base.MLan;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using Welvavex.Logic.Audio.Mgr;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// Carries one integer that the logic-error overload can keep next to a dialog.
    /// </summary>
    public class ErrorParasBase
    {
        public int paras;

	}

	public class ErrorMessageBox
	{
        /// <summary>
        /// Shared instance, created on the first GetInstance call; there is no locking around
        /// creation.
        /// </summary>
        static ErrorMessageBox message_box = null;
        /// <summary>
        /// Keeps the last non-null parameter object passed to the logic-error overload; a null
        /// argument leaves the earlier value in place.
        /// </summary>
        ErrorParasBase paras = null;
        public static ErrorMessageBox GetInstance()
        {
            if (message_box == null)
            {
                message_box = new ErrorMessageBox();
            }

            return message_box;
        }
            
        /// <summary>
        /// 显示服务器错误弹窗
        /// </summary>
        /// <param name="errorMsg">服务器错误码</param>
        /// <param name="showType">根据服务器弹窗的客户端弹窗类型传入弹窗类型枚举值</param>
        public void MsgBox(ErrorCode errorMsg, EMsgBoxType showType)
        {
            // A timeout re-logs in with no dialog, and a login-required code shows a tip and then
            // disconnects; every other code shows its localized text with the caller's box type
            // and no callbacks.
            switch (errorMsg)
            {
                case ErrorCode.TIMEOUT:
                    IGameNetFactory.GetInstance().SetToReLogin();
                    break;
                case ErrorCode.ACCOUNT_LOGIN_REQUIRED:
                    RequireLogin(ELogicErrorCode.eRankNilTarget);
                    break;
                default:
                    MessageBox.Show(ErrorCodeUtil.GetErrorString(errorMsg), showType, null, null);
                    break;
            }
        }
        /// <summary>
        /// 显示逻辑错误弹窗
        /// </summary>
        public ELogicErrorCode MsgBox(ELogicErrorCode code,ErrorParasBase _paras = null)
        {

            // Code zero returns at once with no sound or dialog, so a caller can pass any result
            // through and only nonzero codes produce UI.
            if(code == 0)
                return code;
            if (_paras != null)
            {
                paras = _paras;
            }

            // The sound plays for every nonzero code, before the dialog is chosen.
            SoundMgr.GetInstance().Play("SE_23.ogg",1,false);
            
            switch (code)
            {
                case ELogicErrorCode.eNotEnoughGem:
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond),
                        EMsgBoxType.eOkAndCancelBtn, OnNotEnoughGemYes, OnNotEnoughGemNo);
                    break;
                
                // This gold shortfall shows the same diamond text and uses the same gem callbacks
                // as eNotEnoughGem.
                case ELogicErrorCode.eCallHeroCardNotEnoughGold:
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eBuyNoDiamond),
                        EMsgBoxType.eOkAndCancelBtn, OnNotEnoughGemYes, OnNotEnoughGemNo);
                    break;
                    
                // Pressing OK calls ReSendMsg, which raises Event_RePrepareOk.
                case ELogicErrorCode.eSendMsgError:
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNetDisconnectr_FATALERRORPING),
                        EMsgBoxType.eOkBtn, ReSendMsg,null);
                    break;
                // Both the kick case and the anomaly case send the player back through
                // SwitchToLogin.
                case ELogicErrorCode.eNetDisconnect_KICK:
                    MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_KICK), EMsgBoxType.eOkBtn, SwitchToLogin,null);
                    break;
                case ELogicErrorCode.eNetDisconnectr_ANOMALY:
                    MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_ANOMALY), EMsgBoxType.eOkBtn, SwitchToLogin,null);
                    break;
                // Both fatal-error texts call OnConnectNet on OK, which asks for a manual
                // reconnect instead of returning to login.
                case ELogicErrorCode.eNetDisconnectr_FATALERROR:
                    MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_FATAL_ERR), EMsgBoxType.eOkBtn, OnConnectNet,null);
                    break;
                case ELogicErrorCode.eNetDisconnectr_FATALERRORPING:
                    MessageBox.Show(MLangMgr.Inst().GetInterErrStr(InterErrStrId.NET_FATAL_ERR_PING), EMsgBoxType.eOkBtn, OnConnectNet,null);
                    break;
                case ELogicErrorCode.eNotEnoughGold:
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(ELogicErrorCode.eNotEnoughGold), EMsgBoxType.eOkAndCancelBtn, UICommonUtil.OnNotEnoughGold,null);
                    break;
                default:
                    MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(code),EMsgBoxType.eTips, null,null); 
                    break;
            }
            

            // The same code is returned, so a call can sit inside a return statement.
            return code;
        }

        public void OnNotEnoughGoldYes()
        {
           
        }
        public void OnNotEnoughGoldNo()
        {
            
        }
        public void OnEvolveNeedTenCardsOk()
        {

        }
        public bool onBeKICK()
        {
            IGameNetFactory.GetInstance().SetToReLogin();
            return true;
        }

        public void OnConnectNet()
        {
            EventDataBase ev = new Event_ManualReConnect();
            IEventFactory.GetInstance().SendEvent(ev);
        }
        /// <summary>
        /// The tip is queued before the disconnect, using the text for the code that was passed in.
        /// </summary>
        public void RequireLogin(ELogicErrorCode code)
        {
            MessageBox.Show(Formula_cs.GetErrorStringByErrorCode(code), EMsgBoxType.eTips, null,null);
            IGameNetFactory.GetInstance().DisConnect();
        }
        public void ReSendMsg()
        {
            EventDataBase ev = new Event_RePrepareOk();
            IEventFactory.GetInstance().SendEvent(ev);
        }
        /// <summary>
        /// Raises the game re-entry event by its numeric id, after logging.
        /// </summary>
        public void SwitchToLogin()
        {
            EventDataBase ev = new EventDataBase((int)EEventID.eGameReentry);
            Logger.LogMsg(" SwitchToLogin!!! ");
            IEventFactory.GetInstance().SendEvent(ev);
        }

        /// <summary>
        /// Ends the application outright; the true return value carries no other information.
        /// </summary>
        public bool OnFATALERROR()
        {
            UnityEngine.Application.Quit();
            return true;
        }

        /// <summary>
        /// Opens the shop through the string-keyed event system with argument 0.
        /// </summary>
        public void OnNotEnoughGemYes()
        {
            EventSystem.Instance().DispatchEvent("openshop",0);
        }

        public void OnNotEnoughGemNo()
        {
            
        }
	}
}
