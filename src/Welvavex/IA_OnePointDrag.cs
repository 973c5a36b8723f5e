/*
 * Drag input action that holds a position, a deltaPos vector and a deltaTime float, all zero until
 * assigned.
 */
using UnityEngine;

namespace Welvavex
{
    internal class IA_OnePointDrag : InputAction
    {
        public Vector2 pos = new Vector2();
        public Vector2 deltaPos = new Vector2();
        public float deltaTime = 0.0f;

        public IA_OnePointDrag()
        {
            id = InputActionID.IA_ONEPOINT_DRAG;
        }
    }
}
