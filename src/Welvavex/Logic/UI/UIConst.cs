namespace Welvavex.Logic.UI
{
    public class GUIRoot
    {
        /// <summary>
        /// The folder of the UI prefabs, in front of "Layer_Background/...", "Icon/...".
        /// </summary>
        public const string UIPREFAB_PATH = "UI/Prefab/";
    }

    public class UIConstString
    {
        public const string STRING_EMPTY = "";
    }

    /// <summary>
    /// The size of a role icon prefab: L is the "_L" one, any other the "_S" one.
    /// </summary>
    public enum EnumRoleIconSize
    {
        L = 1,
    }
}

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// story_info.avatar_position: the side the speaker stands on.
    /// </summary>
    public enum ESpeakFrame
    {
        LEFT_SPEAK = 1,
        RIGHT_SPEAK = 2,
    }

    /// <summary>
    /// The layer the menus draw their 3D roles on (9, as TabFrameBaseImpl and FriendListFrame set).
    /// </summary>
    public enum ELayer
    {
        eRoleCardLayer = 9,
    }

    public enum Layer
    {
        RoleFace = 9,
    }
}
