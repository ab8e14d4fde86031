/*
 * Recycles a small pool of item views across a long linked list of mail data inside an NGUI scroll
 * view, so only as many widgets exist as the transform has children. Init caches the scroll view,
 * lays views out from FirstNode and runs one wrap pass; after that WrapContent runs on every clip
 * move. A view that drifts more than half the row's total length from the panel centre is moved to
 * the other end and rebound to the neighbouring data node. Free views wait in a queue, while views
 * in use sit in a linked list kept in the same order as their data nodes. Items report deletion
 * through CallBack, which DeleteItem handles by closing the gap and refilling the freed view.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MailWrapPanel : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    private Transform mTrans;
    private UIPanel mPanel;
    protected UIScrollView mScroll;
    private bool mHorizontal = false;
    /// <summary>
    /// Cleared whenever mChildren changes, so getExtents re-sums the item sizes on its next call.
    /// </summary>
    private bool mCalculatedExtends = false;
    private int mExtends = 0;

    /// <summary>
    /// Head and tail of the data list; layout reads only FirstNode, and DeleteItem reassigns both
    /// when the first or last view is removed.
    /// </summary>
    public LinkedListNode<object> FirstNode;
    public LinkedListNode<object> LatestNode;

    /// <summary>
    /// Views currently bound to data, ordered like their data nodes, so First and Last give the
    /// data range that is laid out.
    /// </summary>
    private LinkedList<MailWrapItemBase> mChildren = new LinkedList<MailWrapItemBase>();
    /// <summary>
    /// Inactive views waiting for reuse, filled from the transform's children by CacheScrollView
    /// and by the removal paths.
    /// </summary>
    private Queue<MailWrapItemBase> mChildrenCatch = new Queue<MailWrapItemBase>();
    
    /// <summary>
    /// Set only after CacheScrollView succeeds, so a failed lookup is tried again on the next Init.
    /// </summary>
    bool hasCache = false;

    bool iswraping = false;
    void CacheInit()
    {
        if (!hasCache)
        {
            if (!CacheScrollView()) return;

            // Wrap all the scroll view's contents
            if (mPanel!=null)mPanel.onClipMove += OnMove;
            hasCache = true;
        }
    }

    /// <summary>
    /// Full rebuild: the scroll position is reset before views are laid out from FirstNode at the
    /// local origin, then one wrap pass runs.
    /// </summary>
    public void Init()
    {
        CacheInit();

        mScroll.ResetPosition();

        SortBasedOnScrollMovement();
        WrapContent();
    }

    /// <summary>
    /// Only stores the references; nothing is redrawn until Init or the next WrapContent.
    /// </summary>
    public void UpdateNode(LinkedListNode<object> First, LinkedListNode<object> Latest)
    {
        FirstNode = First;
        LatestNode = Latest;
    }

    /// <summary>
    /// Subscribed to the panel's onClipMove, so every scroll step re-checks which views must wrap.
    /// </summary>
    protected virtual void OnMove(UIPanel panel) { WrapContent(); }

    [ContextMenu("Sort Based on Scroll Movement")]
    public void SortBasedOnScrollMovement()
    {
        // Every view goes back to the pool first, so the layout always starts from scratch.
        foreach (var item in mChildren)
        {
            item.gameObject.SetActive(false);
            mChildrenCatch.Enqueue(item);
        }
        mChildren.Clear();

        int MailCount = FirstNode == null ? 0 : FirstNode.List.Count;
        int count = 0;
        // Uses one view per mail when the pool outnumbers the mails, otherwise the child count;
        // e.g. 3 mails with 8 pooled views lay out 3, while 20 mails lay out 8.
        if (MailCount < mChildrenCatch.Count)
        {
            count = MailCount;
        }
        else
        {
            count = mTrans.childCount;
        }
        for (int i = 0; i < count; ++i)
        {
            MailWrapItemBase go = mChildrenCatch.Count == 0 ? null : mChildrenCatch.Dequeue();

            LinkedListNode<MailWrapItemBase> node = mChildren.Last;
            if (go != null)
            {
                go.gameObject.SetActive(true);
                go.CallBack = DeleteItem;
                // The first view gets FirstNode at the origin; each later view takes the data node
                // after the previous view's node and is placed right after that view.
                if (node == null)
                {
                    go.UpdateItem(FirstNode);
                    go.mtransform.localPosition = Vector3.zero;
                }
                else if (node.Value.Node.Next != null)
                {
                    go.UpdateItem(node.Value.Node.Next);
                    setPosition(node.Value, go, false);
                }
                mCalculatedExtends = false;
                mChildren.AddLast(go);
            }
        }
    }

    /// <summary>
    /// Requires a UIScrollView on the parent panel that moves strictly horizontally or vertically;
    /// any other movement returns false and the panel is left unwired.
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
        else return false;

        mChildrenCatch.Clear();
        // Each child is read as a MailWrapItemBase, and every one starts hidden in the pool.
        for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
        {
            Transform t = mTrans.GetChild(i);
            mChildrenCatch.Enqueue(mTrans.GetChild(i).GetComponent<MailWrapItemBase>());
            t.gameObject.SetActive(false);
        }
        return true;
    }

    public void WrapContent()
    {
        iswraping = true;
        bool iscan = true;

        // Wrapping only matters when there is more data than views; otherwise everything is shown
        // and restrictWithinPanel is switched on.
        if (mChildren.Count < (FirstNode == null ? 0 : FirstNode.List.Count))
        {
            float extents = 0;
            // Half the summed item size: six 100-unit rows give 300, so a row more than 300 units
            // from the panel centre is recycled.
            extents = getExtents();
            extents *= 0.5f;;

            // The panel corners are converted into this transform's local space so they compare
            // directly with the items' localPosition; the midpoint of corners 0 and 2 is the
            // visible centre.
            Vector3[] corners = mPanel.worldCorners;
            for (int i = 0; i < 4; ++i)
            {
                Vector3 v = corners[i];
                v = mTrans.InverseTransformPoint(v);
                corners[i] = v;
            }

            Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
     
            float totalExtents = extents * 2f;
            LinkedListNode<MailWrapItemBase> nextNode = mChildren.First;

            // A fixed count works because each recycle adds one node and removes one, leaving
            // Count unchanged.
            for (int i = 0; i < mChildren.Count; ++i)
            {
                LinkedListNode<MailWrapItemBase> curNode = nextNode;
                nextNode = nextNode.Next;

                Transform t = curNode.Value.mtransform;

                // Measured so that items past the end of the list (below, or to the right) are
                // negative.
                float distance = mHorizontal ? center.x - t.localPosition.x : t.localPosition.y - center.y;

                // Too far toward the end: this view is reused for the data node before the first
                // view and moved to the front.
                if (distance < -extents)
                {
                    var LastNode = mChildren.First.Value.Node.Previous;
                    if (LastNode != null)
                    {
                        // While the pool still holds views, one is added at the front instead and
                        // the method returns without touching restrictWithinPanel, so the set
                        // grows by one view per clip move until the pool is empty.
                        if (mChildrenCatch.Count > 0)
                        {
                            MailWrapItemBase go = mChildrenCatch.Dequeue();
                            go.CallBack = DeleteItem;
                            go.gameObject.SetActive(true);
                            if (mChildren.Count > 0)
                            {
                                MailWrapItemBase first = mChildren.First.Value;
                                go.UpdateItem(first.Node.Previous);
                                setPosition(first, go, true);
                            }
                            else
                            {
                                go.UpdateItem(FirstNode);
                                go.mtransform.localPosition = Vector3.zero;
                            }
                            
                            mCalculatedExtends = false;
                            mChildren.AddFirst(go);

                            iswraping = false;
                            return;
                        }

                        curNode.Value.UpdateItem(LastNode);                
                        setPosition(mChildren.First.Value, curNode.Value, true);
                        //重新排序
                        nextNode = curNode.Next;
                        var newFirst = curNode.Value;
                        mChildren.AddFirst(newFirst);
                        mChildren.Remove(curNode);
                        mCalculatedExtends = false;
                    }
                    else
                    {
                        // No earlier data exists, so the view stays and the scroll view is allowed
                        // to restrict at this end.
                        iscan = false;
                    }
                }
                else if (distance > extents)
                {
                    var Node = mChildren.Last.Value.Node.Next;
                    if (Node != null)
                    {
                        if (mChildrenCatch.Count > 0)
                        {
                            MailWrapItemBase go = mChildrenCatch.Dequeue();
                            go.CallBack = DeleteItem;
                            go.gameObject.SetActive(true);
                            if (mChildren.Count > 0)
                            {
                                MailWrapItemBase last = mChildren.Last.Value;
                                go.UpdateItem(last.Node.Next);
                                setPosition(last, go, false);
                            }
                            else
                            {
                                go.UpdateItem(FirstNode);
                                go.mtransform.localPosition = Vector3.zero;
                            }
                            mCalculatedExtends = false;
                            mChildren.AddLast(go);
                            iswraping = false;
                            return;
                        }

                        curNode.Value.UpdateItem(Node);
                        setPosition(mChildren.Last.Value, curNode.Value, false);
                        //重新排序
                        nextNode = curNode.Next;
                        var newLast = curNode.Value;
                        mChildren.AddLast(newLast);
                        mChildren.Remove(curNode);
                        mCalculatedExtends = false;
                    }
                    else
                    {
                        iscan = false;
                    }
                }
            }
        }
        else
        {
            iscan = false;
        }
        // Restriction is on only when an end of the data was reached or all data fits, so the
        // scroll view springs back at the real ends but scrolls freely while more data can wrap
        // in.
        mScroll.restrictWithinPanel = !iscan;
    }

    /// <summary>
    /// Lazy sum of itemsize over the views in use, recomputed only after mCalculatedExtends has
    /// been cleared.
    /// </summary>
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

    /// <summary>
    /// Reached through the items' CallBack: removes a view, shifts later views back by one slot,
    /// then refills or pools the freed view.
    /// </summary>
    public void DeleteItem(MailWrapItemBase item)
    {
        if (item != null)
        {
            LinkedListNode<MailWrapItemBase> node = mChildren.Find(item);
            // When the first or last view goes, FirstNode or LatestNode is re-read from the data
            // list through another view's node, skipping nodes whose List is null because they
            // were detached.
            if (node == mChildren.First&&mChildren.Last.Value.Node.List!=null)
            {
                FirstNode = mChildren.Last.Value.Node.List.First;
            }

            if (node == mChildren.Last && mChildren.First.Value.Node.List != null)
            {
                LatestNode = mChildren.First.Value.Node.List.Last;
            }
            //需要向前补位 FirstNode为最小节点，FirstNode后的node需要补位 mChildren.Last 持有最后的node
            //需要向后补位 LatestNode为最大节点，LatestNode前的node需要补位 mChildren.First 持有最前的node

            if (node.Next != null)
            {
                // The next view takes the deleted view's place, then each following view is placed
                // right after its predecessor.
                node.Next.Value.mtransform.localPosition = item.mtransform.localPosition;
                for (LinkedListNode<MailWrapItemBase> curNode = node.Next; curNode.Next!=null;curNode=curNode.Next)
                {
                    setPosition(curNode.Value, curNode.Next.Value, false);
                }

                // Refill order: the data node after the last view, appended; else the node before
                // the first view, prepended; else the view returns to the pool.
                if (mChildren.Last.Value.Node.Next != null)
                {
                    item.UpdateItem(mChildren.Last.Value.Node.Next);
                    mChildren.Remove(item);
                    setPosition(mChildren.Last.Value, item, false);
                    
                    mChildren.AddLast(item);
                    
                }
                else if (mChildren.First.Value.Node.Previous != null)
                {
                    item.UpdateItem(mChildren.First.Value.Node.Previous);
                    mChildren.Remove(item);
                    setPosition(mChildren.First.Value, item, true);

                    mChildren.AddFirst(item);
                    
                }
                else
                {
                    item.gameObject.SetActive(false);
                    mChildren.Remove(item);
                    mChildrenCatch.Enqueue(item);
                }
            }
            else
            {
                // Removing the last view needs no shifting, so it is simply pooled.
                item.gameObject.SetActive(false);
                mChildren.Remove(item);
                mChildrenCatch.Enqueue(item);
            }
            // A FirstNode that is no longer in any list is dropped, so later layout counts the
            // data as empty.
            if (FirstNode.List == null) { Debug.Log("first"); FirstNode = null; }
            if (LatestNode.List == null) Debug.Log("Latest");
            // Bounds are recomputed so the scroll view can pull the content back if the list
            // became shorter.
            mScroll.InvalidateBounds();
            mScroll.RestrictWithinBounds(true, false, true);
        }
    }

    /// <summary>
    /// Places cur flush against targ, after it (down or right) when isfront is false and before it
    /// otherwise, using each pivot to find the edges. Vertical example with top pivots, targ at y 0
    /// size 120, cur size 80: after gives y -120, before gives y 80.
    /// </summary>
    public void setPosition(MailWrapItemBase targ, MailWrapItemBase cur, bool isfront)
    {
        Vector3 temppos = targ.mtransform.localPosition;
        if (isfront)
        {
            float targpivot = 1f - GetpivotValue(targ.pivot);
            float curpivot = GetpivotValue(cur.pivot);
            if (mHorizontal)
            {
                temppos.x -= targ.itemsize * targpivot + cur.itemsize * curpivot;
            }
            else
            {
                temppos.y += targ.itemsize * targpivot + cur.itemsize * curpivot;
            }
        }
        else
        {
            float targpivot = GetpivotValue(targ.pivot);
            float curpivot = 1f - GetpivotValue(cur.pivot);
            if (mHorizontal)
            {
                temppos.x += targ.itemsize * targpivot + cur.itemsize * curpivot;
            }
            else
            {
                temppos.y -= targ.itemsize * targpivot + cur.itemsize * curpivot;
            }
        }
        cur.mtransform.localPosition = temppos;
    }

    /// <summary>
    /// Fraction of an item's size lying after its pivot along the scroll axis: 1 for the left
    /// pivots (horizontal) or top pivots (vertical), 0.5 for Center, 0 for every other pivot.
    /// </summary>
    float GetpivotValue(UIWidget.Pivot pivot)
    {
        float ret = 0;
        if (mHorizontal)
        {
            if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.TopLeft)
            {
                ret = 1;
            }
            else if (pivot == UIWidget.Pivot.Center)
            {
                ret = 0.5f;
            }
            else
            {
                ret = 0;
            }
        }
        else
        {
            if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.TopRight)
            {
                ret = 1;
            }
            else if (pivot == UIWidget.Pivot.Center)
            {
                ret = 0.5f;
            }
            else
            {
                ret = 0;
            }
        }
        return ret;
    }
}
