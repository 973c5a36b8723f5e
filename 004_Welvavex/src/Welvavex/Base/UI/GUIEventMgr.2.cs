namespace Welvavex.Base.UI
{
    /// <summary>
    /// Frame-side names of button events (GachaFrame, TreaSyntheticFrame); each is the
    /// GUIFrameEventID its button sends, so it can index funcs.
    /// </summary>
    public partial class GUIEventMgr
    {
        public enum EnumEvent
        {
            ECloseFrame = GUIFrameEventID.eFrame_Close,
            EBack4Frame = GUIFrameEventID.eFrame_Back,
            EGacha_select = GUIFrameEventID.eGachaSelect,
            EBuyGold = GUIFrameEventID.eBuyGold,
        }

        public enum Names
        {
            SeleTrea = GUIFrameEventID.eRobClickList,
            CombineTrea = GUIFrameEventID.eRobsynthetic,
            GetTargetInfo = GUIFrameEventID.eRobTreaInfo,
            TreaBackBtn = GUIFrameEventID.eFrame_Back,
            TabSelected = GUIFrameEventID.eCommonTabSelected,
        }
    }
}
