/*
 * Press input action that sets its id to IA_ONEPOINT_PRESS and carries only a position.
 */
using UnityEngine;

namespace Welvavex
{
    internal class IA_OnePointPress : InputAction
    {
        public Vector2 pos = new Vector2();

        public IA_OnePointPress()
        {
            id = InputActionID.IA_ONEPOINT_PRESS;
        }
    }
}
