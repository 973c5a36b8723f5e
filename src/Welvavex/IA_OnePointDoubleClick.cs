/*
 * Double-click input action that sets its id to IA_ONEPOINT_DOUBLECLICK and carries only a
 * position.
 */
using UnityEngine;

namespace Welvavex
{
    internal class IA_OnePointDoubleClick : InputAction
    {
        public Vector2 pos = new Vector2();
        public IA_OnePointDoubleClick()
        {
            id = InputActionID.IA_ONEPOINT_DOUBLECLICK;
        }
    }
}
