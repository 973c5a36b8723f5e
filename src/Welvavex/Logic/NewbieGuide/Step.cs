using Welvavex.Base.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Called with the step that has just finished.
    /// </summary>
    public delegate void Void_Step(Step step);

    /// <summary>
    /// One tutorial step. A step ends itself by calling Exit, which tells onFinished; the step
    /// manager it was appended to then enters the next step, or the step a ChangeToStep asked for.
    /// </summary>
    public abstract class Step : IStep
    {
        /// <summary>
        /// Free index for the owner of the step (Step_ABTestThenGoto keeps its branch number here).
        /// </summary>
        public int idx = -1;
        public Void_Step onFinished;

        private StepMgrImpl mStepMgr = null;
        private int mGroupIdx = -1;

        public virtual void Enter()
        {
        }

        public virtual void Exit()
        {
            if (null != onFinished)
            {
                onFinished(this);
            }
        }

        /// <summary>
        /// Appends this step to the current group of aStepMgr and returns its index in that group.
        /// </summary>
        public int AppendTo(IStepMgr aStepMgr)
        {
            return aStepMgr.AppendStep(this);
        }

        internal void BindStepMgr(StepMgrImpl aStepMgr, int aGroupIdx)
        {
            mStepMgr = aStepMgr;
            mGroupIdx = aGroupIdx;
        }

        /// <summary>
        /// Asks the manager to continue at the given step instead of the next one once this step
        /// exits. A guide index other than the current one switches to that guide.
        /// </summary>
        protected void ChangeToStep(int guideIdx, int grpIdx, int stepIdx)
        {
            if (null == mStepMgr)
            {
                Logger.LogWarning("Step.ChangeToStep: step is not in a step manager");
                return;
            }
            mStepMgr.RequestGoto(this, guideIdx, grpIdx, stepIdx);
        }

        protected int GetGuideIdx()
        {
            return null == mStepMgr ? -1 : mStepMgr.GetGuideIdx();
        }

        protected int GetGroupIdx()
        {
            return mGroupIdx;
        }

        /// <summary>
        /// Lets a step destroy the objects it made, as an engine script would.
        /// </summary>
        protected static void Destroy(UnityEngine.Object obj)
        {
            UnityEngine.Object.Destroy(obj);
        }
    }
}
