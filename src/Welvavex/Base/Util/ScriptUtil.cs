/*
 * Declares reusable callback delegate types, each named after its signature, and a static class of
 * string constants used as event names. Code that raises or listens for an event can then refer to
 * one shared constant instead of repeating the literal. The constants carry no behaviour of their
 * own: events are told apart only by their string values, and every value here is distinct.
 */
using UnityEngine;

namespace Welvavex.Base.Util
{
    /// <summary>
    /// Each name gives the return type, then the parameter types after underscores. For example,
    /// Void_Int_Int is void (int, int) and Bool_Void is bool ().
    /// </summary>
    public delegate void Void_Void();
    public delegate void Void_GameObject(GameObject go);
    public delegate void Void_String(string str);
    public delegate void Void_StringBool(string str, bool bo);
    public delegate void Void_Int(int a);
    public delegate void Void_Bool(bool bo);
    public delegate void Void_Int_Int(int a, int b);
    public delegate void Void_Int_Int_Int(int a, int b, int c);
    public delegate void Void_Object(object obj);
    public delegate bool Bool_Void();
    public delegate int Int_Void();
    public delegate string String_Void();

    // 事件定义
    public static class EventDef
    {
        //跳转HOME
        public const string GOTO_HOME = "onGotoGame";
        //首次登录跳转
        public const string GOTO_FIRSTLOGIN = "SERVER_FIRST_LOGIN";
        //跳转Battle
        public const string GOTO_BATTLE = "battle";
        //跳转商店
        public const string GOTO_OpenShop = "openshop";
        //跳转好友列表
        public const string GOTO_friendInfo = "friendInfo";
        //跳转震惊台
        public const string GOTO_OpenHomeRes = "OpenHomeRes";

        //断网通知
        public const string UI_UPDATA_NETERROR = "errorNet";
        //网络的提示
        public const string UI_UPDATA_NETHINT = "nethint";

        //服务器不稳定通知
        public const string UI_UPDATA_OUTOName = "OUTOName";
        /// <summary>
        /// This constant sits with the server-instability notice above it, and its value is the
        /// same as its name.
        /// </summary>
        public const string UI_UPDATA_CheckPing = "CheckPing";

        //快速单选服务器列表
        public const string UI_UPDATA_server = "OnUpdataServers";
        //刷新Shop
        public const string UI_UPDATA_SHOP = "updataShop";

        // 申请好友
        public const string UI_UPDATA_applyfriend = "applyfriend";
        // 好友申请列表
        public const string UI_UPDATA_friendlist = "friendlist";
        //通知网络
        public const string NOTIFF_NETSTATE = "NETSTATE";

        //通用界面
        public const string SAVE_FORM_OK = "SaveFormOk";

        //登录界面登录验证过版本号
        public const string eCheckVerOk = "eCheckVerOk";
        //退出游戏
        public const string eQuitGame = "eQuiteGame";

        //等待阻塞界面
        public const string UI_WAITING_BLOCK_OPEN = "open_waitingblock";
        /// <summary>
        /// This is the counterpart of UI_WAITING_BLOCK_OPEN. The two values differ, so opening and
        /// closing the waiting block are separate events.
        /// </summary>
        public const string UI_WAITING_BLOCK_CLOSE = "close_waitingblock";

        //ping通知网络
        public const string NET_PING = "NET_PING";
        //网络切换时通知网络界面
        public const string NET_CHANGESTAGE = "NET_CHANGESTAGE";
        //网络断开时通知网络界面
        public const string SERVER_CLOSE_SOCKET = "SERVER_CLOSE_SOCKET";

        //发送协议 [show/hide]
        public const string SEND_SOCKET_EVENT = "SEND_SOCKET_EVENT";
    }
}
