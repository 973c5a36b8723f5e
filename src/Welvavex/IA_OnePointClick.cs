/*
 * Click input action that holds a position and reads its key from the inherited param1 field.
 */
using UnityEngine;

namespace Welvavex
{
    internal class IA_OnePointClick : InputAction
    {
        public Vector2 pos = new Vector2();
        public IA_OnePointClick()
        {
            id = InputActionID.IA_ONEPOINT_CLICK;
        }

        /// <summary>
        /// Returns the inherited param1 unchanged, so it holds whatever was stored there.
        /// </summary>
        public int GetKey()
        {
            return param1;
        }
    }
}
