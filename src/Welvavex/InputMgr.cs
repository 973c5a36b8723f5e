/*
 * Turns the engine's pointer input into InputAction events once a frame. InputAction events go to
 * the singleton's InputActionMgr, which passes them to listeners in prior order. Update reads the
 * wheel first. It then takes one point from a single touch or, with no touch, from the left mouse
 * button; two or more touches cancel any press. A press keeps state across frames: down records
 * where it started, and movement past DRAG_THRESHOLD switches it to dragging. The release sends
 * either a drag exit or a click, plus a possible double click, and then always an up.
 */
using UnityEngine;

namespace Welvavex
{
    /// <summary>
    /// Turns the engine's single touch or left mouse button into press, drag, drag exit, click,
    /// double click and up actions, and the mouse wheel into IA_MOUSEAXIS, once a frame. While
    /// MouseFocus is off (the pointer is on the UI) the scene gets no input.
    /// </summary>
    public class InputMgr
    {
        /// <summary>
        /// Made on the first GetInstance call; every caller then shares this one input state.
        /// </summary>
        private static InputMgr instance = null;

        /// <summary>
        /// Pixels a press must move before it counts as a drag.
        /// </summary>
        public const float DRAG_THRESHOLD = 10.0f;
        /// <summary>
        /// Seconds between two clicks that make a double click.
        /// </summary>
        public const float DOUBLE_CLICK_TIME = 0.3f;

        private InputActionMgr actionMgr = new InputActionMgr();
        private bool mouseFocus = true;

        /// <summary>
        /// Starts at -1 so the first Update always runs; later calls in a frame already handled
        /// return at once.
        /// </summary>
        private int lastFrame = -1;
        private bool pressing = false;
        private bool dragging = false;
        /// <summary>
        /// Stays at the press point for the drag threshold test, while lastPos and lastTime move
        /// with each drag sent, so deltas are per drag event.
        /// </summary>
        private Vector2 pressPos = Vector2.zero;
        private Vector2 lastPos = Vector2.zero;
        private float lastTime = 0f;
        /// <summary>
        /// A negative value means no first click is waiting. Clicks at 1.0, 1.2 and 1.4 seconds
        /// give one double click at 1.2, and 1.4 starts a new pair.
        /// </summary>
        private float lastClickTime = -1f;

        public static InputMgr GetInstance()
        {
            if (null == instance)
            {
                instance = new InputMgr();
            }
            return instance;
        }

        public InputActionMgr ActionMgr
        {
            get { return actionMgr; }
        }

        public bool MouseFocus
        {
            get { return mouseFocus; }
            set { mouseFocus = value; }
        }

        public void Update()
        {
            if (lastFrame == Time.frameCount)
            {
                return;
            }
            lastFrame = Time.frameCount;

            // Clearing the press here means a release after focus returns sends no click and no
            // up.
            if (!mouseFocus)
            {
                pressing = false;
                dragging = false;
                return;
            }

            // Unscaled real time, so Time.timeScale does not change drag deltaTime or the double
            // click window.
            float now = Time.realtimeSinceStartup;

            // Read before the touch count test, so the wheel is still sent when two fingers are
            // down.
            float wheel = Input.GetAxis("Mouse ScrollWheel");
            if (0f != wheel)
            {
                IA_MOUSEAXIS axis = new IA_MOUSEAXIS();
                axis.pos = Input.mousePosition;
                axis.value = wheel;
                actionMgr.SendAction(axis);
            }

            Vector2 pos;
            bool down;
            bool up;
            if (Input.touchCount > 1)
            {
                // Two fingers belong to the pinch; a press in progress is dropped.
                pressing = false;
                dragging = false;
                return;
            }
            else if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                pos = touch.position;
                down = touch.phase == TouchPhase.Began;
                up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
            }
            else
            {
                pos = Input.mousePosition;
                down = Input.GetMouseButtonDown(0);
                up = Input.GetMouseButtonUp(0);
            }

            // If press and release fall in the same frame, this branch runs and the release test
            // below still sends click and up.
            if (down)
            {
                pressing = true;
                dragging = false;
                pressPos = pos;
                lastPos = pos;
                lastTime = now;
                IA_OnePointPress press = new IA_OnePointPress();
                press.pos = pos;
                actionMgr.SendAction(press);
            }
            else if (pressing && !up)
            {
                // Measured from the press point: pressing at (100,100) and moving to (106,108) is
                // exactly 10, so no drag yet; moving to (107,108) starts one.
                if (!dragging && (pos - pressPos).magnitude > DRAG_THRESHOLD)
                {
                    dragging = true;
                }
                if (dragging && pos != lastPos)
                {
                    IA_OnePointDrag drag = new IA_OnePointDrag();
                    drag.pos = pos;
                    // The first drag's delta runs from the press point, so it includes the
                    // movement made below the threshold.
                    drag.deltaPos = pos - lastPos;
                    drag.deltaTime = now - lastTime;
                    actionMgr.SendAction(drag);
                    lastPos = pos;
                    lastTime = now;
                }
            }

            if (pressing && up)
            {
                pressing = false;
                if (dragging)
                {
                    IA_OnePointDragExit exit = new IA_OnePointDragExit();
                    exit.pos = pos;
                    actionMgr.SendAction(exit);
                }
                else
                {
                    IA_OnePointClick click = new IA_OnePointClick();
                    click.pos = pos;
                    click.param1 = 0;
                    actionMgr.SendAction(click);
                    if (0f <= lastClickTime && now - lastClickTime <= DOUBLE_CLICK_TIME)
                    {
                        IA_OnePointDoubleClick dclick = new IA_OnePointDoubleClick();
                        dclick.pos = pos;
                        actionMgr.SendAction(dclick);
                        lastClickTime = -1f;
                    }
                    else
                    {
                        lastClickTime = now;
                    }
                }
                // The up is sent last on every release, after the drag exit or the clicks.
                dragging = false;
                IA_OnePointUp upAct = new IA_OnePointUp();
                upAct.pos = pos;
                actionMgr.SendAction(upAct);
            }
        }
    }
}
