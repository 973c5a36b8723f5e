/*
 * Input action that sets its id to IA_MOUSEAXIS and carries a position and a float value, both
 * zero until assigned.
 */
using UnityEngine;

namespace Welvavex
{
    internal class IA_MOUSEAXIS : InputAction
    {
        public Vector2 pos = new Vector2();
        public float value = 0;

        public IA_MOUSEAXIS()
        {
            id = InputActionID.IA_MOUSEAXIS;
        }
    }
}
