// Stand-in for the NGUI plug-in: UIRoot, UIGrid, UITable, UIPanel, UIScrollView, UIDragScrollView,
// UIWrapContent, UICenterOnChild, SpringPanel: they keep their values, place children and call back,
// with no drawing and no animation. Not NGUI's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    /// <summary>
    /// Set to reposition on the next frame.
    /// </summary>
    public bool repositionNow;

    /// <summary>
    /// The children in grid order: by name when sorting is Alphabetic, else in hierarchy order.
    /// </summary>
    public List<Transform> GetChildList()
    {
        return OrderedChildren(transform, sorting == Sorting.Alphabetic, hideInactive);
    }

    public Transform GetChild(int index)
    {
        List<Transform> children = GetChildList();
        return index >= 0 && index < children.Count ? children[index] : null;
    }

    /// <summary>
    /// Places the children in cells, line by line, in grid order.
    /// </summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> children = GetChildList();
        for (int i = 0; i < children.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int place = maxPerLine > 0 ? i % maxPerLine : i;
            float z = children[i].localPosition.z;
            children[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * place, -cellHeight * line, z)
                : new Vector3(cellWidth * line, -cellHeight * place, z);
        }
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    internal static List<Transform> OrderedChildren(Transform parent, bool byName, bool activeOnly)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!activeOnly || child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        return byName ? children.OrderBy(child => child.name, StringComparer.Ordinal).ToList() : children;
    }
}

public class UITable : MonoBehaviour
{
    public UIGrid.Sorting sorting = UIGrid.Sorting.None;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;

    public List<Transform> GetChildList()
    {
        return UIGrid.OrderedChildren(transform, sorting == UIGrid.Sorting.Alphabetic, hideInactive);
    }

    /// <summary>
    /// Stacks the children top-down in table order, each below the widgets of the one before.
    /// </summary>
    public void Reposition()
    {
        float y = 0f;
        foreach (Transform child in GetChildList())
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
            child.localPosition = new Vector3(child.localPosition.x, y - b.max.y - padding.y, child.localPosition.z);
            y -= b.size.y + padding.y * 2f;
        }
    }

    private void Start()
    {
        Reposition();
    }
}

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public int startingRenderQueue = 3000;

    /// <summary>
    /// Clip centre (x, y) and size (z, w); a panel with no size sees the whole screen.
    /// </summary>
    public Vector4 baseClipRegion;

    [SerializeField]
    private Vector2 mClipOffset;

    /// <summary>
    /// How far the clip region has moved; a change runs onClipMove.
    /// </summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset != value)
            {
                mClipOffset = value;
                if (onClipMove != null)
                {
                    onClipMove(this);
                }
            }
        }
    }

    public Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = GetViewSize();
            return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, size.x, size.y);
        }
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f;
            float y0 = r.y - r.w * 0.5f;
            float x1 = x0 + r.z;
            float y1 = y0 + r.w;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    public Vector2 GetViewSize()
    {
        if (baseClipRegion.z > 0f && baseClipRegion.w > 0f)
        {
            return new Vector2(baseClipRegion.z, baseClipRegion.w);
        }
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>
    /// Moves the panel's content by relative while its clip region stays in place on screen.
    /// </summary>
    internal void MoveContent(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        clipOffset = new Vector2(mClipOffset.x - relative.x, mClipOffset.y - relative.y);
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;

    /// <summary>
    /// Kept for the callers; nothing is dragged, so they are not called.
    /// </summary>
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    /// <summary>
    /// The widgets under the scroll view, in its own space.
    /// </summary>
    public Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform); }
    }

    /// <summary>
    /// Bounds are worked out each time they are read, so there is nothing to forget.
    /// </summary>
    public void InvalidateBounds()
    {
    }

    /// <summary>
    /// Moves the content back to where it was before any scrolling.
    /// </summary>
    public void ResetPosition()
    {
        UIPanel p = panel;
        if (p != null)
        {
            p.MoveContent(new Vector3(p.clipOffset.x, p.clipOffset.y, 0f));
        }
    }

    public void MoveAbsolute(Vector3 absolute)
    {
        UIPanel p = panel;
        if (p != null)
        {
            p.MoveContent(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero));
        }
    }

    /// <summary>
    /// Content is never dragged out of its bounds, so there is nothing to restrict.
    /// </summary>
    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        return false;
    }

    /// <summary>
    /// A release centres a child when a UICenterOnChild is below.
    /// </summary>
    public void Press(bool pressed)
    {
        if (!pressed)
        {
            UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
            if (center != null)
            {
                center.Recenter();
            }
        }
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private void OnPress(bool pressed)
    {
        if (scrollView != null && enabled)
        {
            scrollView.Press(pressed);
        }
    }
}

public class UIWrapContent : MonoBehaviour
{
    public int itemSize = 100;

    /// <summary>
    /// Lines the active children up along the scroll direction, itemSize apart, in the order of
    /// their positions.
    /// </summary>
    public void SortBasedOnScrollMovement()
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        bool horizontal = scrollView == null || scrollView.movement != UIScrollView.Movement.Vertical;
        List<Transform> children = UIGrid.OrderedChildren(transform, false, true);
        children = horizontal
            ? children.OrderBy(child => child.localPosition.x).ToList()
            : children.OrderBy(child => -child.localPosition.y).ToList();
        for (int i = 0; i < children.Count; i++)
        {
            children[i].localPosition = horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
        }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;
    public float springStrength = 8f;

    /// <summary>
    /// Springs the scroll view so that the active child nearest the panel's centre is centred,
    /// and calls onCenter with it.
    /// </summary>
    public void Recenter()
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        UIPanel panel = scrollView != null ? scrollView.panel : null;
        if (panel == null)
        {
            return;
        }
        Vector3[] corners = panel.worldCorners;
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        Transform closest = null;
        float best = float.MaxValue;
        foreach (Transform child in UIGrid.OrderedChildren(transform, false, true))
        {
            float distance = Vector3.Distance(child.position, center);
            if (distance < best)
            {
                best = distance;
                closest = child;
            }
        }
        if (closest == null)
        {
            return;
        }
        Transform panelTrans = panel.transform;
        Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - panelTrans.InverseTransformPoint(center);
        if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            offset.y = 0f;
        }
        if (scrollView.movement == UIScrollView.Movement.Vertical)
        {
            offset.x = 0f;
        }
        offset.z = 0f;
        SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - offset, springStrength);
        if (onCenter != null)
        {
            onCenter(closest.gameObject);
        }
    }
}

/// <summary>
/// Moves a panel to a target position: here it arrives on its first frame, then calls onFinished.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 relative = target - transform.localPosition;
        if (panel != null)
        {
            panel.MoveContent(relative);
        }
        else
        {
            transform.localPosition = target;
        }
        enabled = false;
        if (onFinished != null)
        {
            onFinished();
        }
    }
}
