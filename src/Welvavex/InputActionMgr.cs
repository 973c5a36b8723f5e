using System.Collections.Generic;

namespace Welvavex
{
    /// <summary>
    /// Hands each input action to the registered active listeners, higher prior first.
    /// </summary>
    public class InputActionMgr
    {
        private List<InputActionListener> listeners = new List<InputActionListener>();

        public void RegisterListener(InputActionListener listener)
        {
            if (null == listener || listeners.Contains(listener))
            {
                return;
            }
            int i = 0;
            while (i < listeners.Count && listeners[i].prior >= listener.prior)
            {
                i++;
            }
            listeners.Insert(i, listener);
        }

        public void UnRegisterListener(InputActionListener listener)
        {
            listeners.Remove(listener);
        }

        public void SendAction(InputAction inAct)
        {
            // A listener may unregister itself from its callback, so go over a copy.
            InputActionListener[] copy = listeners.ToArray();
            for (int i = 0; i < copy.Length; i++)
            {
                InputActionListener l = copy[i];
                if (l.active && null != l.callBack)
                {
                    l.callBack(inAct);
                }
            }
        }
    }
}
