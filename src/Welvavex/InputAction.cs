namespace Welvavex
{
    /// <summary>
    /// Kinds of input the input manager makes out of the engine's touches and mouse.
    /// </summary>
    public enum InputActionID
    {
        IA_ONEPOINT_PRESS = 0,
        IA_ONEPOINT_DRAG,
        IA_ONEPOINT_DRAG_EXIT,
        IA_ONEPOINT_UP,
        IA_ONEPOINT_CLICK,
        IA_ONEPOINT_DOUBLECLICK,
        IA_MOUSEAXIS,
    }

    /// <summary>
    /// One input event; the IA_* classes add its positions. param1 is the mouse button of a
    /// click.
    /// </summary>
    public class InputAction
    {
        public InputActionID id;
        public int param1 = 0;
    }
}
