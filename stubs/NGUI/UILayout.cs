// Replacement for the NGUI 2.x layout helpers (UIGrid, UITable, NGUITools, NGUIMath), written from this game's
// calls: Reposition lays the active children out in cells, as NGUI does. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Positions a transform's children in grid cells, or in table rows and columns sized by their
/// widgets. It also supplies the activation, lookup, layer and math helpers that the layouts and
/// tweens call. A layout asked to reposition before its Start only sets repositionNow and returns.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public bool sorted;
    public bool hideInactive = true;

    bool mStarted;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Puts the children in a grid of cells, line by line (by name when sorted).</summary>
    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf || !hideInactive) list.Add(t);
        // Names compare ordinally here, while NGUI's name sort uses string.Compare, which follows
        // the current culture. Names that differ only in case or punctuation can therefore come
        // out in a different order.
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();
    public enum Direction { Down, Up }

    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;
    public OnReposition onReposition;

    bool mStarted;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Lays the active children out in rows and columns sized by their widgets, as NGUI does.</summary>
    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }
        List<Transform> children = new List<Transform>();
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf || !hideInactive) children.Add(t);
        if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        if (children.Count > 0) RepositionVariableSize(children);
        if (onReposition != null) onReposition();
    }

    void RepositionVariableSize(List<Transform> children)
    {
        float xOffset = 0f, yOffset = 0f;
        int cols = columns > 0 ? children.Count / columns + 1 : 1;
        int rows = columns > 0 ? columns : children.Count;
        Bounds[,] bounds = new Bounds[cols, rows];
        Bounds[] boundsRows = new Bounds[rows];
        Bounds[] boundsCols = new Bounds[cols];
        int x = 0, y = 0;
        foreach (Transform t in children)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            Vector3 scale = t.localScale;
            b.SetMinMax(Vector3.Scale(b.min, scale), Vector3.Scale(b.max, scale));
            bounds[y, x] = b;
            boundsRows[x].Encapsulate(b);
            boundsCols[y].Encapsulate(b);
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }
        x = 0;
        y = 0;
        foreach (Transform t in children)
        {
            Bounds b = bounds[y, x];
            Bounds br = boundsRows[x];
            Bounds bc = boundsCols[y];
            Vector3 pos = t.localPosition;
            pos.x = xOffset + b.extents.x - b.center.x + b.min.x - br.min.x + padding.x;
            if (direction == Direction.Down)
                pos.y = -yOffset - b.extents.y - b.center.y + (b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y;
            else
                pos.y = yOffset + b.extents.y - b.center.y + (b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y;
            xOffset += br.max.x - br.min.x + padding.x * 2f;
            t.localPosition = pos;
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
                xOffset = 0f;
                yOffset += bc.size.y + padding.y * 2f;
            }
        }
    }
}

public static class NGUITools
{
    /// <summary>Activates the object, and its children too when none of them is active (NGUI 2 on Unity 4); or deactivates it.</summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (state) Activate(go.transform);
        else go.SetActive(false);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) return;
        foreach (Transform child in t) Activate(child);
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static GameObject GetRoot(GameObject go) { return go.transform.root.gameObject; }

    /// <summary>The component on the object or the nearest parent that has one.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] found = t.gameObject.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return go.GetComponent<T>();
    }

    /// <summary>The first active camera whose culling mask sees the layer.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
        {
            Camera cam = (Camera)o;
            if (cam.enabled && (cam.cullingMask & layerMask) != 0) return cam;
        }
        return null;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
    }
}

public static class NGUIMath
{
    /// <summary>The offset that brings the rectangle inside the area (centred when it is larger).</summary>
    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector2 offset = Vector2.zero;
        float contentX = maxRect.x - minRect.x;
        float contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x;
        float areaY = maxArea.y - minArea.y;
        if (contentX > areaX)
        {
            float diff = contentX - areaX;
            minArea.x -= diff;
            maxArea.x += diff;
        }
        if (contentY > areaY)
        {
            float diff = contentY - areaY;
            minArea.y -= diff;
            maxArea.y += diff;
        }
        if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
        if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
        if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
        if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
        return offset;
    }

    /// <summary>The bounds of the widgets under a transform, in its own space (a widget's size is its scale in NGUI 2).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root)
    {
        // Every widget counts as a unit square scaled by its transform, labels included, whereas
        // NGUI measures a label from its printed text; a table of labels is therefore sized
        // differently in this stub.
        UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        Bounds b = new Bounds();
        foreach (UIWidget w in widgets)
        {
            Vector2 off = w.PivotOffset;
            foreach (Vector3 corner in new Vector3[] { new Vector3(off.x - 0.5f, off.y - 0.5f, 0f), new Vector3(off.x + 0.5f, off.y + 0.5f, 0f) })
            {
                Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any)
                {
                    b = new Bounds(p, Vector3.zero);
                    any = true;
                }
                else b.Encapsulate(p);
            }
        }
        return b;
    }

    /// <summary>The share of the way a spring of this strength moves over the time step.</summary>
    public static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        deltaTime = 0.001f * strength;
        float cumulative = 0f;
        for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, deltaTime);
        return cumulative;
    }
}
