/*
 * Hands out the single RemindShow instance through GetPromptShow.
 */
namespace Welvavex.Logic.UI.Frame
{
    public class RemindShowFactory
    {
        public static RemindShow GetPromptShow()
        {
            return RemindShow.GetInstance();
        }
    }
}
