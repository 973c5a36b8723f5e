/*
 * Base class for the gacha frame's states. Each state keeps the GachaFrame it drives and its own
 * state id, which subclass constructors set over the eMax default. The frame calls Start on
 * entering a state and End on leaving it.
 */
namespace Welvavex.Logic.UI.Frame
{
    using UnityEngine;

    public abstract class StateBase
    {
        protected GachaFrame frame;
        protected EGachaFrameState mState;

        protected StateBase()
        {
            this.mState = EGachaFrameState.eMax;
        }

        public abstract void End();
        /// <summary>
        /// Does nothing when the path has no match or the child has no UILabel. A missing label is
        /// skipped silently rather than raising an error.
        /// </summary>
        public virtual void SetLabel(GameObject go, string path, string value)
        {
            Transform transform = go.transform.FindChild(path);
            if (null != transform)
            {
                UILabel component = transform.GetComponent(typeof(UILabel)) as UILabel;
                if (null != component)
                {
                    component.text = value;
                }
            }
        }

        public abstract void Start();

        public EGachaFrameState state
        {
            get
            {
                return this.mState;
            }
        }
    }
}
