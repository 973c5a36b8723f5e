/*
 * Maps a client error id to a fixed text in English, Traditional Chinese or Simplified Chinese,
 * with no lookup outside this class. Each public getter picks one array and hands it to Get, which
 * turns the id into an index by its distance from InterErrStrId.OK.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Base.MLan
{
    /// <summary>
    /// The client's own error texts (InterErrStrId, 100 to 111), built in because they must show
    /// even when the language table could not be loaded.
    /// </summary>
    public class SysMultLang
    {
        /// <summary>
        /// The position in each array is the id's offset from OK, so entry 0 answers OK and entry
        /// 11 answers the id eleven after it. All three arrays hold 12 texts in the same order, so
        /// a new id needs a text at the same position in each of them.
        /// </summary>
        private static readonly string[] english =
        {
            "OK",
            "No network is available. Please check your connection.",
            "Could not connect to the server. Please try again.",
            "The version does not match the server.",
            "A new version is required. Please update the game.",
            "The server is under maintenance. Please try again later.",
            "This account belongs to another platform.",
            "This account has logged in somewhere else.",
            "You have been disconnected by the server.",
            "The network is unstable. Please log in again.",
            "A network error occurred. Please reconnect.",
            "The network cannot be reached. Please check it and reconnect.",
        };

        private static readonly string[] traditionalChinese =
        {
            "成功",
            "沒有可用的網絡，請檢查網絡設置。",
            "無法連接伺服器，請重試。",
            "版本與伺服器不一致。",
            "需要更新到新版本，請更新遊戲。",
            "伺服器維護中，請稍後再試。",
            "帳號平台不一致。",
            "帳號已在別處登錄。",
            "您已被伺服器斷開連接。",
            "網絡異常，請重新登錄。",
            "網絡錯誤，請重新連接。",
            "網絡無法訪問，請檢查網絡後重新連接。",
        };

        private static readonly string[] smipleChinese =
        {
            "成功",
            "没有可用的网络，请检查网络设置。",
            "无法连接服务器，请重试。",
            "版本与服务器不一致。",
            "需要更新到新版本，请更新游戏。",
            "服务器维护中，请稍后再试。",
            "账号平台不一致。",
            "账号已在别处登录。",
            "您已被服务器断开连接。",
            "网络异常，请重新登录。",
            "网络错误，请重新连接。",
            "网络无法访问，请检查网络后重新连接。",
        };

        public static string GetEnglish(InterErrStrId id)
        {
            return Get(english, id);
        }

        public static string GetTraditionalChinese(InterErrStrId id)
        {
            return Get(traditionalChinese, id);
        }

        public static string GetSmipleChinese(InterErrStrId id)
        {
            return Get(smipleChinese, id);
        }

        private static string Get(string[] texts, InterErrStrId id)
        {
            // For example, an id two after OK gives idx 2, the text about failing to connect,
            // while an id below OK gives a negative idx.
            int idx = (int)id - (int)InterErrStrId.OK;
            // An index out of range on either side yields an empty string, not an exception, so an
            // id with no text in an array shows nothing.
            if (idx < 0 || idx >= texts.Length)
            {
                return string.Empty;
            }
            return texts[idx];
        }
    }
}
