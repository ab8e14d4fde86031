/*
 * Shows a range of indices, minIndex to maxIndex, in an NGUI scroll view using a pool of child
 * items that are moved and renumbered as the view scrolls. When a horizontal or vertical scroll
 * view is found, Awake pools every child and routes the panel's clip-move callback to WrapContent.
 * UpdateIndex sets the range and Init rebuilds the layout. While the pool holds items, each
 * WrapContent call adds one at the end. Once the pool is empty, items more than half the summed
 * item length from the view centre jump to the other end if the new index is allowed. setPosition
 * places each item beside its neighbour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomWrapPanel : MonoBehaviour
{
    /// <summary>
    /// Inclusive bounds of the shown indices, so the needed item count is maxIndex - minIndex + 1.
    /// The Awake values make that count 0, so nothing is placed before UpdateIndex.
    /// </summary>
    public int maxIndex = -1;
    public int minIndex = 0;

    LinkedList<CustomWrapPanelItemBase> mChildren = new LinkedList<CustomWrapPanelItemBase>();

    Queue<CustomWrapPanelItemBase> mChildrenCatch = new Queue<CustomWrapPanelItemBase>();

    Transform mTrans;

    UIPanel mPanel;

    protected UIScrollView mScroll;

    bool mHorizontal = false;

    bool mCalculatedExtends = false;

    int mExtends = 0;

    protected virtual void Awake()
    {
        maxIndex = -1;
        minIndex = 0;
        if (!CacheScrollView()) return;
        if (mPanel != null)
        {
            mPanel.onClipMove = OnMove;
        }
    }

    /// <summary>
    /// The scroll is reset before items are re-laid from minIndex at the origin, and WrapContent
    /// then runs once on the new layout.
    /// </summary>
    public void Init()
    {
        mScroll.ResetPosition();
        SortBasedOnScrollMovement();
        WrapContent();
    }

    public void UpdateIndex(int min, int max)
    {
        minIndex = min;
        maxIndex = max;
    }

    protected virtual void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    [ContextMenu("Sort Based on Scroll Movement")]
    public void SortBasedOnScrollMovement()
    {
        foreach (var item in mChildren)
        {
            item.gameObject.SetActive(false);
            mChildrenCatch.Enqueue(item);
        }
        mChildren.Clear();
        // If the range needs fewer items than the pool holds, only that many are placed. Otherwise
        // the loop runs up to the child count, and passes that find the pool empty place nothing.
        // For example, range 0 to 2 with 5 pooled places indices 0, 1 and 2.
        int customCount = (maxIndex - minIndex) + 1; //CustomWrapPanel用于包含的总count数 等于 max - min + 1
        int max = 0;
        if (customCount < mChildrenCatch.Count)
        { max = customCount; }
        else
        { max = mTrans.childCount; }
        for (int i = 0; i < max; i++)
        {
            CustomWrapPanelItemBase t = mChildrenCatch.Count == 0 ? null : mChildrenCatch.Dequeue();
            var last = mChildren.Last;
            if (t != null)
            {
                t.gameObject.SetActive(true);
                if (last == null)
                {
                    t.UpdateItem(minIndex);
                    t.mtransform.localPosition = Vector3.zero;
                }
                else
                {
                    t.UpdateItem(last.Value.realindex + 1);
                    setPosition(last.Value, t, false);
                }
                mCalculatedExtends = false;
                mChildren.AddLast(t);
            }
        }
    }

    private bool  iswraping = false;
    /// <summary>
    /// Renumbers the list so the last node holds maxIndex at the bottom of the panel and each
    /// earlier node one less, stacked above its successor. It then prepends pooled items while the
    /// first index is above minIndex. It works only on y and the panel height.
    /// </summary>
    public void Jumplast()
    {
        var viewsize = mPanel.finalClipRegion.w;
        // 动态的Item大小可能在整理时获得不对
        mScroll.InvalidateBounds();
        var itemscount = mScroll.bounds.size.y;
        // Content shorter than the view has nothing to anchor at the bottom. When this is reached
        // from inside WrapContent, this nested call returns at once because iswraping is still
        // set.
        if (itemscount < viewsize)
        {
            WrapContent();
            return;
        }
        var pos = mChildren.Last;
        for (int i = 0; i < mChildren.Count; i++)
        {
            pos.Value.UpdateItem(maxIndex - i);
            if (i == 0)
            {
                var wolds = mPanel.localCorners;
                // localCorners 0 and 3 are the bottom corners, so this is the bottom-centre.
                // Raising it by itemsize times the pivot value lines the item's bottom edge up
                // with it: with itemsize 20, a Top pivot rises 20 and a Center pivot 10.
                var center = Vector3.Lerp(wolds[0], wolds[3], 0.5f);
                center.y += (pos.Value.itemsize * GetpivotValue(pos.Value.pivot));
                pos.Value.mtransform.localPosition = center;
            }
            else
            {
                setPosition(pos.Next.Value, pos.Value, true);
            }
            pos = pos.Previous;
        }

        if (mChildren == null || mChildren.Count == 0 || mChildrenCatch == null)
        {
            Debug.Log("sdddddd");
        }
        while (mChildren.First.Value.realindex > minIndex && mChildrenCatch.Count > 0)
        {
            var t = mChildrenCatch.Dequeue();
            t.gameObject.SetActive(true);
            CustomWrapPanelItemBase last = mChildren.First.Value;
            t.UpdateItem(last.realindex - 1);
            setPosition(last, t, true);
            mChildren.AddFirst(t);
            mCalculatedExtends = false;
        }
        mScroll.restrictWithinPanel = true;
    }

    /// <summary>
    /// Returns false without pooling when there is no scroll view or its movement is neither
    /// horizontal nor vertical. Otherwise each child's item component is queued and the child is
    /// hidden until a layout pass activates it.
    /// </summary>
    protected bool CacheScrollView()
    {
        mTrans = transform;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel.GetComponent<UIScrollView>();
        if (mScroll == null) return false;
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
        }
        else
        {
            return false;
        }
        mChildrenCatch.Clear();
        for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
        {
            Transform t = mTrans.GetChild(i);
            mChildrenCatch.Enqueue(mTrans.GetChild(i).GetComponent<CustomWrapPanelItemBase>());
            t.gameObject.SetActive(false);
        }
        return true;
    }

    public void WrapContent()
    {
        // While this flag is set, nested calls return at once, including the WrapContent call that
        // Jumplast can make from the vertical branch below.
        if (iswraping)
            return;
        iswraping = true;
        bool canmove = true;
        if (mChildren.Count < ((maxIndex - minIndex) + 1)) //添加item上限为 CustomWrapPanel count size +1
        {
            // Growth phase: each call takes one pooled item and returns without recycling. The
            // item goes after the last one with the next index, or at the origin with index 0 when
            // the list is empty.
            if (mChildrenCatch.Count > 0)
            {
                CustomWrapPanelItemBase t = mChildrenCatch.Dequeue();
                t.gameObject.SetActive(true);
                if (mChildren.Count > 0)
                {
                    var last = mChildren.Last.Value;
                    t.UpdateItem(last.realindex + 1);
                    setPosition(last, t, false);
                }
                else
                {
                    t.UpdateItem(0);
                    t.mtransform.localPosition = Vector3.zero;
                }
                mCalculatedExtends = false;
                mChildren.AddLast(t);
                iswraping = false;
                return;
            }

            // The threshold is half the summed item length. For example, five items of itemsize 20
            // sum to 100, so an item more than 50 units from the view centre is moved.
            float extents = 0;
            extents = getExtents();
            extents *= 0.5f;

            // Panel corners are converted into this object's space, where the items' local
            // positions live. Corners 0 and 2 are opposite, so their midpoint is the view centre.
            Vector3[] corners = mPanel.worldCorners;
            for (int i = 0; i < 4; i++)
            {
                Vector3 v = corners[i];
                v = mTrans.InverseTransformPoint(v);
                corners[i] = v;
            }
            Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
            float viewSize = extents * 2f;

            if (mHorizontal)
            {
                var t = mChildren.First;
                for (int i = 0; i < mChildren.Count; i++)
                {
                    // The next node is read first because a removed node no longer links to its
                    // neighbours. Each move adds one node and removes one, so Count and the number
                    // of passes stay fixed.
                    var t_n = t.Next;
                    Transform t1 = t.Value.mtransform;
                    float relative = t1.localPosition.x - center.x;
                    // Items past the left half-extent move to the end with the index after the
                    // current last one.
                    if (relative < -extents)
                    {
                        int last = mChildren.Last.Value.realindex + 1;
                        // With minIndex equal to maxIndex the range check is skipped. Otherwise an
                        // index outside the range leaves the item where it is and clears canmove.
                        if (minIndex == maxIndex || (minIndex <= last && last <= maxIndex))
                        {
                            t.Value.UpdateItem(last);
                            setPosition(mChildren.Last.Value, t.Value, false);
                            t_n = t.Next;
                            var tempValue = t.Value;
                            mChildren.AddLast(tempValue);
                            mChildren.Remove(t);
                            mCalculatedExtends = false;
                        }
                        else
                        {
                            canmove = false;
                        }
                    }
                    else if (relative > extents)
                    {
                        int last = mChildren.First.Value.realindex - 1;
                        if (minIndex == maxIndex || (minIndex <= last && last <= maxIndex))
                        {
                            t.Value.UpdateItem(last);
                            setPosition(mChildren.First.Value, t.Value, true);
                            t_n = t.Next;
                            var tempValue = t.Value;
                            mChildren.AddFirst(tempValue);
                            mChildren.Remove(t);
                            mCalculatedExtends = false;
                        }
                        else
                        {
                            canmove = false;
                        }
                    }
                    t = t_n;
                }
            }
            else
            {
                var t = mChildren.First;
                for (int i = 0; i < mChildren.Count; i++)
                {
                    var t_n = t.Next;
                    Transform t1 = t.Value.mtransform;
                    // Vertical indices grow downward. An item far below the centre goes to the
                    // front with the index before the first, and one far above goes to the end
                    // with the index after the last.
                    float relative = t1.localPosition.y - center.y;
                    if (relative < -extents)
                    {
                        int last = mChildren.First.Value.realindex - 1;
                        if (minIndex == maxIndex || (minIndex <= last && last <= maxIndex))
                        {
                            t.Value.UpdateItem(last);
                            setPosition(mChildren.First.Value, t.Value, true);
                            t_n = t.Next;
                            var tempValue = t.Value;
                            mChildren.AddFirst(tempValue);
                            mChildren.Remove(t);
                            mCalculatedExtends = false;
                        }
                        else
                        {
                            canmove = false;
                        }
                    }
                    else if (relative > extents)
                    {
                        int last = mChildren.Last.Value.realindex + 1;
                        // If the next end index is still below minIndex, Jumplast re-lays the
                        // whole list from maxIndex and this pass stops, clearing the guard after
                        // it returns.
                        if (last < minIndex)
                        { Jumplast(); iswraping = false; return; }
                        if (minIndex == maxIndex || (minIndex <= last && last <= maxIndex))
                        {
                            t.Value.UpdateItem(last);
                            setPosition(mChildren.Last.Value, t.Value, false);
                            t_n = t.Next;
                            var tempValue = t.Value;
                            mChildren.AddLast(tempValue);
                            mChildren.Remove(t);
                            mCalculatedExtends = false;
                        }
                        else
                        {
                            canmove = false;
                        }
                    }
                    t = t_n;
                }
            }
        }
        else
        {
            canmove = false;
        }
        // Scrolling stays unrestricted only when no wrap this pass was blocked. A blocked wrap, or
        // having an item for every index, turns restriction on. The growth phase returns before
        // this line and leaves the setting as it was.
        mScroll.restrictWithinPanel = !canmove; //检测作用域
        iswraping = false;
    }

    float getExtents()
    {
        if (!mCalculatedExtends)
        {
            mExtends = 0;
            foreach (var item in mChildren)
            {
                mExtends += item.itemsize;
            }
            mCalculatedExtends = true;
        }
        return mExtends;
    }

    //跟targ对比设置cur的位置，用于循环列表的时候 保持item的位置与真实显示的一致
    public void setPosition(CustomWrapPanelItemBase targ, CustomWrapPanelItemBase cur, bool isfront)
    {
        // Horizontal lists adjust x and vertical lists adjust y.
        Vector3 po = targ.mtransform.localPosition;
        // The gap between the two items is targ.itemsize and cur.itemsize weighted by their pivot
        // values, mirrored for the two sides. For example, vertical with Top pivots, targ 20 and
        // cur 30: placing after drops y by 20, and placing in front raises it by 30.
        if (isfront)
        {
            //计算为目标的下一个
            float p1 = (1.0f - GetpivotValue(targ.pivot));
            float p2 = GetpivotValue(cur.pivot);
            if (mHorizontal)
            {
                po.x -= (targ.itemsize * p1 + cur.itemsize * p2);
            }
            else
            {
                po.y += (targ.itemsize * p1 + cur.itemsize * p2);
            }
        }
        else
        {
            //计算为目标的前一个
            float p1 = (GetpivotValue(targ.pivot));
            float p2 = (1.0f - GetpivotValue(cur.pivot));
            if (mHorizontal)
            {
                po.x += (targ.itemsize * p1 + cur.itemsize * p2);
            }
            else
            {
                po.y -= (targ.itemsize * p1 + cur.itemsize * p2);
            }
        }
        cur.mtransform.localPosition = po;
    }

    /// <summary>
    /// Weight of a pivot along the scroll axis chosen by mHorizontal. Left or top pivots give 1,
    /// Center gives 0.5 and every other pivot gives 0.
    /// </summary>
    private float GetpivotValue(UIWidget.Pivot pivot)
    {
        float xz = 0;
        if (mHorizontal)
        {
            if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.TopLeft)
            {
                xz = 1.0f;
            }
            else if (pivot == UIWidget.Pivot.Center)
            {
                xz = 0.5f;
            }
            else
            {
                xz = 0.0f;
            }
        }
        else
        {
            if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.TopRight)
            {
                xz = 1.0f;
            }
            else if (pivot == UIWidget.Pivot.Center)
            {
                xz = 0.5f;
            }
            else
            {
                xz = 0.0f;
            }
        }
        return xz;
    }

    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
}

public class CustomWrapPanelItemBase : MonoBehaviour
{
    public static int RealIndex;
    [HideInInspector]
    public int itemsize = 20;
    public UIWidget.Pivot pivot;

    Transform mtran;

    public Transform mtransform
    {
        get
        {
            if (mtran == null)
            {
                mtran = transform;
            }
            return mtran;
        }
    }

    public int realindex { get; private set; }

    /// <summary>
    /// This is the only setter of realindex. An override that refreshes content needs to call this
    /// base, because the panel numbers new items from the realindex at the list ends.
    /// </summary>
    public virtual void UpdateItem(int index)
    {
        realindex = index;
    }

}
