using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Runs groups of steps in order: each step is entered when the one before it exits, a group
    /// goes on into the next group, and the end of the last group is reported through the
    /// finished callback.
    /// </summary>
    public class StepMgrImpl : IStepMgr
    {
        private List<List<IStep>> groups = new List<List<IStep>>();

        private int curGroupIdx = -1;
        private int curStepIdx = -1;
        private IStep curStep = null;
        private bool playing = false;

        private bool hasGoto = false;
        private int gotoGuideIdx = -1;
        private int gotoGroupIdx = -1;
        private int gotoStepIdx = -1;

        private Void_Void onStepFinished = null;
        private Void_Int_Int_Int onStepGoto = null;
        private Int_Void getGuideIdx = null;

        public void Play()
        {
            if (playing)
            {
                return;
            }
            GotoStep(0, 0);
        }

        public void Stop()
        {
            playing = false;
            hasGoto = false;
            IStep step = curStep;
            curStep = null;
            if (null != step)
            {
                step.Exit();
            }
        }

        public int AppendGroup()
        {
            groups.Add(new List<IStep>());
            return groups.Count - 1;
        }

        public int AppendStep(IStep step, int idx = -1)
        {
            if (0 == groups.Count)
            {
                AppendGroup();
            }
            int grpIdx = (0 <= idx && idx < groups.Count) ? idx : groups.Count - 1;
            List<IStep> group = groups[grpIdx];
            group.Add(step);

            Step st = step as Step;
            if (null != st)
            {
                st.BindStepMgr(this, grpIdx);
            }
            return group.Count - 1;
        }

        public void RegisterStepFinishedCB(Void_Void cb)
        {
            onStepFinished = cb;
        }

        public void RegisterStepGotoCB(Void_Int_Int_Int cb)
        {
            onStepGoto = cb;
        }

        public void RegisterGetGuideIdxCB(Int_Void cb)
        {
            getGuideIdx = cb;
        }

        public void GotoStep(int grpIdx, int stepIdx)
        {
            // An index past the end of a group goes on into the next group.
            while (0 <= grpIdx && grpIdx < groups.Count && stepIdx >= groups[grpIdx].Count)
            {
                grpIdx++;
                stepIdx = 0;
            }

            if (grpIdx < 0 || grpIdx >= groups.Count || stepIdx < 0)
            {
                Finish();
                return;
            }

            playing = true;
            hasGoto = false;
            curGroupIdx = grpIdx;
            curStepIdx = stepIdx;
            curStep = groups[grpIdx][stepIdx];

            Step st = curStep as Step;
            if (null != st)
            {
                st.onFinished = OnStepFinished;
            }
            curStep.Enter();
        }

        public int GetGuideIdx()
        {
            return null == getGuideIdx ? -1 : getGuideIdx();
        }

        internal void RequestGoto(Step step, int guideIdx, int grpIdx, int stepIdx)
        {
            // Only the running step may redirect the manager.
            if (step != curStep)
            {
                return;
            }
            hasGoto = true;
            gotoGuideIdx = guideIdx;
            gotoGroupIdx = grpIdx;
            gotoStepIdx = stepIdx;
        }

        private void OnStepFinished(Step step)
        {
            // A step that exits again after it has been left changes nothing.
            if (!playing || step != curStep)
            {
                return;
            }
            step.onFinished = null;

            if (hasGoto)
            {
                hasGoto = false;
                int myGuideIdx = GetGuideIdx();
                if (0 <= gotoGuideIdx && gotoGuideIdx != myGuideIdx && null != onStepGoto)
                {
                    curStep = null;
                    playing = false;
                    onStepGoto(gotoGuideIdx, gotoGroupIdx, gotoStepIdx);
                    return;
                }
                GotoStep(0 <= gotoGroupIdx ? gotoGroupIdx : curGroupIdx, gotoStepIdx);
                return;
            }

            GotoStep(curGroupIdx, curStepIdx + 1);
        }

        private void Finish()
        {
            curStep = null;
            playing = false;
            curGroupIdx = -1;
            curStepIdx = -1;
            if (null != onStepFinished)
            {
                onStepFinished();
            }
        }
    }
}
