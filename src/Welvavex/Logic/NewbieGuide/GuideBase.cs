namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// One tutorial task. Subclasses build their groups and steps into stepMgr in the
    /// constructor; the ignore indexes mark where a Step_Goto to this guide enters it.
    /// </summary>
    public class GuideBase
    {
        public IStepMgr stepMgr;
        public int guideId;

        private int ignoreGroupIdx = 0;
        private int ignoreStepIdx = 0;

        public GuideBase(int aGuideId)
        {
            guideId = aGuideId;
            stepMgr = IStepMgrFactory.CreateInstance();
            stepMgr.RegisterGetGuideIdxCB(GetGuideId);
        }

        private int GetGuideId()
        {
            return guideId;
        }

        public void SetIgnoreGroupIdx(int idx)
        {
            ignoreGroupIdx = idx;
        }

        public void SetIgnoreStepIdx(int idx)
        {
            ignoreStepIdx = idx;
        }

        public int GetIgnoreGroupIdx()
        {
            return ignoreGroupIdx;
        }

        public int GetIgnoreStepIdx()
        {
            return ignoreStepIdx;
        }
    }
}
