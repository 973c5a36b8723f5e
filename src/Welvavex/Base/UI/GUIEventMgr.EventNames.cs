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

    /// <summary>
    /// The hook slots; the frames index them by the number or by the GUIFrameEventID itself.
    /// </summary>
    public class EventFuncTable
    {
        private GUIEventMgr.EventFunction[] slots;

        public EventFuncTable(int size)
        {
            slots = new GUIEventMgr.EventFunction[size];
        }

        public GUIEventMgr.EventFunction this[int id]
        {
            get { return slots[id]; }
            set { slots[id] = value; }
        }

        public GUIEventMgr.EventFunction this[GUIFrameEventID id]
        {
            get { return slots[(int)id]; }
            set { slots[(int)id] = value; }
        }
    }
}
