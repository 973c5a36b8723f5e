using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Runs the groups side by side: each group is a line of steps, entered one after the other
    /// (a step is entered when the one before it exits), and every group of a guide waits from the
    /// start for the trigger its first step listens to. The guide ends, through the finished
    /// callback, once every running group has passed its last step.
    /// </summary>
    public class StepMgrImpl : IStepMgr
    {
        private List<List<IStep>> groups = new List<List<IStep>>();

        // Per group: the index of its running step, or -1 when the group is not running.
        private List<int> curStepIdx = new List<int>();
        private int runningGroups = 0;
        private int playId = 0;
        private bool playing = false;

        private Dictionary<int, int[]> gotos = new Dictionary<int, int[]>();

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
            playId++;
            gotos.Clear();
            for (int g = 0; g < curStepIdx.Count; g++)
            {
                int idx = curStepIdx[g];
                curStepIdx[g] = -1;
                if (0 <= idx)
                {
                    groups[g][idx].Exit();
                }
            }
            runningGroups = 0;
        }

        public int AppendGroup()
        {
            groups.Add(new List<IStep>());
            curStepIdx.Add(-1);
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

        /// <summary>
        /// Starts the guide at a step: that group from the step, the groups after it from their
        /// first steps; the groups before it are left out.
        /// </summary>
        public void GotoStep(int grpIdx, int stepIdx)
        {
            Stop();
            if (grpIdx < 0 || grpIdx >= groups.Count || stepIdx < 0)
            {
                Finish();
                return;
            }
            playing = true;
            int id = playId;
            runningGroups = groups.Count - grpIdx;
            for (int g = grpIdx; g < groups.Count && playing && id == playId; g++)
            {
                EnterStep(g, g == grpIdx ? stepIdx : 0);
            }
        }

        public int GetGuideIdx()
        {
            return null == getGuideIdx ? -1 : getGuideIdx();
        }

        internal void RequestGoto(Step step, int guideIdx, int grpIdx, int stepIdx)
        {
            // Only a running step may redirect the manager.
            int g = GroupOf(step);
            if (g < 0)
            {
                return;
            }
            gotos[g] = new int[] { guideIdx, grpIdx, stepIdx };
        }

        private int GroupOf(IStep step)
        {
            for (int g = 0; g < groups.Count; g++)
            {
                int idx = curStepIdx[g];
                if (0 <= idx && groups[g][idx] == step)
                {
                    return g;
                }
            }
            return -1;
        }

        private void EnterStep(int grpIdx, int stepIdx)
        {
            if (stepIdx >= groups[grpIdx].Count)
            {
                // This group has passed its last step.
                curStepIdx[grpIdx] = -1;
                runningGroups--;
                if (0 >= runningGroups)
                {
                    Finish();
                }
                return;
            }

            curStepIdx[grpIdx] = stepIdx;
            IStep step = groups[grpIdx][stepIdx];
            Step st = step as Step;
            if (null != st)
            {
                st.onFinished = OnStepFinished;
            }
            step.Enter();
        }

        private void OnStepFinished(Step step)
        {
            // A step that exits again after it has been left changes nothing.
            int g = playing ? GroupOf(step) : -1;
            if (g < 0)
            {
                return;
            }
            step.onFinished = null;

            int[] to;
            if (gotos.TryGetValue(g, out to))
            {
                gotos.Remove(g);
                int myGuideIdx = GetGuideIdx();
                if (0 <= to[0] && to[0] != myGuideIdx && null != onStepGoto)
                {
                    curStepIdx[g] = -1;
                    Stop();
                    onStepGoto(to[0], to[1], to[2]);
                    return;
                }
                int toGroup = 0 <= to[1] ? to[1] : g;
                if (toGroup != g && 0 <= toGroup && toGroup < groups.Count && 0 > curStepIdx[toGroup])
                {
                    // The line of steps moves into the other group.
                    curStepIdx[g] = -1;
                    EnterStep(toGroup, to[2]);
                    return;
                }
                EnterStep(g, to[2]);
                return;
            }

            EnterStep(g, curStepIdx[g] + 1);
        }

        private void Finish()
        {
            playing = false;
            runningGroups = 0;
            if (null != onStepFinished)
            {
                onStepFinished();
            }
        }
    }
}
