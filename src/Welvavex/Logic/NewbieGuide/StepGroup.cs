using System.Collections.Generic;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// A few steps run in order on their own, outside any step manager; the group finishes after
    /// its last step.
    /// </summary>
    public class StepGroup : Step
    {
        private List<Step> steps = new List<Step>();
        private int curIdx = -1;

        public void AddStep(Step step)
        {
            steps.Add(step);
        }

        public override void Enter()
        {
            base.Enter();
            EnterStep(0);
        }

        private void EnterStep(int index)
        {
            curIdx = index;
            if (curIdx >= steps.Count)
            {
                Exit();
                return;
            }
            Step st = steps[curIdx];
            st.onFinished = OnStepFinished;
            st.Enter();
        }

        private void OnStepFinished(Step step)
        {
            if (curIdx < 0 || curIdx >= steps.Count || steps[curIdx] != step)
            {
                return;
            }
            step.onFinished = null;
            EnterStep(curIdx + 1);
        }
    }
}
