/*
 * Up input action that sets its id to IA_ONEPOINT_UP and carries only a position.
 */
using UnityEngine;

namespace Welvavex
{
    internal class IA_OnePointUp : InputAction
    {
        public Vector2 pos = new Vector2();

        public IA_OnePointUp()
        {
            id = InputActionID.IA_ONEPOINT_UP;
        }
    }
}
