// Stand-in for NGUI 2.x (a UI library): panels, anchors, grids and scrolling hold what is set;
// nothing is drawn. UIGrid lays out its children and SpringPanel moves its object over a few frames.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A group of widgets, optionally clipped to a rectangle (x, y = centre, z, w = size).</summary>
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}

/// <summary>Keeps its object at one side of the screen; here it only holds its settings.</summary>
public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        Top,
        Bottom,
    }

    public Side side = Side.Top;

    /// <summary>A field, not a property: callers assign relativeOffset.y directly.</summary>
    public Vector2 relativeOffset;
}

/// <summary>
/// Lays out its active children in one row, left to right, one cellWidth apart, in name order.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    /// <summary>Set to lay the grid out again on the next Update.</summary>
    public bool repositionNow = false;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform)
        {
            if (child.gameObject.active)
            {
                children.Add(child);
            }
        }
        children.Sort(CompareByName);

        for (int i = 0; i < children.Count; i++)
        {
            Transform child = children[i];
            child.localPosition = new Vector3(i * cellWidth, 0f, child.localPosition.z);
        }
    }

    private static int CompareByName(Transform a, Transform b)
    {
        return string.CompareOrdinal(a.name, b.name);
    }
}

/// <summary>A panel that can be dragged (by touch; there is no input here).</summary>
public class UIDraggablePanel : MonoBehaviour
{
}

/// <summary>Forwards drags on a widget to its draggable panel (no input here).</summary>
public class UIDragPanelContents : MonoBehaviour
{
}

/// <summary>Centres a draggable panel on the nearest child once a drag ends (no input here).</summary>
public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
}

/// <summary>
/// Moves its object's localPosition toward a target, a bit each frame, by a spring of the given
/// strength. It stops when close to the target or after about a second, puts the object exactly on
/// the target and then calls onFinished.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    private const float MaxSeconds = 1f;
    private const float CloseEnough = 0.01f;

    public OnFinished onFinished;

    private Vector3 mTarget;
    private float mStrength;
    private float mStartTime;

    /// <summary>Starts (or restarts) the spring on go toward pos.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.mTarget = pos;
        sp.mStrength = strength;
        sp.mStartTime = Time.time;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Transform t = transform;
        // The share of the remaining distance covered this frame; a stronger spring covers more.
        float step = 1f - (float)System.Math.Exp(-mStrength * Time.deltaTime);
        Vector3 pos = Vector3.Lerp(t.localPosition, mTarget, step);

        if (Vector3.Distance(pos, mTarget) < CloseEnough || Time.time - mStartTime >= MaxSeconds)
        {
            t.localPosition = mTarget;
            enabled = false;
            // Read at the end, since callers assign it after Begin.
            if (onFinished != null)
            {
                onFinished();
            }
        }
        else
        {
            t.localPosition = pos;
        }
    }
}
