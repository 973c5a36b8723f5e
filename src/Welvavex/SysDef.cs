/*
 * Shared timing, screen-size and language constants.
 */
namespace Welvavex
{
    public class SysDef
    {
        /// <summary>
        /// Value is in milliseconds: 600000 / 60000 = 10 minutes.
        /// </summary>
        public const long DEADTH_LINK_TIME = 600000L; // 服务器检测死连接时间, 10 min

        public const int TARGET_FPS = 30; // 帧数
        /// <summary>
        /// Frame budget in milliseconds, derived from the literal 30 rather than TARGET_FPS: 1 / 30
        /// * 1000 ≈ 33.33.
        /// </summary>
        public const float TARGET_FRAME_TIME = 1.0f / 30.0f * 1000.0f;

        public static int MAX_FORM_NUM = 3;

        public static int STANDARD_SCREEN_WIDTH = 960;
        public static int STANDARD_SCREEN_HEIGHT = 640;
        public static string LANGUAGE = "cn";
    }
}
