// Stand-in for the NGUI plug-in: BetterList<T>, NGUI's list type. Not NGUI's code.
using System.Collections.Generic;
using System.Linq;

public class BetterList<T>
{
    public delegate int CompareFunc(T left, T right);

    private List<T> mList = new List<T>();

    public int size
    {
        get { return mList.Count; }
    }

    public T this[int i]
    {
        get { return mList[i]; }
        set { mList[i] = value; }
    }

    public void Add(T item)
    {
        mList.Add(item);
    }

    public bool Remove(T item)
    {
        return mList.Remove(item);
    }

    public bool Contains(T item)
    {
        return mList.Contains(item);
    }

    /// <summary>
    /// Sorts in place; items that compare equal keep their order.
    /// </summary>
    public void Sort(CompareFunc comparer)
    {
        mList = mList.OrderBy(item => item, Comparer<T>.Create((a, b) => comparer(a, b))).ToList();
    }
}
