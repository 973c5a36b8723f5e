/*
 * Drag-exit input action that sets its id to IA_ONEPOINT_DRAG_EXIT and carries only a position.
 */
using UnityEngine;

namespace Welvavex
{
    internal class IA_OnePointDragExit : InputAction
    {
        public Vector2 pos = new Vector2();

        public IA_OnePointDragExit()
        {
            id = InputActionID.IA_ONEPOINT_DRAG_EXIT;
        }
    }
}
