// Stand-in for NGUI's layout and scrolling components (no drawing or dragging here): grids and
// tables place their children, the scroll view moves to centre a child. Prefab field names:
// UIGrid arrangement, cellWidth, cellHeight, repositionNow; UITable columns.
using System.Collections.Generic;
using UnityEngine;

// Places its active children in cells of cellWidth by cellHeight, in child order, one row
// (Horizontal) or one column (Vertical), from the top left going right or down.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    // Set to lay the children out again on the next update.
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    public void Reposition()
    {
        repositionNow = false;
        int index = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            Vector3 pos = child.localPosition;
            pos.x = arrangement == Arrangement.Horizontal ? index * cellWidth : 0f;
            pos.y = arrangement == Arrangement.Vertical ? -index * cellHeight : 0f;
            child.localPosition = pos;
            index++;
        }
    }
}

// Places its active children in rows of `columns` cells (all in one row when 0), each column as wide
// and each row as tall as its largest child (the size of the child's first widget), then calls
// onReposition.
public class UITable : MonoBehaviour
{
    public delegate void OnReposition();

    public int columns;
    public OnReposition onReposition;

    void Start()
    {
        Reposition();
    }

    public void Reposition()
    {
        var children = new List<Transform>();
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        int perRow = columns > 0 ? columns : System.Math.Max(children.Count, 1);
        int rows = (children.Count + perRow - 1) / perRow;
        var widths = new float[perRow];
        var heights = new float[System.Math.Max(rows, 1)];
        for (int i = 0; i < children.Count; i++)
        {
            Vector2 size = SizeOf(children[i]);
            widths[i % perRow] = Mathf.Max(widths[i % perRow], size.x);
            heights[i / perRow] = Mathf.Max(heights[i / perRow], size.y);
        }
        for (int i = 0; i < children.Count; i++)
        {
            float x = 0f;
            for (int c = 0; c < i % perRow; c++)
            {
                x += widths[c];
            }
            float y = 0f;
            for (int r = 0; r < i / perRow; r++)
            {
                y += heights[r];
            }
            Vector3 pos = children[i].localPosition;
            pos.x = x;
            pos.y = -y;
            children[i].localPosition = pos;
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }

    static Vector2 SizeOf(Transform child)
    {
        UIWidget widget = child.GetComponent<UIWidget>();
        if (widget == null)
        {
            widget = child.GetComponentInChildren<UIWidget>(true);
        }
        return widget == null ? new Vector2(0f, 0f) : widget.localSize;
    }
}

// The moving content of a clipped panel. It keeps the point of its own space that sits at the
// centre of the view, so that a child can be brought there.
public class UIScrollView : MonoBehaviour
{
    Vector3 m_startPosition;
    Vector3 m_centre;
    bool m_awake;

    void Awake()
    {
        m_startPosition = transform.localPosition;
        m_awake = true;
    }

    // Back to where the content started.
    public void ResetPosition()
    {
        if (m_awake)
        {
            transform.localPosition = m_startPosition;
            m_centre = Vector3.zero;
        }
    }

    // How far the target is from the centre of the view, in the content's space.
    internal float DistanceFromCentre(Transform target)
    {
        return Vector3.Distance(transform.InverseTransformPoint(target.position), m_centre);
    }

    // Moves the content so that the target sits at the centre of the view.
    internal void MoveToCentre(Transform target)
    {
        Vector3 centre = transform.TransformPoint(m_centre);
        Vector3 local = transform.InverseTransformPoint(target.position);
        transform.position += centre - target.position;
        m_centre = local;
    }
}

// Sits on the grid or table of a scroll view and brings one child to the centre of the view. At
// Start it centres the active child nearest to the centre (the first one without a scroll view),
// then raises OnFinishStart once.
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    // This game's own: raised at Start instead of the first centring, so the game centres on the
    // item it has chosen; without a listener the component centres on the nearest child itself.
    public event System.Action OnFinishStart;

    bool m_started;

    void Start()
    {
        m_started = true;
        if (OnFinishStart != null)
        {
            Reposition();
            OnFinishStart();
        }
        else
        {
            Recenter();
        }
    }

    // Shown again, it centres on the nearest child, as NGUI does.
    void OnEnable()
    {
        if (m_started)
        {
            Recenter();
        }
    }

    // A grid on this object places its children first.
    void Reposition()
    {
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    void Recenter()
    {
        Reposition();
        UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
        Transform best = null;
        float bestDistance = float.MaxValue;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            if (view == null)
            {
                best = child;
                break;
            }
            float distance = view.DistanceFromCentre(child);
            if (distance < bestDistance)
            {
                bestDistance = distance;
                best = child;
            }
        }
        if (best != null)
        {
            CenterOn(best);
        }
    }

    // Brings the target to the centre of the scroll view above, then raises onCenter with it.
    public void CenterOn(Transform target)
    {
        if (target == null)
        {
            return;
        }
        UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (view != null)
        {
            view.MoveToCentre(target);
        }
        if (onCenter != null)
        {
            onCenter(target.gameObject);
        }
    }
}
