namespace Welvavex
{
    public delegate void InputActionCallBack(InputAction inAct);

    /// <summary>
    /// A receiver of input actions; listeners with a higher prior are told first.
    /// </summary>
    public class InputActionListener
    {
        public bool active = true;
        public int prior = 0;
        public InputActionCallBack callBack;
    }
}
