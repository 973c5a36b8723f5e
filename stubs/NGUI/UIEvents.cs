// Replacement for the NGUI 2.x input side (UICamera, UIAnchor, UIButton, UIButtonScale, UICheckbox, UISlider,
// UIPopupList, UIDraggableCamera, UIDragCamera, UIDragObject), written from this game's calls. A touch reaches
// an object as UICamera sends it (OnPress(true), OnPress(false), OnClick) when the host clicks it.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> mList = new List<UICamera>();

    /// <summary>
    /// None of these switches is read in this stub, and FindFor picks a camera by its culling mask
    /// alone, while NGUI masks its raycasts with eventReceiverMask as well and heeds each input
    /// switch.
    /// </summary>
    public LayerMask eventReceiverMask = -1;
    public bool useMouse = true;
    public bool useTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;
    public bool allowMultiTouch = true;

    /// <summary>The UICamera sending the current event; null outside event handling.</summary>
    public static UICamera current;
    public static GameObject hoveredObject;
    public static GameObject selectedObject;
    public static Vector2 lastTouchPosition;

    static UICamera()
    {
        EngineHost.ClickStarting += go =>
        {
            current = FindFor(go);
            hoveredObject = go;
        };
        EngineHost.ClickEnded += go =>
        {
            current = null;
            selectedObject = go;
        };
    }

    Camera mCam;
    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    /// <summary>The camera of the first enabled UICamera: the one that handles mouse and touch events.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera ev = eventHandler;
            return ev != null ? ev.cachedCamera : null;
        }
    }

    public static UICamera eventHandler
    {
        get
        {
            foreach (UICamera cam in mList)
                if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy) return cam;
            return null;
        }
    }

    static UICamera FindFor(GameObject go)
    {
        foreach (UICamera cam in mList)
            if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy && (cam.cachedCamera.cullingMask & (1 << go.layer)) != 0)
                return cam;
        return eventHandler;
    }

    void Awake()
    {
        mList.Add(this);
        mList.Sort((a, b) => b.cachedCamera.depth.CompareTo(a.cachedCamera.depth));
    }

    void OnDestroy() { mList.Remove(this); }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public delegate Camera GetCamera(UIAnchor anchor);

    public Camera uiCamera;
    public Side side = Side.Center;
    public bool halfPixelOffset = true;
    public bool runOnlyOnce;
    public Vector2 relativeOffset = Vector2.zero;

    /// <summary>Asked for the camera when none is set (the game finds it by the anchor's UI root).</summary>
    public GetCamera onGetCamera;

    void Start()
    {
        if (uiCamera == null && onGetCamera != null) uiCamera = onGetCamera(this);
        if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    /// <summary>Keeps the object at its side of the camera's view, as NGUI does.</summary>
    void Update()
    {
        if (uiCamera == null && onGetCamera != null) uiCamera = onGetCamera(this);
        if (uiCamera == null) return;
        Rect rect = uiCamera.pixelRect;
        float cx = (rect.xMin + rect.xMax) * 0.5f;
        float cy = (rect.yMin + rect.yMax) * 0.5f;
        Vector3 v = new Vector3(cx, cy, 0f);
        if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight) v.x = rect.xMax;
        else if (side == Side.Left || side == Side.TopLeft || side == Side.BottomLeft) v.x = rect.xMin;
        if (side == Side.Top || side == Side.TopRight || side == Side.TopLeft) v.y = rect.yMax;
        else if (side == Side.Bottom || side == Side.BottomRight || side == Side.BottomLeft) v.y = rect.yMin;
        v.x += relativeOffset.x * rect.width;
        v.y += relativeOffset.y * rect.height;
        if (uiCamera.orthographic)
        {
            v.x = Mathf.Round(v.x);
            v.y = Mathf.Round(v.y);
        }
        v.z = uiCamera.WorldToScreenPoint(transform.position).z;
        v = uiCamera.ScreenToWorldPoint(v);
        if (transform.position != v) transform.position = v;
        if (runOnlyOnce) Destroy(this);
    }
}

/// <summary>
/// Only fields here: nothing tints tweenTarget on hover or press, which NGUI's UIButtonColor does.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.grey;
    public float duration = 0.2f;
}

public class UIButton : UIButtonColor
{
    public Color disabledColor = Color.grey;

    /// <summary>A button takes touches while its collider is enabled.</summary>
    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return col != null && col.enabled;
        }
        set
        {
            // Only the collider changes here; NGUI also turns the button to disabledColor or back.
            Collider col = GetComponent<Collider>();
            if (col == null) return;
            col.enabled = value;
        }
    }
}

/// <summary>
/// No hover or press handling, so tweenTarget never scales, unlike NGUI.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
}

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public static UICheckbox current;

    public UISprite checkSprite;
    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public bool optionCanBeNone;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public OnStateChange onStateChange;

    bool mChecked = true;
    bool mStarted;

    public bool isChecked
    {
        get { return mChecked; }
        set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
    }

    void Awake() { mChecked = startsChecked; }

    void Start()
    {
        if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f;
        mStarted = true;
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    /// <summary>Sets the state; a checked radio button unchecks the others of its group and the change is reported.</summary>
    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
            return;
        }
        if (mChecked == state) return;
        if (radioButtonRoot != null && state)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
                if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
        }
        mChecked = state;
        // The sprite's alpha jumps at once here, where NGUI fades it with a tween.
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
        current = this;
        if (onStateChange != null) onStateChange(mChecked);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        current = null;
    }
}

public class UISlider : MonoBehaviour
{
    public delegate void OnValueChange(float val);

    public static UISlider current;

    public Transform foreground;
    public Transform thumb;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public OnValueChange onValueChange;
    public int numberOfSteps;
    [SerializeField] float rawValue = 1f;

    /// <summary>The value from 0 to 1 (snapped to the steps); a change is reported to the receiver.</summary>
    public float sliderValue
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(rawValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return rawValue;
        }
        set
        {
            // Foreground and thumb are never moved here, unlike NGUI, which redraws them for each
            // value.
            float before = sliderValue;
            rawValue = Mathf.Clamp01(value);
            float after = sliderValue;
            if (after == before) return;
            current = this;
            if (onValueChange != null) onValueChange(after);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, after, SendMessageOptions.DontRequireReceiver);
            current = null;
        }
    }
}

/// <summary>
/// No click opens a list in this stub, so the selection changes only when code sets it, unlike
/// NGUI.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    public static UIPopupList current;

    public List<string> items = new List<string>();
    public UILabel textLabel;
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    public OnSelectionChange onSelectionChange;
    [SerializeField] string mSelectedItem;

    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (textLabel != null) textLabel.text = value;
            current = this;
            if (onSelectionChange != null) onSelectionChange(value);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
            current = null;
        }
    }
}

[RequireComponent(typeof(Camera))]
public class UIDraggableCamera : MonoBehaviour
{
    public Transform rootForBounds;
    public Vector2 scale = Vector2.one;
    public float scrollWheelFactor;
    public float momentumAmount = 35f;
    Vector2 mMomentum = Vector2.zero;

    public Vector2 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

    // The list prefab's scroll notify (art, not shipped) shows the items of the grid that this camera sees
    // (UIGridContent.display). Nothing is drawn, so every item of the list is in view: each is shown.
    void LateUpdate()
    {
        foreach (Transform item in rootForBounds != null ? rootForBounds : transform)
            foreach (Component c in item.GetComponents(typeof(MonoBehaviour)))
                if (c.GetType().Name == "UIGridContent") c.GetType().GetProperty("display").SetValue(c, true);
    }
}

/// <summary>
/// Drags do nothing here; NGUI's UIDragCamera forwards them to draggableCamera.
/// </summary>
public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

/// <summary>
/// Target is never moved by drags in this stub, unlike NGUI.
/// </summary>
public class UIDragObject : MonoBehaviour
{
    public Transform target;
    public Vector3 scale = Vector3.one;
    public float momentumAmount = 35f;
}
